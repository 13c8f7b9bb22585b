namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// One auto-nav element of the selection map: answers a menu of its type with the option at
    /// ResponseNumber or, without one, the option whose text is Value.
    /// </summary>
    internal class AutoNavDataItem
    {
        private readonly string m_type;
        private readonly string m_value;
        private int m_responseNumber = -1;
        private bool m_switchToTreeOnSelect;
        private string m_switchToTreeInfoText;

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <param name="type">The menu type (a BINOptionType) the item answers.</param>
        /// <param name="value">The text of the option to choose.</param>
        public AutoNavDataItem(string type, string value)
        {
            m_type = type;
            m_value = value;
        }

        /// <summary>
        /// The menu type (a BINOptionType) the item answers.
        /// </summary>
        public string Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// The text of the option to choose.
        /// </summary>
        public string Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// The index of the option to choose; -1 (no response-number) chooses by Value.
        /// </summary>
        public int ResponseNumber
        {
            get { return m_responseNumber; }
            set { m_responseNumber = value; }
        }

        /// <summary>
        /// Whether the tree view follows once the item has answered its menu.
        /// </summary>
        public bool SwitchToTreeOnSelect
        {
            get { return m_switchToTreeOnSelect; }
            set { m_switchToTreeOnSelect = value; }
        }

        /// <summary>
        /// The vehicle details shown with the tree view.
        /// </summary>
        public string SwitchToTreeInfoText
        {
            get { return m_switchToTreeInfoText; }
            set { m_switchToTreeInfoText = value; }
        }
    }
}
