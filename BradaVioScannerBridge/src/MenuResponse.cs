namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Response code for menu screen.
	/// </summary>
	public enum MenuResponse
	{
		/// <summary>
		/// Interrupt received
		/// </summary>
		Interrupt = -2,

		/// <summary>
		/// Back received
		/// </summary>
		Back = -1,

		/// <summary>
		/// 	 Menu item selectes
		/// </summary>
		ItemSelected = 0

	}
}
