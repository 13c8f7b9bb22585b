using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.LegacyDisplay
{
	/// <summary>
	/// Adapts the kernel's legacy LCD to the UI.
	/// </summary>
	public class LCDAdaptor : UserInteractor
	{
		/// <summary>
		/// Raised when the LCD's lines change.
		/// </summary>
		public event EventHandler<LCDChangedEventArgs> LCDChanged;

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.LCDUpdate = new LCDCallback(OnLCDUpdate);
		}

		// An empty array clears the LCD.
		private void OnLCDUpdate(string[] lines)
		{
			RaiseEvent(LCDChanged, new LCDChangedEventArgs(new LCD(lines)));
		}
	}
}
