using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the menu tree that a TreeViewController builds. A click on a node asks the controller
    /// to go there; while a node's submenu loads, a wait cursor and a loading label are shown.
    /// </summary>
    internal class MenuTreeView : UserControl
    {
        private TreeView m_treeView;
        private Label m_loadingLabel;
        private TreeViewController m_treeViewController;
        private TreeNode m_selectedNode;

        /// <summary>
        /// Creates an empty tree; Initialise connects it to a controller.
        /// </summary>
        public MenuTreeView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_treeView = new TreeView();
            m_loadingLabel = new Label();
            SuspendLayout();
            //
            // m_treeView
            //
            m_treeView.BorderStyle = BorderStyle.None;
            m_treeView.Dock = DockStyle.Fill;
            m_treeView.HideSelection = false;
            m_treeView.Location = new Point(0, 0);
            m_treeView.Name = "m_treeView";
            m_treeView.Size = new Size(161, 293);
            m_treeView.TabIndex = 0;
            m_treeView.NodeMouseClick += TreeViewOnNodeMouseClick;
            //
            // m_loadingLabel
            //
            m_loadingLabel.Dock = DockStyle.Bottom;
            m_loadingLabel.Location = new Point(0, 293);
            m_loadingLabel.Name = "m_loadingLabel";
            m_loadingLabel.Size = new Size(161, 20);
            m_loadingLabel.TabIndex = 1;
            m_loadingLabel.Text = "Loading...";
            m_loadingLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_loadingLabel.Visible = false;
            //
            // MenuTreeView
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_treeView);
            Controls.Add(m_loadingLabel);
            Name = "MenuTreeView";
            Size = new Size(161, 313);
            ResumeLayout(false);
        }

        /// <summary>
        /// Empties the tree and leaves the current controller, so a stale controller no longer
        /// changes it.
        /// </summary>
        public void ClearTree()
        {
            if (m_treeViewController != null)
            {
                m_treeViewController.TreeAvailable -= OnTreeAvailable;
                m_treeViewController.LoadingNode -= OnLoadingNode;
                m_treeViewController.LoadedNode -= OnLoadedNode;
                m_treeViewController = null;
            }
            m_treeView.Nodes.Clear();
            m_selectedNode = null;
            OnLoadedNode(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the trees that the controller hands over and sends node clicks to it.
        /// </summary>
        public void Initialise(TreeViewController treeViewController)
        {
            m_treeViewController = treeViewController;
            m_treeViewController.TreeAvailable += OnTreeAvailable;
            m_treeViewController.LoadingNode += OnLoadingNode;
            m_treeViewController.LoadedNode += OnLoadedNode;
        }

        /// <summary>
        /// The controller grows its nodes in place, so the root is added once; the root shows the
        /// title of its menu, and the node clicked last is opened once its menu has come.
        /// </summary>
        private void OnTreeAvailable(object sender, TreeAvailableEventArgs e)
        {
            CachedMenuTreeNode root = (CachedMenuTreeNode)e.Tree;
            if (root.Menu != null)
            {
                root.Text = root.Menu.Title;
            }
            if (!m_treeView.Nodes.Contains(root))
            {
                m_treeView.Nodes.Clear();
                m_treeView.Nodes.Add(root);
            }
            root.Expand();
            if (m_selectedNode != null)
            {
                m_selectedNode.Expand();
                m_selectedNode = null;
            }
        }

        private void OnLoadingNode(object sender, EventArgs e)
        {
            m_loadingLabel.Visible = true;
            UseWaitCursor = true;
        }

        private void OnLoadedNode(object sender, EventArgs e)
        {
            m_loadingLabel.Visible = false;
            UseWaitCursor = false;
        }

        /// <summary>
        /// A loading placeholder (a node the controller did not grow) is not a place to go to.
        /// </summary>
        private void TreeViewOnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            CachedMenuTreeNode node = (CachedMenuTreeNode)e.Node;
            if (m_treeViewController == null || (node.Parent != null && node.CachedParent == null))
            {
                return;
            }
            m_selectedNode = node;
            m_treeView.SelectedNode = node;
            m_treeViewController.Select(node);
        }
    }
}
