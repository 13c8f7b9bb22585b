using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay.Controls
{
    /// <summary>
    /// A row of the data list: a data item's name, its value in the sample shown and its units.
    /// </summary>
    internal class DataListViewItem : ListViewItem
    {
        public DataListViewItem()
            : base(new string[] { "", "", "" })
        {
        }

        /// <summary>
        /// Gets the id of the data item shown.
        /// </summary>
        public int DataItemId { get; private set; }

        /// <summary>
        /// Shows a data item's name and units.
        /// </summary>
        public void Initialise(DataDisplaySystem displaySystem, int dataItemId)
        {
            DataItemId = dataItemId;
            Text = displaySystem.DataSource.GetDataItemName(dataItemId);
            SubItems[2].Text = displaySystem.DataSource.GetDataItemUnits(dataItemId);
        }

        /// <summary>
        /// Shows the item's value in a sample ("---" for none).
        /// </summary>
        public virtual void UpdateValue(DataDisplaySystem displaySystem, int sampleIndex)
        {
            double value = GetValue(displaySystem, sampleIndex);
            SubItems[1].Text = double.IsNaN(value) ? "---" : value.ToString("0.##");
        }

        /// <summary>
        /// Gets the item's value in a sample; NaN for none.
        /// </summary>
        protected double GetValue(DataDisplaySystem displaySystem, int sampleIndex)
        {
            return sampleIndex < 0 ? double.NaN : displaySystem.DataSource.GetSampleValue(DataItemId, sampleIndex);
        }
    }
}
