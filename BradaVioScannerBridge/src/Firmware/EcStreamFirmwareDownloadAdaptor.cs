using System.IO;
using BradaVio.ScanKernel;

namespace BradaVio.ScannerBridge.Firmware
{
	/// <summary>
	/// Downloads the firmware file into the scan tool, asking and telling the user through an
	/// IFirmwareUpdateUI.
	/// </summary>
	public class EcStreamFirmwareDownloadAdaptor
	{
		private const string DOWNLOADING_TEXT = "Downloading firmware...";

		/// <summary>
		/// Downloads the firmware when the user wants it. Refused while the scanner runs. Forced (the
		/// user asked for it): the user may retry while the tool is not connected, and must confirm.
		/// Not forced: nothing happens unless the tool is connected and its firmware version differs
		/// from the firmware file's, and the user confirms.
		/// </summary>
		/// <param name="scanner">The scanner whose firmware manager knows the versions.</param>
		/// <param name="ui">Asks and tells the user.</param>
		/// <param name="forceDownload">True when the user asked for the download.</param>
		public void DownloadFirmware(Scanner scanner, IFirmwareUpdateUI ui, bool forceDownload)
		{
			if (scanner.IsRunning)
			{
				ui.ShowShutdownScannerFirstRequestMessage();
				return;
			}

			while (!ScanTool.Connected)
			{
				if (!forceDownload || !ui.ShouldRetryAfterNoConnection())
				{
					return;
				}
			}

			EcStreamFirmwareManager manager = scanner.EcStreamFirmwareManager;
			if (forceDownload)
			{
				if (!ui.UserConfirmsDownload())
				{
					return;
				}
			}
			else
			{
				// Without a firmware file there is no version to update to.
				string fileVersion = manager.FirmwareFileVersion;
				if (fileVersion == null || fileVersion == manager.InstalledVersion || !ui.FirmwareDownloadConfirmed())
				{
					return;
				}
			}

			Download(manager, ui);
		}

		/// <summary>
		/// Downloads the firmware file into the scan tool without asking, to restore firmware that
		/// is in a fault state.
		/// </summary>
		/// <param name="scanner">The scanner whose firmware manager knows the firmware file.</param>
		/// <param name="ui">Shows the progress and the result.</param>
		public void RestoreFirmware(Scanner scanner, IFirmwareUpdateUI ui)
		{
			Download(scanner.EcStreamFirmwareManager, ui);
		}

		private void Download(EcStreamFirmwareManager manager, IFirmwareUpdateUI ui)
		{
			string file = manager.FirmwareFile;
			ui.ShowProgress();
			bool ok = (file != null) && ScanTool.DownloadFirmware(file,
				delegate(int percent) { ui.UpdateProgress(percent, DOWNLOADING_TEXT, Path.GetFileName(file)); });
			ui.HideProgress();

			if (ok)
			{
				ui.ShowDownloadSuccessMessage();
			}
			else
			{
				ui.ShowDownloadFailureMessage();
			}
		}
	}
}
