namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Initialization return codes
	/// </summary>
	public enum InitReturnCodes
	{
		/// <summary>
		/// Initiaization was successful
		/// </summary>
		Success,

		/// <summary>
		/// Tools Firmware is not connected
		/// </summary>
		SSMNotConnected,

		/// <summary>
		/// Initialization failed
		/// </summary>
		Error
	}
}
