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
            AutoYAxisRange = true;
            ManualYAxisRange = new AxisRange(0, 100);
        }

        /// <summary>
        /// Gets the markers drawn on the item's graph.
        /// </summary>
        public List<SimpleGraphMarker> PlotMarkers
        {
            get { return m_plotMarkers; }
        }

        /// <summary>
        /// Gets or sets whether the Y axis runs from the lowest to the highest sample.
        /// </summary>
        public bool AutoYAxisRange { get; set; }

        /// <summary>
        /// Gets or sets the Y axis range used when it is not automatic.
        /// </summary>
        public AxisRange ManualYAxisRange { get; set; }

        /// <summary>
        /// Gets the range the Y axis runs over: the samples' (0 to 100 without any) or the manual one.
        /// </summary>
        public virtual AxisRange YAxisRange
        {
            get
            {
                if (!AutoYAxisRange)
                {
                    return ManualYAxisRange;
                }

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
