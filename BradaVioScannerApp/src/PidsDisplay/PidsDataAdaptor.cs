using System;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerBridge.Pids;

namespace BradaVio.ScannerApp.PidsDisplay
{
    /// <summary>
    /// The scanner's PID data as display data: one data item per PID of the stream.
    /// </summary>
    internal class PidsDataAdaptor : DisplayData
    {
        private readonly PidsData m_pidsData;

        /// <summary>
        /// Raised when the first sample of a stream arrived.
        /// </summary>
        public event EventHandler DataCollectionStarted;

        /// <summary>
        /// Raised when the kernel lost the data.
        /// </summary>
        public event EventHandler DataLost;

        public PidsDataAdaptor(PidsData pidsData)
        {
            m_pidsData = pidsData;
            m_pidsData.PidDataLoaded += delegate { OnDataItemsChanged(); };
            m_pidsData.SampleAdded += delegate { OnSamplesChanged(); };
            m_pidsData.CollectingData += delegate { Raise(DataCollectionStarted); };
            m_pidsData.DataLost += delegate { Raise(DataLost); };
        }

        public override int SampleCount
        {
            get { return m_pidsData.SampleCount; }
        }

        public override int DataItemCount
        {
            get { return m_pidsData.PidCount; }
        }

        /// <summary>
        /// Gets a PID's value in a sample; NaN for a sample or PID the data does not hold.
        /// </summary>
        public override double GetSampleValue(int dataItemId, int sampleIndex)
        {
            if (sampleIndex < 0 || sampleIndex >= m_pidsData.SampleCount || dataItemId >= m_pidsData.PidCount)
            {
                return double.NaN;
            }
            return m_pidsData.GetSampleValue(dataItemId, sampleIndex);
        }

        public override string GetDataItemName(int dataItemId)
        {
            return m_pidsData.GetPidName(dataItemId);
        }

        public override string GetDataItemUnits(int dataItemId)
        {
            return m_pidsData.GetPidUnits(dataItemId);
        }

        /// <summary>
        /// Gets how a PID's values are best shown.
        /// </summary>
        public PidDisplayHints GetDataItemDisplayHints(int dataItemId)
        {
            return m_pidsData.GetPidDisplayHints(dataItemId);
        }

        public override bool PauseUpdates
        {
            set { m_pidsData.PausePidsUpdate = value; }
        }

        public override void Clear()
        {
            m_pidsData.Clear();
            OnSamplesChanged();
        }

        /// <summary>
        /// Makes the kernel leave the stream at its next sample.
        /// </summary>
        public override void StopReadingData()
        {
            m_pidsData.StopReadingData();
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
