/*
 * Copies the display system's shared graph settings into the controls, lets the user change them
 * locally, and writes them back only on OK. The colour buttons hold each pending colour in their
 * own BackColor, so Cancel discards every edit because nothing has been written yet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.PidsDisplay.Dialogs
{
    /// <summary>
    /// Edits what every graph shares: colours, grid, axis values, the number of graphs and the
    /// samples a snapshot takes after its trigger. OK applies and saves them to the settings.
    /// </summary>
    internal class SharedGraphPropertiesDialog : InterruptableModalDialog
    {
        private PidsDataDisplaySystem m_displaySystem;
        private Button m_backgroundColorButton;
        private Button m_plotColorButton;
        private CheckBox m_gridCheckBox;
        private CheckBox m_xAxisValuesCheckBox;
        private CheckBox m_yAxisValuesCheckBox;
        private Label m_numberOfGraphsLabel;
        private NumericUpDown m_numberOfGraphsUpDown;
        private Label m_samplesAfterTriggerLabel;
        private NumericUpDown m_samplesAfterTriggerUpDown;
        private Button m_okButton;
        private Button m_cancelButton;
        private ColorDialog m_colorDialog;

        public SharedGraphPropertiesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the display's current shared properties.
        /// </summary>
        public void Initialise(PidsDataDisplaySystem displaySystem)
        {
            m_displaySystem = displaySystem;
            // Colours are looked up by name; the same two keys are written back on OK.
            m_backgroundColorButton.BackColor = displaySystem.SharedGraphProperties.GetColor("Graph Background");
            m_plotColorButton.BackColor = displaySystem.SharedGraphProperties.GetColor("Plot");
            m_gridCheckBox.Checked = displaySystem.SharedGraphProperties.DisplayGrid;
            m_xAxisValuesCheckBox.Checked = displaySystem.SharedGraphProperties.ShowXAxisValues;
            m_yAxisValuesCheckBox.Checked = displaySystem.SharedGraphProperties.ShowYAxisValues;
            // Clamped to the spinner's 1..8 range because an out-of-range Value throws; e.g. 12
            // graphs shows as 8, and OK would then store 8.
            m_numberOfGraphsUpDown.Value = Math.Max(m_numberOfGraphsUpDown.Minimum, Math.Min(m_numberOfGraphsUpDown.Maximum, displaySystem.NumberOfGraphs));
            // Only capped above, at 10,000; the lower bound is the spinner's default of 0.
            m_samplesAfterTriggerUpDown.Value = Math.Min(m_samplesAfterTriggerUpDown.Maximum, displaySystem.SamplesToTakeAfterTrigger);
        }

        /// <summary>
        /// Serves both colour buttons. The sender's BackColor seeds the picker and takes the chosen
        /// colour, and it is left unchanged when the picker is cancelled.
        /// </summary>
        private void ColorButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            m_colorDialog.Color = button.BackColor;
            if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                button.BackColor = m_colorDialog.Color;
            }
        }

        /// <summary>
        /// Applies every setting first, then notifies the display system, then saves the user
        /// settings.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            m_displaySystem.SharedGraphProperties.SetColor("Graph Background", m_backgroundColorButton.BackColor);
            m_displaySystem.SharedGraphProperties.SetColor("Plot", m_plotColorButton.BackColor);
            m_displaySystem.SharedGraphProperties.DisplayGrid = m_gridCheckBox.Checked;
            m_displaySystem.SharedGraphProperties.ShowXAxisValues = m_xAxisValuesCheckBox.Checked;
            m_displaySystem.SharedGraphProperties.ShowYAxisValues = m_yAxisValuesCheckBox.Checked;
            // The decimal values are cast to int; these spinners have no decimal places, so
            // nothing is lost.
            m_displaySystem.NumberOfGraphs = (int)m_numberOfGraphsUpDown.Value;
            m_displaySystem.SamplesToTakeAfterTrigger = (int)m_samplesAfterTriggerUpDown.Value;
            m_displaySystem.NotifyGraphPropertiesChanged();
            m_displaySystem.SaveUserSettings();
        }

        private void InitializeComponent()
        {
            this.m_backgroundColorButton = new Button();
            this.m_plotColorButton = new Button();
            this.m_gridCheckBox = new CheckBox();
            this.m_xAxisValuesCheckBox = new CheckBox();
            this.m_yAxisValuesCheckBox = new CheckBox();
            this.m_numberOfGraphsLabel = new Label();
            this.m_numberOfGraphsUpDown = new NumericUpDown();
            this.m_samplesAfterTriggerLabel = new Label();
            this.m_samplesAfterTriggerUpDown = new NumericUpDown();
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.m_colorDialog = new ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.m_numberOfGraphsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_samplesAfterTriggerUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // m_backgroundColorButton
            //
            this.m_backgroundColorButton.Location = new Point(12, 12);
            this.m_backgroundColorButton.Name = "m_backgroundColorButton";
            this.m_backgroundColorButton.Size = new Size(130, 23);
            this.m_backgroundColorButton.TabIndex = 0;
            this.m_backgroundColorButton.Text = "Background Colour...";
            this.m_backgroundColorButton.Click += new EventHandler(this.ColorButton_Click);
            //
            // m_plotColorButton
            //
            this.m_plotColorButton.Location = new Point(152, 12);
            this.m_plotColorButton.Name = "m_plotColorButton";
            this.m_plotColorButton.Size = new Size(130, 23);
            this.m_plotColorButton.TabIndex = 1;
            this.m_plotColorButton.Text = "Plot Colour...";
            this.m_plotColorButton.Click += new EventHandler(this.ColorButton_Click);
            //
            // m_gridCheckBox
            //
            this.m_gridCheckBox.AutoSize = true;
            this.m_gridCheckBox.Location = new Point(12, 48);
            this.m_gridCheckBox.Name = "m_gridCheckBox";
            this.m_gridCheckBox.TabIndex = 2;
            this.m_gridCheckBox.Text = "Display grid";
            //
            // m_xAxisValuesCheckBox
            //
            this.m_xAxisValuesCheckBox.AutoSize = true;
            this.m_xAxisValuesCheckBox.Location = new Point(12, 74);
            this.m_xAxisValuesCheckBox.Name = "m_xAxisValuesCheckBox";
            this.m_xAxisValuesCheckBox.TabIndex = 3;
            this.m_xAxisValuesCheckBox.Text = "Show X axis values";
            //
            // m_yAxisValuesCheckBox
            //
            this.m_yAxisValuesCheckBox.AutoSize = true;
            this.m_yAxisValuesCheckBox.Location = new Point(12, 100);
            this.m_yAxisValuesCheckBox.Name = "m_yAxisValuesCheckBox";
            this.m_yAxisValuesCheckBox.TabIndex = 4;
            this.m_yAxisValuesCheckBox.Text = "Show Y axis values";
            //
            // m_numberOfGraphsLabel
            //
            this.m_numberOfGraphsLabel.AutoSize = true;
            this.m_numberOfGraphsLabel.Location = new Point(12, 134);
            this.m_numberOfGraphsLabel.Name = "m_numberOfGraphsLabel";
            this.m_numberOfGraphsLabel.Text = "Number of graphs";
            //
            // m_numberOfGraphsUpDown
            //
            this.m_numberOfGraphsUpDown.Location = new Point(182, 132);
            this.m_numberOfGraphsUpDown.Maximum = new decimal(8);
            this.m_numberOfGraphsUpDown.Minimum = new decimal(1);
            this.m_numberOfGraphsUpDown.Name = "m_numberOfGraphsUpDown";
            this.m_numberOfGraphsUpDown.Size = new Size(100, 20);
            this.m_numberOfGraphsUpDown.TabIndex = 5;
            this.m_numberOfGraphsUpDown.Value = new decimal(4);
            //
            // m_samplesAfterTriggerLabel
            //
            this.m_samplesAfterTriggerLabel.AutoSize = true;
            this.m_samplesAfterTriggerLabel.Location = new Point(12, 164);
            this.m_samplesAfterTriggerLabel.Name = "m_samplesAfterTriggerLabel";
            this.m_samplesAfterTriggerLabel.Text = "Samples after trigger";
            //
            // m_samplesAfterTriggerUpDown
            //
            this.m_samplesAfterTriggerUpDown.Location = new Point(182, 162);
            this.m_samplesAfterTriggerUpDown.Maximum = new decimal(10000);
            this.m_samplesAfterTriggerUpDown.Name = "m_samplesAfterTriggerUpDown";
            this.m_samplesAfterTriggerUpDown.Size = new Size(100, 20);
            this.m_samplesAfterTriggerUpDown.TabIndex = 6;
            //
            // m_okButton
            //
            this.m_okButton.DialogResult = DialogResult.OK;
            this.m_okButton.Location = new Point(126, 200);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 7;
            this.m_okButton.Text = "OK";
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            //
            // m_cancelButton
            //
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(207, 200);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 8;
            this.m_cancelButton.Text = "Cancel";
            //
            // SharedGraphPropertiesDialog
            //
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(294, 236);
            this.Controls.Add(this.m_backgroundColorButton);
            this.Controls.Add(this.m_plotColorButton);
            this.Controls.Add(this.m_gridCheckBox);
            this.Controls.Add(this.m_xAxisValuesCheckBox);
            this.Controls.Add(this.m_yAxisValuesCheckBox);
            this.Controls.Add(this.m_numberOfGraphsLabel);
            this.Controls.Add(this.m_numberOfGraphsUpDown);
            this.Controls.Add(this.m_samplesAfterTriggerLabel);
            this.Controls.Add(this.m_samplesAfterTriggerUpDown);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SharedGraphPropertiesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Graph Properties";
            ((System.ComponentModel.ISupportInitialize)(this.m_numberOfGraphsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_samplesAfterTriggerUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
