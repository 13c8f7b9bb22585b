using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the 17 characters of a VIN in a fixed-width font; an unknown character shows as a dash.
    /// </summary>
    internal class VINDisplayControl : UserControl
    {
        private const int VIN_LENGTH = 17;

        private System.ComponentModel.IContainer components = null;
        private Label m_vinLabel;

        /// <summary>
        /// Creates the control.
        /// </summary>
        public VINDisplayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the VIN: missing characters, and "-" or "?" ones, show as dashes.
        /// </summary>
        /// <param name="vin">The VIN or VIN mask; null shows only dashes.</param>
        /// <param name="fontSize">The font size in points.</param>
        public void ShowVIN(string vin, float fontSize)
        {
            char[] characters = new string('-', VIN_LENGTH).ToCharArray();
            for (int i = 0; vin != null && i < vin.Length && i < VIN_LENGTH; i++)
            {
                if (vin[i] != '?' && !char.IsWhiteSpace(vin[i]))
                {
                    characters[i] = vin[i];
                }
            }
            m_vinLabel.Text = "VIN: " + new string(characters);
            Redraw(fontSize);
        }

        /// <summary>
        /// Draws the VIN again in this font size.
        /// </summary>
        /// <param name="fontSize">The font size in points.</param>
        public void Redraw(float fontSize)
        {
            if (m_vinLabel.Font.Size != fontSize)
            {
                m_vinLabel.Font = new Font(FontFamily.GenericMonospace, fontSize, FontStyle.Bold);
            }
            Invalidate(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_vinLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_vinLabel
            // 
            this.m_vinLabel.AutoSize = true;
            this.m_vinLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_vinLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8.25F, System.Drawing.FontStyle.Bold);
            this.m_vinLabel.Location = new System.Drawing.Point(0, 0);
            this.m_vinLabel.Name = "m_vinLabel";
            this.m_vinLabel.Size = new System.Drawing.Size(175, 13);
            this.m_vinLabel.TabIndex = 0;
            this.m_vinLabel.Text = "VIN: -----------------";
            // 
            // VINDisplayControl
            // 
            this.Controls.Add(this.m_vinLabel);
            this.Name = "VINDisplayControl";
            this.Size = new System.Drawing.Size(300, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
