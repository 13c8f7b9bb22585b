namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// The vehicle selection map as AutoNavTreeLoader reads it: a tree of selection nodes.
    /// </summary>
    internal class AutoNavigationTree
    {
        private SelectionNode m_rootSelectionNode;

        /// <summary>
        /// The node of the selection-map element; its selection list is the map's first level.
        /// </summary>
        public SelectionNode RootSelectionNode
        {
            get { return m_rootSelectionNode; }
            set { m_rootSelectionNode = value; }
        }
    }
}
