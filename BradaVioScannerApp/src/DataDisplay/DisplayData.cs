using System;
using System.Collections.Generic;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// The data items a data display shows (ids 0 to DataItemCount - 1) and their samples.
    /// </summary>
    internal abstract class DisplayData
    {
        /// <summary>
        /// Raised when the data items were replaced (a new stream or a loaded file).
        /// </summary>
        public event EventHandler DataItemsChanged;

        /// <summary>
        /// Raised when samples were added or cleared.
        /// </summary>
        public event EventHandler SamplesChanged;

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public abstract int SampleCount { get; }

        /// <summary>
        /// Gets the number of data items.
        /// </summary>
        public abstract int DataItemCount { get; }

        /// <summary>
        /// Gets the ids of every data item.
        /// </summary>
        public List<int> DataItemIds
        {
            get
            {
                List<int> ids = new List<int>();
                for (int id = 0; id < DataItemCount; id++)
                {
                    ids.Add(id);
                }
                return ids;
            }
        }

        /// <summary>
        /// Gets a data item's value in a sample; NaN when there is none.
        /// </summary>
        public abstract double GetSampleValue(int dataItemId, int sampleIndex);

        /// <summary>
        /// Gets a data item's name.
        /// </summary>
        public abstract string GetDataItemName(int dataItemId);

        /// <summary>
        /// Gets the units of a data item's values.
        /// </summary>
        public abstract string GetDataItemUnits(int dataItemId);

        /// <summary>
        /// Sets whether arriving samples are dropped.
        /// </summary>
        public abstract bool PauseUpdates { set; }

        /// <summary>
        /// Drops the samples.
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Stops the data source sending samples.
        /// </summary>
        public abstract void StopReadingData();

        protected void OnDataItemsChanged()
        {
            if (DataItemsChanged != null)
            {
                DataItemsChanged(this, EventArgs.Empty);
            }
        }

        protected void OnSamplesChanged()
        {
            if (SamplesChanged != null)
            {
                SamplesChanged(this, EventArgs.Empty);
            }
        }
    }
}
