namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Response code for VIN summary screen.
	/// </summary>
	public enum VINSummaryResponse
	{

		/// <summary>
		/// 'No' option selected.
		/// </summary>
		No = 0,

		/// <summary>
		/// 'Yes' option selected.
		/// </summary>
		Yes = 1,

		/// <summary>
		/// Potential shut down SSM event received
		/// </summary>
		Shutdown = 2,

		/// <summary>
		/// The vehicle details were confirmed.
		/// </summary>
		VehicleDetailsConfirmed = 3,

		/// <summary>
		/// No vehicle is confirmed yet.
		/// </summary>
		NotReady = 4
	}
}
