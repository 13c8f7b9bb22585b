namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Different types of status for DTCs
	/// </summary>
	public enum DTCStatusType
	{
		/// <summary>
		/// Names the window that a DTC status request covers.
		/// </summary>
		ThisIgnitionCycle,
		SinceClear,
		LastTest,
		History,
		MIL
	}
}
