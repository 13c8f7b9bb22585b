using System;
using System.Collections.Generic;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Vehicle selection starts again, optionally with menus answered in advance.
    /// </summary>
    internal class ChangeVehicleEventArgs : EventArgs
    {
        private readonly Dictionary<string, int> m_autoSelections;

        /// <summary>
        /// Starts selection again from the beginning.
        /// </summary>
        public ChangeVehicleEventArgs()
        {
        }

        /// <summary>
        /// Starts selection again, answering the menus named in advance.
        /// </summary>
        /// <param name="autoSelections">Menu title to the index of the option to choose.</param>
        public ChangeVehicleEventArgs(Dictionary<string, int> autoSelections)
        {
            m_autoSelections = autoSelections;
        }

        /// <summary>
        /// Menu title to the index of the option to choose; null when none are given.
        /// </summary>
        public Dictionary<string, int> AutoSelections
        {
            get { return m_autoSelections; }
        }
    }
}
