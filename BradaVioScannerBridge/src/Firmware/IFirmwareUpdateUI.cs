using BradaVio.Interfaces.Scanner;

namespace BradaVio.ScannerBridge.Firmware
{
	/// <summary>
	/// UI methods for the Firmware autoloading functionality
	/// </summary>
	public interface IFirmwareUpdateUI
	{
		/// <summary>
		/// Called periodically to update the firmware download progress
		/// </summary>
		/// <param name="progressValue">Number in the range 0-100</param>
		/// <param name="statusText">A description of the current status</param>
		/// <param name="filename">The firmware archive filename</param>
		void UpdateProgress(int progressValue, string statusText, string filename);

		/// <summary>
		/// Called when the firmware download is in progress to make any progress indicators visible
		/// </summary>
		void ShowProgress();

		/// <summary>
		/// Called when the firmware download has done to make any progress indicators invisible
		/// </summary>
		void HideProgress();

		/// <summary>
		/// Called to confirm that the upgrade should proceed.
		/// </summary>
		/// <returns>True if the firmware upgrade should proceed, otherwise false.</returns>
		bool FirmwareDownloadConfirmed();

		/// <summary>
		/// Called to show a success message on download of firmware to SSM
		/// </summary>
		void ShowDownloadSuccessMessage();

		/// <summary>
		/// Called to show a failure message on doanload of firmware to SSM
		/// </summary>
		void ShowDownloadFailureMessage();

		/// <summary>
		/// Called to show a message 'Please shut down the scanner and try again'
		/// </summary>
		void ShowShutdownScannerFirstRequestMessage();

		/// <summary>
		/// Called when the user may need to connect the scanner
		/// </summary>
		/// <returns>True if the user wants to retry, otherwise false</returns>
		bool ShouldRetryAfterNoConnection();

		/// <summary>
		/// Called to check whether to autoload scanner firmware
		/// </summary>
		/// <returns>True if the firmware should autoload, otherwise false.</returns>
		bool UserConfirmsDownload();

		/// <summary>
		/// Gets the firmware status on the ssm
		/// </summary>
		/// <returns>downloaded firmware status on the ssm at the startup</returns>
		SsmFirmwareDownloadFlags GetSSMFirmwareStatus();

		/// <summary>
		/// 	When firmware update is not complete, This message is displayed to user asking to perform the firmware restore.
		/// 	If user selects abort(crrcit), This method will do nothing.
		/// </summary>
		void ShowFirmwareRestoreMessage();
		
		/// <summary>
		/// 	When user selects the firmware abort (crircit), then the stored dat file for this image is marked as completed by using this method
		/// </summary>
		void ForceFirmwareRestore();
	}
}
