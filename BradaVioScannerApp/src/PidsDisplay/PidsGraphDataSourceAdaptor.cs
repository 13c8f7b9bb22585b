using System.ComponentModel;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerBridge.Pids;

namespace BradaVio.ScannerApp.PidsDisplay
{
    /// <summary>
    /// One PID's samples for its graph, with its trigger (a high and a low level) and its alarm.
    /// </summary>
    internal class PidsGraphDataSourceAdaptor : GraphDataSourceAdaptor, ITrigger
    {
        private readonly PidsDataAdaptor m_pidsDataAdaptor;
        private readonly int m_dataItemId;
        private bool m_isTriggerActive;
        // Not a number until set, so an unset level never widens the Y axis range.
        private double m_highTriggerPosition = double.NaN;
        private double m_lowTriggerPosition = double.NaN;

        /// <summary>
        /// Raised with the name of a trigger property that changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public PidsGraphDataSourceAdaptor(PidsDataDisplaySystem displaySystem, DisplayData dataItemsData, int dataItemId)
            : base(dataItemsData, dataItemId)
        {
            m_pidsDataAdaptor = (PidsDataAdaptor)dataItemsData;
            m_dataItemId = dataItemId;
        }

        /// <summary>
        /// Gets or sets whether the trigger is watched.
        /// </summary>
        public bool IsTriggerActive
        {
            get { return m_isTriggerActive; }
            set
            {
                if (m_isTriggerActive != value)
                {
                    m_isTriggerActive = value;
                    OnPropertyChanged("IsTriggerActive");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the trigger levels were set.
        /// </summary>
        public bool IsTriggerPositionSet { get; set; }

        /// <summary>
        /// Gets or sets the level a value above which hits the trigger.
        /// </summary>
        public double HighTriggerPosition
        {
            get { return m_highTriggerPosition; }
            set
            {
                if (m_highTriggerPosition != value)
                {
                    m_highTriggerPosition = value;
                    OnPropertyChanged("HighTriggerPosition");
                }
            }
        }

        /// <summary>
        /// Gets or sets the level a value below which hits the trigger.
        /// </summary>
        public double LowTriggerPosition
        {
            get { return m_lowTriggerPosition; }
            set
            {
                if (m_lowTriggerPosition != value)
                {
                    m_lowTriggerPosition = value;
                    OnPropertyChanged("LowTriggerPosition");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the list shows the PID in alarm while its state is on.
        /// </summary>
        public bool AlarmEnabled { get; set; }

        /// <summary>
        /// Gets how the PID's values are best shown.
        /// </summary>
        public PidDisplayHints ValueDisplayHints
        {
            get { return m_pidsDataAdaptor.GetDataItemDisplayHints(m_dataItemId); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
