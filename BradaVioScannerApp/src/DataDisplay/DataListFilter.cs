using System;
using System.Collections;
using System.Collections.Generic;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// The ids of the data items shown, in the order shown.
    /// </summary>
    internal class DataListFilter : IEnumerable<int>
    {
        private readonly DisplayData m_dataItemsData;
        private List<int> m_ids;

        /// <summary>
        /// Raised when the ids shown or their order changed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Creates a filter that shows every data item.
        /// </summary>
        public DataListFilter(DisplayData dataItemsData)
        {
            m_dataItemsData = dataItemsData;
            m_ids = dataItemsData.DataItemIds;
        }

        /// <summary>
        /// Shows the given ids, or every data item for null.
        /// </summary>
        public virtual void SetItems(List<int> dataItemIds)
        {
            m_ids = (dataItemIds == null) ? m_dataItemsData.DataItemIds : new List<int>(dataItemIds);
            OnChanged();
        }

        /// <summary>
        /// Swaps the places of two shown items.
        /// </summary>
        public void Swap(int dataItemId1, int dataItemId2)
        {
            int index1 = m_ids.IndexOf(dataItemId1);
            int index2 = m_ids.IndexOf(dataItemId2);
            if (index1 >= 0 && index2 >= 0)
            {
                m_ids[index1] = dataItemId2;
                m_ids[index2] = dataItemId1;
                OnChanged();
            }
        }

        public IEnumerator<int> GetEnumerator()
        {
            return m_ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
