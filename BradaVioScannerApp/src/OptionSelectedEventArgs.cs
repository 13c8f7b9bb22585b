using System;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.Menus;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// An option of a MenuControl was chosen, or the title of an answered menu was clicked.
    /// </summary>
    internal class OptionSelectedEventArgs : EventArgs
    {
        private readonly MenuItem m_menuItem;
        private readonly long m_id;
        private readonly SenderType m_senderType;
        private readonly int m_selectedIndex;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        /// <param name="menuItem">The chosen option (for a title click, the option chosen before).</param>
        /// <param name="id">The menu's id.</param>
        /// <param name="senderType">Who the menu came from, as the MenuControl knows it.</param>
        /// <param name="selectedIndex">The chosen option's index; -1 for a title click.</param>
        public OptionSelectedEventArgs(MenuItem menuItem, long id, SenderType senderType, int selectedIndex)
        {
            m_menuItem = menuItem;
            m_id = id;
            m_senderType = senderType;
            m_selectedIndex = selectedIndex;
        }

        /// <summary>
        /// The chosen option (for a title click, the option chosen before).
        /// </summary>
        public MenuItem MenuItem
        {
            get { return m_menuItem; }
        }

        /// <summary>
        /// The menu's id.
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Who the menu came from, as the MenuControl knows it.
        /// </summary>
        public SenderType SenderType
        {
            get { return m_senderType; }
        }

        /// <summary>
        /// The chosen option's index; -1 for a title click, so the menu is asked again.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
        }
    }
}
