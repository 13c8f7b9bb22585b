using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;

using Menu = BradaVio.ScannerBridge.Menus.Menu;
using MenuItem = BradaVio.ScannerBridge.Menus.MenuItem;

namespace BradaVio.ScannerApp
{
    internal class TreeAvailableEventArgs : EventArgs
    {
        private TreeNode m_tree;
        public TreeNode Tree
        {
            get { return m_tree; }
        }
        
        internal TreeAvailableEventArgs(CachedMenuTreeNode tree)
        {
            m_tree = tree;
        }
    }

    // Needs to be wrapped as we have no hooks on Cleared etc.
    internal class CachedMenuTreeNode : TreeNode
    {
        private const string LOADING = "... Loading ...";

        private bool m_hasDummyChild;
        public bool HasDummyChild
        {
            get { return m_hasDummyChild; }
        }
        public Menu Menu;
        public MenuItem MenuItem;
        public int CachedLevel;
        public CachedMenuTreeNode CachedParent;

        /// <summary>
        /// "&amp;" is replaced because a TreeNode label may treat it specially; the description on
        /// MenuItem keeps its "&amp;".
        /// </summary>
        public CachedMenuTreeNode(MenuItem menuItem) :
            base((menuItem.OptionDescription.Replace("&", "and")))
        {
            MenuItem = menuItem;
            // A node whose item has children gets one placeholder child so the tree view shows an
            // expand marker before the submenu is loaded.
            m_hasDummyChild = menuItem.HasChildren;
            if (m_hasDummyChild)
            {
                MenuItem dummy = new MenuItem(LOADING, -1, String.Empty, false);
                this.Nodes.Add(new CachedMenuTreeNode(dummy));
            }
        }

        public void RemoveDummyChild()
        {
            if (m_hasDummyChild)
            {
                this.Nodes.Clear();
                m_hasDummyChild = false;
            }
        }

