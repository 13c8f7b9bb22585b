using System.Collections.Generic;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// Answers menus without the user. Menus are matched by title, except the selection node's
    /// auto-nav items, which match by type; each entry answers one menu and is then used up.
    /// In order: a go-back entry goes back; an auto-navigation entry (going back to an earlier
    /// menu) chooses its option, or with a negative index lets the user choose; an auto-selection
    /// entry chooses its index; an auto-nav item of the chosen selection node chooses its option.
    /// Once auto-selection entries are given, selection nodes' auto-nav items are not used until
    /// Clear.
    /// </summary>
    internal class AutoNavigationFilter : IMenuFilter
    {
        private readonly List<string> m_goBackTitles = new List<string>();
        private readonly Dictionary<string, KeyValuePair<string, int>> m_autoNavigationEntries = new Dictionary<string, KeyValuePair<string, int>>();
        private readonly Dictionary<string, int> m_autoSelections = new Dictionary<string, int>();
        private readonly List<AutoNavDataItem> m_autoNavItems = new List<AutoNavDataItem>();
        private bool m_autoSelecting;
        private List<MenuItem> m_selectedItem;
        private string m_switchToTreeInfoText;

        /// <summary>
        /// The item chosen by the last Filter call, or null.
        /// </summary>
        public List<MenuItem> SelectedItem
        {
            get { return m_selectedItem; }
        }

        /// <summary>
        /// The go-to-tree-view text of the auto-nav item that the last Filter call chose, or null.
        /// </summary>
        public string SwitchToTreeInfoText
        {
            get { return m_switchToTreeInfoText; }
        }

        /// <summary>
        /// Answers the next menu with this title with the option at this index.
        /// </summary>
        public void AddAutoSelectionEntry(string menuTitle, int selectedIndex)
        {
            m_autoSelections[menuTitle] = selectedIndex;
            m_autoSelecting = true;
        }

        /// <summary>
        /// Goes back from the next menu with this title.
        /// </summary>
        public void AddGoBackAutoNavigationEntry(string menuTitle)
        {
            m_goBackTitles.Add(menuTitle);
        }

        /// <summary>
        /// Answers the next menu with this title with the option of this description (else the
        /// one at this index); a negative index leaves that menu to the user.
        /// </summary>
        public void AddAutoNavigationEntry(string menuTitle, string optionDescription, int selectedIndex)
        {
            m_autoNavigationEntries[menuTitle] = new KeyValuePair<string, int>(optionDescription, selectedIndex);
        }

        /// <summary>
        /// Takes the auto-nav items of the chosen selection node, unless auto-selection entries
        /// were given.
        /// </summary>
        internal void SetAutoNavData(AutoNavData autoNavData)
        {
            m_autoNavItems.Clear();
            if (!m_autoSelecting)
            {
                m_autoNavItems.AddRange(autoNavData.Items);
            }
        }

        /// <summary>
        /// Forgets every entry and item.
        /// </summary>
        public void Clear()
        {
            m_goBackTitles.Clear();
            m_autoNavigationEntries.Clear();
            m_autoSelections.Clear();
            m_autoNavItems.Clear();
            m_autoSelecting = false;
            m_selectedItem = null;
            m_switchToTreeInfoText = null;
        }

        /// <summary>
        /// GoBack, FilteredDisplayItem (SelectedItem holds the option to choose) or NoEffect.
        /// </summary>
        public MenuFilterResponse Filter(Menu menu)
        {
            m_selectedItem = null;
            m_switchToTreeInfoText = null;

            if (m_goBackTitles.Remove(menu.Title))
            {
                return MenuFilterResponse.GoBack;
            }

            KeyValuePair<string, int> entry;
            if (m_autoNavigationEntries.TryGetValue(menu.Title, out entry))
            {
                m_autoNavigationEntries.Remove(menu.Title);
                return entry.Value < 0 ? MenuFilterResponse.NoEffect : Choose(menu, entry.Key, entry.Value);
            }

            int index;
            if (m_autoSelections.TryGetValue(menu.Title, out index))
            {
                m_autoSelections.Remove(menu.Title);
                return Choose(menu, null, index);
            }

            AutoNavDataItem item = m_autoNavItems.Find(candidate => candidate.Type == menu.Type);
            if (item == null)
            {
                return MenuFilterResponse.NoEffect;
            }

            m_autoNavItems.Remove(item);
            MenuFilterResponse response = item.ResponseNumber >= 0 ? Choose(menu, null, item.ResponseNumber) : Choose(menu, item.Value, -1);
            if (response == MenuFilterResponse.FilteredDisplayItem && item.SwitchToTreeOnSelect)
            {
                m_switchToTreeInfoText = item.SwitchToTreeInfoText;
            }
            return response;
        }

        // The option with this description, else the one at this index.
        private MenuFilterResponse Choose(Menu menu, string optionDescription, int index)
        {
            MenuItem item = menu.MenuItems.Find(candidate => candidate.OptionDescription == optionDescription);
            if (item == null && index >= 0 && index < menu.MenuItems.Count)
            {
                item = menu.MenuItems[index];
            }
            if (item == null)
            {
                return MenuFilterResponse.NoEffect;
            }

            m_selectedItem = new List<MenuItem> { item };
            return MenuFilterResponse.FilteredDisplayItem;
        }
    }
}
