using System.Collections.Generic;
using BradaVio.Graphs;
using BradaVio.Graphs.SimpleClient;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// How one data item's graph is drawn: its Y axis range and its markers.
    /// </summary>
    internal class DataItemGraphProperties
    {
        private readonly DataDisplaySystem m_displaySystem;
        private readonly int m_dataItemId;

        /// <summary>
        /// The markers drawn on the item's graph.
        /// </summary>
        protected List<SimpleGraphMarker> m_plotMarkers = new List<SimpleGraphMarker>();

        public DataItemGraphProperties(DataDisplaySystem displaySystem, int dataItemId)
        {
            m_displaySystem = displaySystem;
            m_dataItemId = dataItemId;
        }

        /// <summary>
        /// Gets the markers drawn on the item's graph.
        /// </summary>
        public List<SimpleGraphMarker> PlotMarkers
        {
            get { return m_plotMarkers; }
        }

        /// <summary>
        /// Gets the range the Y axis runs over: from the lowest to the highest sample (0 to 100 without any).
        /// </summary>
        public virtual AxisRange YAxisRange
        {
            get
            {
                DisplayData data = m_displaySystem.DataSource;
                double minimum = double.MaxValue;
                double maximum = double.MinValue;
                for (int i = 0; i < data.SampleCount; i++)
                {
                    double value = data.GetSampleValue(m_dataItemId, i);
                    if (!double.IsNaN(value))
                    {
                        minimum = System.Math.Min(minimum, value);
                        maximum = System.Math.Max(maximum, value);
                    }
                }

                if (minimum > maximum)
                {
                    return new AxisRange(0, 100);
                }
                if (minimum == maximum)
                {
                    return new AxisRange(minimum - 1, maximum + 1);
                }
                return new AxisRange(minimum, maximum);
            }
        }
    }
}
