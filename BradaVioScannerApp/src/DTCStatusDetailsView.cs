/*
 * Initialise must run before any status arrives, since the adaptor field is set only there. Each
 * status fills the three value labels and enables OK. OK disables itself before calling the
 * adaptor's Close, so this view closes each status at most once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.ScannerBridge.DTCs;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows a DTC's status: the code, the status type asked for and the state. OK closes it,
    /// which lets the kernel go on; the view then waits for the next status.
    /// </summary>
    internal class DTCStatusDetailsView : BaseWorkspaceControl
    {
        private DTCStatusAdaptor m_dtcStatusAdaptor;
        private Label m_titleLabel;
        private Label m_codeLabel;
        private Label m_codeValueLabel;
        private Label m_statusTypeLabel;
        private Label m_statusTypeValueLabel;
        private Label m_stateLabel;
        private Label m_stateValueLabel;

        /// <summary>
        /// Creates the view; Initialise connects it to the DTC status adaptor.
        /// </summary>
        public DTCStatusDetailsView()
        {
            InitializeComponent();

            YesToolStripButton.Text = "OK";
            // OK starts disabled, because until a status arrives there is nothing to close and the
            // adaptor may still be unset.
            YesToolStripButton.Enabled = false;
            YesToolStripButton.Click += OkOnClick;
            // Only the confirming button is used here.
            NoToolStripButton.Visible = false;
            TitleControl = m_titleLabel;
        }

        private void InitializeComponent()
        {
            m_titleLabel = new Label();
            m_codeLabel = new Label();
            m_codeValueLabel = new Label();
            m_statusTypeLabel = new Label();
            m_statusTypeValueLabel = new Label();
            m_stateLabel = new Label();
            m_stateValueLabel = new Label();
            SuspendLayout();
            //
            // m_titleLabel
            //
            m_titleLabel.Dock = DockStyle.Top;
            m_titleLabel.Location = new Point(0, 0);
            m_titleLabel.Name = "m_titleLabel";
            m_titleLabel.Size = new Size(322, 20);
            m_titleLabel.TabIndex = 1;
            m_titleLabel.Text = "DTC Status";
            m_titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_codeLabel
            //
            m_codeLabel.Location = new Point(16, 40);
            m_codeLabel.Name = "m_codeLabel";
            m_codeLabel.Size = new Size(100, 20);
            m_codeLabel.TabIndex = 2;
            m_codeLabel.Text = "DTC:";
            m_codeLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_codeValueLabel
            //
            m_codeValueLabel.Location = new Point(120, 40);
            m_codeValueLabel.Name = "m_codeValueLabel";
            m_codeValueLabel.Size = new Size(180, 20);
            m_codeValueLabel.TabIndex = 3;
            m_codeValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_statusTypeLabel
            //
            m_statusTypeLabel.Location = new Point(16, 64);
            m_statusTypeLabel.Name = "m_statusTypeLabel";
            m_statusTypeLabel.Size = new Size(100, 20);
            m_statusTypeLabel.TabIndex = 4;
            m_statusTypeLabel.Text = "Status type:";
            m_statusTypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_statusTypeValueLabel
            //
            m_statusTypeValueLabel.Location = new Point(120, 64);
            m_statusTypeValueLabel.Name = "m_statusTypeValueLabel";
            m_statusTypeValueLabel.Size = new Size(180, 20);
            m_statusTypeValueLabel.TabIndex = 5;
            m_statusTypeValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_stateLabel
            //
            m_stateLabel.Location = new Point(16, 88);
            m_stateLabel.Name = "m_stateLabel";
            m_stateLabel.Size = new Size(100, 20);
            m_stateLabel.TabIndex = 6;
            m_stateLabel.Text = "State:";
            m_stateLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_stateValueLabel
            //
            m_stateValueLabel.Location = new Point(120, 88);
            m_stateValueLabel.Name = "m_stateValueLabel";
            m_stateValueLabel.Size = new Size(180, 20);
            m_stateValueLabel.TabIndex = 7;
            m_stateValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // DTCStatusDetailsView
            //
            Controls.Add(m_titleLabel);
            Controls.Add(m_codeLabel);
            Controls.Add(m_codeValueLabel);
            Controls.Add(m_statusTypeLabel);
            Controls.Add(m_statusTypeValueLabel);
            Controls.Add(m_stateLabel);
            Controls.Add(m_stateValueLabel);
            Name = "DTCStatusDetailsView";
            ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to the adaptor's DTC statuses; call it once.
        /// </summary>
        public void Initialise(DTCStatusAdaptor dtcStatusAdaptor)
        {
            m_dtcStatusAdaptor = dtcStatusAdaptor;
            m_dtcStatusAdaptor.DTCStatusDetailsAvailable += OnDTCStatusDetailsAvailable;
        }

        private void OnDTCStatusDetailsAvailable(object sender, DTCStatusDetailsAvailableEventArgs e)
        {
            m_codeValueLabel.Text = e.Code;
            m_statusTypeValueLabel.Text = e.StatusType.ToString();
            m_stateValueLabel.Text = e.State.ToString();
            YesToolStripButton.Enabled = true;
        }

        private void OkOnClick(object sender, EventArgs e)
        {
            // Disabling first stops a second click from closing again while the adaptor works.
            YesToolStripButton.Enabled = false;
            m_dtcStatusAdaptor.Close();
        }
    }
}
