using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.DTCs
{
	/// <summary>
	/// Adapts the kernel's DTC status requests to the UI: asks for a DTC and a status type, then
	/// shows the DTC's status or the kernel's error.
	/// </summary>
	public class DTCStatusAdaptor : UserInteractor
	{
		private string m_code;

		/// <summary>
		/// Raised when the kernel asks for a DTC and a status type; it waits until
		/// SetDTCStatusCode or Cancel.
		/// </summary>
		public event EventHandler<GetDTCStatusCodeEventArgs> GetDTCStatusCodeEvent;

		/// <summary>
		/// Raised when the kernel shows a DTC's status; it waits until Close.
		/// </summary>
		public event EventHandler<DTCStatusDetailsAvailableEventArgs> DTCStatusDetailsAvailable;

		/// <summary>
		/// Raised when the kernel could not give a DTC's status; it waits until Close.
		/// </summary>
		public event EventHandler<DTCErrorMessageEventArgs> DTCErrorMessageAvailable;

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.DTCStatusCode = new DTCStatusCodeCallback(OnDTCStatusCode);
			eventSink.DTCStatus = new DTCStatusCallback(OnDTCStatus);
		}

		// Returns the status type's number, or -1 when cancelled.
		private int OnDTCStatusCode(out string code)
		{
			int statusType = Ask(GetDTCStatusCodeEvent, new GetDTCStatusCodeEventArgs(), -1);
			code = m_code;
			return statusType;
		}

		// State is a DTCStatusState number; error is null unless the kernel has no status.
		private void OnDTCStatus(string code, int statusType, int state, string error)
		{
			if (error == null)
			{
				Ask(DTCStatusDetailsAvailable, new DTCStatusDetailsAvailableEventArgs(code, (DTCStatusType)statusType, (DTCStatusState)state), 0);
			}
			else
			{
				Ask(DTCErrorMessageAvailable, new DTCErrorMessageEventArgs(error), 0);
			}
		}

		/// <summary>
		/// Answers the request with the DTC and the status type wanted.
		/// </summary>
		/// <param name="code">The DTC.</param>
		/// <param name="statusType">The status type.</param>
		public void SetDTCStatusCode(string code, DTCStatusType statusType)
		{
			m_code = code;
			Answer((int)statusType);
		}

		/// <summary>
		/// Cancels the request for a DTC.
		/// </summary>
		public void Cancel()
		{
			Answer(-1);
		}

		/// <summary>
		/// Closes the DTC's status or error, letting the kernel go on.
		/// </summary>
		public void Close()
		{
			Answer(0);
		}
	}
}
