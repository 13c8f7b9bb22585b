using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.ScannerBridge.LegacyDisplay;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the legacy LCD's lines and, below them, one coloured lamp per LED (green when lit,
    /// grey when out).
    /// </summary>
    internal class LCDView : UserControl
    {
        private Label m_lcdLabel;
        private FlowLayoutPanel m_ledPanel;

        /// <summary>
        /// Creates an empty LCD; Initialise connects it to the adaptors.
        /// </summary>
        public LCDView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_lcdLabel = new Label();
            m_ledPanel = new FlowLayoutPanel();
            SuspendLayout();
            //
            // m_lcdLabel
            //
            m_lcdLabel.BorderStyle = BorderStyle.FixedSingle;
            m_lcdLabel.Dock = DockStyle.Fill;
            m_lcdLabel.Font = new Font(FontFamily.GenericMonospace, 12F);
            m_lcdLabel.Location = new Point(0, 0);
            m_lcdLabel.Name = "m_lcdLabel";
            m_lcdLabel.Size = new Size(322, 281);
            m_lcdLabel.TabIndex = 0;
            m_lcdLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_ledPanel
            //
            m_ledPanel.Dock = DockStyle.Bottom;
            m_ledPanel.Location = new Point(0, 281);
            m_ledPanel.Name = "m_ledPanel";
            m_ledPanel.Size = new Size(322, 32);
            m_ledPanel.TabIndex = 1;
            //
            // LCDView
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_lcdLabel);
            Controls.Add(m_ledPanel);
            Name = "LCDView";
            Size = new Size(322, 313);
            ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to the LCD's and the LEDs' changes; call it once.
        /// </summary>
        public void Initialise(LCDAdaptor lcdAdaptor, LEDAdaptor ledAdaptor)
        {
            lcdAdaptor.LCDChanged += OnLCDChanged;
            ledAdaptor.LEDUpdated += OnLEDUpdated;
        }

        private void OnLCDChanged(object sender, LCDChangedEventArgs e)
        {
            m_lcdLabel.Text = string.Join(Environment.NewLine, e.LCD.Lines);
        }

        /// <summary>
        /// One lamp (a small label numbered from 1) is made per LED the first time the states come.
        /// </summary>
        private void OnLEDUpdated(object sender, LEDUpdatedEventArgs e)
        {
            bool[] status = e.LEDStatus;
            if (m_ledPanel.Controls.Count != status.Length)
            {
                m_ledPanel.Controls.Clear();
                for (int i = 0; i < status.Length; i++)
                {
                    Label lamp = new Label();
                    lamp.BorderStyle = BorderStyle.FixedSingle;
                    lamp.Name = "m_led" + (i + 1);
                    lamp.Size = new Size(24, 24);
                    lamp.Text = (i + 1).ToString();
                    lamp.TextAlign = ContentAlignment.MiddleCenter;
                    m_ledPanel.Controls.Add(lamp);
                }
            }
            for (int i = 0; i < status.Length; i++)
            {
                m_ledPanel.Controls[i].BackColor = status[i] ? Color.LimeGreen : Color.DarkGray;
            }
        }
    }
}
