/*
 * Hosts the scanner in the module framework as a user control. It builds a Scanner bridge from
 * broker services, wires the events of the scanner's adaptors to views held in a workspace, and
 * swaps which child view is visible as menu, progress, message, code-list, DTC, PID and
 * troubleshooter events arrive. Setup has a fixed order: a constructor, then InitializeModule to
 * fetch services, create the scanner and register handlers, then Activate to load the
 * troubleshooter, build the popup menu and call Run. Run and Stop start and shut down vehicle
 * selection, and vehicle-document changes, hardware disconnection and restart requests cycle
 * through them. A count of entered state machines decides when the control may close or suspend,
 * and when the user may leave direct OBD mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DortaTro.XtFramework;
using BradaVio.Interfaces.Module;
using BradaVio.Interfaces.Scanner;
using BradaVio.Interfaces.Troubleshooter;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerApp.Navigation;
using BradaVio.ScannerApp.PidsDisplay;
using BradaVio.ScannerApp.PrintingAndImageSaving;
using BradaVio.ScannerApp.Properties;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.DTCs;
using BradaVio.ScannerBridge.LegacyDisplay;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVio.ScannerBridge.VinSummary;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.ServiceInterfaces.VDoc;
using BradaVioXt.XtUtilities;
using VerusServiceInterfaces;


namespace BradaVio.ScannerApp
{
	/// <summary>
	/// Serves the host through several roles at once. The host reads Control, Title and MenuStrip,
	/// asks CanAllowActivation before switching modules, hands links to FollowLink, and can call
	/// LaunchScannerDirectObdMode to enter the scanner straight into OBD data.
	/// </summary>
	public class XtScannerControl : UserControl, IXtModule, IXtMenuProvider, INavigationLinkHandler, IXtSwitchingRestrictor, IScannerIntegrator
	{
		/// <summary>
		/// Occurs when a property value is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Triggered when a code link is clicked in the code list.
		/// </summary>
		public event EventHandler<LinkClickedEventArgs> LinkClick
		{
			// Adding or removing a handler goes straight to the code list view's PCodeLinkClicked
			// event, so subscribers are attached to that view. m_workspaceControl must already
			// exist, which the constructor's InitializeComponent call ensures.
			add
			{
				m_workspaceControl.CodeListView.PCodeLinkClicked += value;
			}
			remove
			{
				m_workspaceControl.CodeListView.PCodeLinkClicked -= value;
			}
		}


		#region Private Members
		/// <summary>
		/// Starts true. OnEnteringStateMachine clears it, and it is set again only when the count
		/// of nested state machines falls back to zero. The host reads it through CanClose.
		/// </summary>
		private bool m_canClose = true;
		/// <summary>
		/// While true, the next Activate rebuilds the troubleshooter, the popup menu and the views,
		/// and then calls Run. Activate clears it, and a vehicle-document change sets it again.
		/// </summary>
		private bool m_restartOnActivate = true;
		private ScannerBridge.Scanner m_scanner;
		private Control m_troubleshooterControl;
		/// <summary>
		/// Created and shown modally each time a database load starts, and force-closed when the
		/// load finishes.
		/// </summary>
		private DatabaseLoadingDialog m_dbLoadingDialog;
		private PopupMenuForm m_popupMenuForm;
		/// <summary>
		/// The menu view that SwitchToView returns to after the troubleshooter, a PID session or a
		/// core menu. It is the side-by-side view by default and the tree view after a vehicle is
		/// confirmed. Run and Stop reset it.
		/// </summary>
		private Control m_currentMenuView;
		private TreeViewController m_treeViewController;
		private DBSelectionMenuAdaptor m_dbSelectionMenuAdaptor;
		/// <summary>
		/// Makes RegisterEventHandlers a one-time operation, so a repeat call cannot attach every
		/// handler twice.
		/// </summary>
		private bool m_registeredEventHandlers = false;
		private ScannerSettings m_scannerSettings;
		private ISSXtFontProvider m_parentFontProvider;
		private IXtServiceBroker m_broker;
		private IVDocAccessor m_vdocAccessor;
		private IVDocController m_vdocController;
		private IVehicleSelectionHandler m_cvdSelectionHandlerXt;
		private XtBreadcrumbRecorder m_breadcrumbRecorder;
		private BreadcrumbListener m_breadcrumbListener;
		private SystemSuspensionFilter m_suspensionFilter;
		private BradaVio.Interfaces.Troubleshooter.ITroubleshooterWindow m_troubleshooter;
		private IXtModuleHost m_host;
		private bool m_suppressTextResizeWarning = false;
		private PidsDataDisplayController m_pidsController;
		private string m_title;
		private string m_name;
		/// <summary>
		/// Stops RestartScanner from starting again while a restart is already under way, for
		/// example when disconnection and a restart request arrive together.
		/// </summary>
		private bool m_alreadyRestarting;
		/// <summary>
		/// Rises on each state-machine entry and falls on each exit. Closing, suspension and
		/// new-vehicle selection are unblocked only at zero.
		/// </summary>
		private int m_executingStateMachineCount = 0;
		private bool m_moduleVehicleSelectionComplete;
		/// <summary>
		/// The view that was showing before the latest switch. SwitchToView compares it with the
		/// troubleshooter control to refuse a jump to the progress view.
		/// </summary>
		private Control m_previousControl;
		/// <summary>
		/// Set by LaunchScannerDirectObdMode. CanAllowActivation and CanClose use it to create and
		/// close the temporary OBD vehicle document.
		/// </summary>
		private bool m_inDirectObdMode;
		#endregion

        #region NEW MENU CONTROLS

        private System.ComponentModel.IContainer components;
        private VehicleDetailsControl m_vehicleDetailsControl;
        private SideBySideMenuView m_sideBySideMenuView;
        private WorkspaceControl m_workspaceControl;
        private System.Windows.Forms.NotifyIcon m_scannerHardwareTrayIcon;
        private System.Windows.Forms.MenuStrip m_scannerMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenshotToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_collectedDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_fileToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_screenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_troubleshooterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_alarmsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_graphToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_graphandListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_graphPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_unitsSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_downloadFirmwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_displayBENWithVehicleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_scannerHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_userManualsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_scannerUserManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_asianImportVehicleCommunicationSoftwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_globalObdVehicleCommunicationSoftwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_aboutScannerToolStripMenuItem;
        private ToolStripMenuItem bMWVehicleCommunicationSoftwareToolStripMenuItem;
        private ToolStripMenuItem mercedesVehicleCommunicationSoftwareToolStripMenuItem;
        private ToolStripMenuItem volkswagenAudiCommunicationSofToolStripMenuItem;
        private ToolStripMenuItem troubleshooterQuickReferenceGuideToolStripMenuItem;
        private ToolStripMenuItem diagnosticSafetyGuideToolStripMenuItem;
        private ToolStripMenuItem volkswagenAudiReadinessCodeChartsToolStripMenuItem;
        #endregion

        /// <summary>
        /// Shows the unable to close message.
        /// </summary>
        public void ShowUnableToCloseMessage()
        {
            // CanClose calls this on every read, so each read while a state machine is running
            // shows the error box again.
            if (!m_canClose)
            {
                UIBase.MessageBoxProvider.ShowMessageBox("Scanner is currently communicating with hardware." + Environment.NewLine + "Please complete the current task before continuing.", "Scanner", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="XtScannerControl"/> class.
        /// </summary>
        public XtScannerControl()
        {
            // The designer-built child controls must exist before the message box provider is
            // replaced. The provider is static on UIBase, so the replacement applies to every user
            // of UIBase.
            InitializeComponent();
            UIBase.MessageBoxProvider = new ScannerMessageBoxProvider();            
        }

        /// <summary>
        /// Initialises the specified broker.
        /// </summary>
        /// <param name="broker">The broker.</param>
        internal void Initialize(IXtServiceBroker broker)
        {
            // Only the broker and a fixed title are set here. m_name stays unset, and
            // SetAuthorization and the breadcrumb recorder later receive it.
            m_broker = broker;
            m_title = "Scanner";
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="XtScannerControl"/> class.
        /// </summary>
        public XtScannerControl(IXtServiceBroker broker, System.Xml.XmlElement config)
            : this()
        {
            // The XML config supplies the Name and Title attributes before the broker is stored.
            // Attributes that are missing leave those fields null.
            ProcessConfigElement(config);
            m_broker = broker;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="XtScannerControl"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="title">The title.</param>
        public XtScannerControl(string name, string title)
            : this()
        {
            m_name = name;
            m_title = title;
        }

        #region IXtModule Members

        /// <summary>
        /// Activates the control.
        /// </summary>
        public void Activate()
        {
            // Does nothing unless a restart is pending, so repeated activations without a
            // vehicle-document change keep the running session.
            if (m_restartOnActivate)
            {
                m_restartOnActivate = false;
                // Returns null in restricted mode or when no troubleshooter library loads. The
                // troubleshooter features then stay absent.
                m_troubleshooterControl = CreateTroubleshooterControl();

                if (m_troubleshooterControl != null)
                {
                    m_troubleshooterControl.Dock = DockStyle.Fill;
                    m_workspaceControl.AddControl(m_troubleshooterControl);
                }

                // This reads m_pidsController, which ConnectViewsToAdaptors creates, so
                // InitializeModule must have run before the first Activate.
                SetUpDataViewModeMenuItem();
                Dock = DockStyle.Fill;
                MinimumSize = new Size(800, 400);
                // A fresh popup form is built on each restart because the vehicle-document handler
                // stops the previous form and drops it.
                m_popupMenuForm = new PopupMenuForm(m_sideBySideMenuView);
                m_sideBySideMenuView.Initialise(m_dbSelectionMenuAdaptor, m_scanner.VINSummaryAdaptor);
                m_popupMenuForm.Initialise(m_dbSelectionMenuAdaptor);
                m_currentMenuView = m_sideBySideMenuView;

                // The scanner is given the parent control as its Synchronizer, or this control
                // when it has no parent yet.
                if (this.Parent != null)
                {
                    m_scanner.Synchronizer = this.Parent;
                }
                else
                {
                    m_scanner.Synchronizer = this;
                }

                // The order here matters. The menu view is shown first, the firmware status is
                // checked and a non-forced download is offered, and only then does Run start
                // vehicle selection against the hardware.
                SwitchToView(m_currentMenuView);
                CheckFirmwareStatus();
                DownloadFirmware(false);
                Run();
            }
        }

        /// <summary>
        /// Builds a temporary download form over the scanner. Only when the reported status equals
        /// VxdOK does it show the restore message and force a firmware restore. Any other status
        /// does nothing here.
        /// </summary>
        private void CheckFirmwareStatus()
        {
            FirmwareDownloadForm fwDownloadForm = new FirmwareDownloadForm(m_scanner, this);
            if (fwDownloadForm.GetSSMFirmwareStatus() == BradaVio.Interfaces.Scanner.SsmFirmwareDownloadFlags.VxdOK)
            {
                fwDownloadForm.ShowFirmwareRestoreMessage();
                fwDownloadForm.ForceFirmwareRestore();
            }
        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title
        {
            get { return m_title; }
        }

        /// <summary>
        /// Initialises the module.
        /// </summary>
        public void InitializeModule()
        {
            // The font and document services are fetched first because the breadcrumb recorder
            // takes m_vdocAccessor. The vehicle-selection handler is passed into the factory the
            // scanner uses to build its menu adaptor.
            SetFontProvider();
            SetVDocProvider();
            m_cvdSelectionHandlerXt = (IVehicleSelectionHandler)m_broker.GetService(typeof(IVehicleSelectionHandler));
            m_breadcrumbRecorder = new XtBreadcrumbRecorder(m_name, m_vdocAccessor);
            m_scanner = new ScannerBridge.Scanner(new DBSelectionMenuAdaptorFactory(m_cvdSelectionHandlerXt));
            
            // The settings object must be attached to the scanner before SetAuthorization writes
            // OperatingMode into it. Run and CreateTroubleshooterControl read that mode later.
            m_scannerSettings = new ScannerSettings();
            m_scanner.ScannerSettings = m_scannerSettings;

            SetAuthorization();

            m_breadcrumbListener = new BreadcrumbListener(m_scanner, m_breadcrumbRecorder);
            // The next line dereferences this result, so the scanner's MenuAdaptor must be a
            // DBSelectionMenuAdaptor at this point.
            m_dbSelectionMenuAdaptor = m_scanner.MenuAdaptor as DBSelectionMenuAdaptor;
            m_dbSelectionMenuAdaptor.Restart += new EventHandler(OnRestartScannerRequest);
            LinkClick += new EventHandler<LinkClickedEventArgs>(XtScannerControl_LinkClick);
            m_suspensionFilter = new SystemSuspensionFilter(this);
            m_suspensionFilter.SuspendCancelled += new EventHandler(m_suspensionFilter_SuspendCancelled);
            m_suspensionFilter.Resuming += new EventHandler(m_suspensionFilter_Resuming);
            // Hardware disconnection and the adaptor's Restart event both go to
            // OnRestartScannerRequest, which moves the work onto the UI thread when needed.
            m_scanner.ScannerHardwareDisconnected += new EventHandler<EventArgs>(OnRestartScannerRequest);
            m_scanner.InitialiseTroubleshooterUI += new EventHandler<UserInteractorEventArgs>(OnInitialiseTroubleshooterUI);
            m_scanner.EnteringStateMachine += new EventHandler<StateMachineEntryExitEventArgs>(OnEnteringStateMachine);
            m_scanner.LeavingStateMachine += new EventHandler<StateMachineEntryExitEventArgs>(OnLeavingStateMachine);
            // ConnectViewsToAdaptors creates m_pidsController, and RegisterEventHandlers
            // subscribes to that controller's events, so this order is required. The module host
            // is fetched last, so MenuStrip returns null until this method finishes.
            ConnectViewsToAdaptors();
            RegisterEventHandlers();
            SetCVDMode(VehicleSelectionHandlerMode.External);
            SetModuleHost();
        }

        private void SetModuleHost()
        {
            m_host = m_broker.GetService(typeof(IXtModuleHost)) as IXtModuleHost;
        }


        /// <summary>
        /// Gets the menu strip.
        /// </summary>
        /// <returns></returns>
        public MenuStrip MenuStrip
        {
            // The host is asked on each read, so the menu strip appears only while this control is
            // the host's active module.
            get
            {
                // Only return the menu strip if we are active module.
                if (m_host == null || m_host.ActiveModule.Control != this)
                {
                    return null;
                }

                return m_scannerMenuStrip;
            }
        }

        #endregion

        #region IXtSwitchingRestrictor Members

        /// <summary>
        /// Returns true if modules can switch from source to target.
        /// </summary>
        /// <param name="sourceModule">The source module.</param>
        /// <param name="targetModule">The target module.</param>
        /// <returns></returns>
        public bool CanAllowActivation(IXtModule sourceModule, IXtModule targetModule)
        {
            // The check compares control types rather than instances, so any control of this type
            // counts as the scanner being entered.
            if (targetModule.Control.GetType() == this.GetType())
            {
                // Entering Scanner
                if (m_inDirectObdMode)
                {
                    // Direct OBD mode needs no chosen vehicle. A temporary OBD document is created
                    // and entry is allowed.
                    CreateDirectObdVDoc();
                    return true;
                }
                else if (m_vdocAccessor.Current == null)
                {   
                    UIBase.MessageBoxProvider.ShowMessageBox("You must select a Vehicle ID prior to using the diagnostic tools.", "Scanner", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            else if (sourceModule.Control.GetType() == this.GetType())
            {
                // Leaving Scanner
                if (m_inDirectObdMode)
                {
                    // Leaving direct OBD mode is refused while any state machine is running. It is
                    // also refused for any target except the control named TECHWIPMAINSOLO
                    // (compared in upper case), whose switch first closes the temporary document.
                    if (m_executingStateMachineCount > 0)
                    {
                        UIBase.MessageBoxProvider.ShowMessageBox("You cannot exit OBD Direct mode while Scanner is communicating.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    else if (targetModule.Control.Name.ToUpper() == "TECHWIPMAINSOLO")
                    {
                        CloseDirectObdVDoc();
                        return true;
                    }
                    UIBase.MessageBoxProvider.ShowMessageBox("You must select Vehicle ID to exit OBD Direct mode.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            // A switch that neither enters nor leaves the scanner is never restricted here.
            return true; 
        }

        #endregion

        /// <summary>
        /// Marks the temporary document's techview as deleted, saves it, closes it and clears the
        /// direct mode flag. The guard turns repeat calls from Deactivate, CanClose and
        /// CanAllowActivation into no-ops.
        /// </summary>
        private void CloseDirectObdVDoc()
        {
            if (m_inDirectObdMode)
            {
                m_vdocAccessor.Current.Techview.IsDeleted = true;
                m_vdocController.Save();
                m_vdocController.Close();
                m_inDirectObdMode = false;
                if (m_sideBySideMenuView != null)
                {
                    m_sideBySideMenuView.IsDirectObdMode = false;
                }
            }
        }

        private void m_screenshotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveImageProvider.SaveControl(this);
        }

        private void m_collectedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveBuffer();
        }

        private void m_loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadBuffer();
        }

        private void m_screenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintProvider.PrintControl(this);
        }

        /// <summary>
        /// Printing the troubleshooter needs a loaded control. ChangeTroubleshooterVisibility also
        /// enables this item only while the troubleshooter is shown.
        /// </summary>
        private void m_troubleshooterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_troubleshooterControl != null)
            {
                PrintProvider.PrintControl(m_troubleshooterControl);
            }
        }

        /// <summary>
        /// Toggling the flag raises DisplayBenChanged on the details control, and
        /// m_vehicleDetailsControl_DisplayBenChanged then updates this item's check mark.
        /// </summary>
        private void m_displayBENWithVehicleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_vehicleDetailsControl.DisplayBen = !m_vehicleDetailsControl.DisplayBen;
        }

        private void m_aboutScannerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new About(m_scanner.EcStreamFirmwareManager).ShowDialog(this);
        }

        private void m_alarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.EditAlarms();
        }

        private void m_graphPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.ShowSharedGraphPropertiesDialog();
        }

        /// <summary>
        /// The three view handlers only set the mode. DataDisplaySystem_PropertyChanged reacts to a
        /// DataViewMode change by re-checking the menu items and storing the mode in the settings.
        /// </summary>
        private void m_graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.DataDisplaySystem.DataViewMode = DataViewMode.GraphOnly;
        }

        private void m_graphandListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.DataDisplaySystem.DataViewMode = DataViewMode.TableAndGraph;
        }

        private void m_listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.DataDisplaySystem.DataViewMode = DataViewMode.TableOnly;
        }

        private void m_unitsSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_pidsController.EditUnits();
        }

        private void m_downloadFirmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFirmware(true);
        }

        /// <summary>
        /// Each help and manual handler follows the same pattern. The document path comes from a
        /// setting, and a false result from ShowDocumentFile shows the not-found error over this
        /// control.
        /// </summary>
        private void m_scannerHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.HelpFile))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void m_scannerUserManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.UserGuideFile))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.USDomesticManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void m_asianImportVehicleCommunicationSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.AsianImportsManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void m_globalObdVehicleCommunicationSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.GlobalOBDManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        /// <summary>
        /// Builds a work-in-progress request with fixed values and an OBDII/EOBD label, and passes
        /// it to Change by reference. It then puts the side-by-side view into direct OBD mode.
        /// </summary>
        internal void CreateDirectObdVDoc()
        {
            IVDocWIPRequest wipRequest = m_vdocController.CreateVDocWIPRequest(-1, Guid.Empty, 0, "OBDII/EOBD", "", "", "");
            m_vdocController.Change(ref wipRequest);
            if (m_sideBySideMenuView != null)
            {
                m_sideBySideMenuView.IsDirectObdMode = true;
            }
        }

        /// <summary>
        /// A null config, or a missing Name or Title attribute, leaves the matching field
        /// unchanged.
        /// </summary>
        internal void ProcessConfigElement(System.Xml.XmlElement config)
        {
            if (config != null)
            {
                System.Xml.XmlNode configName = config.Attributes.GetNamedItem("Name");
                if (configName != null)
                {
                    this.m_name = configName.Value;
                }

                System.Xml.XmlNode configTitle = config.Attributes.GetNamedItem("Title");
                if (configTitle != null)
                {
                    this.m_title = configTitle.Value;
                }
            }
        }


        /// <summary>
        /// A new form is built on each call. The menu passes true to force a download, while
        /// activation and a hardware retry pass false.
        /// </summary>
        internal void DownloadFirmware(bool forceDownload)
        {
            FirmwareDownloadForm fwDownloadForm = new FirmwareDownloadForm(m_scanner, this);
            fwDownloadForm.DownloadFirmware(forceDownload);
        }

        /// <summary>
        /// Saves the collected PID samples under the data folder in the user's Personal folder,
        /// creating that folder first if needed. The snapshot is marked as saved only when the user
        /// confirms the dialog.
        /// </summary>
        private void SaveBuffer()
        {
            // folder will be created somewhere in my documents...
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Settings.Default.ScannerDataFolder);
            // make sure it exists
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // set the buffer file info
            SaveFileDialog storeDialog = new SaveFileDialog();
            storeDialog.Filter = "Pid File|*.pids|All Files|*.*";
            storeDialog.Title = "Save Pid data";
            storeDialog.FileName = "pids";
            storeDialog.InitialDirectory = folder;
            storeDialog.RestoreDirectory = true;

            // Store the file
            if (storeDialog.ShowDialog() == DialogResult.OK)
            {
                m_scanner.PidsData.SaveBuffer(storeDialog.FileName);
                m_pidsController.CurrentSnapshotSaved = true;
            }
        }

        /// <summary>
        /// The dialog opens in the Personal folder itself, not in the data subfolder that
        /// SaveBuffer uses. Only InvalidDataException is turned into a message, so any other load
        /// failure propagates to the caller.
        /// </summary>
        private void LoadBuffer()
        {
            OpenFileDialog loadDialog = new OpenFileDialog();
            loadDialog.Filter = "Pid File|*.pids|All Files|*.*";
            loadDialog.Title = "Open Pid data";
            loadDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            loadDialog.RestoreDirectory = true;
            if (loadDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    m_scanner.PidsData.LoadBuffer(loadDialog.FileName);
                    // The display interval becomes one less than the sample count, so 250 loaded
                    // samples give an interval of 249. A file with zero or one sample leaves the
                    // interval unchanged.
                    if (m_scanner.PidsData.SampleCount > 1)
                    {
                        m_pidsController.DataDisplaySystem.DataDisplayInterval = m_scanner.PidsData.SampleCount - 1;
                    }
                }
                catch (InvalidDataException)
                {
                    UIBase.MessageBoxProvider.ShowMessageBox("Scanner was unable to open this file.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Restores the stored view mode. OnDataViewModeChanged is called directly so the menu
        /// check marks match the mode without relying on a change notification.
        /// </summary>
        private void SetUpDataViewModeMenuItem()
        {
            m_pidsController.DataDisplaySystem.DataViewMode = Settings.Default.PidViewMode;
            OnDataViewModeChanged();
        }

        private void Parent_Resize(object sender, EventArgs e)
        {
            this.Size = this.Parent.Size;
        }

        /// <summary>
        /// Handles the FontChanged event of the m_parentFontProvider.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BradaVioXt.ServiceInterfaces.FontChangedEventArgs"/> instance containing the event data.</param>
        void m_parentFontProvider_FontChanged(object sender, FontChangedEventArgs e)
        {
            // m_suppressTextResizeWarning starts false and is not changed here, so each font
            // change shows the warning before the fonts are applied.
            if (!m_suppressTextResizeWarning)
            {
                UIBase.MessageBoxProvider.ShowMessageBox("Some changes may not take effect until you restart the application", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            SetupFonts();
            
        }

        /// <summary>
        /// Copies the provider's font to each view, to the troubleshooter control when one is
        /// loaded, and to the control itself. Invalidate(true) then repaints the children too. This
        /// reads m_parentFontProvider, so it needs the font service to have been found.
        /// </summary>
        private void SetupFonts()
        {
            UIBase.XtFontProvider = m_parentFontProvider;
            m_sideBySideMenuView.Font = m_parentFontProvider.Font;
            m_workspaceControl.MenuTreeView.Font = m_parentFontProvider.Font;
            m_workspaceControl.ProgressView.Font = m_parentFontProvider.Font;
            m_workspaceControl.MessageView.Font = m_parentFontProvider.Font;
            m_workspaceControl.CodeListView.Font = m_parentFontProvider.Font;
            m_workspaceControl.DTCStatusDetailsView.Font = m_parentFontProvider.Font;
            m_workspaceControl.DTCStatusSelectionView.Font = m_parentFontProvider.Font;
            m_workspaceControl.WorkspaceMenuView.Font = m_parentFontProvider.Font;
            m_workspaceControl.PidWorkspace.Font = m_parentFontProvider.Font;
            m_vehicleDetailsControl.Font = m_parentFontProvider.Font;
            m_workspaceControl.Font = m_parentFontProvider.Font;

            if (m_troubleshooterControl != null)
            {
                m_troubleshooterControl.Font = m_parentFontProvider.Font;
            }

            Font = m_parentFontProvider.Font;

            Invalidate(true);
        }

        /// <summary>
        /// Shows one top-level child and hides the rest. For example, OnCodeListAvailable passes
        /// CodeListView, which sits inside the workspace. The workspace switches to it internally,
        /// the target becomes the workspace itself, and if the workspace is already visible nothing
        /// else changes. Otherwise the side-by-side view is hidden and the workspace shown.
        /// </summary>
        private void SwitchToView(Control controlToShow)
        {
            // On the first call there is no earlier view, so the target itself is recorded.
            if (m_previousControl == null)
            {
                m_previousControl = controlToShow;
            }

            if (m_previousControl == m_troubleshooterControl && controlToShow == m_workspaceControl.ProgressView)
            {
                // Never want to switch to the ProgressView when coming out of TS.
                return;
            }

            // The workspace's menu button is hidden only while the troubleshooter is the target.
            if (m_troubleshooterControl != null)
            {
                // Troubleshooter has defined an override on UserControl.Visible that
                // results in logic that depends upon Visible returning true when windows have
                // not been loaded.
                m_workspaceControl.IsMenuButtonVisible = controlToShow != m_troubleshooterControl;
            }

            // Bit of a hack: Some of the views are contained within the Workspace control (and
            // below some of the override it provides on Visible).
            if (m_workspaceControl.ContainsControl(controlToShow))
            {
                m_workspaceControl.SwitchToView(controlToShow);
                m_previousControl = controlToShow;
                controlToShow = m_workspaceControl;
            }

            // Returning early avoids touching Visible on siblings when the target is already
            // showing.
            if (controlToShow.Visible)
            {
                return;
            }

            // Records the last child that was visible before the switch, then leaves only the
            // target visible.
            foreach (Control control in Controls)
            {
                if (control.Visible)
                {
                    m_previousControl = control;
                }

                control.Visible = (control == controlToShow);
            }

            // The loop above also visits the vehicle details bar, so it is made visible again
            // afterwards.
            m_vehicleDetailsControl.Visible = true;
        }

        /// <summary>
        /// Moves to the tree menu after a vehicle is confirmed. The popup goes inactive and the
        /// workspace menu active, a new tree controller is built over the menu adaptor, and vehicle
        /// selection switches to the built-in mode. Setting ModuleVehicleSelectionComplete raises
        /// PropertyChanged, and the stale auto-navigation entries are cleared.
        /// </summary>
        private void SwitchToTreeView()
        {
            m_currentMenuView = m_workspaceControl.MenuTreeView;
            m_vehicleDetailsControl.SetMode(VehicleDetailsMode.TreeView);
            m_workspaceControl.SelectNewVehicleButtonEnabled = true;
            m_popupMenuForm.Active = false;
            m_workspaceControl.WorkspaceMenuView.Active = true;
            m_treeViewController = new TreeViewController();
            m_treeViewController.Initialise(m_dbSelectionMenuAdaptor);
            m_workspaceControl.MenuTreeView.ClearTree();
            m_workspaceControl.MenuTreeView.Initialise(m_treeViewController);
            SetCVDMode(VehicleSelectionHandlerMode.Builtin);
            ModuleVehicleSelectionComplete = true;
            ClearAutoNavFilter();
        }

        private void SetFontProvider()
        {
            
            // The cast yields null when the service is missing. The subscription is then skipped
            // and UIBase keeps its previous font provider.
            m_parentFontProvider = (ISSXtFontProvider)m_broker.GetService(typeof(ISSXtFontProvider));

            if (m_parentFontProvider != null)
            {
                m_parentFontProvider.FontChanged += m_parentFontProvider_FontChanged;
                UIBase.XtFontProvider = m_parentFontProvider;
            }
        }

        private void SetVDocProvider()
        {
            // Both services are looked up once. Opening a document and changing it are routed to
            // the same handler.
            m_vdocAccessor = (IVDocAccessor)m_broker.GetService(typeof(IVDocAccessor));
            m_vdocController = (IVDocController)m_broker.GetService(typeof(IVDocController));

            if (m_vdocAccessor != null)
            {
                m_vdocAccessor.VDocChanged += new EventHandler<VDocEventArgs>(m_vdocAccessor_VDocChanged);
                m_vdocAccessor.VDocOpened += new EventHandler<VDocEventArgs>(m_vdocAccessor_VDocChanged);
            }
        }

        /// <summary>
        /// Acts only after an activation has run. It marks the control for rebuild on the next
        /// Activate, stops and drops the popup form, shuts the scanner down, and hands vehicle
        /// selection back to the external handler.
        /// </summary>
        void m_vdocAccessor_VDocChanged(object sender, VDocEventArgs e)
        {
            if (m_restartOnActivate == false)
            {
                m_restartOnActivate = true;
                
                m_popupMenuForm.Stop();
                m_popupMenuForm = null;
                
                Stop();
                SetCVDMode(VehicleSelectionHandlerMode.External);
                ClearAutoNavFilter();
                m_sideBySideMenuView.Stop();
            }
        }

        #region IXtModule members...
        /// <summary>
        /// Called when the module is deactivated.
        /// </summary>
        public void Deactivate()
        {
            // Leaving the module through deactivation discards the temporary OBD document when
            // direct mode is on.
            CloseDirectObdVDoc();
        }

        #endregion

        void  SetAuthorization()
        {
		    //this should get set by xt-framework
		    m_scannerSettings.OperatingMode = ScannerOperatingMode.Unrestricted;
            
            // A random string is sent with the module name and assembly version. Unrestricted mode
            // is kept only when the returned signature equals the response that
            // AuthenticationCryptoHelper builds from the same string. A missing service or a
            // mismatch drops to restricted mode and warns the user.
            IXtAuthorization authorizationService = (IXtAuthorization)m_broker.GetService(typeof(IXtAuthorization));
            if (authorizationService != null)
            {
                string randString = AuthenticationCryptoHelper.RandomString();
                IXtAuthenticationToken token = authorizationService.IsFeatureAuthorized(m_name, GetAssemblyVersion(), randString);
                if (token.authenticationSignature != null && token.authenticationSignature == AuthenticationCryptoHelper.BuildAuthenticationResponse(randString))
                {
                    m_scannerSettings.OperatingMode = ScannerOperatingMode.Unrestricted;  
                }
                else
                {
                    m_scannerSettings.OperatingMode = ScannerOperatingMode.Restricted;
                    ShowInvalidLicenseWarning();
                }
            }
            else
            {
                m_scannerSettings.OperatingMode = ScannerOperatingMode.Restricted;
                ShowInvalidLicenseWarning();
            }
	    }
	
	    private Version GetAssemblyVersion()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            return a.GetName().Version;
	    }
	
	    void ShowInvalidLicenseWarning()
        {
            UIBase.MessageBoxProvider.ShowMessageBox("You do not have a valid license so Scanner is now running in its restricted mode." + Environment.NewLine +
                " You will only have access to EOBD functionality", "Scanner Authentication", MessageBoxButtons.OK, MessageBoxIcon.Information);
	    }

        private void XtScannerControl_LinkClick(object sender, LinkClickedEventArgs e)
        {
            FollowLink(e.LinkText);
        }

        /// <summary>
        /// Troubleshooter libraries are searched for only in unrestricted mode. The loader is given
        /// five path patterns relative to the process's current directory, and a null result leaves
        /// the troubleshooter out.
        /// </summary>
        private Control CreateTroubleshooterControl()
        {
            if (m_scannerSettings.OperatingMode == ScannerOperatingMode.Unrestricted)
            {
                // Scan for all available Troubleshooters
                TroubleshooterLoader loader = new TroubleshooterLoader();
                m_troubleshooter =
                        loader.FindAndLoadTroubleshooterLibrary(
                                        @".\TSCT\Troubleshooter.Presentation.dll",
                                        @"..\TSCT\Troubleshooter.Presentation.dll",
                                        @"..\TSCT\*.dll",
                                        @".\TSCT\*.dll",
                                        @".\*.dll");
                if (m_troubleshooter != null)
                {
                    return m_troubleshooter.TroubleshooterControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on each InitialiseTroubleshooterUI event and attaches the bridge handlers every
        /// time it runs. The loaded troubleshooter is initialised with the bridge. When the bridge
        /// is a UserInteractor, its Synchronizer becomes the troubleshooter control.
        /// </summary>
        private void OnInitialiseTroubleshooterUI(object sender, UserInteractorEventArgs e)
        {
            ITroubleshooterBridge bridge = m_scanner.GetTroubleshooterBridge();
            if (m_troubleshooter != null)
            {
                m_troubleshooter.Initialise(bridge);

                // Ensure Troubleshooter is running on the right thread
                if (bridge is BradaVio.ScannerBridge.UserInteractor && m_troubleshooter.TroubleshooterControl != null)
                {
                    (bridge as BradaVio.ScannerBridge.UserInteractor).Synchronizer = m_troubleshooter.TroubleshooterControl;
                }
            }
            // A functional-test end, a troubleshooter start and any PID update all bring the
            // troubleshooter into view, while a stop returns to the current menu view.
            bridge.PidRefreshInterval = 1000;
            bridge.FunctionalTestEnd += new EventHandler(ShowTroubleshooter);
            bridge.TroubleshooterStart += new EventHandler(ShowTroubleshooter);
            bridge.TroubleshooterStop += new EventHandler(HideTroubleshooter);
            bridge.PidValueUpdate += new EventHandler<PidValueUpdateEventArgs>(OnTsPidValueUpdate);
            bridge.FatalError += new EventHandler<MessageEventArgs>(TroubleshooterFatalError);
        }

        /// <summary>
        /// Without a troubleshooter control no view changes, but the print-troubleshooter menu item
        /// is still enabled or disabled to match the flag.
        /// </summary>
        private void ChangeTroubleshooterVisibility(bool showTroubleShooter)
        {
            if (m_troubleshooterControl != null)
            {
                if(showTroubleShooter)
                {
                    SwitchToView(m_troubleshooterControl);
                }
                else
                {
                    SwitchToView(m_currentMenuView);
                }
            }

            m_troubleshooterToolStripMenuItem.Enabled = showTroubleShooter;
        }

        private void ShowTroubleshooter(object sender, EventArgs e)
        {
            ChangeTroubleshooterVisibility(true);
        }

        private void HideTroubleshooter(object sender, EventArgs e)
        {
            ChangeTroubleshooterVisibility(false);
        }

        private void OnTsPidValueUpdate(object sender, PidValueUpdateEventArgs e)
        {
            ChangeTroubleshooterVisibility(true);
        }

        private void TroubleshooterFatalError(object sender, MessageEventArgs e)
        {
            UIBase.MessageBoxProvider.ShowMessageBox(e.Message, "An error has occurred and Troubleshooter must shutdown", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region INavigationLinkHandler Members

        /// <summary>
        /// Follows the link.
        /// </summary>
        /// <param name="linkText">The link text.</param>
        /// <returns></returns>
        public bool FollowLink(string linkText)
        {
            Renrizo.BradaVio.ReferenceWebInterfaces.IReferenceWebIntegrator referenceWebIntegrator =
                (Renrizo.BradaVio.ReferenceWebInterfaces.IReferenceWebIntegrator)m_broker.GetService(typeof(Renrizo.BradaVio.ReferenceWebInterfaces.IReferenceWebIntegrator));

            if (referenceWebIntegrator != null)
            {
                referenceWebIntegrator.LaunchReferenceSearch(linkText);
                return true;
            }
            UIBase.MessageBoxProvider.ShowMessageBox("The search could not be performed." + Environment.NewLine + "Please ensure the Repair component is installed", "Search failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        #endregion

        #region IScannerIntegrator members...
        /// <summary>
        /// Asks Scanner to jump straight to OBD II data
        /// </summary>
        public void LaunchScannerDirectObdMode()
        {
            // The flag is set before activation so that CanAllowActivation sees direct mode and
            // creates the OBD document. A refused activation clears the flag again. With no host,
            // the flag stays set and no activation is attempted.
            m_inDirectObdMode = true;
            if (m_host != null && !m_host.ActivateModule(this))
            {
                m_inDirectObdMode = false;
                UIBase.MessageBoxProvider.ShowMessageBox("Scanner is unable to become active.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        private void bMWVehicleCommunicationSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.BmwManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void mercedesVehicleCommunicationSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.MercedesManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void volkswagenAudiCommunicationSofToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.VagManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void troubleshooterQuickReferenceGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.FastTrackGuide))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void diagnosticSafetyGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.DiagSafetyManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        private void volkswagenAudiReadinessCodeChartsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PdfFileDisplayHelper.ShowDocumentFile(Settings.Default.VagCodesManual))
            {
                PdfFileDisplayHelper.ShowDocumentNotFoundError(this);
            }
        }

        #region Auto navigation

        /// <summary>
        /// Fills the auto nav entries.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        private void FillAutoNavEntries(Dictionary<String, int> dictionary)
        {
            AutoNavigationFilter autoNavFilter = GetAutoNavFilter();
            if (autoNavFilter != null)
            {
                foreach (string key in dictionary.Keys)
                {
                    autoNavFilter.AddAutoSelectionEntry(key, dictionary[key]);
                }
            }
        }

        /// <summary>
        /// Clears the auto nav filter.
        /// </summary>
        private void ClearAutoNavFilter()
        {
            AutoNavigationFilter autoNavFilter = GetAutoNavFilter();
            if (autoNavFilter != null)
            {
                autoNavFilter.Clear();
            }
        }

        /// <summary>
        /// Returns the first AutoNavigationFilter in the menu adaptor's filter list. It returns
        /// null when the adaptor is not a FilterMenuAdaptor or holds no such filter.
        /// </summary>
        private AutoNavigationFilter GetAutoNavFilter()
        {
            if (m_scanner.MenuAdaptor is FilterMenuAdaptor)
            {
                FilterMenuAdaptor menuAdapter = m_scanner.MenuAdaptor as FilterMenuAdaptor;
                foreach (IMenuFilter filter in menuAdapter.Filters)
                {
                    if (filter is AutoNavigationFilter)
                    {
                        return filter as AutoNavigationFilter;
                    }
                }
            }
            
            return null;
        }

        #endregion

        private void OnChangeVehicleDetails(object sender, ChangeVehicleEventArgs e)
        {

            // In direct OBD mode a vehicle change request instead clears the scanner's selection
            // data and restarts selection.
            if (m_inDirectObdMode)
            {
                // Not possible to change VIN/CVID when in OBDII mode so restore original VIN/CVID.
                OnRevertToOriginalId(sender, e);
                return;
            }

            // Stops the running session, queues any auto-selections so the menus can be walked
            // automatically, switches to the built-in selection dialog and runs again. The wait
            // cursor covers the whole cycle.
            this.Cursor = Cursors.WaitCursor;
            m_vehicleDetailsControl.SetMode(VehicleDetailsMode.SelectVehicle);
            Stop();
            if (e.AutoSelections != null)
            {
                FillAutoNavEntries(e.AutoSelections);
            }
            SetCVDMode(VehicleSelectionHandlerMode.BuiltinDialog);
            Run();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clears the scanner's own vehicle selection data before restarting, so the external
        /// handler supplies the original vehicle again.
        /// </summary>
        private void OnRevertToOriginalId(object sender, EventArgs e)
        {
            ClearCVDDataForScanner();
            RestartVehicleSelection();
        }

        private void OnRestartVehicleSelection(object sender, EventArgs e)
        {
            RestartVehicleSelection();
        }

        /// <summary>
        /// A full stop and run with selection handed back to the external handler and the
        /// auto-navigation entries cleared.
        /// </summary>
        internal void RestartVehicleSelection()
        {
            this.Cursor = Cursors.WaitCursor;
            Stop();
            SetCVDMode(VehicleSelectionHandlerMode.External);
            ClearAutoNavFilter();
            Run();
            this.Cursor = Cursors.Default;
        }
        
        private void OnSetVehicleDetails(object sender, VehicleConfirmedEventArgs e)
        {
            m_vehicleDetailsControl.VehicleDetails = e.VehicleDetails;
        }


        /// <summary>
        /// The Edit, View and Save Collected Data items work only while the PID workspace is
        /// showing, and Units Setup works only while it is hidden. Each time the workspace appears,
        /// the display interval is reset from the Sweep setting.
        /// </summary>
        private void OnPidWorkspaceVisibleChanged(object sender, EventArgs e)
        {
            bool visible = m_workspaceControl.PidWorkspace.Visible;
            m_editToolStripMenuItem.Enabled = visible;
            m_viewToolStripMenuItem.Enabled = visible;
            m_collectedDataToolStripMenuItem.Enabled = visible;
            m_unitsSetupToolStripMenuItem.Enabled = !visible;

            if (visible)
            {
                m_pidsController.DataDisplaySystem.DataDisplayInterval = Settings.Default.Sweep;
            }
        }

        private void OnPidWorkspaceExited(object sender, EventArgs e)
        {
            SwitchToView(m_currentMenuView);
        }

        private void OnBenUpdated(object sender, BenUpdateEventArgs e)
        {
            m_vehicleDetailsControl.BEN = e.Ben;
        }

        private void OnLoadingDatabaseStarted(object sender, DatabaseLoadingEventArgs e)
        {
            m_sideBySideMenuView.DisableClearAllAndTechWipButtons();
            m_breadcrumbListener.AddTrace("Loading database: " + e.DatabaseFilename);
            // The control is disabled and the dialog is shown modally, so this handler blocks
            // until OnLoadingDatabaseFinished force-closes the dialog.
            Enabled = false;
            m_dbLoadingDialog = new DatabaseLoadingDialog(this);
            m_dbLoadingDialog.Font = this.Font;
            m_dbLoadingDialog.ShowDialog(this);
        }

        private void OnLoadingDatabaseFinished(object sender, UserInteractorEventArgs e)
        {
            m_breadcrumbListener.AddTrace("Finished loading database");
            Enabled = true;
            // The dialog is closed and pending messages are processed before the side-by-side
            // buttons are re-enabled.
            m_dbLoadingDialog.ForceCloseModalDialog();
            Application.DoEvents();
            m_sideBySideMenuView.EnableClearAllAndTechWipButtons();
        }

        private void OnLCDChanged(object sender, LCDChangedEventArgs e)
        {
            // An empty LCD update leaves the current view in place.
            if (!e.LCD.IsEmpty)
            {
                SwitchToView(m_workspaceControl.LCDView);
            }
        }

        private void OnLoadedPidsFile(object sender, EventArgs e)
        {
            m_pidsController.DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.PlaybackStopped;
        }

        private void OnUsingPidsViews(object sender, EventArgs e)
        {
            SwitchToView(m_workspaceControl.PidWorkspace);
        }

        private void OnCodeListAvailable(object sender, CodeListAvailableEventArgs e)
        {
            SwitchToView(m_workspaceControl.CodeListView);
        }

        private void OnGetDTCStatusCode(object sender, GetDTCStatusCodeEventArgs e)
        {
            SwitchToView(m_workspaceControl.DTCStatusSelectionView);
        }

        private void OnDTCStatusDetailsAvailable(object sender, DTCStatusDetailsAvailableEventArgs e)
        {
            SwitchToView(m_workspaceControl.DTCStatusDetailsView);
        }

        private void OnDTCErrorMessageAvailable(object sender, DTCErrorMessageEventArgs e)
        {
            // After the error is shown, the DTC status adaptor is closed.
            UIBase.MessageBoxProvider.ShowMessageBox(e.DTCErrorMessage, "DTC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_scanner.DTCStatusAdaptor.Close();
        }

        private void OnProgressStarted(object sender, TaskStartedEventArgs e)
        {
            SwitchToView(m_workspaceControl.ProgressView);
        }

        private void OnMessageAvailable(object sender, MessageAvailableEventArgs e)
        {
            SwitchToView(m_workspaceControl.MessageView);
        }

        private void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            // Menus from the core system are shown only while the workspace menu is active. Menus
            // from any other sender return to the current menu view.
            if (e.SenderType == Interfaces.ActionSelectionSMK.SenderType.Core)
            {
                // Ignore changes from core menu system while we're in the redesigned menu system.
                if (m_workspaceControl.WorkspaceMenuView.Active)
                {
                    SwitchToView(m_workspaceControl.WorkspaceMenuView);
                }
            }
            else
            {
                SwitchToView(m_currentMenuView);
            }
        }

        private void OnVehicleConfirmed(object sender, VehicleConfirmedEventArgs e)
        {
            // The tree view must be set up before the details are shown, because SwitchToTreeView
            // changes the details control's mode.
            SwitchToTreeView();
            m_vehicleDetailsControl.VehicleDetails = e.VehicleDetails;
        }

        private void OnVINSummaryAvailable(object sender, VINSummaryAvailableEventArgs e)
        {
            SwitchToView(m_sideBySideMenuView);
        }

        private void AutoNavigationFilterOnSwitchToTreeView(object sender, SwitchToTreeViewEventArgs e)
        {
            SwitchToTreeView();
            m_vehicleDetailsControl.VehicleDetails = e.InfoText;
        }

        private void PidWorkspace_SaveBufferRequired(object sender, EventArgs e)
        {
            SaveBuffer();
        }

        private void DataDisplaySystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only DataViewMode changes are handled. Every other property change is ignored.
            switch (e.PropertyName)
            {
                case "DataViewMode":
                    OnDataViewModeChanged();
                    break;
            }
        }

        private void m_vehicleDetailsControl_DisplayBenChanged(object sender, EventArgs e)
        {
            m_displayBENWithVehicleToolStripMenuItem.Checked = m_vehicleDetailsControl.DisplayBen;
        }

        /// <summary>
        /// All three items are unchecked first, and then the one matching the mode is checked. A
        /// mode outside the three leaves none checked. The mode is then written to
        /// Settings.Default.
        /// </summary>
        private void OnDataViewModeChanged()
        {
            m_listToolStripMenuItem.Checked = false;
            m_graphandListToolStripMenuItem.Checked = false;
            m_graphToolStripMenuItem.Checked = false;

            switch (m_pidsController.DataDisplaySystem.DataViewMode)
            {
                case DataViewMode.TableOnly:
                    m_listToolStripMenuItem.Checked = true;
                    break;
                case DataViewMode.GraphOnly:
                    m_graphToolStripMenuItem.Checked = true;
                    break;
                case DataViewMode.TableAndGraph:
                    m_graphandListToolStripMenuItem.Checked = true;
                    break;
            }
            SaveDataViewModeToSettings();
        }

        private void SaveDataViewModeToSettings()
        {
            Settings.Default.PidViewMode = m_pidsController.DataDisplaySystem.DataViewMode;
        }
 
        private static void m_suspensionFilter_Resuming(object sender, EventArgs e)
        {
            // The static handler casts the sender to XtScannerControl, so the filter must raise
            // Resuming with this control as sender. The warning appears only when suspension was
            // disallowed, meaning a state machine was running at suspend time.
            XtScannerControl scanner = (XtScannerControl)sender;

            if (!scanner.m_suspensionFilter.SuspensionAllowed)
            {
                UIBase.MessageBoxProvider.ShowMessageBox("Scanner has detected that you suspended the computer whilst it was communicating with the vehicle. " +
                    Environment.NewLine + "This is likely to have caused scanner to have entered an invalid state and you will probably have to " +
                    Environment.NewLine +"restart the application to get scanner running again. " + Environment.NewLine + Environment.NewLine +
                    "Suspending the computer while it is communciating with the vehicle may damage the scanner hardware " +
                    Environment.NewLine + "and the vehicle's ECU and you should avoid doing this if at all possible.", "Scanner", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void m_suspensionFilter_SuspendCancelled(object sender, EventArgs e)
        {
        }

        private void ConnectViewsToAdaptors()
        {
            // Both DTC views share the same DTC status adaptor. The PID controller is created here
            // and wired both ways, to the scanner and to the PID workspace.
            m_workspaceControl.LCDView.Initialise(m_scanner.LCDAdaptor, m_scanner.LEDAdaptor);
            m_workspaceControl.ProgressView.Initialise(m_scanner.ProgressAdaptor, m_scanner.BusyNotificationAdaptor);
            m_workspaceControl.MessageView.Initialise(m_scanner.MessageAdaptor);
            m_workspaceControl.CodeListView.Initialise(m_scanner.CodeListAdaptor);
            m_workspaceControl.DTCStatusSelectionView.Initialise(m_scanner.DTCStatusAdaptor);
            m_workspaceControl.DTCStatusDetailsView.Initialise(m_scanner.DTCStatusAdaptor);
            m_pidsController = new PidsDataDisplayController();
            m_pidsController.Initialise(m_scanner, m_workspaceControl.PidWorkspace);
            m_workspaceControl.PidWorkspace.Initialise(m_pidsController);
            m_workspaceControl.WorkspaceMenuView.Initialise(m_scanner.MenuAdaptor);
        }

        private void ClearCVDDataForScanner()
        {
            // Only a DBSelectionMenuAdaptor holds vehicle selection data. With any other adaptor,
            // nothing is cleared.
            if (m_scanner.MenuAdaptor is DBSelectionMenuAdaptor)
            {
                (m_scanner.MenuAdaptor as DBSelectionMenuAdaptor).ClearVehicleSelectionDataForScanner();
            }
        }

        private void XtScannerControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The document accessor accepts document changes only while the control can close, so
            // the vehicle cannot be switched while the scanner is communicating.
            if (e.PropertyName == "CanClose" && m_vdocAccessor != null)
            {
                m_vdocAccessor.AcceptChange = m_canClose;
            }

            // If scanner VIN/CVID has been selected then we need to set tell CVD not to 
            // try and discover a VIN/CVID for the techview.
            if (e.PropertyName == "ModuleVehicleSelectionComplete")
            {
                if (ModuleVehicleSelectionComplete)
                {
                    // Scanner VIN/CVID has been selected so tell CVD not to send a 
                    // ChangeVehicleDetails event.
                    SetCVDMode(VehicleSelectionHandlerMode.Builtin);
                    // The value is already true here, so the setter sees no change and raises no
                    // further event.
                    ModuleVehicleSelectionComplete = true;
                }
            }
        }

        private void OnRestartScannerRequest(object sender, EventArgs e)
        {
            // The restart touches controls, so a request from another thread is queued to the UI
            // thread with BeginInvoke. A request already on the UI thread runs at once.
            if (this.InvokeRequired)
            {
                BeginInvoke(new RestartScannerCallback(RestartScanner));
            }
            else
            {
                RestartScanner();
            }
        }

        private delegate void RestartScannerCallback();

        /// <summary>
        /// Tears the session down and starts it again. The steps are: disable the control, close
        /// modal dialogs, stop, shut the scanner down without listening to state-machine events,
        /// reset the close state, ask the user about the missing hardware, then Run. The finally
        /// block clears the guard and re-enables the control even if a step throws.
        /// </summary>
        private void RestartScanner()
        {
            if (!m_alreadyRestarting)
            {
                m_alreadyRestarting = true;
                Enabled = false;
                InterruptableModalDialog.ShutdownAllInterruptableModalDialogs();
                try
                {
                    Stop();
                    m_breadcrumbListener.Close();
                    // Since stop will send events to Scanner that will end up calling
                    // RestartScanner() we must stop listening to those event before calling
                    // shutdown on the scanner
                    m_scanner.LeavingStateMachine -= OnLeavingStateMachine;
                    m_scanner.EnteringStateMachine -= OnEnteringStateMachine;
                    m_scanner.Shutdown();
                    // The setter raises a CanClose change, so the document accessor accepts
                    // changes again. ClearStateMachineStatus then zeroes the counter without
                    // raising an event.
                    CanClose = true;
                    ClearStateMachineStatus();
                    ModuleVehicleSelectionComplete = false;
                    EnableNewVehicleSelection = true;
                    m_scanner.LeavingStateMachine += OnLeavingStateMachine;
                    m_scanner.EnteringStateMachine += OnEnteringStateMachine;

                    NoScannerHardwareConnectionDialog dialog = new NoScannerHardwareConnectionDialog();
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    dialog.Font = this.Font;

                    // Retry offers a non-forced firmware download before Run. Any other answer
                    // switches vehicle selection to the built-in dialog.
                    if (dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.Retry)
                    {
                        // By default vehicle selection is outsourced to another module (i.e. techview).
                        // When no scanner hardware is connected vehicle selection is handled
                        // by the built-in dialog instead, otherwise CVD gets stuck
                        // since no action is mapped to the next selection event it raises.
                        SetCVDMode(VehicleSelectionHandlerMode.BuiltinDialog);
                    }
                    else
                    {
                        DownloadFirmware(false);
                    }
                    dialog.Dispose();

                    Run();
                }
                finally
                {
                    m_alreadyRestarting = false;
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Needs m_pidsController and m_dbSelectionMenuAdaptor, so it must run after
        /// ConnectViewsToAdaptors. Several events share handlers: progress and busy notifications
        /// both show the progress view, collecting data and loading PID data both show the PID
        /// workspace, and both new-vehicle requests go to OnChangeVehicleDetails.
        /// </summary>
        private void RegisterEventHandlers()
        {
            if (m_registeredEventHandlers)
            {
                return;
            }
            m_registeredEventHandlers = true;
            
            m_sideBySideMenuView.ChangeVehicleDetails += new EventHandler<ChangeVehicleEventArgs>(OnChangeVehicleDetails);
            m_sideBySideMenuView.RevertToOriginalId += new EventHandler(OnRevertToOriginalId);
            m_sideBySideMenuView.SetVehicleDetails += new EventHandler<VehicleConfirmedEventArgs>(OnSetVehicleDetails);
            m_scanner.BenUpdated += new EventHandler<BenUpdateEventArgs>(OnBenUpdated);
            m_scanner.LCDAdaptor.LCDChanged += new EventHandler<LCDChangedEventArgs>(OnLCDChanged);
            m_scanner.LoadingDatabaseStarted += new EventHandler<DatabaseLoadingEventArgs>(OnLoadingDatabaseStarted);
            m_scanner.LoadingDatabaseFinished += new EventHandler<UserInteractorEventArgs>(OnLoadingDatabaseFinished);
            m_scanner.MessageAdaptor.MessageAvailable += new EventHandler<MessageAvailableEventArgs>(OnMessageAvailable);
            m_scanner.ProgressAdaptor.Started += new EventHandler<TaskStartedEventArgs>(OnProgressStarted);
            m_scanner.BusyNotificationAdaptor.Started += new EventHandler<TaskStartedEventArgs>(OnProgressStarted);
            m_scanner.CodeListAdaptor.CodeListAvailable += new EventHandler<CodeListAvailableEventArgs>(OnCodeListAvailable);
            m_scanner.DTCStatusAdaptor.GetDTCStatusCodeEvent += new EventHandler<GetDTCStatusCodeEventArgs>(OnGetDTCStatusCode);
            m_scanner.DTCStatusAdaptor.DTCStatusDetailsAvailable += new EventHandler<DTCStatusDetailsAvailableEventArgs>(OnDTCStatusDetailsAvailable);
            m_scanner.DTCStatusAdaptor.DTCErrorMessageAvailable += new EventHandler<DTCErrorMessageEventArgs>(OnDTCErrorMessageAvailable);
            m_scanner.VINSummaryAdaptor.VehicleConfirmed += new EventHandler<VehicleConfirmedEventArgs>(OnVehicleConfirmed);
            m_scanner.VINSummaryAdaptor.VINSummaryAvailable += new EventHandler<VINSummaryAvailableEventArgs>(OnVINSummaryAvailable);
            m_scanner.PidsData.CollectingData += new EventHandler(OnUsingPidsViews);
            m_scanner.PidsData.PidDataLoaded += new EventHandler(OnUsingPidsViews);
            m_scanner.PidsData.PidFileDataLoaded += new EventHandler(OnLoadedPidsFile);
            m_scanner.EnteringStateMachine += new EventHandler<StateMachineEntryExitEventArgs>(OnEnteringStateMachine);
            m_scanner.LeavingStateMachine += new EventHandler<StateMachineEntryExitEventArgs>(OnLeavingStateMachine);
            m_dbSelectionMenuAdaptor.MenuAvailable += new EventHandler<MenuAvailableEventArgs>(OnMenuAvailable);
            m_dbSelectionMenuAdaptor.SwitchToTreeView += new EventHandler<SwitchToTreeViewEventArgs>(AutoNavigationFilterOnSwitchToTreeView);
            m_workspaceControl.SelectNewVehicle += new EventHandler<ChangeVehicleEventArgs>(OnChangeVehicleDetails);
            m_vehicleDetailsControl.RestartVehicleSelection += new EventHandler(OnRestartVehicleSelection);
            m_pidsController.ExitedDataDisplay += new EventHandler(OnPidWorkspaceExited);
            m_workspaceControl.PidWorkspace.VisibleChanged += new EventHandler(OnPidWorkspaceVisibleChanged);
            m_pidsController.SaveBufferRequired += new EventHandler(PidWorkspace_SaveBufferRequired);
            m_pidsController.DataDisplaySystem.PropertyChanged += new PropertyChangedEventHandler(DataDisplaySystem_PropertyChanged);
            m_vehicleDetailsControl.DisplayBenChanged += new EventHandler(m_vehicleDetailsControl_DisplayBenChanged);
            // The control listens to its own PropertyChanged so that CanClose and
            // ModuleVehicleSelectionComplete changes reach the document and vehicle-selection
            // services.
            this.PropertyChanged += new PropertyChangedEventHandler(XtScannerControl_PropertyChanged);
        }

        private void OnEnteringStateMachine(object sender, StateMachineEntryExitEventArgs e)
        {
            // Each entry blocks closing, system suspension and new-vehicle selection until the
            // matching exits bring the count back to zero.
            m_executingStateMachineCount++;
            CanClose = false;
            m_suspensionFilter.AllowSuspension(false);
            m_workspaceControl.SelectNewVehicleButtonEnabled = false;
        }

        private void OnLeavingStateMachine(object sender, StateMachineEntryExitEventArgs e)
        {
            // For example, two nested entries take the count to 2. The first exit leaves it at 1,
            // so everything stays blocked, and the second exit reaches 0 and re-enables
            // everything.
            m_executingStateMachineCount--;
            // Close, suspension and new vehicle selection are allowed again only when the
            // outermost state machine has exited.
            if (m_executingStateMachineCount == 0)
            {
                CanClose = true;
                m_suspensionFilter.AllowSuspension(true);
                m_workspaceControl.SelectNewVehicleButtonEnabled = true;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SetCVDMode(BradaVioXt.ServiceInterfaces.VehicleSelectionHandlerMode cvdMode)
        {
            // Only a DBSelectionMenuAdaptor takes a selection mode. With any other adaptor, the
            // call does nothing.
            if (m_scanner.MenuAdaptor is DBSelectionMenuAdaptor)
            {
                (m_scanner.MenuAdaptor as DBSelectionMenuAdaptor).SetVehicleSelectionProviderMode(cvdMode);
            }
        }

        #region Public Members
        /// <summary>
        /// Gets a value indicating whether this instance can close.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </value>
        public bool CanClose
        {
            get
            {
                // Reading this property has side effects. While busy it shows the error box. While
                // idle in direct OBD mode it closes the temporary document and leaves that mode
                // before returning.
                ShowUnableToCloseMessage();

                if (m_canClose && m_inDirectObdMode)
                {
                    CloseDirectObdVDoc();
                }

                return m_canClose;
            }
            private set
            {
                // The change event is raised only when the value actually changes, so repeated
                // assignments from nested state machines cause a single notification.
                if (m_canClose != value)
                {
                    m_canClose = value;
                    OnPropertyChanged("CanClose");
                }
            }
        }

        /// <summary>
        /// Write-only. It forwards straight to the workspace's new-vehicle button.
        /// </summary>
        internal bool EnableNewVehicleSelection
        {
            set
            {
                m_workspaceControl.SelectNewVehicleButtonEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [module vehicle selection complete].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [module vehicle selection complete]; otherwise, <c>false</c>.
        /// </value>
        public bool ModuleVehicleSelectionComplete
        {
            get { return m_moduleVehicleSelectionComplete; }
            set
            {
                // Only a real change raises the event. XtScannerControl_PropertyChanged then
                // switches to built-in vehicle selection when the value becomes true.
                if (m_moduleVehicleSelectionComplete != value)
                {
                    m_moduleVehicleSelectionComplete = value;
                    OnPropertyChanged("ModuleVehicleSelectionComplete");
                }
            }
        }


        #endregion
        /// <summary>
        /// Writes the fields directly, so no CanClose change event is raised from here.
        /// </summary>
        private void ClearStateMachineStatus()
        {
            m_executingStateMachineCount = 0;
            m_canClose = true;
        }

        internal void Run()
        {
            string primaryInfoFileLocation = Settings.Default.PrimaryVATFileFolder;
            // The database folder is chosen from a chain of candidates. The PrimaryVATFileFolder
            // setting is tried first, then a VAT Files folder under the application's startup
            // path, then the SecondaryVATFileFolder setting under that path. When none of these
            // exists, the path is emptied and the error below is shown.
            if(!Directory.Exists(primaryInfoFileLocation))
            {
                primaryInfoFileLocation = System.IO.Path.Combine(Application.StartupPath, "VAT Files");

                if(!Directory.Exists(primaryInfoFileLocation))
                {
                    primaryInfoFileLocation = System.IO.Path.Combine(Application.StartupPath, Settings.Default.SecondaryVATFileFolder);

                    if(!Directory.Exists(primaryInfoFileLocation))
                    {
                        primaryInfoFileLocation = string.Empty;
                    }
                }
            }

            // The menu view, vehicle details, VIN summary and tree are reset before the database
            // adaptor starts, so no state from an earlier vehicle remains.
            m_currentMenuView = m_sideBySideMenuView;
            m_vehicleDetailsControl.ClearVehicleDetails();
            m_scanner.VINSummaryAdaptor.CreateVINSummaryInfo();
            m_workspaceControl.MenuTreeView.ClearTree();

            if (!string.IsNullOrEmpty(primaryInfoFileLocation))
            {
                // The adaptor receives the operating mode decided in SetAuthorization and starts
                // with an empty VIN mask. The popup menu is made active and the workspace menu
                // inactive before the adaptor runs.
                m_dbSelectionMenuAdaptor.Initialise(m_broker, primaryInfoFileLocation, Settings.Default.VATXMLFile, m_scanner, m_scannerSettings.OperatingMode);
                m_dbSelectionMenuAdaptor.CurrentVINMask = StringConstants.EMPTY_VIN_MASK;
                m_vehicleDetailsControl.SetMode(VehicleDetailsMode.SelectVehicle);
                m_popupMenuForm.Active = true;
                m_workspaceControl.WorkspaceMenuView.Active = false;
                m_dbSelectionMenuAdaptor.Run();
            }
            else
            {
                UIBase.MessageBoxProvider.ShowMessageBox("Unable to locate the database files", "Database Files Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops the tree controller if one exists, shuts the scanner down, and clears the side
        /// panel, the graph properties and the auto-navigation entries. It resets the current menu
        /// view to the side-by-side view and closes the breadcrumb listener when there is one.
        /// </summary>
        internal void Stop()
        {
            if (m_treeViewController != null)
            {
                m_treeViewController.Stop();
            }
            m_scanner.Shutdown();
            m_sideBySideMenuView.ClearPanel();
            m_pidsController.DataDisplaySystem.ClearGraphsProperties();
            m_dbSelectionMenuAdaptor.AutoNavigationFilter.Clear();
            m_currentMenuView = m_sideBySideMenuView;

            if (m_breadcrumbListener != null)
            {
                m_breadcrumbListener.Close();
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns the tray icon, and then the base
            // control.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_scannerHardwareTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.m_scannerMenuStrip = new System.Windows.Forms.MenuStrip();
            this.m_fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_collectedDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_fileToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_screenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_troubleshooterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_alarmsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphandListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_unitsSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_downloadFirmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_displayBENWithVehicleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_scannerHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_userManualsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_scannerUserManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volkswagenAudiCommunicationSofToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.troubleshooterQuickReferenceGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosticSafetyGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_aboutScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_workspaceControl = new WorkspaceControl();
            this.m_sideBySideMenuView = new SideBySideMenuView();
            this.m_vehicleDetailsControl = new VehicleDetailsControl();
            this.m_scannerMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_scannerHardwareTrayIcon
            // 
            this.m_scannerHardwareTrayIcon.Text = "Scan Tool/Scanner communication";
            this.m_scannerHardwareTrayIcon.Visible = true;
            // 
            // m_scannerMenuStrip
            // 
            this.m_scannerMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_fileToolStripMenuItem,
            this.m_editToolStripMenuItem,
            this.m_viewToolStripMenuItem,
            this.m_toolsToolStripMenuItem,
            this.m_helpToolStripMenuItem});
            this.m_scannerMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_scannerMenuStrip.Name = "m_scannerMenuStrip";
            this.m_scannerMenuStrip.Size = new System.Drawing.Size(902, 24);
            this.m_scannerMenuStrip.TabIndex = 14;
            this.m_scannerMenuStrip.Text = "menuStrip1";
            // 
            // m_fileToolStripMenuItem
            // 
            this.m_fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_saveToolStripMenuItem,
            this.m_loadToolStripMenuItem,
            this.m_fileToolStripSeparator,
            this.m_printToolStripMenuItem});
            this.m_fileToolStripMenuItem.Name = "m_fileToolStripMenuItem";
            this.m_fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.m_fileToolStripMenuItem.Text = "&File";
            // 
            // m_saveToolStripMenuItem
            // 
            this.m_saveToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_screenshotToolStripMenuItem,
            this.m_collectedDataToolStripMenuItem});
            this.m_saveToolStripMenuItem.Name = "m_saveToolStripMenuItem";
            this.m_saveToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.m_saveToolStripMenuItem.Text = "&Save";
            // 
            // m_screenshotToolStripMenuItem
            // 
            this.m_screenshotToolStripMenuItem.Name = "m_screenshotToolStripMenuItem";
            this.m_screenshotToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.m_screenshotToolStripMenuItem.Text = "&Screens&hot";
            this.m_screenshotToolStripMenuItem.Click += new System.EventHandler(this.m_screenshotToolStripMenuItem_Click);
            // 
            // m_collectedDataToolStripMenuItem
            // 
            this.m_collectedDataToolStripMenuItem.Enabled = false;
            this.m_collectedDataToolStripMenuItem.Name = "m_collectedDataToolStripMenuItem";
            this.m_collectedDataToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.m_collectedDataToolStripMenuItem.Text = "Collected &Data";
            this.m_collectedDataToolStripMenuItem.Click += new System.EventHandler(this.m_collectedDataToolStripMenuItem_Click);
            // 
            // m_loadToolStripMenuItem
            // 
            this.m_loadToolStripMenuItem.Name = "m_loadToolStripMenuItem";
            this.m_loadToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.m_loadToolStripMenuItem.Text = "Load Collected Data...";
            this.m_loadToolStripMenuItem.Click += new System.EventHandler(this.m_loadToolStripMenuItem_Click);
            // 
            // m_fileToolStripSeparator
            // 
            this.m_fileToolStripSeparator.Name = "m_fileToolStripSeparator";
            this.m_fileToolStripSeparator.Size = new System.Drawing.Size(106, 6);
            // 
            // m_printToolStripMenuItem
            // 
            this.m_printToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_screenToolStripMenuItem,
            this.m_troubleshooterToolStripMenuItem});
            this.m_printToolStripMenuItem.Name = "m_printToolStripMenuItem";
            this.m_printToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.m_printToolStripMenuItem.Text = "&Print";
            // 
            // m_screenToolStripMenuItem
            // 
            this.m_screenToolStripMenuItem.Name = "m_screenToolStripMenuItem";
            this.m_screenToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.m_screenToolStripMenuItem.Text = "&Screen";
            this.m_screenToolStripMenuItem.Click += new System.EventHandler(this.m_screenToolStripMenuItem_Click);
            // 
            // m_troubleshooterToolStripMenuItem
            // 
            this.m_troubleshooterToolStripMenuItem.Name = "m_troubleshooterToolStripMenuItem";
            this.m_troubleshooterToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.m_troubleshooterToolStripMenuItem.Text = "&Troubleshooter";
            this.m_troubleshooterToolStripMenuItem.Click += new System.EventHandler(this.m_troubleshooterToolStripMenuItem_Click);
            // 
            // m_editToolStripMenuItem
            // 
            this.m_editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_alarmsToolStripMenuItem});
            this.m_editToolStripMenuItem.Enabled = false;
            this.m_editToolStripMenuItem.Name = "m_editToolStripMenuItem";
            this.m_editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.m_editToolStripMenuItem.Text = "&Edit";
            // 
            // m_alarmsToolStripMenuItem
            // 
            this.m_alarmsToolStripMenuItem.Name = "m_alarmsToolStripMenuItem";
            this.m_alarmsToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.m_alarmsToolStripMenuItem.Text = "&Alarms";
            this.m_alarmsToolStripMenuItem.Click += new System.EventHandler(this.m_alarmsToolStripMenuItem_Click);
            // 
            // m_viewToolStripMenuItem
            // 
            this.m_viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_graphToolStripMenuItem,
            this.m_graphandListToolStripMenuItem,
            this.m_listToolStripMenuItem});
            this.m_viewToolStripMenuItem.Name = "m_viewToolStripMenuItem";
            this.m_viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.m_viewToolStripMenuItem.Text = "&View";
            // 
            // m_graphToolStripMenuItem
            // 
            this.m_graphToolStripMenuItem.Name = "m_graphToolStripMenuItem";
            this.m_graphToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.m_graphToolStripMenuItem.Text = "&Graph";
            this.m_graphToolStripMenuItem.Click += new System.EventHandler(this.m_graphToolStripMenuItem_Click);
            // 
            // m_graphandListToolStripMenuItem
            // 
            this.m_graphandListToolStripMenuItem.Name = "m_graphandListToolStripMenuItem";
            this.m_graphandListToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.m_graphandListToolStripMenuItem.Text = "Gr&aph & List";
            this.m_graphandListToolStripMenuItem.Click += new System.EventHandler(this.m_graphandListToolStripMenuItem_Click);
            // 
            // m_listToolStripMenuItem
            // 
            this.m_listToolStripMenuItem.Checked = true;
            this.m_listToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_listToolStripMenuItem.Name = "m_listToolStripMenuItem";
            this.m_listToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.m_listToolStripMenuItem.Text = "&List";
            this.m_listToolStripMenuItem.Click += new System.EventHandler(this.m_listToolStripMenuItem_Click);
            // 
            // m_toolsToolStripMenuItem
            // 
            this.m_toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_graphPropertiesToolStripMenuItem,
            this.m_unitsSetupToolStripMenuItem,
            this.m_downloadFirmwareToolStripMenuItem,
            this.m_displayBENWithVehicleToolStripMenuItem});
            this.m_toolsToolStripMenuItem.Name = "m_toolsToolStripMenuItem";
            this.m_toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.m_toolsToolStripMenuItem.Text = "&Tools";
            // 
            // m_graphPropertiesToolStripMenuItem
            // 
            this.m_graphPropertiesToolStripMenuItem.Name = "m_graphPropertiesToolStripMenuItem";
            this.m_graphPropertiesToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_graphPropertiesToolStripMenuItem.Text = "Graph &Properties";
            this.m_graphPropertiesToolStripMenuItem.Click += new System.EventHandler(this.m_graphPropertiesToolStripMenuItem_Click);
            // 
            // m_unitsSetupToolStripMenuItem
            // 
            this.m_unitsSetupToolStripMenuItem.Name = "m_unitsSetupToolStripMenuItem";
            this.m_unitsSetupToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_unitsSetupToolStripMenuItem.Text = "&Units Setup";
            this.m_unitsSetupToolStripMenuItem.Click += new System.EventHandler(this.m_unitsSetupToolStripMenuItem_Click);
            // 
            // m_downloadFirmwareToolStripMenuItem
            // 
            this.m_downloadFirmwareToolStripMenuItem.Name = "m_downloadFirmwareToolStripMenuItem";
            this.m_downloadFirmwareToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_downloadFirmwareToolStripMenuItem.Text = "&Download Firmware";
            this.m_downloadFirmwareToolStripMenuItem.Click += new System.EventHandler(this.m_downloadFirmwareToolStripMenuItem_Click);
            // 
            // m_displayBENWithVehicleToolStripMenuItem
            // 
            this.m_displayBENWithVehicleToolStripMenuItem.Name = "m_displayBENWithVehicleToolStripMenuItem";
            this.m_displayBENWithVehicleToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_displayBENWithVehicleToolStripMenuItem.Text = "Display &BEN with vehicle";
            this.m_displayBENWithVehicleToolStripMenuItem.Click += new System.EventHandler(this.m_displayBENWithVehicleToolStripMenuItem_Click);
            // 
            // m_helpToolStripMenuItem
            // 
            this.m_helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_scannerHelpToolStripMenuItem,
            this.m_userManualsToolStripMenuItem,
            this.m_aboutScannerToolStripMenuItem});
            this.m_helpToolStripMenuItem.Name = "m_helpToolStripMenuItem";
            this.m_helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.m_helpToolStripMenuItem.Text = "&Help";
            // 
            // m_scannerHelpToolStripMenuItem
            // 
            this.m_scannerHelpToolStripMenuItem.Name = "m_scannerHelpToolStripMenuItem";
            this.m_scannerHelpToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.m_scannerHelpToolStripMenuItem.Text = "&Scanner Help";
            this.m_scannerHelpToolStripMenuItem.Click += new System.EventHandler(this.m_scannerHelpToolStripMenuItem_Click);
            // 
            // m_userManualsToolStripMenuItem
            // 
            this.m_userManualsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_scannerUserManualToolStripMenuItem,
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem,
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem,
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem,
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem,
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem,
            this.volkswagenAudiCommunicationSofToolStripMenuItem,
            this.troubleshooterQuickReferenceGuideToolStripMenuItem,
            this.diagnosticSafetyGuideToolStripMenuItem,
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem});
            this.m_userManualsToolStripMenuItem.Name = "m_userManualsToolStripMenuItem";
            this.m_userManualsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.m_userManualsToolStripMenuItem.Text = "User\'s &Manuals";
            // 
            // m_scannerUserManualToolStripMenuItem
            // 
            this.m_scannerUserManualToolStripMenuItem.Name = "m_scannerUserManualToolStripMenuItem";
            this.m_scannerUserManualToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_scannerUserManualToolStripMenuItem.Text = "&Scanner User\'s Manual";
            this.m_scannerUserManualToolStripMenuItem.Click += new System.EventHandler(this.m_scannerUserManualToolStripMenuItem_Click);
            // 
            // m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem
            // 
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem.Name = "m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem";
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem.Text = "&US Domestic Vehicle Communication Software";
            this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem.Click += new System.EventHandler(this.m_usDomesticVehicleCommunicationSoftwareManualToolStripMenuItem_Click);
            // 
            // m_asianImportVehicleCommunicationSoftwareToolStripMenuItem
            // 
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem.Name = "m_asianImportVehicleCommunicationSoftwareToolStripMenuItem";
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem.Text = "&Asian Import Vehicle Communication Software";
            this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem.Click += new System.EventHandler(this.m_asianImportVehicleCommunicationSoftwareToolStripMenuItem_Click);
            // 
            // m_globalObdVehicleCommunicationSoftwareToolStripMenuItem
            // 
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem.Name = "m_globalObdVehicleCommunicationSoftwareToolStripMenuItem";
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem.Text = "Global &OBD Vehicle Communication Software";
            this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem.Click += new System.EventHandler(this.m_globalObdVehicleCommunicationSoftwareToolStripMenuItem_Click);
            // 
            // bMWVehicleCommunicationSoftwareToolStripMenuItem
            // 
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem.Name = "bMWVehicleCommunicationSoftwareToolStripMenuItem";
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem.Text = "BMW Vehicle Communication Software";
            this.bMWVehicleCommunicationSoftwareToolStripMenuItem.Click += new System.EventHandler(this.bMWVehicleCommunicationSoftwareToolStripMenuItem_Click);
            // 
            // mercedesVehicleCommunicationSoftwareToolStripMenuItem
            // 
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem.Name = "mercedesVehicleCommunicationSoftwareToolStripMenuItem";
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem.Text = "Mercedes Vehicle Communication Software";
            this.mercedesVehicleCommunicationSoftwareToolStripMenuItem.Click += new System.EventHandler(this.mercedesVehicleCommunicationSoftwareToolStripMenuItem_Click);
            // 
            // volkswagenAudiCommunicationSofToolStripMenuItem
            // 
            this.volkswagenAudiCommunicationSofToolStripMenuItem.Name = "volkswagenAudiCommunicationSofToolStripMenuItem";
            this.volkswagenAudiCommunicationSofToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.volkswagenAudiCommunicationSofToolStripMenuItem.Text = "Volkswagen-Audi Communication Software";
            this.volkswagenAudiCommunicationSofToolStripMenuItem.Click += new System.EventHandler(this.volkswagenAudiCommunicationSofToolStripMenuItem_Click);
            // 
            // troubleshooterQuickReferenceGuideToolStripMenuItem
            // 
            this.troubleshooterQuickReferenceGuideToolStripMenuItem.Name = "troubleshooterQuickReferenceGuideToolStripMenuItem";
            this.troubleshooterQuickReferenceGuideToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.troubleshooterQuickReferenceGuideToolStripMenuItem.Text = "Troubleshooter Quick Reference Guide";
            this.troubleshooterQuickReferenceGuideToolStripMenuItem.Click += new System.EventHandler(this.troubleshooterQuickReferenceGuideToolStripMenuItem_Click);
            // 
            // diagnosticSafetyGuideToolStripMenuItem
            // 
            this.diagnosticSafetyGuideToolStripMenuItem.Name = "diagnosticSafetyGuideToolStripMenuItem";
            this.diagnosticSafetyGuideToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.diagnosticSafetyGuideToolStripMenuItem.Text = "Diagnostic Safety Manual";
            this.diagnosticSafetyGuideToolStripMenuItem.Click += new System.EventHandler(this.diagnosticSafetyGuideToolStripMenuItem_Click);
            // 
            // volkswagenAudiReadinessCodeChartsToolStripMenuItem
            // 
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem.Name = "volkswagenAudiReadinessCodeChartsToolStripMenuItem";
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem.Text = "Volkswagen-Audi Readiness Code Charts";
            this.volkswagenAudiReadinessCodeChartsToolStripMenuItem.Click += new System.EventHandler(this.volkswagenAudiReadinessCodeChartsToolStripMenuItem_Click);
            // 
            // m_aboutScannerToolStripMenuItem
            // 
            this.m_aboutScannerToolStripMenuItem.Name = "m_aboutScannerToolStripMenuItem";
            this.m_aboutScannerToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.m_aboutScannerToolStripMenuItem.Text = "&About Scanner";
            this.m_aboutScannerToolStripMenuItem.Click += new System.EventHandler(this.m_aboutScannerToolStripMenuItem_Click);
            // 
            // m_workspaceControl
            // 
            this.m_workspaceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_workspaceControl.Location = new System.Drawing.Point(0, 48);
            this.m_workspaceControl.Name = "m_workspaceControl";
            this.m_workspaceControl.SelectNewVehicleButtonEnabled = true;
            this.m_workspaceControl.Size = new System.Drawing.Size(902, 685);
            this.m_workspaceControl.TabIndex = 13;
            this.m_workspaceControl.Visible = false;
            // 
            // m_sideBySideMenuView
            // 
            this.m_sideBySideMenuView.AutoSize = true;
            this.m_sideBySideMenuView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_sideBySideMenuView.Location = new System.Drawing.Point(0, 48);
            this.m_sideBySideMenuView.Name = "m_sideBySideMenuView";
            this.m_sideBySideMenuView.Size = new System.Drawing.Size(902, 685);
            this.m_sideBySideMenuView.TabIndex = 12;
            this.m_sideBySideMenuView.Visible = false;
            // 
            // m_vehicleDetailsControl
            // 
            this.m_vehicleDetailsControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_vehicleDetailsControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_vehicleDetailsControl.BEN = null;
            this.m_vehicleDetailsControl.DisplayBen = false;
            this.m_vehicleDetailsControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_vehicleDetailsControl.Location = new System.Drawing.Point(0, 24);
            this.m_vehicleDetailsControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_vehicleDetailsControl.MinimumSize = new System.Drawing.Size(400, 24);
            this.m_vehicleDetailsControl.Name = "m_vehicleDetailsControl";
            this.m_vehicleDetailsControl.Size = new System.Drawing.Size(902, 24);
            this.m_vehicleDetailsControl.TabIndex = 10;
            this.m_vehicleDetailsControl.VehicleDetails = null;
            // 
            // XtScannerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_workspaceControl);
            this.Controls.Add(this.m_sideBySideMenuView);
            this.Controls.Add(this.m_vehicleDetailsControl);
            this.Controls.Add(this.m_scannerMenuStrip);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = "XtScannerControl";
            this.Size = new System.Drawing.Size(902, 733);
            this.m_scannerMenuStrip.ResumeLayout(false);
            this.m_scannerMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
}
}
