using BradaVio.ScannerBridge;

namespace BradaVio.ScannerApp.PrintingAndImageSaving
{
    partial class PrintProperties
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_fitToPageCheckBox = new System.Windows.Forms.CheckBox();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_printButton = new System.Windows.Forms.Button();
            this.m_installedPrintersComboBox = new System.Windows.Forms.ComboBox();
            this.m_printerLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_fitToPageCheckBox
            // 
            this.m_fitToPageCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_fitToPageCheckBox.AutoSize = true;
            this.m_fitToPageCheckBox.Checked = true;
            this.m_fitToPageCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_fitToPageCheckBox.Location = new System.Drawing.Point(190, 47);
            this.m_fitToPageCheckBox.Name = "m_fitToPageCheckBox";
            this.m_fitToPageCheckBox.Size = new System.Drawing.Size(81, 17);
            this.m_fitToPageCheckBox.TabIndex = 0;
            this.m_fitToPageCheckBox.Text = "Fit To Page";
            this.m_fitToPageCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(386, 80);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 22);
            this.m_cancelButton.TabIndex = 1;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_printButton
            // 
            this.m_printButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_printButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_printButton.Location = new System.Drawing.Point(12, 80);
            this.m_printButton.Name = "m_printButton";
            this.m_printButton.Size = new System.Drawing.Size(75, 22);
            this.m_printButton.TabIndex = 2;
            this.m_printButton.Text = "Print";
            this.m_printButton.UseVisualStyleBackColor = true;
            // 
            // m_installedPrintersComboBox
            // 
            this.m_installedPrintersComboBox.FormattingEnabled = true;
            this.m_installedPrintersComboBox.Location = new System.Drawing.Point(88, 12);
            this.m_installedPrintersComboBox.Name = "m_installedPrintersComboBox";
            this.m_installedPrintersComboBox.Size = new System.Drawing.Size(373, 21);
            this.m_installedPrintersComboBox.TabIndex = 3;
            // 
            // m_printerLabel
            // 
            this.m_printerLabel.AutoSize = true;
            this.m_printerLabel.Location = new System.Drawing.Point(12, 16);
            this.m_printerLabel.Name = "m_printerLabel";
            this.m_printerLabel.Size = new System.Drawing.Size(70, 13);
            this.m_printerLabel.TabIndex = 4;
            this.m_printerLabel.Text = "Select Printer";
            // 
            // PrintProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 115);
            this.ControlBox = false;
            this.Controls.Add(this.m_printerLabel);
            this.Controls.Add(this.m_installedPrintersComboBox);
            this.Controls.Add(this.m_printButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_fitToPageCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintProperties";
            this.ShowInTaskbar = false;
            this.Text = "Print Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox m_fitToPageCheckBox;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_printButton;
        private System.Windows.Forms.ComboBox m_installedPrintersComboBox;
        private System.Windows.Forms.Label m_printerLabel;
    }
}
