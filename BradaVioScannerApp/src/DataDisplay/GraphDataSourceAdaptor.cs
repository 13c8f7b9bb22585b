using BradaVio.Graphs;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// One data item's samples, as a graph draws them.
    /// </summary>
    internal class GraphDataSourceAdaptor : IGraphDataSource
    {
        private readonly DisplayData m_dataItemsData;
        private readonly int m_dataItemId;

        public GraphDataSourceAdaptor(DisplayData dataItemsData, int dataItemId)
        {
            m_dataItemsData = dataItemsData;
            m_dataItemId = dataItemId;
        }

        /// <summary>
        /// Gets the data item's name with its units.
        /// </summary>
        public string Name
        {
            get
            {
                string units = m_dataItemsData.GetDataItemUnits(m_dataItemId);
                string name = m_dataItemsData.GetDataItemName(m_dataItemId);
                return string.IsNullOrEmpty(units) ? name : name + " (" + units + ")";
            }
        }

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public int SampleCount
        {
            get { return m_dataItemsData.SampleCount; }
        }

        /// <summary>
        /// Gets the data item's value in a sample.
        /// </summary>
        public double GetValue(int sampleIndex)
        {
            return m_dataItemsData.GetSampleValue(m_dataItemId, sampleIndex);
        }
    }
}
