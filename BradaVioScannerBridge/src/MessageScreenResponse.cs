namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Response code for message screen.
	/// </summary>
	public enum MessageScreenResponse
	{

		/// <summary>
		/// 'No' option of message selected.
		/// </summary>
		No = 0,

		/// <summary>
		/// 'Yes' option of message selected.
		/// </summary>
		Yes = 1,

		/// <summary>
		/// Potential shut down SSM event received
		/// </summary>
		Shutdown = 2
	}
}
