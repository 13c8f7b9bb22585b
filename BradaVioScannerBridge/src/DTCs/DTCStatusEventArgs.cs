using System;

namespace BradaVio.ScannerBridge.DTCs
{
	/// <summary>
	/// The kernel asks for a DTC and a status type.
	/// </summary>
	public class GetDTCStatusCodeEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The kernel shows a DTC's status.
	/// </summary>
	public class DTCStatusDetailsAvailableEventArgs : EventArgs
	{
		private readonly string m_code;
		private readonly DTCStatusType m_statusType;
		private readonly DTCStatusState m_state;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="code">The DTC.</param>
		/// <param name="statusType">The status type asked for.</param>
		/// <param name="state">The DTC's state.</param>
		public DTCStatusDetailsAvailableEventArgs(string code, DTCStatusType statusType, DTCStatusState state)
		{
			m_code = code;
			m_statusType = statusType;
			m_state = state;
		}

		/// <summary>
		/// The DTC.
		/// </summary>
		public string Code
		{
			get { return m_code; }
		}

		/// <summary>
		/// The status type asked for.
		/// </summary>
		public DTCStatusType StatusType
		{
			get { return m_statusType; }
		}

		/// <summary>
		/// The DTC's state.
		/// </summary>
		public DTCStatusState State
		{
			get { return m_state; }
		}
	}

	/// <summary>
	/// The kernel could not give a DTC's status.
	/// </summary>
	public class DTCErrorMessageEventArgs : EventArgs
	{
		private readonly string m_dtcErrorMessage;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="dtcErrorMessage">The kernel's error text.</param>
		public DTCErrorMessageEventArgs(string dtcErrorMessage)
		{
			m_dtcErrorMessage = dtcErrorMessage;
		}

		/// <summary>
		/// The kernel's error text.
		/// </summary>
		public string DTCErrorMessage
		{
			get { return m_dtcErrorMessage; }
		}
	}
}
