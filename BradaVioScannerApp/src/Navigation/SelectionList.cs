using System.Collections.Generic;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// One level of the selection map: the selections offered together, and what they select.
    /// </summary>
    internal class SelectionList
    {
        private string m_type;
        private readonly List<SelectionNode> m_childNodes = new List<SelectionNode>();

        /// <summary>
        /// What the level selects (a BINOptionType such as MANUFACTURER, or another name).
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// The selections of the level, in file order.
        /// </summary>
        public List<SelectionNode> ChildNodes
        {
            get { return m_childNodes; }
        }
    }
}
