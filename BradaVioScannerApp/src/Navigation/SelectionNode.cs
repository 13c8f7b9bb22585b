/*
 * Holds one selection entry, with its data file, selection list, node id and auto-navigation data,
 * and orders entries by node name.
 */
using System;

namespace BradaVio.ScannerApp.Navigation
{
    internal class SelectionNode : IComparable<SelectionNode>
    {
        private string m_dataFile;
        private SelectionList m_selectionList;
        private string m_nodeName;
        /// <summary>
        /// Created with the node and exposed read-only, so callers change this same AutoNavData
        /// instance rather than replace it.
        /// </summary>
        private AutoNavData m_autoNavData = new AutoNavData();
        /// <summary>
        /// Starts empty rather than null, unlike the other string fields.
        /// </summary>
        private string m_nodeId = string.Empty;

        public string DataFile
        {
            get { return m_dataFile; }
            set { m_dataFile = value; }
        }

        public SelectionList SelectionList
        {
            get { return m_selectionList; }
            set { m_selectionList = value; }
        }

        public string NodeName
        {
            get { return m_nodeName; }
            set { m_nodeName = value; }
        }

        public string NodeId
        {
            get { return m_nodeId; }
            set { m_nodeId = value; }
        }

        public AutoNavData AutoNavData
        {
            get { return m_autoNavData; }
        }

        #region IComparable<SelectionNode> Members

        public int CompareTo(SelectionNode other)
        {
            // Uses culture-sensitive String.CompareTo, so sorting nodes orders them by name; it
            // throws if this node's name or other is null.
            return m_nodeName.CompareTo(other.m_nodeName);
        }

        #endregion
    }
}
