/*
 * Shows a modal warning that pairs a caller-supplied reason with four choices and hands the picked
 * choice back as a DataCollectionLimitReachedDialogResult. ShowDialog(string) writes the reason
 * into its label and runs the modal loop. Each button handler stores its choice in m_result before
 * calling Close, and that stored value is what the caller receives.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.PidsDisplay.Dialogs
{
    class DataCollectionLimitReachedDialog : InterruptableModalDialog
    {
        private System.ComponentModel.IContainer components;
        private Button m_clearButton;
        private Button m_saveButton;
        private Button m_continueButton;
        private Label m_reasonLabel;
        private Label m_questionLabel;
        private Button m_exitButton;

        /// <summary>
        /// Returned for any close that skips the buttons.
        /// </summary>
        DataCollectionLimitReachedDialogResult m_result = DataCollectionLimitReachedDialogResult.Continue;

        public DataCollectionLimitReachedDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the label directly, so a later ShowDialog(string) replaces whatever was
        /// set here.
        /// </summary>
        public string Reason
        {
            get { return m_reasonLabel.Text; }
            set { m_reasonLabel.Text = value; }
        }

        /// <summary>
        /// Blocks until a button closes the form, then returns that choice. Escape acts as Continue
        /// and Enter as Save then Clear.
        /// </summary>
        public DataCollectionLimitReachedDialogResult ShowDialog(string reason)
        {
            m_reasonLabel.Text = reason;
            // The DialogResult returned here is discarded; only m_result carries the choice.
            ShowDialog();
            return m_result;
        }

        private void m_clearButton_Click(object sender, System.EventArgs e)
        {
            m_result = DataCollectionLimitReachedDialogResult.Clear;
            Close();
        }

        private void m_saveButton_Click(object sender, System.EventArgs e)
        {
            m_result = DataCollectionLimitReachedDialogResult.SaveThenClear;
            Close();
        }

        /// <summary>
        /// This button also carries DialogResult.Cancel, which ends the modal loop. This handler
        /// still runs first and records the choice.
        /// </summary>
        private void m_continueButton_Click(object sender, System.EventArgs e)
        {
            m_result = DataCollectionLimitReachedDialogResult.Continue;
            Close();
        }

        /// <summary>
        /// Exit also carries DialogResult.Cancel, so this handler's stored value is what tells it
        /// apart from Continue.
        /// </summary>
        private void m_exitButton_Click(object sender, System.EventArgs e)
        {
            m_result = DataCollectionLimitReachedDialogResult.Exit;
            Close();
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it can stay null, hence the check.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs Save, Exit, Continue, Clear, unlike the on-screen order Clear, Save,
        /// Exit, Continue.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_clearButton = new Button();
            this.m_saveButton = new Button();
            this.m_continueButton = new Button();
            this.m_reasonLabel = new Label();
            this.m_questionLabel = new Label();
            this.m_exitButton = new Button();
            this.SuspendLayout();
            //
            // m_clearButton
            //
            this.m_clearButton.Anchor = AnchorStyles.Bottom;
            this.m_clearButton.Location = new Point(60, 308);
            this.m_clearButton.Name = "m_clearButton";
            this.m_clearButton.Size = new Size(100, 23);
            this.m_clearButton.TabIndex = 3;
            this.m_clearButton.Text = "Clear";
            this.m_clearButton.UseVisualStyleBackColor = true;
            this.m_clearButton.Click += this.m_clearButton_Click;
            //
            // m_saveButton
            //
            this.m_saveButton.Anchor = AnchorStyles.Bottom;
            this.m_saveButton.Location = new Point(167, 308);
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.Size = new Size(100, 23);
            this.m_saveButton.TabIndex = 0;
            this.m_saveButton.Text = "Save then Clear";
            this.m_saveButton.UseVisualStyleBackColor = true;
            this.m_saveButton.Click += this.m_saveButton_Click;
            //
            // m_continueButton
            //
            this.m_continueButton.Anchor = AnchorStyles.Bottom;
            this.m_continueButton.DialogResult = DialogResult.Cancel;
            this.m_continueButton.Location = new Point(381, 308);
            this.m_continueButton.Name = "m_continueButton";
            this.m_continueButton.Size = new Size(100, 23);
            this.m_continueButton.TabIndex = 2;
            this.m_continueButton.Text = "Continue";
            this.m_continueButton.UseVisualStyleBackColor = true;
            this.m_continueButton.Click += this.m_continueButton_Click;
            //
            // m_reasonLabel
            //
            this.m_reasonLabel.BackColor = Color.Transparent;
            this.m_reasonLabel.Location = new Point(84, 124);
            this.m_reasonLabel.Name = "m_reasonLabel";
            this.m_reasonLabel.Size = new Size(378, 46);
            this.m_reasonLabel.TabIndex = 3;
            this.m_reasonLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_questionLabel
            //
            this.m_questionLabel.AutoSize = true;
            this.m_questionLabel.BackColor = Color.Transparent;
            this.m_questionLabel.Location = new Point(116, 229);
            this.m_questionLabel.Name = "m_questionLabel";
            this.m_questionLabel.Size = new Size(314, 13);
            this.m_questionLabel.TabIndex = 4;
            this.m_questionLabel.Text = "Do you want to clear the buffer, save the buffer, exit or continue?";
            //
            // m_exitButton
            //
            this.m_exitButton.Anchor = AnchorStyles.Bottom;
            this.m_exitButton.DialogResult = DialogResult.Cancel;
            this.m_exitButton.Location = new Point(274, 308);
            this.m_exitButton.Name = "m_exitButton";
            this.m_exitButton.Size = new Size(100, 23);
            this.m_exitButton.TabIndex = 1;
            this.m_exitButton.Text = "Exit";
            this.m_exitButton.UseVisualStyleBackColor = true;
            this.m_exitButton.Click += this.m_exitButton_Click;
            //
            // DataCollectionLimitReachedDialog
            //
            this.AcceptButton = this.m_saveButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = Properties.Resources.ErrorBackgroundImage;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.m_continueButton;
            this.ClientSize = new Size(546, 366);
            this.ControlBox = false;
            this.Controls.Add(this.m_exitButton);
            this.Controls.Add(this.m_questionLabel);
            this.Controls.Add(this.m_reasonLabel);
            this.Controls.Add(this.m_continueButton);
            this.Controls.Add(this.m_saveButton);
            this.Controls.Add(this.m_clearButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DataItemCollectionLimitReachedDialog";
            this.Text = "Warning!";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
