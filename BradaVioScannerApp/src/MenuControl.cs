using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using Menu = BradaVio.ScannerBridge.Menus.Menu;
using MenuItem = BradaVio.ScannerBridge.Menus.MenuItem;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows one menu: its title above its options, the option already chosen highlighted. A click
    /// on an option (or Enter) chooses it. Once an option is chosen, a click on the title raises
    /// OptionSelected with SelectedIndex -1 so a view can go back to the menu; the title takes the
    /// click even while the control is disabled (the click then reaches the parent).
    /// </summary>
    internal class MenuControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label m_titleLabel;
        private ListBox m_optionsListBox;

        private List<MenuItem> m_menuItems = new List<MenuItem>();
        private long m_id;
        private SenderType m_senderType = SenderType.Scanner;
        private int m_selectedIndex = -1;
        private Control m_parent;

        /// <summary>
        /// Raised when an option is chosen or the title of an answered menu is clicked.
        /// </summary>
        public event EventHandler<OptionSelectedEventArgs> OptionSelected;

        /// <summary>
        /// Creates the control.
        /// </summary>
        public MenuControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The menu's id.
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// The menu's title.
        /// </summary>
        public string Title
        {
            get { return m_titleLabel.Text; }
        }

        /// <summary>
        /// The index of the option chosen, or -1.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
        }

        /// <summary>
        /// AutoNavigation when the menu came with its option already chosen, else Scanner.
        /// </summary>
        public SenderType SenderType
        {
            get { return m_senderType; }
        }

        /// <summary>
        /// Shows the menu and sizes the control to it.
        /// </summary>
        /// <param name="menu">The menu.</param>
        /// <param name="selectedItems">The options already chosen for it, or null.</param>
        public void PopulateMenuList(Menu menu, List<MenuItem> selectedItems)
        {
            m_id = menu.Id;
            m_titleLabel.Text = menu.Title;
            m_menuItems = menu.MenuItems;
            m_optionsListBox.BeginUpdate();
            m_optionsListBox.Items.Clear();
            foreach (MenuItem item in m_menuItems)
            {
                m_optionsListBox.Items.Add(item.OptionDescription);
            }
            m_optionsListBox.EndUpdate();

            bool chosen = selectedItems != null && selectedItems.Count > 0;
            m_senderType = chosen ? SenderType.AutoNavigation : SenderType.Scanner;
            m_selectedIndex = chosen ? selectedItems[0].Id : -1;
            m_optionsListBox.SelectedIndex = m_selectedIndex;

            m_titleLabel.Height = m_titleLabel.PreferredHeight + 6;
            AutoFit(m_titleLabel.Height + m_optionsListBox.ItemHeight * m_menuItems.Count + 8);
        }

        /// <summary>
        /// Sizes the control to the height and to its widest option (and title).
        /// </summary>
        /// <param name="availableHeight">The height in pixels.</param>
        public void AutoFit(int availableHeight)
        {
            m_titleLabel.Height = m_titleLabel.PreferredHeight + 6;
            int width = TextRenderer.MeasureText(m_titleLabel.Text, m_titleLabel.Font).Width;
            foreach (MenuItem item in m_menuItems)
            {
                width = Math.Max(width, TextRenderer.MeasureText(item.OptionDescription, Font).Width);
            }
            if (m_optionsListBox.ItemHeight * m_menuItems.Count > availableHeight - m_titleLabel.Height - 4)
            {
                width += SystemInformation.VerticalScrollBarWidth;
            }
            Size = new Size(width + 16, availableHeight);
        }

        /// <summary>
        /// Follows the parent, which takes the clicks while the control is disabled.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (m_parent != null)
            {
                m_parent.MouseClick -= ParentOnMouseClick;
            }
            m_parent = Parent;
            if (m_parent != null)
            {
                m_parent.MouseClick += ParentOnMouseClick;
            }
            base.OnParentChanged(e);
        }

        private void ParentOnMouseClick(object sender, MouseEventArgs e)
        {
            // The handler may still run once after an earlier handler removed this control.
            Control parent = (Control)sender;
            if (Parent == parent && !Enabled && m_titleLabel.RectangleToScreen(m_titleLabel.ClientRectangle).Contains(parent.PointToScreen(e.Location)))
            {
                TitleLabelOnClick(sender, e);
            }
        }

        private void TitleLabelOnClick(object sender, EventArgs e)
        {
            if (m_selectedIndex >= 0 && OptionSelected != null)
            {
                OptionSelected(this, new OptionSelectedEventArgs(m_menuItems[m_selectedIndex], m_id, m_senderType, -1));
            }
        }

        private void OptionsListBoxOnMouseClick(object sender, MouseEventArgs e)
        {
            Choose(m_optionsListBox.IndexFromPoint(e.Location));
        }

        private void OptionsListBoxOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Choose(m_optionsListBox.SelectedIndex);
            }
        }

        private void Choose(int index)
        {
            if (index < 0 || index >= m_menuItems.Count)
            {
                return;
            }
            m_selectedIndex = index;
            m_optionsListBox.SelectedIndex = index;
            if (OptionSelected != null)
            {
                OptionSelected(this, new OptionSelectedEventArgs(m_menuItems[index], m_id, m_senderType, index));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_parent != null)
                {
                    m_parent.MouseClick -= ParentOnMouseClick;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_optionsListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_titleLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_titleLabel.Location = new System.Drawing.Point(0, 0);
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.Size = new System.Drawing.Size(150, 19);
            this.m_titleLabel.TabIndex = 0;
            this.m_titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_titleLabel.Click += new System.EventHandler(this.TitleLabelOnClick);
            // 
            // m_optionsListBox
            // 
            this.m_optionsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_optionsListBox.IntegralHeight = false;
            this.m_optionsListBox.Location = new System.Drawing.Point(0, 19);
            this.m_optionsListBox.Name = "m_optionsListBox";
            this.m_optionsListBox.Size = new System.Drawing.Size(150, 131);
            this.m_optionsListBox.TabIndex = 1;
            this.m_optionsListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OptionsListBoxOnMouseClick);
            this.m_optionsListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OptionsListBoxOnKeyDown);
            // 
            // MenuControl
            // 
            this.Controls.Add(this.m_optionsListBox);
            this.Controls.Add(this.m_titleLabel);
            this.Name = "MenuControl";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);
        }
    }
}
