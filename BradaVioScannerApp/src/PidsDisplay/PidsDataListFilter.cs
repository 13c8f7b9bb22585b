using System.Collections.Generic;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerBridge.Pids;

namespace BradaVio.ScannerApp.PidsDisplay
{
    /// <summary>
    /// The PIDs shown. The PIDs the user chooses become the scanner's custom PID list, so the
    /// kernel reads only those.
    /// </summary>
    internal class PidsDataListFilter : DataListFilter
    {
        private readonly CustomPidListAdaptor m_customPidListAdaptor;

        public PidsDataListFilter(DisplayData dataItemsData, CustomPidListAdaptor customPidListAdaptor)
            : base(dataItemsData)
        {
            m_customPidListAdaptor = customPidListAdaptor;
        }

        /// <summary>
        /// Shows the given PIDs and has the kernel read only them; null shows every PID and leaves
        /// the kernel's list alone.
        /// </summary>
        public override void SetItems(List<int> dataItemIds)
        {
            base.SetItems(dataItemIds);
            if (dataItemIds != null)
            {
                m_customPidListAdaptor.SetCustomPidList(dataItemIds);
            }
        }

        /// <summary>
        /// Has the kernel read every PID again.
        /// </summary>
        public void ResetChangeCustomListInterrupt()
        {
            m_customPidListAdaptor.SetCustomPidList(null);
        }
    }
}
