/*
 * Builds a fixed-size dialog of labels and one OK button that both accepts and cancels, then fills
 * three of the labels from the running assembly and the firmware manager passed in.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BradaVio.ScannerBridge.Firmware;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// The program's name and version, the scan tool's installed firmware and the version of the
    /// firmware file that ships with the program.
    /// </summary>
    internal class About : Form
    {
        private Label m_productLabel;
        private Label m_versionLabel;
        private Label m_installedFirmwareLabel;
        private Label m_firmwareFileLabel;
        private Button m_okButton;

        public About(EcStreamFirmwareManager firmwareManager)
        {
            // The labels exist only after this call, so the text set below must follow it.
            InitializeComponent();
            m_versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            m_installedFirmwareLabel.Text = "Scan tool firmware: " + firmwareManager.InstalledVersion;
            // A null file version is shown as none.
            m_firmwareFileLabel.Text = "Firmware file: " + (firmwareManager.FirmwareFileVersion ?? "none");
        }

        private void InitializeComponent()
        {
            this.m_productLabel = new Label();
            this.m_versionLabel = new Label();
            this.m_installedFirmwareLabel = new Label();
            this.m_firmwareFileLabel = new Label();
            this.m_okButton = new Button();
            this.SuspendLayout();
            //
            // m_productLabel
            //
            this.m_productLabel.Location = new Point(12, 12);
            this.m_productLabel.Name = "m_productLabel";
            this.m_productLabel.Size = new Size(276, 20);
            this.m_productLabel.TabIndex = 0;
            this.m_productLabel.Text = "Scanner";
            //
            // m_versionLabel
            //
            this.m_versionLabel.Location = new Point(12, 36);
            this.m_versionLabel.Name = "m_versionLabel";
            this.m_versionLabel.Size = new Size(276, 20);
            this.m_versionLabel.TabIndex = 1;
            //
            // m_installedFirmwareLabel
            //
            this.m_installedFirmwareLabel.Location = new Point(12, 60);
            this.m_installedFirmwareLabel.Name = "m_installedFirmwareLabel";
            this.m_installedFirmwareLabel.Size = new Size(276, 20);
            this.m_installedFirmwareLabel.TabIndex = 2;
            //
            // m_firmwareFileLabel
            //
            this.m_firmwareFileLabel.Location = new Point(12, 84);
            this.m_firmwareFileLabel.Name = "m_firmwareFileLabel";
            this.m_firmwareFileLabel.Size = new Size(276, 20);
            this.m_firmwareFileLabel.TabIndex = 3;
            //
            // m_okButton
            //
            this.m_okButton.DialogResult = DialogResult.OK;
            this.m_okButton.Location = new Point(213, 112);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 4;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            //
            // About
            //
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_okButton;
            this.ClientSize = new Size(300, 147);
            this.Controls.Add(this.m_productLabel);
            this.Controls.Add(this.m_versionLabel);
            this.Controls.Add(this.m_installedFirmwareLabel);
            this.Controls.Add(this.m_firmwareFileLabel);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About Scanner";
            this.ResumeLayout(false);
        }
    }
}
