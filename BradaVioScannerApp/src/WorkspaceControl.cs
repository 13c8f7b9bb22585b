/*
 * Builds the scanner workspace: a toolstrip over a split container, with a menu tree in the left
 * pane and, in the right pane, a background-image panel that stacks eight display views, each
 * docked to fill it. Callers get the views through read-only properties, can add more with
 * AddControl, and choose the visible one with SwitchToView. SwitchToView hides every other hosted
 * view, collapses the left pane for full-width views, and enables the tree only when the tree is
 * the target. The vehicle-id button asks for confirmation before raising SelectNewVehicle.
 * SwitchToView disables that button for the workspace menu view, and only the
 * SelectNewVehicleButtonEnabled setter turns it back on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.Troubleshooter;
using BradaVio.ScannerApp.DataDisplay.Controls;
using BradaVio.ScannerBridge;

namespace BradaVio.ScannerApp
{
	/// <summary>
	/// Main scanner workspace. A collapsible menu tree sits beside a panel that holds every display
	/// view, and only one view is shown at a time.
	/// </summary>
	internal class WorkspaceControl : UserControl
	{
		private IContainer components;
		private SplitContainer m_splitContainer;
		private FlickerlessPanel m_backgroundImagePanel;
		private MenuTreeView m_menuTreeView;
		private LCDView m_lcdView;
		private ProgressView m_progressView;
		private MessageView m_messageView;
		private WorkspaceMenuView m_workspaceMenuView;
		private CodeListView m_codeListView;
		private DTCStatusSelectionView m_dtcStatusSelectionView;
		private DTCStatusDetailsView m_dtcStatusDetailsView;
		private DataWorkspace m_pidWorkspace;
		private ToolStrip m_toolStrip;
		private ToolStripButton m_toolstripMenuButton;
		private ToolStripButton m_selectNewVehicleToolStripButton;

		public WorkspaceControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only the components container is released here; the base class handles the child
		/// controls in Controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on each container before children are added and resumed at the end,
		/// so docking is worked out once. The toolstrip is added after the split container, and
		/// docked controls are laid out from the last added backwards. The toolstrip therefore
		/// takes its default top strip first, 25 pixels here, and the split container fills the
		/// remaining 317.
		/// </summary>
		private void InitializeComponent()
		{
			m_splitContainer = new SplitContainer();
			m_backgroundImagePanel = new FlickerlessPanel();
			m_menuTreeView = new MenuTreeView();
			m_dtcStatusSelectionView = new DTCStatusSelectionView();
			m_dtcStatusDetailsView = new DTCStatusDetailsView();
			m_codeListView = new CodeListView();
			m_lcdView = new LCDView();
			m_progressView = new ProgressView();
			m_messageView = new MessageView();
			m_workspaceMenuView = new WorkspaceMenuView();
			m_pidWorkspace = new DataWorkspace();
			m_toolStrip = new ToolStrip();
			m_toolstripMenuButton = new ToolStripButton();
			m_selectNewVehicleToolStripButton = new ToolStripButton();
			m_backgroundImagePanel.SuspendLayout();
			m_splitContainer.Panel1.SuspendLayout();
			m_splitContainer.Panel2.SuspendLayout();
			m_splitContainer.SuspendLayout();
			m_toolStrip.SuspendLayout();
			SuspendLayout();
			//
			// m_splitContainer
			//
			m_splitContainer.BorderStyle = BorderStyle.Fixed3D;
			m_splitContainer.Dock = DockStyle.Fill;
			m_splitContainer.Location = new Point(0, 25);
			m_splitContainer.Name = "m_splitContainer";
			m_splitContainer.Panel1.Controls.Add(m_menuTreeView);
			m_splitContainer.Panel2.Controls.Add(m_backgroundImagePanel);
			m_splitContainer.Size = new Size(495, 317);
			m_splitContainer.SplitterDistance = 165;
			m_splitContainer.TabIndex = 0;
			//
			// m_backgroundImagePanel
			//
			m_backgroundImagePanel.BackgroundImage = Properties.Resources.ProgressBackgroundImage;
			m_backgroundImagePanel.BackgroundImageLayout = ImageLayout.Stretch;
			m_backgroundImagePanel.Controls.Add(m_dtcStatusSelectionView);
			m_backgroundImagePanel.Controls.Add(m_dtcStatusDetailsView);
			m_backgroundImagePanel.Controls.Add(m_codeListView);
			m_backgroundImagePanel.Controls.Add(m_lcdView);
			m_backgroundImagePanel.Controls.Add(m_progressView);
			m_backgroundImagePanel.Controls.Add(m_messageView);
			m_backgroundImagePanel.Controls.Add(m_workspaceMenuView);
			m_backgroundImagePanel.Controls.Add(m_pidWorkspace);
			m_backgroundImagePanel.Dock = DockStyle.Fill;
			m_backgroundImagePanel.TabIndex = 10;
			//
			// m_menuTreeView
			//
			m_menuTreeView.Dock = DockStyle.Fill;
			m_menuTreeView.Location = new Point(0, 0);
			m_menuTreeView.Name = "m_menuTreeView";
			m_menuTreeView.Size = new Size(161, 313);
			m_menuTreeView.TabIndex = 0;
			//
			// m_dtcStatusSelectionView
			//
			m_dtcStatusSelectionView.BackColor = SystemColors.Window;
			m_dtcStatusSelectionView.Dock = DockStyle.Fill;
			m_dtcStatusSelectionView.Location = new Point(0, 0);
			m_dtcStatusSelectionView.Name = "m_dtcStatusSelectionView";
			m_dtcStatusSelectionView.Size = new Size(322, 313);
			m_dtcStatusSelectionView.TabIndex = 6;
			//
			// m_dtcStatusDetailsView
			//
			m_dtcStatusDetailsView.BackColor = SystemColors.Window;
			m_dtcStatusDetailsView.Dock = DockStyle.Fill;
			m_dtcStatusDetailsView.Location = new Point(0, 0);
			m_dtcStatusDetailsView.Name = "m_dtcStatusDetailsView";
			m_dtcStatusDetailsView.Size = new Size(322, 313);
			m_dtcStatusDetailsView.TabIndex = 5;
			//
			// m_codeListView
			//
			m_codeListView.BackColor = SystemColors.Window;
			m_codeListView.Dock = DockStyle.Fill;
			m_codeListView.Location = new Point(0, 0);
			m_codeListView.Name = "m_codeListView";
			m_codeListView.Size = new Size(322, 313);
			m_codeListView.TabIndex = 4;
			//
			// m_lcdView
			//
			m_lcdView.BackColor = Color.White;
			m_lcdView.Dock = DockStyle.Fill;
			m_lcdView.ForeColor = Color.Black;
			m_lcdView.Location = new Point(0, 0);
			m_lcdView.Name = "m_lcdView";
			m_lcdView.Size = new Size(322, 313);
			m_lcdView.TabIndex = 3;
			//
			// m_progressView
			//
			m_progressView.BackColor = SystemColors.Window;
			m_progressView.Dock = DockStyle.Fill;
			m_progressView.Location = new Point(0, 0);
			m_progressView.Name = "m_progressView";
			m_progressView.Size = new Size(322, 313);
			m_progressView.TabIndex = 2;
			//
			// m_messageView
			//
			m_messageView.BackColor = SystemColors.Window;
			m_messageView.Dock = DockStyle.Fill;
			m_messageView.Location = new Point(0, 0);
			m_messageView.Name = "m_messageView";
			m_messageView.Size = new Size(322, 313);
			m_messageView.TabIndex = 1;
			//
			// m_workspaceMenuView
			//
			m_workspaceMenuView.Active = true;
			m_workspaceMenuView.Dock = DockStyle.Fill;
			m_workspaceMenuView.Location = new Point(0, 0);
			m_workspaceMenuView.Name = "m_workspaceMenuView";
			m_workspaceMenuView.Size = new Size(322, 313);
			m_workspaceMenuView.TabIndex = 7;
			//
			// m_pidWorkspace
			//
			m_pidWorkspace.Dock = DockStyle.Fill;
			m_pidWorkspace.Location = new Point(0, 0);
			m_pidWorkspace.Name = "m_pidWorkspace";
			m_pidWorkspace.Size = new Size(322, 313);
			m_pidWorkspace.TabIndex = 9;
			//
			// m_toolStrip
			//
			m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			m_toolStrip.Items.AddRange(new ToolStripItem[] {
				m_toolstripMenuButton,
				m_selectNewVehicleToolStripButton});
			m_toolStrip.Location = new Point(0, 0);
			m_toolStrip.Name = "m_toolStrip";
			m_toolStrip.Size = new Size(495, 25);
			m_toolStrip.TabIndex = 0;
			m_toolStrip.Text = "toolStrip1";
			//
			// m_toolstripMenuButton
			//
			m_toolstripMenuButton.Image = Properties.Resources.Menu;
			m_toolstripMenuButton.ImageTransparentColor = Color.Magenta;
			m_toolstripMenuButton.Name = "m_toolstripMenuButton";
			m_toolstripMenuButton.Size = new Size(53, 22);
			m_toolstripMenuButton.Text = "Menu";
			m_toolstripMenuButton.Click += m_toolstripMenuButton_Click;
			//
			// m_selectNewVehicleToolStripButton
			//
			m_selectNewVehicleToolStripButton.Image = Properties.Resources.ChangeVehicleImage;
			m_selectNewVehicleToolStripButton.ImageScaling = ToolStripItemImageScaling.None;
			m_selectNewVehicleToolStripButton.ImageTransparentColor = Color.Magenta;
			m_selectNewVehicleToolStripButton.Name = "m_selectNewVehicleToolStripButton";
			m_selectNewVehicleToolStripButton.Size = new Size(114, 22);
			m_selectNewVehicleToolStripButton.Text = "Modify Vehicle Id";
			m_selectNewVehicleToolStripButton.Click += m_selectNewVehicleToolStripButton_Click;
			//
			// WorkspaceControl
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_splitContainer);
			Controls.Add(m_toolStrip);
			Name = "WorkspaceControl";
			Size = new Size(495, 342);
			FontChanged += WorkspaceControlOnFontChanged;
			m_backgroundImagePanel.ResumeLayout(false);
			m_splitContainer.Panel1.ResumeLayout(false);
			m_splitContainer.Panel2.ResumeLayout(false);
			m_splitContainer.ResumeLayout(false);
			m_toolStrip.ResumeLayout(false);
			m_toolStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Controls added straight to this panel are shown and hidden by SwitchToView just like
		/// views added through AddControl.
		/// </summary>
		public Panel HostPanel
		{
			get { return m_backgroundImagePanel; }
		}

		/// <summary>
		/// Raised only by the vehicle-id button after the user confirms; the arguments carry
		/// nothing set here.
		/// </summary>
		public event EventHandler<ChangeVehicleEventArgs> SelectNewVehicle;

		/// <summary>
		/// Each view property returns the instance created in InitializeComponent, and none is
		/// replaced later.
		/// </summary>
		public LCDView LCDView
		{
			get { return m_lcdView; }
		}

		public ProgressView ProgressView
		{
			get { return m_progressView; }
		}

		public MessageView MessageView
		{
			get { return m_messageView; }
		}

		public MenuTreeView MenuTreeView
		{
			get { return m_menuTreeView; }
		}

        public CodeListView CodeListView
        {
            get { return m_codeListView; }
        }

	    public DTCStatusSelectionView DTCStatusSelectionView
	    {
            get { return m_dtcStatusSelectionView; }
	    }

		public DTCStatusDetailsView DTCStatusDetailsView {
            get { return m_dtcStatusDetailsView; }
        }

        public DataWorkspace PidWorkspace
        {
            get { return m_pidWorkspace; }
        }

	    public WorkspaceMenuView WorkspaceMenuView
        {
            get { return m_workspaceMenuView; }
        }

		/// <summary>
		/// Enables/disables the "Modify Vehicle Id" toolstrip button.
		/// </summary>
        public bool SelectNewVehicleButtonEnabled
        {
            // The getter also reports the disable applied by SwitchToView for the workspace menu
            // view.
            get { return m_selectNewVehicleToolStripButton.Enabled; }
            set { m_selectNewVehicleToolStripButton.Enabled = value; }
        }

        /// <summary>
        /// Write-only; hiding the button leaves the pane's current collapsed state unchanged.
        /// </summary>
        public bool IsMenuButtonVisible
        {
            set { m_toolstripMenuButton.Visible = value; }
        }

        /// <summary>
        /// Displays the specified control in the workspace area
        /// </summary>
        public void SwitchToView(Control controlToShow)
        {
            // A view that is already visible and enabled is left alone, so the collapse, enable
            // and button steps below are skipped for it. A null argument throws here.
            if (controlToShow.Visible && controlToShow.Enabled)
            {
                return;
            }
            // The data workspace and troubleshooter windows take the full width, so the menu tree
            // pane is hidden for them.
            m_splitContainer.Panel1Collapsed = controlToShow == m_pidWorkspace || controlToShow is ITroubleshooterWindow;
            // This covers every view in the panel, including any added later through AddControl or
            // HostPanel.
            foreach (Control control in m_backgroundImagePanel.Controls)
            {
                // Every other hosted view is hidden. A control not held by this panel, such as the
                // menu tree, leaves all of them hidden.
                control.Visible = (control == controlToShow);
            }
            // The menu tree only takes input when it is the requested view.
            m_splitContainer.Panel1.Enabled = controlToShow == m_menuTreeView;
            // Switching away from the workspace menu view later does not re-enable the button.
            if (controlToShow == m_workspaceMenuView)
            {
                // Don't allow changing the VehicleID in the middle of workspace activity
                m_selectNewVehicleToolStripButton.Enabled = false;
            }
        }

        public void AddControl(Control control)
        {
            m_backgroundImagePanel.Controls.Add(control);
        }

        public bool ContainsControl(Control control)
        {
            // Controls are matched by reference, not by type or name.
            foreach (Control currentControl in m_backgroundImagePanel.Controls)
            {
                if (control == currentControl)
                    return true;
            }

            // The menu tree sits in the left pane rather than the view panel, so it is checked
            // separately.
            return control == m_menuTreeView;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Enabled reads false while SwitchToView has disabled the left pane, so focus goes to
            // the tree only when it is the active view.
            if (Visible && m_menuTreeView.Enabled)
            {
                m_menuTreeView.Focus();
            }
            base.OnVisibleChanged(e);
        }

	    private void m_toolstripMenuButton_Click(object sender, EventArgs e)
        {
            // This only toggles the pane. The next SwitchToView call sets it again.
            m_splitContainer.Panel1Collapsed = !m_splitContainer.Panel1Collapsed;
        }

        private void m_selectNewVehicleToolStripButton_Click(object sender, EventArgs e)
        {
            // With no subscriber, no confirmation is shown and nothing happens.
            if (SelectNewVehicle != null)
            {
                string msg = "You are about to change the scanner vehicle Id for\n" + 
                    "the current repair order. If you are testing a different vehicle,\n" +
                    "test results may be incorrectly appended to the current\n" +
                    "repair order.\n\n" +
                    "If you want to proceed with modifying the Scanner\n" +
                    "vehicle Id, for the current repair order, select OK.\n\n" +
                    "If you are testing a different vehicle press Cancel, select\n" +
                    "Vehicle ID, then select the appropriate repair order.";

                // Any result other than OK, such as Cancel, raises nothing.
                if (DataDisplay.UIBase.MessageBoxProvider.ShowMessageBox(msg,
                     "Change Vehicle Identification",
                     MessageBoxButtons.OKCancel,MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    // Raised only after the user confirms with OK.
                    SelectNewVehicle(this, new ChangeVehicleEventArgs());
                }
            }
        }

        private void WorkspaceControlOnFontChanged(object sender, EventArgs e) {
            // ToolStrip does not take its parent's font, so it is copied on every change.
            m_toolStrip.Font = Font;
        }
	}
}
