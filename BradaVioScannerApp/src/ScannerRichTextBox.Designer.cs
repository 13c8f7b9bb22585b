using System.Drawing.Text;

namespace BradaVio.ScannerApp
{
    internal class ScannerRichTextBox : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser m_webBrowser;
        private string m_taggedText = string.Empty;
        private string m_htmlText;
        private readonly string m_watermarkImageFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".gif");
        private System.Windows.Forms.HorizontalAlignment m_alignment;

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
            System.IO.File.Delete(m_watermarkImageFilename);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_webBrowser = new System.Windows.Forms.WebBrowser();
            SuspendLayout();
            // 
            // m_webBrowser
            // 
            m_webBrowser.AllowNavigation = false;
            m_webBrowser.AllowWebBrowserDrop = false;
            m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            m_webBrowser.IsWebBrowserContextMenuEnabled = false;
            m_webBrowser.Location = new System.Drawing.Point(0, 0);
            m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            m_webBrowser.Name = "m_webBrowser";
            m_webBrowser.ScriptErrorsSuppressed = true;
            m_webBrowser.ScrollBarsEnabled = false;
            m_webBrowser.Size = new System.Drawing.Size(150, 150);
            m_webBrowser.TabIndex = 0;
            m_webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // ScannerRichTextBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_webBrowser);
            Name = "ScannerRichTextBox";
            ResumeLayout(false);
        }

        #endregion

        public ScannerRichTextBox()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public override string Text
        {
            get
            {
                return m_taggedText;
            }
            set
            {
                m_taggedText = value;
                FormatTaggedText();
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public System.Drawing.Bitmap WatermarkImage
        {
            set
            {
                value.Save(m_watermarkImageFilename, System.Drawing.Imaging.ImageFormat.Gif);
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.HorizontalAlignment Alignment
        {
            get
            {
                return m_alignment;
            }
            set
            {
                m_alignment = value;
                if (!string.IsNullOrEmpty(m_taggedText))
                {
                    FormatTaggedText();
                }
            }
        }

        private void FormatTaggedText()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(System.Web.HttpUtility.HtmlEncode(m_taggedText));
            stringBuilder = stringBuilder.Replace("&lt;EM&gt;", "<strong style=\"color:red\">");
            stringBuilder = stringBuilder.Replace("&lt;/EM&gt;", "</strong>");
            stringBuilder = stringBuilder.Replace("&lt;em&gt;", "<strong style=\"color:red\">");
            stringBuilder = stringBuilder.Replace("&lt;/em&gt;", "</strong>");
            stringBuilder = stringBuilder.Replace("\n", "<br>");
            stringBuilder.Insert(0, "<html><head><style type=\"text/css\">body {margin:0px;}#bg_image {width: 100%;height: 100%;left: 0px;top: 0px;position: absolute;z-index: 0;}#contents {width: 100%;height: 100%;left: 0px;top: 0px;position: absolute;z-index: 1;}</style></head><body style=\"font-family:'" + Font.FontFamily.Name + "'; font-size:" + Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt;\"><div id=\"bg_image\"><img src=\"" + m_watermarkImageFilename + "\" style=\"width: 98%; height: 100%;\"></div><div id=\"contents\" align=\"" + (m_alignment == System.Windows.Forms.HorizontalAlignment.Center ? "center" : "left") + "\"><br>");
            stringBuilder.Append("</div></body></html>");
            m_htmlText = stringBuilder.ToString();
            m_webBrowser.Navigated -= webBrowserNavigated;
            m_webBrowser.Navigated += webBrowserNavigated;
            m_webBrowser.Navigate("about:blank");
        }

        private void webBrowserNavigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            m_webBrowser.Document.Write(m_htmlText);
            m_webBrowser.Navigated -= webBrowserNavigated;
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            if (!string.IsNullOrEmpty(m_taggedText))
            {
                FormatTaggedText();
            }
        }
    }
}
