/*
 * Firmware download and restore are run for a scanner from this form, which serves as the
 * adaptor's callback surface. DownloadFirmware and ForceFirmwareRestore each create a new
 * EcStreamFirmwareDownloadAdaptor and pass it the scanner and this form. The adaptor then calls
 * back here for OK/Cancel prompts, progress display and result messages. The scanner and owner
 * control given to the constructor are shared by those callbacks: the scanner supplies the
 * firmware folder and SSM status, and the owner parents the progress window. Every message box
 * goes through UIBase.MessageBoxProvider rather than MessageBox directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Firmware;
using BradaVio.Interfaces.Scanner;

namespace BradaVio.ScannerApp
{
    internal partial class FirmwareDownloadForm : Form, IFirmwareUpdateUI
    {
        /// <summary>
        /// The target device, read again whenever a callback needs the firmware manager, so it must
        /// stay valid for the whole download or restore.
        /// </summary>
        private Scanner m_scanner = null;
        /// <summary>
        /// The owner must not be null, because the constructor reads its Font. The owner also
        /// parents the modeless progress window.
        /// </summary>
        private Control m_ownerControl = null;

        public FirmwareDownloadForm(Scanner scanner, Control ownerControl)
        {
            InitializeComponent();

            m_scanner = scanner;
            m_ownerControl = ownerControl;
            // The dialog copies the owner's font so the caution text and status lines match the
            // calling window.
            this.Font = m_ownerControl.Font;
        }

        /// <summary>
        /// forceDownload is passed to the adaptor unchanged and interpreted only there. The call
        /// returns once the adaptor's DownloadFirmware returns, with all user interaction done
        /// through this form's callbacks.
        /// </summary>
        public void DownloadFirmware(bool forceDownload)
        {
            // start an adaptor to kick off the download - handle notifications in this class
            EcStreamFirmwareDownloadAdaptor adaptor = new EcStreamFirmwareDownloadAdaptor();
            adaptor.DownloadFirmware(m_scanner, this, forceDownload);
        }

        /// <summary>
        /// The prompt explains a version mismatch between the device and the software.
        /// UserConfirmsDownload asks a plainer "are you sure" question.
        /// </summary>
        public bool FirmwareDownloadConfirmed()
        {
            // Display message that new firmware is available
            // be sure to use the standard dispatcher for messageboxes - so that Xt Datacenter can capture them as well
            // Only OK counts as consent. Cancel or any other result declines the update.
            if (UIBase.MessageBoxProvider.ShowMessageBox("The firmware on your Scanner hardware device does not match" + Environment.NewLine +
                                                         "the firmware used by this version of the software." + Environment.NewLine +
                                                         "The firmware download operation takes a few minutes." + Environment.NewLine + Environment.NewLine +
                                                         "Press Ok to update your Scanner hardware or Cancel to continue without updating", 
                                                         "Hardware Firmware Download", 
                                                         MessageBoxButtons.OKCancel,
                                                         MessageBoxIcon.Question ) == DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        public void HideProgress()
        {
            this.Hide();
        }

        /// <summary>
        /// A true result tells the caller to try again. Cancel, or any other result, returns false.
        /// </summary>
        public bool ShouldRetryAfterNoConnection()
        {
            // display error that device not connected, ask if user wants to try the download operation again
            if (UIBase.MessageBoxProvider.ShowMessageBox("Scanner hardware device must be connected in order to update firmware" + 
                                              Environment.NewLine + "please check the connection and press Ok to try again", 
                                              "Hardware Firmware Download", 
                                              MessageBoxButtons.OKCancel,
                                              MessageBoxIcon.Error) == DialogResult.OK) 
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// The message includes the folder path read from the scanner's firmware manager when it is
        /// shown, so the user sees the folder actually searched for .bin files.
        /// </summary>
        public void ShowDownloadFailureMessage()
        {
            // errors are not ignorable - display a generic message and exit
            UIBase.MessageBoxProvider.ShowMessageBox("An error occurred during the download operation." + Environment.NewLine + Environment.NewLine + 
                                           "Confirm that the Scan Tool cable is properly connected, and" + Environment.NewLine +
                                           "confirm that the required firmware (.bin) files are in the" +
                                           Environment.NewLine + Environment.NewLine + m_scanner.EcStreamFirmwareManager.FirmwareFolder +
                                           Environment.NewLine + Environment.NewLine +
                                           "folder, then try the operation again.",
                                          "Hardware Firmware Download",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
            // The progress window is hidden only after the modal box closes, so it stays visible
            // behind the error.
            this.Hide();
        }

        public void ShowDownloadSuccessMessage()
        {
            // display successful status - Ok to exit
            UIBase.MessageBoxProvider.ShowMessageBox("The firmware has been successfully updated.",
                                           "Hardware Firmware Download",
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Information);
            // This hides the progress window after the user dismisses the success box, as the
            // failure path does.
            this.Hide();
        }

        public void ShowProgress()
        {
            // Show is modeless and returns at once, so the caller can keep driving the download
            // while the window, centred on its owner, stays on top of it.
            Show(m_ownerControl);
        }
        /// <summary>
        /// This method does not hide the form, because it only reports that the scanner is busy and
        /// shows no progress.
        /// </summary>
        public void ShowShutdownScannerFirstRequestMessage()
        {
            // can only download new firmware once connection is closed - display a dialog requesting to do so and return
            UIBase.MessageBoxProvider.ShowMessageBox("Scanner is busy." + Environment.NewLine + Environment.NewLine +
                                          "Complete the current operation, press 'Select New Vehicle' or" + Environment.NewLine +
                                          "'Clear All' to exit the selected vehicle," + Environment.NewLine +
                                          "then try the operation again.",
                                          "Hardware Firmware Download",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
        }
        
        /// <summary>
        /// The value is clamped before it is assigned, because ProgressBar.Value throws outside
        /// Minimum..Maximum. With the default range of 0 to 100, 150 becomes 100 and -5 becomes 0.
        /// </summary>
        public void UpdateProgress(int progressValue, string text, string filename)
        {
            if (progressValue < progressBar.Minimum)
                progressValue = progressBar.Minimum;
            if (progressValue > progressBar.Maximum)
                progressValue = progressBar.Maximum;

            progressBar.Value = progressValue;
            statusText.Text = text;
            // When filename is null, only text is shown. Otherwise the file name follows after a
            // blank line.
            if (null != filename)
                statusText.Text += Environment.NewLine + Environment.NewLine + filename;

            // Pending window messages are processed here so the new bar value and text are painted
            // before control goes back to the caller.
            Application.DoEvents();
        }

        public bool UserConfirmsDownload()
        {
            // display message that this operation can take a few moments - returns true if confirmed

            if (UIBase.MessageBoxProvider.ShowMessageBox("Are you sure you want to update the Scan Tool firmware?" + Environment.NewLine + 
                                               "This operation takes a few minutes.", 
                                               "Hardware Firmware Download", 
                                               MessageBoxButtons.OKCancel,
                                               MessageBoxIcon.Question) == DialogResult.OK)
            {
                return true;
            }
            
            return false;
        }

        #region IFirmwareUpdateUI Members


        /// <summary>
        /// The form adds nothing to this call; it answers the interface straight from the scanner's
        /// firmware manager.
        /// </summary>
        public BradaVio.Interfaces.Scanner.SsmFirmwareDownloadFlags GetSSMFirmwareStatus()
        {
            return m_scanner.EcStreamFirmwareManager.GetSSMFirmwareStatus();
        }

        /// <summary>
        /// The box offers OK only, so the user is informed but cannot decline the restore.
        /// </summary>
        public void ShowFirmwareRestoreMessage()
        {
            //message when autorecover is kicking in
            UIBase.MessageBoxProvider.ShowMessageBox("The Scan Tool Firmware is in a fault state and needs to be repaired." +
                                          Environment.NewLine + "The system will attempt to automatically restore the Scan Tool." +
                                          Environment.NewLine + "Do NOT switch off the unit while the restore is in progress." +
                                          Environment.NewLine + "This operation takes a few minutes." + Environment.NewLine + Environment.NewLine +
                                          "A full update of the firmware will be required after the restore.",
                                          "Hardware Firmware Restore",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The restore follows the same adaptor-and-callback pattern as DownloadFirmware, but with
        /// no force flag and no confirmation asked here.
        /// </summary>
        public void ForceFirmwareRestore()
        {
            //restore firmware - no user input here
            EcStreamFirmwareDownloadAdaptor adaptor = new EcStreamFirmwareDownloadAdaptor();
            adaptor.RestoreFirmware(m_scanner, this);
        }
        #endregion
    }
}
