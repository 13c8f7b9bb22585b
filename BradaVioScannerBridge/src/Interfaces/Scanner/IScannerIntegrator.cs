namespace BradaVio.Interfaces.Scanner
{
	/// <summary>
	/// What other modules may ask the scanner to do.
	/// </summary>
	public interface IScannerIntegrator
	{
		/// <summary>
		/// Asks the scanner to go straight to OBD II data.
		/// </summary>
		void LaunchScannerDirectObdMode();
	}
}
