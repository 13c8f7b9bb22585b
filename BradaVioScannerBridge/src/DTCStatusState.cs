namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Different states for DTC status
	/// </summary>
	public enum DTCStatusState
	{
		/// <summary>
		/// DTC not run
		/// </summary>
		NotRun = 0,

		/// <summary>
		/// DTC passed
		/// </summary>
		Passed = 1,

		/// <summary>
		/// DTC ran and failed
		/// </summary>
		RanAndFailed = 2,

		/// <summary>
		/// DTC test interrupted
		/// </summary>
		Interupted = 3,

		/// <summary>
		/// DTC failed
		/// </summary>
		Failed = 4,

		/// <summary>
		/// for QuerySupported
		/// </summary>
		Yes = 5,

		/// <summary>
		/// for QuerySupported
		/// </summary>
		No = 6
	}
}
