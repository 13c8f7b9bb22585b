using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Common base of the workspace views: a tool strip at the bottom with a Yes and a No button,
    /// whose text and handlers the derived view sets (a view that needs only one hides the other),
    /// and the view's title control, which is shown in bold.
    /// </summary>
    internal class BaseWorkspaceControl : UserControl
    {
        private ToolStrip m_toolStrip;
        private Control m_titleControl;

        /// <summary>
        /// The confirming button (right-most on the tool strip).
        /// </summary>
        protected ToolStripButton YesToolStripButton;

        /// <summary>
        /// The rejecting button (left of the Yes button).
        /// </summary>
        protected ToolStripButton NoToolStripButton;

        /// <summary>
        /// Creates the view with its tool strip.
        /// </summary>
        public BaseWorkspaceControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_toolStrip = new ToolStrip();
            YesToolStripButton = new ToolStripButton();
            NoToolStripButton = new ToolStripButton();
            m_toolStrip.SuspendLayout();
            SuspendLayout();
            //
            // m_toolStrip
            //
            m_toolStrip.Dock = DockStyle.Bottom;
            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStrip.Items.AddRange(new ToolStripItem[] {
                YesToolStripButton,
                NoToolStripButton});
            m_toolStrip.Location = new Point(0, 287);
            m_toolStrip.Name = "m_toolStrip";
            m_toolStrip.Size = new Size(322, 25);
            m_toolStrip.TabIndex = 0;
            //
            // YesToolStripButton
            //
            YesToolStripButton.Alignment = ToolStripItemAlignment.Right;
            YesToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            YesToolStripButton.Name = "YesToolStripButton";
            YesToolStripButton.Size = new Size(27, 22);
            YesToolStripButton.Text = "Yes";
            //
            // NoToolStripButton
            //
            NoToolStripButton.Alignment = ToolStripItemAlignment.Right;
            NoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            NoToolStripButton.Name = "NoToolStripButton";
            NoToolStripButton.Size = new Size(27, 22);
            NoToolStripButton.Text = "No";
            //
            // BaseWorkspaceControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(m_toolStrip);
            Name = "BaseWorkspaceControl";
            Size = new Size(322, 312);
            m_toolStrip.ResumeLayout(false);
            m_toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The view's title; it is shown in the bold form of the view's font.
        /// </summary>
        protected Control TitleControl
        {
            get { return m_titleControl; }
            set
            {
                m_titleControl = value;
                SetTitleFont();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // ToolStrip does not take its parent's font, so it is copied on every change.
            m_toolStrip.Font = Font;
            SetTitleFont();
        }

        private void SetTitleFont()
        {
            if (m_titleControl != null)
            {
                m_titleControl.Font = new Font(Font, FontStyle.Bold);
                // Mono draws no text in a label shorter than its font's height plus one.
                m_titleControl.Height = Math.Max(m_titleControl.Height, m_titleControl.Font.Height + 1);
            }
        }
    }
}
