using System;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.Interfaces.Troubleshooter;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Passes the kernel's troubleshooter events on to the troubleshooter plug-in.
	/// </summary>
	internal class TroubleshooterBridge : UserInteractor, ITroubleshooterBridge
	{
		private int m_pidRefreshInterval;
		private EventHandler<MessageEventArgs> m_fatalError;

		/// <summary>
		/// Raised when a functional test ends.
		/// </summary>
		public event EventHandler FunctionalTestEnd;

		/// <summary>
		/// Raised when the troubleshooter starts.
		/// </summary>
		public event EventHandler TroubleshooterStart;

		/// <summary>
		/// Raised when the troubleshooter stops.
		/// </summary>
		public event EventHandler TroubleshooterStop;

		/// <summary>
		/// Raised when a PID value the troubleshooter shows is updated; Message is the kernel's text.
		/// </summary>
		public event EventHandler<PidValueUpdateEventArgs> PidValueUpdate;

		/// <summary>
		/// Raised when the troubleshooter meets an error it cannot go on from. The UI is initialised
		/// again on every database load; a handler already attached is not attached twice, so each
		/// error reaches it once.
		/// </summary>
		public event EventHandler<MessageEventArgs> FatalError
		{
			add { m_fatalError -= value; m_fatalError += value; }
			remove { m_fatalError -= value; }
		}

		/// <summary>
		/// Gets or sets how often, in milliseconds, the troubleshooter's PID values are refreshed.
		/// The value is only kept.
		/// </summary>
		public int PidRefreshInterval
		{
			get { return m_pidRefreshInterval; }
			set { m_pidRefreshInterval = value; }
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.Troubleshooter = new TroubleshooterCallback(OnTroubleshooter);
		}

		// Unknown event names are ignored.
		private void OnTroubleshooter(string eventName, string message)
		{
			switch (eventName)
			{
				case "start":
					RaiseEvent(TroubleshooterStart);
					break;
				case "stop":
					RaiseEvent(TroubleshooterStop);
					break;
				case "functionaltestend":
					RaiseEvent(FunctionalTestEnd);
					break;
				case "pidvalue":
					RaiseEvent(PidValueUpdate, new PidValueUpdateEventArgs(message));
					break;
				case "fatalerror":
					RaiseEvent(m_fatalError, new MessageEventArgs(message));
					break;
			}
		}
	}
}
