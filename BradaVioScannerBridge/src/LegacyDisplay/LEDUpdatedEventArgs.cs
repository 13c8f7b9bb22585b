using System;

namespace BradaVio.ScannerBridge.LegacyDisplay
{
	/// <summary>
	/// An LED was lit or put out.
	/// </summary>
	public class LEDUpdatedEventArgs : EventArgs
	{
		private readonly bool[] m_ledStatus;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="ledStatus">Every LED's state, true when lit.</param>
		public LEDUpdatedEventArgs(bool[] ledStatus)
		{
			m_ledStatus = ledStatus;
		}

		/// <summary>
		/// Every LED's state, true when lit. This is the adaptor's live array, which later
		/// commands keep updating.
		/// </summary>
		public bool[] LEDStatus
		{
			get { return m_ledStatus; }
		}
	}
}
