using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Messages
{
	/// <summary>
	/// A message from the kernel.
	/// </summary>
	public class MessageAvailableEventArgs : EventArgs
	{
		private readonly ScannerMessage m_message;

		public MessageAvailableEventArgs(ScannerMessage message)
		{
			m_message = message;
		}

		/// <summary>
		/// The message.
		/// </summary>
		public ScannerMessage Message
		{
			get { return m_message; }
		}
	}

	/// <summary>
	/// Hands the kernel's messages to the message view and the user's answer back.
	/// </summary>
	public class MessageAdaptor : UserInteractor
	{
		/// <summary>
		/// Raised when a message waits for the user.
		/// </summary>
		public event EventHandler<MessageAvailableEventArgs> MessageAvailable;

		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.Message = new MessageCallback(OnMessage);
		}

		private int OnMessage(MessageType type, string title, string text, ConfirmOptions confirm, string confirmText,
			RejectOptions reject, string rejectText, SupplementalInformationType supplementalType, string supplemental)
		{
			ScannerMessage message = new ScannerMessage(type, title, text, confirm, confirmText, reject, rejectText, supplementalType, supplemental);
			return Ask(MessageAvailable, new MessageAvailableEventArgs(message), (int)MessageScreenResponse.Shutdown);
		}

		/// <summary>
		/// Answers the waiting message.
		/// </summary>
		public void SetResult(MessageResult result)
		{
			Answer(result == MessageResult.Confirm ? (int)MessageScreenResponse.Yes : (int)MessageScreenResponse.No);
		}
	}
}
