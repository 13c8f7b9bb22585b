/*
 * Shows the vehicle-selection menus a MenuAdaptor publishes as a left-to-right row, so the user
 * sees the whole selection path at once and can step back to any earlier choice. Initialise wires
 * the adaptors; Stop unsubscribes them. Each incoming menu becomes a MenuControl and is held in a
 * cache until a menu needing a choice, or a VIN summary, flushes the cache into the panel.
 * Choosing in the newest menu forwards the choice to the adaptor. Choosing in an earlier menu
 * trims the row back to that menu or asks the host to re-navigate. A VIN summary fills in the VIN
 * display and the vehicle details, and can ask the user to confirm them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ActionSelectionSMK = BradaVio.Interfaces.ActionSelectionSMK;
using BradaVioXt.ServiceInterfaces;
using static BradaVio.ScannerApp.DataDisplay.UIBase;
using BradaVio.ScannerApp.Navigation;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.VinSummary;
using VerusServiceInterfaces.Messaging;

namespace BradaVio.ScannerApp
{
    internal class SideBySideMenuView : UserControl
    {
        private IContainer components;
        private Label m_instructionLabel;
        private Button m_clearAllButton;
        private Button m_useTechWipIdButton;
        private Panel m_topPanel;
        private Panel m_bottomPanel;
        /// <summary>
        /// WrapContents is false, so menus stay in one row and a horizontal scrollbar appears once
        /// they overflow the width.
        /// </summary>
        private FlickerlessFlowLayoutPanel m_flowLayoutPanel;
        private VINDisplayControl m_vinDisplayControl;
        private ToolTip m_vehicleSelectionButtonToolTip;

        /// <summary>
        /// Menus received but not yet shown, in arrival order; ShowCachedMenus moves them into the
        /// panel and empties this list.
        /// </summary>
        private List<MenuControl> m_cachedMenuControls = new List<MenuControl>();
        private MenuAdaptor m_menuAdaptor;
        /// <summary>
        /// Last seen visibility of the horizontal scrollbar, so that FlowLayoutPanelOnLayout reacts
        /// only when that visibility changes.
        /// </summary>
        private bool m_hScrollbarVisible = false;
        /// <summary>
        /// When true, Clear All raises RevertToOriginalId instead of ChangeVehicleDetails.
        /// </summary>
        public bool IsDirectObdMode;

        public event EventHandler<ChangeVehicleEventArgs> ChangeVehicleDetails;

        public event EventHandler RevertToOriginalId;

        public event EventHandler<VehicleConfirmedEventArgs> SetVehicleDetails;

        private VINSummaryAdaptor m_vinSummaryAdaptor;
        /// <summary>
        /// Built from the latest VIN summary and passed with every SetResponse call; it is null
        /// until ConfirmVehicle first runs.
        /// </summary>
        private string m_vehicleDetails;

        public SideBySideMenuView()
        {
            InitializeComponent();

            Disposed += SideBySideMenuView_Disposed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_instructionLabel = new Label();
            m_clearAllButton = new Button();
            m_useTechWipIdButton = new Button();
            m_topPanel = new Panel();
            m_vinDisplayControl = new VINDisplayControl();
            m_bottomPanel = new Panel();
            m_flowLayoutPanel = new FlickerlessFlowLayoutPanel();
            m_vehicleSelectionButtonToolTip = new ToolTip(components);
            m_topPanel.SuspendLayout();
            m_bottomPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_instructionLabel
            // 
            m_instructionLabel.AutoSize = true;
            m_instructionLabel.Location = new Point(3, 8);
            m_instructionLabel.Name = "m_instructionLabel";
            m_instructionLabel.Size = new Size(0, 13);
            m_instructionLabel.TabIndex = 7;
            // 
            // m_clearAllButton
            // 
            m_clearAllButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_clearAllButton.AutoSize = true;
            m_clearAllButton.Image = Properties.Resources.StartOver_red;
            m_clearAllButton.ImageAlign = ContentAlignment.MiddleLeft;
            m_clearAllButton.Location = new Point(3, 5);
            m_clearAllButton.Name = "m_clearAllButton";
            m_clearAllButton.Size = new Size(104, 23);
            m_clearAllButton.TabIndex = 9;
            m_clearAllButton.Text = "Clear All";
            m_clearAllButton.TextAlign = ContentAlignment.MiddleRight;
            m_vehicleSelectionButtonToolTip.SetToolTip(m_clearAllButton, "Clear vehicle information and restart manual vehicle selection for Scanner");
            m_clearAllButton.UseVisualStyleBackColor = true;
            m_clearAllButton.Click += StartOverButtonOnClick;
            // 
            // m_useTechWipIdButton
            // 
            m_useTechWipIdButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_useTechWipIdButton.AutoSize = true;
            m_useTechWipIdButton.Image = Properties.Resources.TechWIP_blue;
            m_useTechWipIdButton.ImageAlign = ContentAlignment.MiddleLeft;
            m_useTechWipIdButton.Location = new Point(113, 5);
            m_useTechWipIdButton.Name = "m_useTechWipIdButton";
            m_useTechWipIdButton.Size = new Size(108, 23);
            m_useTechWipIdButton.TabIndex = 9;
            m_useTechWipIdButton.Text = "Preset Vehicle ID";
            m_useTechWipIdButton.TextAlign = ContentAlignment.MiddleRight;
            m_vehicleSelectionButtonToolTip.SetToolTip(m_useTechWipIdButton, "Clear the vehicle information in Scanner and auto select the vehicle \r\nbased on information in the WIP");
            m_useTechWipIdButton.UseVisualStyleBackColor = true;
            m_useTechWipIdButton.Click += RevertToOriginalIdButtonOnClick;
            // 
            // m_topPanel
            // 
            m_topPanel.AutoSize = true;
            m_topPanel.Controls.Add(m_vinDisplayControl);
            m_topPanel.Controls.Add(m_instructionLabel);
            m_topPanel.Dock = DockStyle.Top;
            m_topPanel.Location = new Point(0, 0);
            m_topPanel.Name = "m_topPanel";
            m_topPanel.Size = new Size(711, 23);
            m_topPanel.TabIndex = 10;
            // 
            // m_vinDisplayControl
            // 
            m_vinDisplayControl.AutoSize = true;
            m_vinDisplayControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_vinDisplayControl.Location = new Point(411, 0);
            m_vinDisplayControl.MinimumSize = new Size(300, 20);
            m_vinDisplayControl.Name = "m_vinDisplayControl";
            m_vinDisplayControl.Padding = new Padding(50, 0, 0, 0);
            m_vinDisplayControl.Size = new Size(300, 20);
            m_vinDisplayControl.TabIndex = 8;
            // 
            // m_bottomPanel
            // 
            m_bottomPanel.Controls.Add(m_clearAllButton);
            m_bottomPanel.Controls.Add(m_useTechWipIdButton);
            m_bottomPanel.Dock = DockStyle.Bottom;
            m_bottomPanel.Location = new Point(0, 324);
            m_bottomPanel.Name = "m_bottomPanel";
            m_bottomPanel.Size = new Size(711, 31);
            m_bottomPanel.TabIndex = 11;
            // 
            // m_flowLayoutPanel
            // 
            m_flowLayoutPanel.AutoScroll = true;
            m_flowLayoutPanel.BackColor = Color.White;
            m_flowLayoutPanel.BackgroundImage = Properties.Resources.ChangeVehicleBackgroundImage;
            m_flowLayoutPanel.BackgroundImageLayout = ImageLayout.Center;
            m_flowLayoutPanel.Dock = DockStyle.Fill;
            m_flowLayoutPanel.Location = new Point(0, 23);
            m_flowLayoutPanel.Name = "m_flowLayoutPanel";
            m_flowLayoutPanel.Size = new Size(711, 301);
            m_flowLayoutPanel.TabIndex = 12;
            m_flowLayoutPanel.WrapContents = false;
            // 
            // SideBySideMenuView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(m_flowLayoutPanel);
            Controls.Add(m_bottomPanel);
            Controls.Add(m_topPanel);
            DoubleBuffered = true;
            Name = "SideBySideMenuView";
            Size = new Size(711, 355);
            FontChanged += SideBySideMenuViewOnFontChanged;
            SizeChanged += SideBySideMenuViewOnSizeChanged;
            m_topPanel.ResumeLayout(false);
            m_topPanel.PerformLayout();
            m_bottomPanel.ResumeLayout(false);
            m_bottomPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Interrupts the menu adaptor only while the control is disposing, which assumes
        /// Initialise has already set m_menuAdaptor.
        /// </summary>
        private void SideBySideMenuView_Disposed(object sender, EventArgs e)
        {
            if (Disposing)
                m_menuAdaptor.Interrupt();
            
        }

        /// <summary>
        /// Undoes the two adaptor subscriptions made in Initialise; the panel's Layout handler
        /// stays attached.
        /// </summary>
        public void Stop()
        {
            m_menuAdaptor.MenuAvailable -= OnMenuAvailable;
            m_vinSummaryAdaptor.VINSummaryAvailable -= ConfirmVehicle;
        }

        /// <summary>
        /// Must run before any menu or VIN summary can be shown, since the handlers and both
        /// adaptors used later are set here.
        /// </summary>
        public void Initialise(MenuAdaptor menuAdaptor, VINSummaryAdaptor vinSummaryAdaptor)
        {
            m_menuAdaptor = menuAdaptor;
            m_menuAdaptor.MenuAvailable += OnMenuAvailable;
            m_flowLayoutPanel.Layout+=new LayoutEventHandler(FlowLayoutPanelOnLayout);
            m_flowLayoutPanel.Controls.Clear();

            m_vinSummaryAdaptor = vinSummaryAdaptor;
            m_vinSummaryAdaptor.VINSummaryAvailable += ConfirmVehicle;
        }

        public void ConfirmVehicle(object sender, VINSummaryAvailableEventArgs e)
        {
            VINSummaryFormatter formatter = new VINSummaryFormatter();
            formatter.GenerateDisplayMessages(e.VINSummary);
            // Joins the second and third formatted messages with three spaces; for example, "A"
            // and "B" give "A   B".
            m_vehicleDetails = formatter.DisplayMessages[1] + "   " + formatter.DisplayMessages[2];

            // Flushes any pending menus so the full path is on screen before the VIN is shown.
            ShowCachedMenus();

            if (SetVehicleDetails != null)
                SetVehicleDetails(this, new VehicleConfirmedEventArgs(m_vehicleDetails));

            PositionVINLabel();
            m_vinDisplayControl.ShowVIN(e.VINSummary.VIN, Font.Size);

            // With the dialog enabled, Yes confirms the details and starts the limited trial,
            // while No asks the host to change the vehicle. With the dialog disabled, the details
            // are confirmed at once and no trial is started.
            if (Properties.Settings.Default.ShowLoadVehicleDialog)
            {
                if (MessageBoxProvider.ShowMessageBox("Do you want to load " + Environment.NewLine + m_vehicleDetails + "?", "Confirm vehicle details", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    m_vinSummaryAdaptor.SetResponse(VINSummaryResponse.VehicleDetailsConfirmed, m_vehicleDetails);

                    StartLimitedTrialPeriod();
                }
                else
                {
                    if (ChangeVehicleDetails != null)
                    {
                        // The buttons stay disabled while the synchronous ChangeVehicleDetails
                        // handlers run and are enabled again only after they return.
                        DisableClearAllAndTechWipButtons();
                        ChangeVehicleDetails(sender, new ChangeVehicleEventArgs());
                        EnableClearAllAndTechWipButtons();
                    }
                }
            }
            else
                m_vinSummaryAdaptor.SetResponse(VINSummaryResponse.VehicleDetailsConfirmed, m_vehicleDetails);
        }

        private void StartLimitedTrialPeriod()
        {
            // Looks up the messaging service through the broker; if no service is returned, no
            // trial is started.
            var verusServiceMessaging = (IVerusServiceMessaging)BradaVioXt.ServiceInterfaces.BrokerRoot.Broker.GetService(typeof(IVerusServiceMessaging));

            if (verusServiceMessaging != null)
                verusServiceMessaging.StartLimitedPeriodActivation();
        }

        /// <summary>
        /// Before each cached menu is added, the menu currently last in the panel is enabled or
        /// disabled by TestModeEnableBack. Example with the setting false, panel [A] and cache
        /// [B,C]: A is disabled, B is added, then B is disabled and C is added, so only C keeps its
        /// enabled state.
        /// </summary>
        private void ShowCachedMenus()
        {
            m_flowLayoutPanel.SuspendLayout();

            bool enableBack = Properties.Settings.Default.TestModeEnableBack;

            foreach(MenuControl menuControl in m_cachedMenuControls)
            {
                if (m_flowLayoutPanel.Controls.Count > 0)
                    m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count-1].Enabled = enableBack;

                m_flowLayoutPanel.Controls.Add(menuControl);
            }

            m_cachedMenuControls.Clear();

            m_flowLayoutPanel.ResumeLayout();

            // Scrolls to and focuses the newest menu, which needs at least one control in the
            // panel.
            m_flowLayoutPanel.ScrollControlIntoView(m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count-1]);
            m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1].Focus();
        }

        /// <summary>
        /// The controls are copied into a list before disposal because disposing a child control
        /// removes it from its parent's Controls collection, which would change the collection
        /// being looped over.
        /// </summary>
        public void ClearPanel()
        {
            // The removed menus are disposed, so their window handles are released.
            foreach (Control menuControl in m_flowLayoutPanel.Controls.Cast<Control>().Concat(m_cachedMenuControls).ToList())
                menuControl.Dispose();
            m_flowLayoutPanel.Controls.Clear();
            m_cachedMenuControls.Clear();
            m_instructionLabel.Text = string.Empty;

            m_vinDisplayControl.ShowVIN(StringConstants.EMPTY_VIN_MASK, Font.Size);

            // Tells the VIN summary adaptor that nothing is ready, passing the last known vehicle
            // details.
            m_vinSummaryAdaptor.SetResponse(VINSummaryResponse.NotReady, m_vehicleDetails);
        }

        /// <summary>
        /// Acts only when the horizontal scrollbar appears or disappears, because that changes the
        /// height available to the menus; the control is then repainted and every menu is refitted.
        /// </summary>
        private void FlowLayoutPanelOnLayout(object sender, LayoutEventArgs e)
        {
            bool needsRedraw = false;

            if (m_flowLayoutPanel.HorizontalScroll.Visible && !m_hScrollbarVisible)
            {
                m_hScrollbarVisible = true;
                needsRedraw = true;
            }
            else if (!m_flowLayoutPanel.HorizontalScroll.Visible && m_hScrollbarVisible)
            {
                m_hScrollbarVisible = false;
                needsRedraw = true;
            }

            if (needsRedraw)
            {
                Invalidate(true);
                SideBySideMenuViewOnSizeChanged(this, EventArgs.Empty);
            }
        }

        public void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            // Menus from other sender types are ignored.
            if (e.SenderType == ActionSelectionSMK.SenderType.Scanner ||
                e.SenderType == ActionSelectionSMK.SenderType.VerusKeyboard ||
                e.SenderType == ActionSelectionSMK.SenderType.VehicleSelectionProvider ||
                e.SenderType == ActionSelectionSMK.SenderType.AutoNavigation)
            {
                MenuControl menuControl = new MenuControl();
                menuControl.Font = Font;
                menuControl.OptionSelected += MenuControlOnOptionSelected;
                menuControl.PopulateMenuList(e.Menu, e.SelectedItem);
                
                // Sizes the menu to the panel's usable height.
                menuControl.AutoFit(GetSynergyMenuHeight());

                // A menu whose Id is already on screen means the flow has returned to an earlier
                // menu; the row is trimmed back to it and the new control is not added.
                if (m_flowLayoutPanel.Controls.Count > 0)
                {
                    if (!CheckIfMenuIsAlreadyDisplayed(menuControl))
                        m_cachedMenuControls.Add(menuControl);
                    else
                        SelectPreviouslyDisplayedMenu(menuControl);
                }
                else
                {
                    m_cachedMenuControls.Add(menuControl);
                }

                // The cache is flushed and the instruction shown only when SelectedItem is null or
                // has more than one entry; otherwise the menu waits in the cache for a later
                // flush.
                if (e.SelectedItem == null || e.SelectedItem.Count > 1)
                {
                    ShowCachedMenus();

                    m_instructionLabel.Text = e.Menu.Instruction;
                    PositionVINLabel();
                    
                    // Only the vehicle selection provider supplies a VIN mask; the other senders
                    // show the empty mask.
                    if (e.SenderType == ActionSelectionSMK.SenderType.VehicleSelectionProvider)
                        m_vinDisplayControl.ShowVIN(e.VINMask, Font.Size);
                    else
                        m_vinDisplayControl.ShowVIN(StringConstants.EMPTY_VIN_MASK, Font.Size);
                }
            }
        }

        /// <summary>
        /// Every child is cast to MenuControl during the loop, so the panel must hold only menus
        /// here.
        /// </summary>
        private bool CheckIfMenuIsAlreadyDisplayed(MenuControl menuControl)
        {
            bool isMenuCurrentlyDisplayed = false;

            foreach (MenuControl displayedMenuControl in m_flowLayoutPanel.Controls)
            {
                if (menuControl.Id == displayedMenuControl.Id)
                    isMenuCurrentlyDisplayed = true;
            }
            return isMenuCurrentlyDisplayed;
            
        }

        /// <summary>
        /// Removes and disposes menus from the end until the last one has the matching Id, then
        /// re-enables it, because ShowCachedMenus may have disabled it. Example: with [A,B,C] and
        /// A's Id, C and B are removed and A is enabled and focused.
        /// </summary>
        private void SelectPreviouslyDisplayedMenu(MenuControl menuControl)
        {
            m_flowLayoutPanel.SuspendLayout();

            MenuControl lastMenuControl = m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1] as MenuControl;
            while (menuControl.Id != lastMenuControl.Id && m_flowLayoutPanel.Controls.Count > 0)
            {
                m_flowLayoutPanel.Controls.Remove(lastMenuControl);
                lastMenuControl.Dispose();
                lastMenuControl = m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1] as MenuControl;
            }

            m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1].Enabled = true;

            m_flowLayoutPanel.ResumeLayout();

            m_flowLayoutPanel.ScrollControlIntoView(m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1]);
            m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1].Focus();
        }

        private void PositionVINLabel()
        {
            Size size;
            // Measures the instruction text in the control's own font, so the VIN display is
            // placed after the text rather than after the label's bounds.
            using (Graphics graphics = CreateGraphics())
                size = graphics.MeasureString(m_instructionLabel.Text, Font).ToSize();
            // Example: label at X 3, text 200 pixels wide and a horizontal margin of 6 give X 209,
            // on the same Y as the label.
            m_vinDisplayControl.Location = new Point(m_instructionLabel.Location.X + size.Width + m_instructionLabel.Margin.Horizontal, m_instructionLabel.Location.Y);
        }

        /// <summary>
        /// A choice in the newest menu goes to the adaptor. A choice in an earlier menu first
        /// clears the shown vehicle details, then either asks the host to re-navigate
        /// (auto-navigation menus) or goes back through the menus.
        /// </summary>
        private void MenuControlOnOptionSelected(object sender, OptionSelectedEventArgs e)
        {
            if (m_flowLayoutPanel.Controls.Count > 0)
            {
                MenuControl lastMenuControl = m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1] as MenuControl;
                // Null when the adaptor is not a DBSelectionMenuAdaptor; SetupGoBackAutoNav checks
                // for this before each use.
                DBSelectionMenuAdaptor dbSelectionMenuAdaptor = m_menuAdaptor as DBSelectionMenuAdaptor;

                //Already on last menu
                if (lastMenuControl.Id == e.Id)
                    m_menuAdaptor.Select(e.MenuItem);
                else
                {
                    if (SetVehicleDetails != null)
                        SetVehicleDetails(this, new VehicleConfirmedEventArgs(string.Empty));

                    //Title clicked on, remove all menus until we get to that control
                    if (e.SenderType == ActionSelectionSMK.SenderType.AutoNavigation && ChangeVehicleDetails != null)
                    {
                        ChangeVehicleDetails(this, new ChangeVehicleEventArgs(GetAutoNavigationData(e.Id)));
                    }
                    else
                        SetupGoBackAutoNav(e, lastMenuControl, dbSelectionMenuAdaptor, false);
                }
            }
        }

        /// <summary>
        /// Collects Title to SelectedIndex for the auto-navigation menus left of the menu with
        /// menuId and stops at that menu. Titles must differ, since Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private Dictionary<string,int> GetAutoNavigationData(long menuId)
        {
            Dictionary<string, int> data = new Dictionary<string, int>();

            foreach (Control vehicleConfigurationControl in m_flowLayoutPanel.Controls)
            {
                var menuControl = vehicleConfigurationControl as MenuControl;

                if (menuControl != null)
                {
                    if (menuControl.SenderType == ActionSelectionSMK.SenderType.AutoNavigation)
                    {
                        if (menuControl.Id == menuId)
                            break;
                        else
                            data.Add(menuControl.Title, menuControl.SelectedIndex);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Sets go-back mode, then removes menus from the end until the clicked one is last. Every
        /// removed menu except the first one removed (when not in the VIN summary) is recorded as a
        /// go-back entry. Then the clicked option is recorded. Example, not in the VIN summary,
        /// [A,B,C] and A clicked: C is removed without an entry, B is recorded, A's option is
        /// added, and GoBack is called.
        /// </summary>
        private void SetupGoBackAutoNav(OptionSelectedEventArgs e, MenuControl lastMenuControl, DBSelectionMenuAdaptor dbSelectionMenuAdaptor, bool inVINSummary)
        {
            m_flowLayoutPanel.SuspendLayout();

            bool firstMenu = !inVINSummary;

            if (dbSelectionMenuAdaptor != null)
                dbSelectionMenuAdaptor.SetVehicleSelectionProviderMode(VehicleSelectionHandlerMode.GoBack);

            while (lastMenuControl.Id != e.Id)
            {
                m_flowLayoutPanel.Controls.RemoveAt(m_flowLayoutPanel.Controls.Count - 1);

                if (dbSelectionMenuAdaptor != null && !firstMenu)
                    dbSelectionMenuAdaptor.AutoNavigationFilter.AddGoBackAutoNavigationEntry(lastMenuControl.Title);

                firstMenu = false;

                lastMenuControl.Dispose();
                lastMenuControl = m_flowLayoutPanel.Controls[m_flowLayoutPanel.Controls.Count - 1] as MenuControl;
            }
            
            if (dbSelectionMenuAdaptor != null)
                dbSelectionMenuAdaptor.AutoNavigationFilter.AddAutoNavigationEntry(lastMenuControl.Title, e.MenuItem.OptionDescription, e.SelectedIndex);

            if (inVINSummary)
                m_vinSummaryAdaptor.SetResponse(VINSummaryResponse.NotReady, m_vehicleDetails);
            else
                m_menuAdaptor.GoBack();

            m_flowLayoutPanel.ResumeLayout();
        }

        private void SideBySideMenuViewOnSizeChanged(object sender, EventArgs e)
        {
            foreach (Control control in m_flowLayoutPanel.Controls)
            {
                MenuControl menuControl = control as MenuControl;

                if (menuControl != null)
                {
                    menuControl.Font = Font;
                    menuControl.AutoFit(GetSynergyMenuHeight());
                }
            }
        }

        /// <summary>
        /// Client height minus twice the panel's vertical margin. The scrollbar's height is
        /// subtracted while the bar is hidden, because a visible bar already shrinks the client
        /// area, so the result is the same either way. Example: 301 - 12 - 17 = 272 with a 17-pixel
        /// bar.
        /// </summary>
        private int GetSynergyMenuHeight()
        {
            int menuHeight = m_flowLayoutPanel.ClientSize.Height - m_flowLayoutPanel.Margin.Vertical * 2;

            if (!m_flowLayoutPanel.HorizontalScroll.Visible)
                menuHeight -= SystemInformation.HorizontalScrollBarHeight; 

            return menuHeight; 
        }

        /// <summary>
        /// In direct OBD mode this acts like Preset Vehicle ID; otherwise it raises
        /// ChangeVehicleDetails with both buttons disabled while the handlers run.
        /// </summary>
        private void StartOverButtonOnClick(object sender, EventArgs e)
        {
            if (IsDirectObdMode)
            {
                if (RevertToOriginalId != null)
                    RevertToOriginalId(sender, e);
            }
            else
            {
                if (ChangeVehicleDetails != null)
                {
                    DisableClearAllAndTechWipButtons();
                    ChangeVehicleDetails(sender, new ChangeVehicleEventArgs());
                    EnableClearAllAndTechWipButtons();
                }
            }
        }

        private void RevertToOriginalIdButtonOnClick(object sender, EventArgs e)
        {
            if (RevertToOriginalId != null)
                RevertToOriginalId(sender, e);
        }

        /// <summary>
        /// Refits the menus to the new font and redraws the VIN at the new size.
        /// </summary>
        private void SideBySideMenuViewOnFontChanged(object sender, EventArgs e)
        {
            SideBySideMenuViewOnSizeChanged(sender, e);
            m_vinDisplayControl.Redraw(Font.Size);
        }

        /// <summary>
        /// The host calls this pair to lock or unlock both buttons, for example around its own
        /// vehicle changes.
        /// </summary>
        public void EnableClearAllAndTechWipButtons()
        {
            m_clearAllButton.Enabled = true;
            m_useTechWipIdButton.Enabled = true;
        }
        public void DisableClearAllAndTechWipButtons()
        {
            m_clearAllButton.Enabled = false;
            m_useTechWipIdButton.Enabled = false;
        }
    }
}
