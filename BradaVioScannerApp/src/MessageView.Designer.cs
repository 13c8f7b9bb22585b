using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    partial class MessageView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_supplementalInformationLabel = new System.Windows.Forms.Label();
            this.m_textLabel = new BradaVio.ScannerApp.ScannerRichTextBox();
            this.SuspendLayout();
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.AutoEllipsis = true;
            this.m_titleLabel.BackColor = System.Drawing.SystemColors.Window;
            this.m_titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_titleLabel.Location = new System.Drawing.Point(0, 37);
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.Size = new System.Drawing.Size(512, 13);
            this.m_titleLabel.TabIndex = 2;
            this.m_titleLabel.Text = "Title";
            this.m_titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_supplementalInformationLabel
            // 
            this.m_supplementalInformationLabel.AutoEllipsis = true;
            this.m_supplementalInformationLabel.BackColor = System.Drawing.SystemColors.Window;
            this.m_supplementalInformationLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_supplementalInformationLabel.Location = new System.Drawing.Point(0, 298);
            this.m_supplementalInformationLabel.Name = "m_supplementalInformationLabel";
            this.m_supplementalInformationLabel.Size = new System.Drawing.Size(512, 14);
            this.m_supplementalInformationLabel.TabIndex = 4;
            this.m_supplementalInformationLabel.Text = "<supplemental information>";
            this.m_supplementalInformationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textLabel
            // 
            this.m_textLabel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_textLabel.BackColor = System.Drawing.SystemColors.Window;
            this.m_textLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_textLabel.Location = new System.Drawing.Point(0, 50);
            this.m_textLabel.Name = "m_textLabel";
            this.m_textLabel.Size = new System.Drawing.Size(512, 248);
            this.m_textLabel.TabIndex = 3;
            // 
            // MessageView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.m_textLabel);
            this.Controls.Add(this.m_supplementalInformationLabel);
            this.Controls.Add(this.m_titleLabel);
            this.Name = "MessageView";
            this.Size = new System.Drawing.Size(512, 312);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_supplementalInformationLabel, 0);
            this.Controls.SetChildIndex(this.m_textLabel, 0);
            this.ResumeLayout(false);

        }

        private Label m_titleLabel;
        private ScannerRichTextBox m_textLabel;
        private Label m_supplementalInformationLabel;

        #endregion
    }
}
