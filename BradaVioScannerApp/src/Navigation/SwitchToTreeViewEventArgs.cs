using System;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// Auto-navigation chose an item that leads straight to the tree view.
    /// </summary>
    internal class SwitchToTreeViewEventArgs : EventArgs
    {
        private readonly string m_infoText;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        /// <param name="infoText">The vehicle details to show.</param>
        public SwitchToTreeViewEventArgs(string infoText)
        {
            m_infoText = infoText;
        }

        /// <summary>
        /// The vehicle details to show.
        /// </summary>
        public string InfoText
        {
            get { return m_infoText; }
        }
    }
}
