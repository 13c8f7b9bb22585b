using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;
using BradaVioXt.ServiceInterfaces;
using DortaTro.XtFramework;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// The Scanner's menu adaptor. Run offers the selection map's levels as menus of its own
    /// (raised on the UI thread, answered through Select and GoBack), then loads the chosen
    /// selection's vehicle database into the Scanner. The auto-navigation filter, then the vehicle
    /// selection handler (while its Mode is External), may answer the map's and the kernel's
    /// selection menus.
    /// </summary>
    internal class DBSelectionMenuAdaptor : FilterMenuAdaptor
    {
        /// <summary>
        /// The id of the selection-map entry that Restricted mode offers.
        /// </summary>
        private const string EOBD_NODE_ID = "EOBD";

        private readonly IVehicleSelectionHandler m_vehicleSelectionHandler;
        private readonly AutoNavigationFilter m_autoNavigationFilter = new AutoNavigationFilter();
        private readonly List<SelectionNode> m_path = new List<SelectionNode>();
        private List<SelectionNode> m_offeredNodes;
        private AutoNavigationTree m_tree;
        private string m_mapFile;
        private string m_databaseFolder;
        private Scanner m_scanner;
        private ScannerOperatingMode m_operatingMode;
        private bool m_ownMenuShowing;
        private long? m_firstKernelMenuId;

        /// <summary>
        /// Raised when the chosen vehicle database cannot be loaded.
        /// </summary>
        public event EventHandler Restart;

        /// <summary>
        /// Raised once auto-navigation has chosen an item that leads to the tree view.
        /// </summary>
        public event EventHandler<SwitchToTreeViewEventArgs> SwitchToTreeView;

        /// <summary>
        /// Creates the adaptor.
        /// </summary>
        /// <param name="vehicleSelectionHandler">The host's vehicle selection handler, or null.</param>
        public DBSelectionMenuAdaptor(IVehicleSelectionHandler vehicleSelectionHandler)
        {
            m_vehicleSelectionHandler = vehicleSelectionHandler;
            Filters.Add(m_autoNavigationFilter);
        }

        /// <summary>
        /// The auto-navigation filter (one of Filters).
        /// </summary>
        public AutoNavigationFilter AutoNavigationFilter
        {
            get { return m_autoNavigationFilter; }
        }

        /// <summary>
        /// Loads and validates the selection map; Run reports a map that cannot be used.
        /// </summary>
        /// <param name="broker">The host's services (the handler came through the factory).</param>
        /// <param name="databaseFolder">The VAT folder: the map and the vehicle databases.</param>
        /// <param name="xmlFileName">The map's file name.</param>
        /// <param name="scanner">The Scanner that runs the chosen database.</param>
        /// <param name="operatingMode">Anything but Unrestricted offers only the EOBD entry.</param>
        public void Initialise(IXtServiceBroker broker, string databaseFolder, string xmlFileName, Scanner scanner, ScannerOperatingMode operatingMode)
        {
            m_databaseFolder = databaseFolder;
            m_scanner = scanner;
            m_operatingMode = operatingMode;
            m_mapFile = Path.Combine(databaseFolder, xmlFileName);
            m_tree = null;
            try
            {
                AutoNavigationTree tree = AutoNavTreeLoader.LoadAutoNavigationTree(m_mapFile);
                if (new AutoNavTreeValidator().Validate(tree))
                {
                    m_tree = tree;
                }
            }
            // The loader throws OverflowException for a response-number too large.
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException || e is ApplicationException ||
                e is FormatException || e is OverflowException)
            {
                m_tree = null;
            }
        }

        /// <summary>
        /// Offers the selection map's first level.
        /// </summary>
        public void Run()
        {
            m_path.Clear();
            if (m_tree == null)
            {
                UIBase.MessageBoxProvider.ShowMessageBox("Unable to load the vehicle selection map " + m_mapFile, "Database Files Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShowLevel(m_tree.RootSelectionNode);
        }

        /// <summary>
        /// Sets the vehicle selection handler's mode.
        /// </summary>
        public void SetVehicleSelectionProviderMode(VehicleSelectionHandlerMode mode)
        {
            if (m_vehicleSelectionHandler != null)
            {
                m_vehicleSelectionHandler.Mode = mode;
            }
        }

        /// <summary>
        /// Forgets the VIN known so far.
        /// </summary>
        public void ClearVehicleSelectionDataForScanner()
        {
            CurrentVINMask = StringConstants.EMPTY_VIN_MASK;
        }

        /// <summary>
        /// Chooses an item of the map's menu that is showing, else of the kernel's.
        /// </summary>
        public override void Select(MenuItem selectedMenuItem)
        {
            if (!m_ownMenuShowing)
            {
                base.Select(selectedMenuItem);
                return;
            }
            m_ownMenuShowing = false;
            Choose(selectedMenuItem.Id);
        }

        /// <summary>
        /// Goes back from the map's menu that is showing to its previous level, else from the
        /// kernel's menu.
        /// </summary>
        public override void GoBack()
        {
            if (m_ownMenuShowing)
            {
                GoBackLevel();
            }
            else
            {
                base.GoBack();
            }
        }

        /// <summary>
        /// Going back from the database's first menu ends its run: the map's last level follows.
        /// </summary>
        protected override int ShowMenu(SenderType sender, Menu menu)
        {
            if (m_firstKernelMenuId == null)
            {
                m_firstKernelMenuId = menu.Id;
            }
            int answer = base.ShowMenu(sender, menu);
            if (m_autoNavigationFilter.SwitchToTreeInfoText != null)
            {
                // The kernel goes on once SwitchToTreeView has been handled, so the tree view set
                // up there hears the menus that follow.
                Ask<EventArgs>(delegate { Answer(answer); }, EventArgs.Empty, answer);
            }
            if (answer == (int)MenuResponse.Back && menu.Id == m_firstKernelMenuId)
            {
                RaiseEvent(ReturnToSelectionMap);
            }
            return answer;
        }

        /// <summary>
        /// The filters first; then, for a selection menu (sender Scanner, with a type) while the
        /// handler's Mode is External, the handler: its option is chosen, or the menu waits for
        /// the user with SenderType.VehicleSelectionProvider.
        /// </summary>
        protected override int? Decide(SenderType sender, Menu menu, out MenuAvailableEventArgs waitArgs)
        {
            int? answer = base.Decide(sender, menu, out waitArgs);
            if (answer.HasValue)
            {
                if (m_autoNavigationFilter.SwitchToTreeInfoText != null)
                {
                    RaiseEvent(SwitchToTreeView, new SwitchToTreeViewEventArgs(m_autoNavigationFilter.SwitchToTreeInfoText));
                }
                return answer;
            }

            if (waitArgs.SelectedItem != null || sender != SenderType.Scanner || string.IsNullOrEmpty(menu.Type) ||
                m_vehicleSelectionHandler == null || m_vehicleSelectionHandler.Mode != VehicleSelectionHandlerMode.External)
            {
                return null;
            }

            int index = m_vehicleSelectionHandler.SelectOption(menu.Type, menu.MenuItems.ConvertAll(item => item.OptionDescription));
            if (index < 0 || index >= menu.MenuItems.Count)
            {
                waitArgs = new MenuAvailableEventArgs(SenderType.VehicleSelectionProvider, menu, null, CurrentVINMask, false);
                return null;
            }
            OnMenuAvailable(new MenuAvailableEventArgs(SenderType.VehicleSelectionProvider, menu, new List<MenuItem> { menu.MenuItems[index] }, CurrentVINMask, false));
            return index;
        }

        // Offers the selection list of the node as a menu (ids -1, -2 ... by level), sorted by name.
        private void ShowLevel(SelectionNode parent)
        {
            SelectionList list = parent.SelectionList;
            m_offeredNodes = new List<SelectionNode>(list.ChildNodes);
            if (m_path.Count == 0 && m_operatingMode != ScannerOperatingMode.Unrestricted)
            {
                m_offeredNodes = m_offeredNodes.FindAll(node => node.NodeId == EOBD_NODE_ID);
            }
            m_offeredNodes.Sort();

            List<MenuItem> items = new List<MenuItem>();
            foreach (SelectionNode node in m_offeredNodes)
            {
                items.Add(new MenuItem(node.NodeName, items.Count, node.NodeName, node.SelectionList != null));
            }
            string title = list.Type.Substring(0, 1) + list.Type.Substring(1).ToLowerInvariant();
            Menu menu = new Menu(-1 - m_path.Count, list.Type, title, "Select the " + title.ToLowerInvariant(), items);

            MenuAvailableEventArgs waitArgs;
            int? answer = Decide(SenderType.Scanner, menu, out waitArgs);
            m_ownMenuShowing = !answer.HasValue;
            if (m_ownMenuShowing)
            {
                OnMenuAvailable(waitArgs);
            }
            else if (answer.Value == (int)MenuResponse.Back)
            {
                GoBackLevel();
            }
            else
            {
                Choose(answer.Value);
            }
        }

        // A node with a selection list leads to its level; a leaf loads the data-file of its path.
        private void Choose(int index)
        {
            SelectionNode node = m_offeredNodes[index];
            m_path.Add(node);
            if (node.SelectionList != null)
            {
                ShowLevel(node);
                return;
            }

            string dataFile = m_tree.RootSelectionNode.DataFile;
            foreach (SelectionNode pathNode in m_path)
            {
                if (pathNode.DataFile != null)
                {
                    dataFile = pathNode.DataFile;
                }
            }

            m_autoNavigationFilter.SetAutoNavData(node.AutoNavData);
            m_firstKernelMenuId = null;
            if (m_scanner.Init(Path.Combine(m_databaseFolder, dataFile.Trim())) == InitReturnCodes.Error)
            {
                RaiseEvent(Restart);
            }
        }

        // Offers the level before the one showing (the chosen leaf's level after a database run).
        private void GoBackLevel()
        {
            if (m_path.Count > 0)
            {
                m_path.RemoveAt(m_path.Count - 1);
            }
            ShowLevel(m_path.Count > 0 ? m_path[m_path.Count - 1] : m_tree.RootSelectionNode);
        }

        private void ReturnToSelectionMap(object sender, EventArgs e)
        {
            GoBackLevel();
        }
    }
}
