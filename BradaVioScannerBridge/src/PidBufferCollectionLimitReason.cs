namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Reason for a limit being hit with regard to Pid collection
	/// </summary>
	public enum PidBufferCollectionLimitReason
	{
		/// <summary>
		/// Why PID buffer collection stopped: time ran out or memory ran low.
		/// </summary>
		Timeout = 0,

		MemoryLow = 1
	}
}
