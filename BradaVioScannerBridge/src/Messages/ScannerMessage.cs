using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Messages
{
	/// <summary>
	/// A message, notice or question from the kernel, with the captions of its two buttons.
	/// </summary>
	public class ScannerMessage
	{
		private readonly MessageType m_messageType;
		private readonly string m_title;
		private readonly string m_text;
		private readonly ConfirmOptions m_confirmOption;
		private readonly string m_confirmCustomText;
		private readonly RejectOptions m_rejectOption;
		private readonly string m_rejectCustomText;
		private readonly SupplementalInformationType m_supplementalInformationType;
		private readonly string m_supplementalInformation;

		public ScannerMessage(MessageType messageType, string title, string text, ConfirmOptions confirmOption, string confirmCustomText,
			RejectOptions rejectOption, string rejectCustomText, SupplementalInformationType supplementalInformationType, string supplementalInformation)
		{
			m_messageType = messageType;
			m_title = title;
			m_text = text;
			m_confirmOption = confirmOption;
			m_confirmCustomText = confirmCustomText;
			m_rejectOption = rejectOption;
			m_rejectCustomText = rejectCustomText;
			m_supplementalInformationType = supplementalInformationType;
			m_supplementalInformation = supplementalInformation;
		}

		/// <summary>
		/// Kind of message.
		/// </summary>
		public MessageType MessageType
		{
			get { return m_messageType; }
		}

		/// <summary>
		/// The title.
		/// </summary>
		public string Title
		{
			get { return m_title; }
		}

		/// <summary>
		/// The text.
		/// </summary>
		public string Text
		{
			get { return m_text; }
		}

		/// <summary>
		/// Caption of the confirm button.
		/// </summary>
		public ConfirmOptions ConfirmOption
		{
			get { return m_confirmOption; }
		}

		/// <summary>
		/// The confirm button's caption when ConfirmOption is Custom.
		/// </summary>
		public string ConfirmCustomText
		{
			get { return m_confirmCustomText; }
		}

		/// <summary>
		/// Caption of the reject button.
		/// </summary>
		public RejectOptions RejectOption
		{
			get { return m_rejectOption; }
		}

		/// <summary>
		/// The reject button's caption when RejectOption is Custom.
		/// </summary>
		public string RejectCustomText
		{
			get { return m_rejectCustomText; }
		}

		/// <summary>
		/// What the supplemental information is.
		/// </summary>
		public SupplementalInformationType SupplementalInformationType
		{
			get { return m_supplementalInformationType; }
		}

		/// <summary>
		/// The supplemental information, or null.
		/// </summary>
		public string SupplementalInformation
		{
			get { return m_supplementalInformation; }
		}
	}
}