        /// <summary>
        /// Depth-first search over the cached subtree; every child node is cast, so all nodes in
        /// the tree must be CachedMenuTreeNode.
        /// </summary>
        public bool Contains(CachedMenuTreeNode match)
        {
            if (this == match)
            {
                return true;
            }
            else
            {
                foreach (TreeNode node in this.Nodes)
                {
                    CachedMenuTreeNode child = (CachedMenuTreeNode)node;
                    if (child.Contains(match))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    internal class TreeViewController
    {
        public event EventHandler<TreeAvailableEventArgs> TreeAvailable;
        public event EventHandler LoadingNode;
        public event EventHandler LoadedNode;
        
        private CachedMenuTreeNode m_rootNode;
        private CachedMenuTreeNode m_currentNode;
        private MenuAdaptor m_menuAdaptor;
        private List<CachedMenuTreeNode> m_backwardsPath;
        private List<CachedMenuTreeNode> m_forwardsPath;

        public TreeViewController()
        {
            // The root item is marked as having children, so the root starts with a loading
            // placeholder until the first menu is grown into it.
            m_rootNode = new CachedMenuTreeNode(new MenuItem("root", -1, String.Empty, true));
            m_currentNode = m_rootNode;

            m_backwardsPath = new List<CachedMenuTreeNode>();
            m_forwardsPath = new List<CachedMenuTreeNode>();
        }

        private void TreeChanged()
        {
            if (TreeAvailable != null)
            {
                TreeAvailable(this, new TreeAvailableEventArgs(m_rootNode));
            }
        }

        public void Initialise(MenuAdaptor menuAdaptor)
        {
            m_menuAdaptor = menuAdaptor;
            m_menuAdaptor.MenuAvailable += OnMenuAvailable;
        }

        private void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            if (e.SenderType == BradaVio.Interfaces.ActionSelectionSMK.SenderType.RemoteDesktop)
            {
                // As we don't know the answers of remote desktops we just
                // return before building any state into the tree classes.
                // If we need an answer later - well we'll ignore that for
                // the moment!.
                return;
            }

            if (FollowPath(e.Menu))
            {
                /* do nothing */
            }
            else
            {
                // Something has interrupted us somewow!
                if (LoadedNode != null)
                {
                    // Reaching here means the path is empty or was just cleared, so any pending
                    // load is reported as finished.
                    LoadedNode(this, EventArgs.Empty);
                }

                // Did we load a menu with no children?  If so navigate back
                //  to parent.
                CachedMenuTreeNode parent = m_currentNode.CachedParent;
                // The device returned to the parent menu, so the selected item led to no submenu;
                // the loading placeholder is dropped and the node shows no children.
                if (parent != null && parent.Menu.Equals(e.Menu))
                {
                    if (m_currentNode.HasDummyChild)
                    {
                        m_currentNode.RemoveDummyChild();
                    }
                    m_currentNode = parent;
                }
                // Did we reload the same menu?
                //  We may have already grown it ourselves, but that's ok.
                else if (parent != null && parent.Menu.Id == e.Menu.Id)
                {
                    m_currentNode = parent;
                    Grow(e.Menu);
                }
                // Did we browse back to the menu level above?  But failed to
                // make a selection
                else if (parent != null && 
                    (parent.CachedParent != null) &&
                    parent.CachedParent.Menu.Equals(e.Menu))
                {
                      m_currentNode = parent;
                      // Current moves up one level and the same menu is handled again, so the
                      // parent's parent is then matched by the Equals check above.
                      OnMenuAvailable(new object(), e);
                }
                else
                {
                    // Otherwise we have an unaccounted for menu!
                    Grow(e.Menu);
                }

                TreeChanged();
            }
        }

        // Several cases:
        //  1 - selection was successful and we pick up where we left off
        //  2 - selection was unsuccessful and we're back to where we were
        //  3 - selection was successful but we're at the wrong menu (difference subtree)
        //  4 - selection was in same subtree but failed
        //  5 - selection was in different subtree but somewhere which matched the current menu

        private bool FollowPath(Menu menu)
        {
            // All back steps are used up before any forward step, since the forward path starts
            // from the common ancestor.
            if (m_backwardsPath.Count > 0)
            {
                return GoBack(menu);
            }
            else if (m_forwardsPath.Count > 0)
            {
                return GoForward(menu);
            }
            else
            {
                return false;
            }
        }

        private bool GoForward(Menu menu)
        {
            Menu interceptedMenu = null;
            // The next forward node is a child of the menu now showing, so the incoming menu must
            // equal its parent's Menu before its item is selected.
            m_currentNode = m_forwardsPath[0];
            interceptedMenu = m_currentNode.CachedParent.Menu;
            if (!interceptedMenu.Equals(menu))
            {
                // Dammit: we've intercepted a menu, where it didn't necessarily
                // echo my actions!  Abort, abort!
                this.ClearPath();
                return false;
            }

            // Else we're on the expected course:
            m_forwardsPath.Remove(m_currentNode);
            
            this.m_menuAdaptor.Select(m_currentNode.MenuItem);
            
            return true;
        }

        private bool GoBack(Menu menu)
        {
            Menu interceptedMenu = null;
            m_currentNode = m_backwardsPath[0];
            interceptedMenu = m_currentNode.Menu;
            // A null menu on either side is treated as on course, so the back step goes ahead
            // without a comparison.
            if (interceptedMenu != null && 
                menu != null &&
                !interceptedMenu.Equals(menu))
            {
                // Dammit: we've intercepted a menu, where it didn't necessarily
                // echo my actions!  Abort, abort!
                this.ClearPath();
                return false;
            }

            // Else we're on the expected course:
            m_backwardsPath.Remove(m_currentNode);

            this.m_menuAdaptor.GoBack();
            
            return true;
        }

        private void ClearPath()
        {
            m_backwardsPath.Clear();
            m_forwardsPath.Clear();
        }

        private void Grow(Menu newMenu)
        {
            // Nodes are cleared even without a placeholder, so growing a node again replaces all
            // its cached children rather than adding to them.
            m_currentNode.Menu = newMenu;
            m_currentNode.RemoveDummyChild();
            m_currentNode.Nodes.Clear();
            foreach (MenuItem item in newMenu.MenuItems)
            {
                CachedMenuTreeNode child = new CachedMenuTreeNode(item);
                m_currentNode.Nodes.Add(child);
                // CachedLevel and CachedParent are what CreatePath relies on; every node added
                // outside Grow keeps level 0 and no parent.
                child.CachedLevel = m_currentNode.CachedLevel + 1;
                child.CachedParent = m_currentNode;
            }
        }

        public void Interrupt()
        {
            m_menuAdaptor.Interrupt();
        }

        public void Select(TreeNode selectedNode)
        {
            if (!(selectedNode is CachedMenuTreeNode))
            {
                throw new ArgumentException("Can only select a CachedMenuTreeNode");
            }
            else
            {
                this.Select((CachedMenuTreeNode)selectedNode);
            }
        }

        private void Select(CachedMenuTreeNode selectedNode)
        {
            // Only nodes reachable from the root have a CachedParent chain that CreatePath can
            // follow to a common ancestor; a loading placeholder has none.
            if (selectedNode == null || !m_rootNode.Contains(selectedNode)
                || (selectedNode != m_rootNode && selectedNode.CachedParent == null))
            {
                throw new ArgumentException(
                    "Selected node has no connected path from current position");
            }

            // This must happen before we call CreatePath:
            if (selectedNode.HasDummyChild)
            {
                if (LoadingNode != null)
                {
                    LoadingNode(this, EventArgs.Empty);
                }
            }

            CreatePath(m_currentNode, selectedNode);
            // Starts the walk. Each later step runs from OnMenuAvailable as the device answers, so
            // only one back or select command is in flight at a time.
            FollowPath(m_currentNode.Menu);
}

        private void CreatePath(CachedMenuTreeNode origin, CachedMenuTreeNode destination)
        {
            List<CachedMenuTreeNode> backwardsPath = new List< CachedMenuTreeNode>();
            List<CachedMenuTreeNode> forwardsPath = new List<CachedMenuTreeNode>();

            // Walk the deeper end up first so both ends sit at the same CachedLevel; then the loop
            // below can climb both in step until they meet at the common ancestor.
            while (origin.CachedLevel > destination.CachedLevel)
            {
                origin = MoveBack(origin, backwardsPath);
            }
            
            while (destination.CachedLevel > origin.CachedLevel)
            {
                destination = MoveBack(destination, forwardsPath);
            }

            while (origin != destination)
            {
                origin = MoveBack(origin, backwardsPath);
                destination = MoveBack(destination, forwardsPath);
            }

            // Backwards nodes are stored nearest-first, so index 0 is the node whose menu the
            // device should show after the next GoBack.
            this.m_backwardsPath = backwardsPath;
            // Forward nodes were collected from the destination upwards; reversing puts the child
            // of the common ancestor first, which is the order GoForward selects them in.
            forwardsPath.Reverse();
            this.m_forwardsPath = forwardsPath;
        }

        private static CachedMenuTreeNode MoveBack(CachedMenuTreeNode node, List<CachedMenuTreeNode> path)
        {
            path.Add(node);
            return node.CachedParent;
        }

        public void Stop()
        {
            this.m_menuAdaptor.MenuAvailable -= OnMenuAvailable;
        }
    }
}
