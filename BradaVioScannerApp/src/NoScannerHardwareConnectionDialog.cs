/*
 * Lays out a fixed-size prompt with no icon or taskbar entry; Enter presses Retry and Escape
 * presses the built-in selection button, so either key closes it with that button's result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Tells the user the scan tool is not connected. Retry gives DialogResult.Retry; "Use built-in
    /// vehicle selection" gives DialogResult.Cancel.
    /// </summary>
    internal class NoScannerHardwareConnectionDialog : Form
    {
        private Label m_messageLabel;
        private Button m_retryButton;
        private Button m_builtinSelectionButton;

        public NoScannerHardwareConnectionDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_messageLabel = new Label();
            this.m_retryButton = new Button();
            this.m_builtinSelectionButton = new Button();
            this.SuspendLayout();
            //
            // m_messageLabel
            //
            this.m_messageLabel.Location = new Point(12, 12);
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.Size = new Size(376, 60);
            this.m_messageLabel.TabIndex = 0;
            this.m_messageLabel.Text = "The scan tool is not connected." + System.Environment.NewLine +
                "Connect it to the computer and the vehicle, then press Retry, or carry on with the built-in vehicle selection.";
            //
            // m_retryButton
            //
            this.m_retryButton.DialogResult = DialogResult.Retry;
            this.m_retryButton.Location = new Point(96, 84);
            this.m_retryButton.Name = "m_retryButton";
            this.m_retryButton.Size = new Size(90, 23);
            this.m_retryButton.TabIndex = 1;
            this.m_retryButton.Text = "Retry";
            this.m_retryButton.UseVisualStyleBackColor = true;
            //
            // m_builtinSelectionButton
            //
            this.m_builtinSelectionButton.DialogResult = DialogResult.Cancel;
            this.m_builtinSelectionButton.Location = new Point(192, 84);
            this.m_builtinSelectionButton.Name = "m_builtinSelectionButton";
            this.m_builtinSelectionButton.Size = new Size(196, 23);
            this.m_builtinSelectionButton.TabIndex = 2;
            this.m_builtinSelectionButton.Text = "Use built-in vehicle selection";
            this.m_builtinSelectionButton.UseVisualStyleBackColor = true;
            //
            // NoScannerHardwareConnectionDialog
            //
            this.AcceptButton = this.m_retryButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_builtinSelectionButton;
            this.ClientSize = new Size(400, 119);
            this.Controls.Add(this.m_messageLabel);
            this.Controls.Add(this.m_retryButton);
            this.Controls.Add(this.m_builtinSelectionButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoScannerHardwareConnectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Scan tool not connected";
            this.ResumeLayout(false);
        }
    }
}
