/*
 * Edits the trigger band of one PID's graph. Initialise must run first to fill the picker.
 * SetDataSourceId then selects an id, and the picker's change handler loads that PID's trigger
 * into the controls. Only OK writes anything, and it writes to the PID picked at that moment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Graphs;

namespace BradaVio.ScannerApp.PidsDisplay.Dialogs
{
    /// <summary>
    /// Edits one listed PID's graph: its trigger levels. The user can pick
    /// another listed PID; OK applies the edits to the PID picked.
    /// </summary>
    internal class IndividualGraphPropertiesDialog : InterruptableModalDialog
    {
        private PidsDataDisplaySystem m_displaySystem;
        /// <summary>
        /// Runs parallel to the combo's items: the id at index i is the PID named at combo index i,
        /// so both lists must always be appended together.
        /// </summary>
        private readonly List<int> m_dataItemIds = new List<int>();
        private Label m_itemLabel;
        private ComboBox m_itemComboBox;
        private CheckBox m_triggerCheckBox;
        private Label m_highTriggerLabel;
        private NumericUpDown m_highTriggerUpDown;
        private Label m_lowTriggerLabel;
        private NumericUpDown m_lowTriggerUpDown;
        private Button m_okButton;
        private Button m_cancelButton;

        public IndividualGraphPropertiesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Offers the PIDs listed in the display.
        /// </summary>
        public void Initialise(PidsDataDisplaySystem displaySystem)
        {
            m_displaySystem = displaySystem;
            foreach (int id in displaySystem.DataListFilter)
            {
                m_dataItemIds.Add(id);
                m_itemComboBox.Items.Add(displaySystem.DataSource.GetDataItemName(id));
            }
        }

        /// <summary>
        /// Picks the PID edited.
        /// </summary>
        public void SetDataSourceId(int dataItemId)
        {
            // A PID not yet offered is appended to both lists so it can still be picked; e.g. ids
            // [5, 9] plus 12 become [5, 9, 12], and index 2 is selected.
            if (!m_dataItemIds.Contains(dataItemId))
            {
                m_dataItemIds.Add(dataItemId);
                m_itemComboBox.Items.Add(m_displaySystem.DataSource.GetDataItemName(dataItemId));
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which loads the trigger fields;
            // selecting the index that is already selected raises nothing, so the fields keep
            // their current values.
            m_itemComboBox.SelectedIndex = m_dataItemIds.IndexOf(dataItemId);
        }

        /// <summary>
        /// Gets the PID picked.
        /// </summary>
        public int CurrentDataSourceId
        {
            // Needs an item picked: with SelectedIndex at -1 the list indexer throws.
            get { return m_dataItemIds[m_itemComboBox.SelectedIndex]; }
        }

        private static void SetValue(NumericUpDown upDown, double value)
        {
            // Clamps into the spinner's range before assigning, since NumericUpDown.Value rejects
            // values outside Minimum..Maximum; e.g. 2,500,000 becomes 1,000,000 on these spinners,
            // which are set to ±1,000,000.
            upDown.Value = (decimal)Math.Max((double)upDown.Minimum, Math.Min((double)upDown.Maximum, value));
        }

        private void m_itemComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PidsGraphProperties properties = m_displaySystem.GetGraphPropertiesFor(CurrentDataSourceId);
            PidsGraphDataSourceAdaptor trigger = m_displaySystem.GetDataSourceFor(CurrentDataSourceId);
            AxisRange range = properties.YAxisRange;
            m_triggerCheckBox.Checked = trigger.IsTriggerActive;
            // With no stored trigger position, the spinners start at the Y axis range, so the band
            // covers the whole axis.
            SetValue(m_highTriggerUpDown, trigger.IsTriggerPositionSet ? trigger.HighTriggerPosition : range.Maximum);
            SetValue(m_lowTriggerUpDown, trigger.IsTriggerPositionSet ? trigger.LowTriggerPosition : range.Minimum);
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            PidsGraphDataSourceAdaptor trigger = m_displaySystem.GetDataSourceFor(CurrentDataSourceId);
            trigger.IsTriggerActive = m_triggerCheckBox.Checked;
            // Levels are written only for an active trigger; unchecking the box keeps the old
            // positions in the adaptor.
            if (trigger.IsTriggerActive)
            {
                trigger.HighTriggerPosition = (double)m_highTriggerUpDown.Value;
                trigger.LowTriggerPosition = (double)m_lowTriggerUpDown.Value;
            }
            m_displaySystem.NotifyGraphPropertiesChanged();
        }

        private static void InitializeUpDown(NumericUpDown upDown, string name, int top, int tabIndex)
        {
            upDown.DecimalPlaces = 2;
            upDown.Location = new Point(170, top);
            upDown.Maximum = new decimal(1000000);
            upDown.Minimum = new decimal(-1000000);
            upDown.Name = name;
            upDown.Size = new Size(110, 20);
            upDown.TabIndex = tabIndex;
        }

        private void InitializeComponent()
        {
            this.m_itemLabel = new Label();
            this.m_itemComboBox = new ComboBox();
            this.m_triggerCheckBox = new CheckBox();
            this.m_highTriggerLabel = new Label();
            this.m_highTriggerUpDown = new NumericUpDown();
            this.m_lowTriggerLabel = new Label();
            this.m_lowTriggerUpDown = new NumericUpDown();
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_highTriggerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lowTriggerUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // m_itemLabel
            //
            this.m_itemLabel.AutoSize = true;
            this.m_itemLabel.Location = new Point(12, 15);
            this.m_itemLabel.Name = "m_itemLabel";
            this.m_itemLabel.Text = "Data item";
            //
            // m_itemComboBox
            //
            this.m_itemComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_itemComboBox.Location = new Point(80, 12);
            this.m_itemComboBox.Name = "m_itemComboBox";
            this.m_itemComboBox.Size = new Size(200, 21);
            this.m_itemComboBox.TabIndex = 0;
            this.m_itemComboBox.SelectedIndexChanged += new EventHandler(this.m_itemComboBox_SelectedIndexChanged);
            //
            // m_triggerCheckBox
            //
            this.m_triggerCheckBox.AutoSize = true;
            this.m_triggerCheckBox.Location = new Point(12, 48);
            this.m_triggerCheckBox.Name = "m_triggerCheckBox";
            this.m_triggerCheckBox.TabIndex = 1;
            this.m_triggerCheckBox.Text = "Trigger";
            //
            // m_highTriggerLabel
            //
            this.m_highTriggerLabel.AutoSize = true;
            this.m_highTriggerLabel.Location = new Point(12, 78);
            this.m_highTriggerLabel.Name = "m_highTriggerLabel";
            this.m_highTriggerLabel.Text = "Trigger high level";
            //
            // m_highTriggerUpDown
            //
            InitializeUpDown(this.m_highTriggerUpDown, "m_highTriggerUpDown", 76, 2);
            //
            // m_lowTriggerLabel
            //
            this.m_lowTriggerLabel.AutoSize = true;
            this.m_lowTriggerLabel.Location = new Point(12, 104);
            this.m_lowTriggerLabel.Name = "m_lowTriggerLabel";
            this.m_lowTriggerLabel.Text = "Trigger low level";
            //
            // m_lowTriggerUpDown
            //
            InitializeUpDown(this.m_lowTriggerUpDown, "m_lowTriggerUpDown", 102, 3);
            //
            // m_okButton
            //
            this.m_okButton.DialogResult = DialogResult.OK;
            this.m_okButton.Location = new Point(124, 140);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 4;
            this.m_okButton.Text = "OK";
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            //
            // m_cancelButton
            //
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(205, 140);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 5;
            this.m_cancelButton.Text = "Cancel";
            //
            // IndividualGraphPropertiesDialog
            //
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(292, 176);
            this.Controls.Add(this.m_itemLabel);
            this.Controls.Add(this.m_itemComboBox);
            this.Controls.Add(this.m_triggerCheckBox);
            this.Controls.Add(this.m_highTriggerLabel);
            this.Controls.Add(this.m_highTriggerUpDown);
            this.Controls.Add(this.m_lowTriggerLabel);
            this.Controls.Add(this.m_lowTriggerUpDown);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndividualGraphPropertiesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Data Item Graph Properties";
            ((System.ComponentModel.ISupportInitialize)(this.m_highTriggerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lowTriggerUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
