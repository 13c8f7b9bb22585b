/*
 * Collects a DTC code and a status type in answer to the adaptor's request. Initialise stores the
 * adaptor and subscribes, and each request sets m_waiting. SetButtonsEnabled derives both buttons
 * from that flag and the trimmed code text, so it runs again on every text change and every
 * answer. OK and Cancel clear the flag before calling the adaptor, so this view gives each request
 * one answer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.DTCs;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Asks for a DTC and the status type wanted. OK hands both to the adaptor, Cancel cancels the
    /// request; either answer disables the view until the next request.
    /// </summary>
    internal class DTCStatusSelectionView : BaseWorkspaceControl
    {
        private DTCStatusAdaptor m_dtcStatusAdaptor;
        private bool m_waiting;
        private Label m_titleLabel;
        private Label m_codeLabel;
        private TextBox m_codeTextBox;
        private Label m_statusTypeLabel;
        private ComboBox m_statusTypeComboBox;

        /// <summary>
        /// Creates the view; Initialise connects it to the DTC status adaptor.
        /// </summary>
        public DTCStatusSelectionView()
        {
            InitializeComponent();

            YesToolStripButton.Text = "OK";
            YesToolStripButton.Click += OkOnClick;
            NoToolStripButton.Text = "Cancel";
            NoToolStripButton.Click += CancelOnClick;
            TitleControl = m_titleLabel;
            // The combo box lists every DTCStatusType value in enum order and starts on the first,
            // and its drop-down list style keeps a value selected, so SelectedItem is set when OK
            // reads it.
            foreach (DTCStatusType statusType in Enum.GetValues(typeof(DTCStatusType)))
            {
                m_statusTypeComboBox.Items.Add(statusType);
            }
            m_statusTypeComboBox.SelectedIndex = 0;
            // With m_waiting still false, this disables both buttons until the first request.
            SetButtonsEnabled();
        }

        private void InitializeComponent()
        {
            m_titleLabel = new Label();
            m_codeLabel = new Label();
            m_codeTextBox = new TextBox();
            m_statusTypeLabel = new Label();
            m_statusTypeComboBox = new ComboBox();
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
            // m_codeTextBox
            //
            m_codeTextBox.Location = new Point(120, 40);
            m_codeTextBox.Name = "m_codeTextBox";
            m_codeTextBox.Size = new Size(150, 20);
            m_codeTextBox.TabIndex = 3;
            m_codeTextBox.TextChanged += CodeTextBoxOnTextChanged;
            //
            // m_statusTypeLabel
            //
            m_statusTypeLabel.Location = new Point(16, 72);
            m_statusTypeLabel.Name = "m_statusTypeLabel";
            m_statusTypeLabel.Size = new Size(100, 20);
            m_statusTypeLabel.TabIndex = 4;
            m_statusTypeLabel.Text = "Status type:";
            m_statusTypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_statusTypeComboBox
            //
            m_statusTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_statusTypeComboBox.Location = new Point(120, 72);
            m_statusTypeComboBox.Name = "m_statusTypeComboBox";
            m_statusTypeComboBox.Size = new Size(150, 21);
            m_statusTypeComboBox.TabIndex = 5;
            //
            // DTCStatusSelectionView
            //
            Controls.Add(m_titleLabel);
            Controls.Add(m_codeLabel);
            Controls.Add(m_codeTextBox);
            Controls.Add(m_statusTypeLabel);
            Controls.Add(m_statusTypeComboBox);
            Name = "DTCStatusSelectionView";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Subscribes to the adaptor's requests for a DTC; call it once.
        /// </summary>
        public void Initialise(DTCStatusAdaptor dtcStatusAdaptor)
        {
            m_dtcStatusAdaptor = dtcStatusAdaptor;
            m_dtcStatusAdaptor.GetDTCStatusCodeEvent += OnGetDTCStatusCode;
        }

        /// <summary>
        /// The code and type given last stay filled in for the next request.
        /// </summary>
        private void OnGetDTCStatusCode(object sender, GetDTCStatusCodeEventArgs e)
        {
            m_waiting = true;
            SetButtonsEnabled();
            // Focus moves to the code box so the user can type at once.
            m_codeTextBox.Focus();
        }

        private void CodeTextBoxOnTextChanged(object sender, EventArgs e)
        {
            SetButtonsEnabled();
        }

        private void OkOnClick(object sender, EventArgs e)
        {
            m_waiting = false;
            SetButtonsEnabled();
            // The code is trimmed, matching the check that enabled OK; for example " P0300 " is
            // sent as "P0300".
            m_dtcStatusAdaptor.SetDTCStatusCode(m_codeTextBox.Text.Trim(), (DTCStatusType)m_statusTypeComboBox.SelectedItem);
        }

        private void CancelOnClick(object sender, EventArgs e)
        {
            m_waiting = false;
            SetButtonsEnabled();
            m_dtcStatusAdaptor.Cancel();
        }

        /// <summary>
        /// The view takes an answer only while a request waits for one; OK also needs a code.
        /// </summary>
        private void SetButtonsEnabled()
        {
            // A code of only spaces trims to length zero, so OK stays disabled.
            YesToolStripButton.Enabled = m_waiting && m_codeTextBox.Text.Trim().Length > 0;
            NoToolStripButton.Enabled = m_waiting;
        }
    }
}
