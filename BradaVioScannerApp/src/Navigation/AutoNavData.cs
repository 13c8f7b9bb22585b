using System.Collections.Generic;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// The auto-nav items of a selection node: how the vehicle database's menus are answered once
    /// the node is chosen.
    /// </summary>
    internal class AutoNavData
    {
        private readonly List<AutoNavDataItem> m_items = new List<AutoNavDataItem>();

        /// <summary>
        /// The items, in file order.
        /// </summary>
        public List<AutoNavDataItem> Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Adds an item that answers menus of the given type.
        /// </summary>
        /// <param name="type">The menu type (a BINOptionType) the item answers.</param>
        /// <param name="value">The text of the option to choose.</param>
        /// <returns>The new item.</returns>
        public AutoNavDataItem AddAutoNavItem(string type, string value)
        {
            AutoNavDataItem item = new AutoNavDataItem(type, value);
            m_items.Add(item);
            return item;
        }
    }
}
