/*
 * A modal wait dialog with a marquee progress bar and a fixed message, in the owner's font; its
 * closing handler refuses every close that the base dialog's ForcingClose does not mark as forced.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shown while a vehicle database loads. The user cannot close it; the module closes it with
    /// ForceCloseModalDialog when loading has finished.
    /// </summary>
    internal class DatabaseLoadingDialog : InterruptableModalDialog
    {
        private Label m_loadingLabel;
        private ProgressBar m_progressBar;

        public DatabaseLoadingDialog(Control owner)
        {
            InitializeComponent();
            this.Font = owner.Font;
        }

        private void DatabaseLoadingDialogOnFormClosing(object sender, FormClosingEventArgs e)
        {
            // A close that is not forced, such as Alt+F4, is cancelled and the dialog stays open.
            if (!this.ForcingClose)
            {
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.m_loadingLabel = new Label();
            this.m_progressBar = new ProgressBar();
            this.SuspendLayout();
            //
            // m_loadingLabel
            //
            this.m_loadingLabel.Location = new Point(12, 12);
            this.m_loadingLabel.Name = "m_loadingLabel";
            this.m_loadingLabel.Size = new Size(296, 20);
            this.m_loadingLabel.TabIndex = 0;
            this.m_loadingLabel.Text = "Loading vehicle database...";
            this.m_loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_progressBar
            //
            this.m_progressBar.Location = new Point(12, 40);
            this.m_progressBar.MarqueeAnimationSpeed = 50;
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new Size(296, 20);
            this.m_progressBar.Style = ProgressBarStyle.Marquee;
            this.m_progressBar.TabIndex = 1;
            //
            // DatabaseLoadingDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 74);
            this.ControlBox = false;
            this.Controls.Add(this.m_loadingLabel);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseLoadingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Scanner";
            this.FormClosing += this.DatabaseLoadingDialogOnFormClosing;
            this.ResumeLayout(false);
        }
    }
}
