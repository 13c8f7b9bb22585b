/*
 * Shows two independent indicators stacked at the top: a label with a percentage bar for a
 * progress task, and a label with a marquee bar for a busy task. Initialise hooks the handlers to
 * the two adaptors' events. Started fills a label and shows its bar, progress changes move the
 * percentage bar, and Finished blanks the label and hides the bar again. Both bars start hidden,
 * so nothing shows before a task starts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.ScannerBridge;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the running progress task (its name and a progress bar) and the running busy task
    /// (its name and a marquee bar). Each part shows only while its task runs.
    /// </summary>
    internal class ProgressView : UserControl
    {
        private Label m_taskLabel;
        private ProgressBar m_progressBar;
        private Label m_busyLabel;
        private ProgressBar m_busyProgressBar;

        /// <summary>
        /// Creates the view with nothing running; Initialise connects it to the adaptors.
        /// </summary>
        public ProgressView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_taskLabel = new Label();
            m_progressBar = new ProgressBar();
            m_busyLabel = new Label();
            m_busyProgressBar = new ProgressBar();
            SuspendLayout();
            //
            // m_taskLabel
            //
            m_taskLabel.AutoEllipsis = true;
            m_taskLabel.Dock = DockStyle.Top;
            m_taskLabel.Location = new Point(16, 100);
            m_taskLabel.Name = "m_taskLabel";
            m_taskLabel.Size = new Size(290, 20);
            m_taskLabel.TabIndex = 0;
            m_taskLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_progressBar
            //
            m_progressBar.Dock = DockStyle.Top;
            m_progressBar.Location = new Point(16, 120);
            m_progressBar.Maximum = 100;
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new Size(290, 20);
            m_progressBar.Style = ProgressBarStyle.Continuous;
            m_progressBar.TabIndex = 1;
            m_progressBar.Visible = false;
            //
            // m_busyLabel
            //
            m_busyLabel.AutoEllipsis = true;
            m_busyLabel.Dock = DockStyle.Top;
            m_busyLabel.Location = new Point(16, 140);
            m_busyLabel.Name = "m_busyLabel";
            m_busyLabel.Size = new Size(290, 20);
            m_busyLabel.TabIndex = 2;
            m_busyLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_busyProgressBar
            //
            m_busyProgressBar.Dock = DockStyle.Top;
            m_busyProgressBar.Location = new Point(16, 160);
            m_busyProgressBar.MarqueeAnimationSpeed = 50;
            m_busyProgressBar.Name = "m_busyProgressBar";
            m_busyProgressBar.Size = new Size(290, 20);
            m_busyProgressBar.Style = ProgressBarStyle.Marquee;
            m_busyProgressBar.TabIndex = 3;
            m_busyProgressBar.Visible = false;
            //
            // ProgressView
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_busyProgressBar);
            Controls.Add(m_busyLabel);
            Controls.Add(m_progressBar);
            Controls.Add(m_taskLabel);
            Name = "ProgressView";
            Padding = new Padding(16, 100, 16, 0);
            Size = new Size(322, 313);
            ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to the progress and busy tasks; call it once.
        /// </summary>
        public void Initialise(ProgressAdaptor progressAdaptor, BusyNotificationAdaptor busyNotificationAdaptor)
        {
            progressAdaptor.Started += OnProgressStarted;
            progressAdaptor.ProgressChanged += OnProgressChanged;
            progressAdaptor.Finished += OnProgressFinished;
            busyNotificationAdaptor.Started += OnBusyStarted;
            busyNotificationAdaptor.Finished += OnBusyFinished;
        }

        private void OnProgressStarted(object sender, TaskStartedEventArgs e)
        {
            m_taskLabel.Text = e.TaskName;
            // The bar is reset here as well as on finish, so a task that starts before the last
            // one finished still begins at zero.
            m_progressBar.Value = 0;
            m_progressBar.Visible = true;
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar's range is 0 to 100, so a percentage outside that range makes this
            // assignment throw.
            m_progressBar.Value = e.ProgressPercentage;
        }

        private void OnProgressFinished(object sender, UserInteractorEventArgs e)
        {
            m_taskLabel.Text = string.Empty;
            m_progressBar.Value = 0;
            m_progressBar.Visible = false;
        }

        private void OnBusyStarted(object sender, TaskStartedEventArgs e)
        {
            m_busyLabel.Text = e.TaskName;
            m_busyProgressBar.Visible = true;
        }

        private void OnBusyFinished(object sender, UserInteractorEventArgs e)
        {
            m_busyLabel.Text = string.Empty;
            m_busyProgressBar.Visible = false;
        }
    }
}
