/*
 * Shows Core menus from a MenuAdaptor as a list and passes the user's choice or a back request to
 * the adaptor. Initialise subscribes to MenuAvailable. While Active is true, each Core menu
 * refills the title, the instruction and the list, and enables answering. Select, a double-click
 * or Back disables answering again before calling the adaptor. The shown menu is kept so that a
 * list position maps back to its MenuItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.Menus;

using Menu = BradaVio.ScannerBridge.Menus.Menu;
using MenuItem = BradaVio.ScannerBridge.Menus.MenuItem;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the kernel's Core menus in the workspace as a list of options. Yes chooses the
    /// selected option, No goes back; either answer disables the view until the next menu.
    /// </summary>
    internal class WorkspaceMenuView : BaseWorkspaceControl
    {
        private MenuAdaptor m_menuAdaptor;
        /// <summary>
        /// The menu last shown. List positions match its MenuItems in order, and SelectOnClick
        /// relies on that.
        /// </summary>
        private Menu m_menu;
        private bool m_active;
        private Label m_titleLabel;
        private Label m_instructionLabel;
        private ListBox m_optionsListBox;

        /// <summary>
        /// Creates the view; Initialise connects it to the menu adaptor.
        /// </summary>
        public WorkspaceMenuView()
        {
            InitializeComponent();

            YesToolStripButton.Text = "Select";
            YesToolStripButton.Click += SelectOnClick;
            NoToolStripButton.Text = "Back";
            NoToolStripButton.Click += BackOnClick;
            TitleControl = m_titleLabel;
            // No menu has arrived yet, so there is nothing to answer.
            SetAnswerEnabled(false);
        }

        private void InitializeComponent()
        {
            m_titleLabel = new Label();
            m_instructionLabel = new Label();
            m_optionsListBox = new ListBox();
            SuspendLayout();
            //
            // m_titleLabel
            //
            m_titleLabel.AutoEllipsis = true;
            m_titleLabel.Dock = DockStyle.Top;
            m_titleLabel.Location = new Point(0, 0);
            m_titleLabel.Name = "m_titleLabel";
            m_titleLabel.Size = new Size(322, 20);
            m_titleLabel.TabIndex = 1;
            m_titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_instructionLabel
            //
            m_instructionLabel.AutoEllipsis = true;
            m_instructionLabel.Dock = DockStyle.Top;
            m_instructionLabel.Location = new Point(0, 20);
            m_instructionLabel.Name = "m_instructionLabel";
            m_instructionLabel.Size = new Size(322, 20);
            m_instructionLabel.TabIndex = 2;
            m_instructionLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_optionsListBox
            //
            m_optionsListBox.BorderStyle = BorderStyle.None;
            m_optionsListBox.Dock = DockStyle.Fill;
            m_optionsListBox.IntegralHeight = false;
            m_optionsListBox.Location = new Point(0, 40);
            m_optionsListBox.Name = "m_optionsListBox";
            m_optionsListBox.Size = new Size(322, 247);
            m_optionsListBox.TabIndex = 3;
            m_optionsListBox.DoubleClick += SelectOnClick;
            //
            // WorkspaceMenuView
            //
            Controls.Add(m_optionsListBox);
            Controls.Add(m_instructionLabel);
            Controls.Add(m_titleLabel);
            Name = "WorkspaceMenuView";
            Controls.SetChildIndex(m_titleLabel, 0);
            Controls.SetChildIndex(m_instructionLabel, 0);
            Controls.SetChildIndex(m_optionsListBox, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Whether Core menus are shown here; while false they are ignored.
        /// </summary>
        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        /// <summary>
        /// Subscribes to the menu adaptor's menus; call it once.
        /// </summary>
        public void Initialise(MenuAdaptor menuAdaptor)
        {
            m_menuAdaptor = menuAdaptor;
            m_menuAdaptor.MenuAvailable += OnMenuAvailable;
        }

        private void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            // Menus from other senders, and any menu while inactive, are ignored, and the previous
            // menu stays on screen.
            if (!m_active || e.SenderType != SenderType.Core)
            {
                return;
            }
            m_menu = e.Menu;
            m_titleLabel.Text = m_menu.Title;
            m_instructionLabel.Text = m_menu.Instruction;
            m_optionsListBox.Items.Clear();
            foreach (MenuItem item in m_menu.MenuItems)
            {
                m_optionsListBox.Items.Add(item.OptionDescription);
            }
            if (m_optionsListBox.Items.Count > 0)
            {
                // Preselects the first option so Select works without a click. An empty menu
                // leaves the index at -1, and then only Back can answer.
                m_optionsListBox.SelectedIndex = 0;
            }
            SetAnswerEnabled(true);
        }

        private void SelectOnClick(object sender, EventArgs e)
        {
            if (m_optionsListBox.SelectedIndex < 0)
            {
                return;
            }
            // Disables answering before calling the adaptor, so another click or double-click
            // cannot answer the same menu twice.
            SetAnswerEnabled(false);
            m_menuAdaptor.Select(m_menu.MenuItems[m_optionsListBox.SelectedIndex]);
        }

        private void BackOnClick(object sender, EventArgs e)
        {
            SetAnswerEnabled(false);
            m_menuAdaptor.GoBack();
        }

        /// <summary>
        /// The view takes an answer only while a menu waits for one.
        /// </summary>
        private void SetAnswerEnabled(bool enabled)
        {
            YesToolStripButton.Enabled = enabled;
            NoToolStripButton.Enabled = enabled;
            m_optionsListBox.Enabled = enabled;
        }
    }
}
