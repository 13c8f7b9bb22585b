/*
 * Shows a fixed-size dialog with one Metric/Imperial drop-down list for each of four quantities:
 * temperature, speed, air pressure and other pressure. The constructor copies the adaptor's four
 * current unit values into the lists, and the OK click copies the four selections back. Cancel has
 * no handler, so the adaptor keeps its values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.UnitsSetup;

namespace BradaVio.ScannerApp.PidsDisplay.Dialogs
{
    /// <summary>
    /// Lets the user show each quantity in metric or imperial units; OK stores the choices in the
    /// scanner's settings, which the kernel reads when a data stream starts.
    /// </summary>
    internal class UnitsSetupDialog : InterruptableModalDialog
    {
        private readonly UnitsSetupAdaptor m_unitsSetupAdaptor;
        private Label m_temperatureLabel;
        private Label m_speedLabel;
        private Label m_airPressureLabel;
        private Label m_otherPressureLabel;
        private ComboBox m_temperatureComboBox;
        private ComboBox m_speedComboBox;
        private ComboBox m_airPressureComboBox;
        private ComboBox m_otherPressureComboBox;
        private Button m_okButton;
        private Button m_cancelButton;

        public UnitsSetupDialog(UnitsSetupAdaptor unitsSetupAdaptor)
        {
            InitializeComponent();
            m_unitsSetupAdaptor = unitsSetupAdaptor;
            // Each enum value is used directly as the list index, so it must be 0 or 1 because
            // each list has two items. A value of 1 selects Imperial, and any other value makes
            // this assignment throw.
            m_temperatureComboBox.SelectedIndex = (int)unitsSetupAdaptor.TemperatureUnits;
            m_speedComboBox.SelectedIndex = (int)unitsSetupAdaptor.SpeedUnits;
            m_airPressureComboBox.SelectedIndex = (int)unitsSetupAdaptor.AirPressureUnits;
            m_otherPressureComboBox.SelectedIndex = (int)unitsSetupAdaptor.OtherPressureUnits;
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // This also runs on Enter, because OK is the form's accept button. The constructor's
            // selections keep each index at 0 or 1, which casts back to the same UnitType values.
            m_unitsSetupAdaptor.TemperatureUnits = (UnitType)m_temperatureComboBox.SelectedIndex;
            m_unitsSetupAdaptor.SpeedUnits = (UnitType)m_speedComboBox.SelectedIndex;
            m_unitsSetupAdaptor.AirPressureUnits = (UnitType)m_airPressureComboBox.SelectedIndex;
            m_unitsSetupAdaptor.OtherPressureUnits = (UnitType)m_otherPressureComboBox.SelectedIndex;
        }

        private void InitializeComponent()
        {
            this.m_temperatureLabel = new Label();
            this.m_speedLabel = new Label();
            this.m_airPressureLabel = new Label();
            this.m_otherPressureLabel = new Label();
            this.m_temperatureComboBox = new ComboBox();
            this.m_speedComboBox = new ComboBox();
            this.m_airPressureComboBox = new ComboBox();
            this.m_otherPressureComboBox = new ComboBox();
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.SuspendLayout();
            //
            // m_temperatureLabel
            //
            this.m_temperatureLabel.AutoSize = true;
            this.m_temperatureLabel.Location = new Point(12, 15);
            this.m_temperatureLabel.Name = "m_temperatureLabel";
            this.m_temperatureLabel.Text = "Temperature";
            //
            // m_speedLabel
            //
            this.m_speedLabel.AutoSize = true;
            this.m_speedLabel.Location = new Point(12, 45);
            this.m_speedLabel.Name = "m_speedLabel";
            this.m_speedLabel.Text = "Speed";
            //
            // m_airPressureLabel
            //
            this.m_airPressureLabel.AutoSize = true;
            this.m_airPressureLabel.Location = new Point(12, 75);
            this.m_airPressureLabel.Name = "m_airPressureLabel";
            this.m_airPressureLabel.Text = "Air pressure";
            //
            // m_otherPressureLabel
            //
            this.m_otherPressureLabel.AutoSize = true;
            this.m_otherPressureLabel.Location = new Point(12, 105);
            this.m_otherPressureLabel.Name = "m_otherPressureLabel";
            this.m_otherPressureLabel.Text = "Other pressure";
            //
            // m_temperatureComboBox
            //
            this.m_temperatureComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_temperatureComboBox.Items.AddRange(new object[] { "Metric", "Imperial" });
            this.m_temperatureComboBox.Location = new Point(120, 12);
            this.m_temperatureComboBox.Name = "m_temperatureComboBox";
            this.m_temperatureComboBox.Size = new Size(120, 21);
            this.m_temperatureComboBox.TabIndex = 0;
            //
            // m_speedComboBox
            //
            this.m_speedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_speedComboBox.Items.AddRange(new object[] { "Metric", "Imperial" });
            this.m_speedComboBox.Location = new Point(120, 42);
            this.m_speedComboBox.Name = "m_speedComboBox";
            this.m_speedComboBox.Size = new Size(120, 21);
            this.m_speedComboBox.TabIndex = 1;
            //
            // m_airPressureComboBox
            //
            this.m_airPressureComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_airPressureComboBox.Items.AddRange(new object[] { "Metric", "Imperial" });
            this.m_airPressureComboBox.Location = new Point(120, 72);
            this.m_airPressureComboBox.Name = "m_airPressureComboBox";
            this.m_airPressureComboBox.Size = new Size(120, 21);
            this.m_airPressureComboBox.TabIndex = 2;
            //
            // m_otherPressureComboBox
            //
            this.m_otherPressureComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_otherPressureComboBox.Items.AddRange(new object[] { "Metric", "Imperial" });
            this.m_otherPressureComboBox.Location = new Point(120, 102);
            this.m_otherPressureComboBox.Name = "m_otherPressureComboBox";
            this.m_otherPressureComboBox.Size = new Size(120, 21);
            this.m_otherPressureComboBox.TabIndex = 3;
            //
            // m_okButton
            //
            this.m_okButton.DialogResult = DialogResult.OK;
            this.m_okButton.Location = new Point(84, 140);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 4;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            //
            // m_cancelButton
            //
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(165, 140);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 5;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            //
            // UnitsSetupDialog
            //
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(254, 176);
            this.Controls.Add(this.m_temperatureLabel);
            this.Controls.Add(this.m_speedLabel);
            this.Controls.Add(this.m_airPressureLabel);
            this.Controls.Add(this.m_otherPressureLabel);
            this.Controls.Add(this.m_temperatureComboBox);
            this.Controls.Add(this.m_speedComboBox);
            this.Controls.Add(this.m_airPressureComboBox);
            this.Controls.Add(this.m_otherPressureComboBox);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitsSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Units Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
