using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// The state of a data display: the items shown, their graph sources and properties, the view
    /// mode, the sample shown and whether it records or plays back. Raises PropertyChanged with the
    /// property's name ("CurrentSampleNumber", "DataViewMode", "RecordOrPlaybackState",
    /// "NumberOfGraphs", "DataDisplayInterval"), "DataListFilter" when the items shown change and
    /// "GraphProperties" when graph properties were edited.
    /// </summary>
    internal abstract class DataDisplaySystem : INotifyPropertyChanged
    {
        private const int PLAYBACK_INTERVAL = 200;

        private readonly Dictionary<int, GraphDataSourceAdaptor> m_graphDataSources = new Dictionary<int, GraphDataSourceAdaptor>();
        private readonly Dictionary<int, DataItemGraphProperties> m_graphProperties = new Dictionary<int, DataItemGraphProperties>();
        private readonly Timer m_playbackTimer = new Timer();
        private List<int> m_customDataListItems;
        private DataViewMode m_dataViewMode;
        private RecordOrPlaybackState m_recordOrPlaybackState;
        private int m_currentSampleNumber;
        private int m_numberOfGraphs = 4;
        private int m_dataDisplayInterval = 100;

        /// <summary>
        /// Raised when a property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected abstract DataListFilter CreateFilteringData(DisplayData dataItemsData);

        protected abstract DataItemGraphProperties CreateDataItemGraphProperties(DataDisplaySystem displaySystem, int dataItemId);

        protected abstract GraphDataSourceAdaptor CreateGraphDataSource(DataDisplaySystem displaySystem, DisplayData dataItemsData, int dataItemId);

        /// <summary>
        /// Takes the data to show, builds the filter and loads the user's settings.
        /// </summary>
        public void Initialise(DisplayData dataSource)
        {
            DataSource = dataSource;
            DataListFilter = CreateFilteringData(dataSource);
            DataListFilter.Changed += delegate { OnPropertyChanged("DataListFilter"); };
            dataSource.DataItemsChanged += DataSource_DataItemsChanged;
            dataSource.SamplesChanged += DataSource_SamplesChanged;
            m_playbackTimer.Interval = PLAYBACK_INTERVAL;
            m_playbackTimer.Tick += PlaybackTimer_Tick;
            LoadUserSettings();
        }

        /// <summary>
        /// Reads the user's settings.
        /// </summary>
        public virtual void LoadUserSettings()
        {
        }

        /// <summary>
        /// Writes the user's settings.
        /// </summary>
        public virtual void SaveUserSettings()
        {
        }

        /// <summary>
        /// Gets the data shown.
        /// </summary>
        public DisplayData DataSource { get; private set; }

        /// <summary>
        /// Gets the ids of the items shown.
        /// </summary>
        public DataListFilter DataListFilter { get; private set; }

        /// <summary>
        /// Gets or sets the items the user chose to show; null shows every item.
        /// </summary>
        public List<int> CustomDataListItems
        {
            get { return m_customDataListItems; }
            set
            {
                m_customDataListItems = value;
                DataListFilter.SetItems(value);
            }
        }

        /// <summary>
        /// Gets a data item's graph source, created on first use.
        /// </summary>
        public GraphDataSourceAdaptor GetDataSourceFor(int dataItemId)
        {
            GraphDataSourceAdaptor source;
            if (!m_graphDataSources.TryGetValue(dataItemId, out source))
            {
                source = CreateGraphDataSource(this, DataSource, dataItemId);
                m_graphDataSources[dataItemId] = source;
            }
            return source;
        }

        /// <summary>
        /// Gets a data item's graph properties, created on first use.
        /// </summary>
        public DataItemGraphProperties GetGraphPropertiesFor(int dataItemId)
        {
            DataItemGraphProperties properties;
            if (!m_graphProperties.TryGetValue(dataItemId, out properties))
            {
                properties = CreateDataItemGraphProperties(this, dataItemId);
                m_graphProperties[dataItemId] = properties;
            }
            return properties;
        }

        /// <summary>
        /// Gets the graph properties created so far.
        /// </summary>
        public IEnumerable<DataItemGraphProperties> GetAllDataItemProperties()
        {
            return m_graphProperties.Values;
        }

        /// <summary>
        /// Drops every item's graph source and properties (triggers, alarms, ranges).
        /// </summary>
        public void ClearGraphsProperties()
        {
            m_graphDataSources.Clear();
            m_graphProperties.Clear();
            OnPropertyChanged("DataListFilter");
        }

        /// <summary>
        /// Tells the views that graph properties were edited.
        /// </summary>
        public void NotifyGraphPropertiesChanged()
        {
            OnPropertyChanged("GraphProperties");
        }

        /// <summary>
        /// Gets the properties every graph shares.
        /// </summary>
        public SharedGraphProperties SharedGraphProperties { get; } = new SharedGraphProperties();

        /// <summary>
        /// Gets or sets whether the list, the graphs or both are shown.
        /// </summary>
        public DataViewMode DataViewMode
        {
            get { return m_dataViewMode; }
            set
            {
                if (m_dataViewMode != value)
                {
                    m_dataViewMode = value;
                    OnPropertyChanged("DataViewMode");
                }
            }
        }

        /// <summary>
        /// Gets or sets how many graphs are shown (the first items of the list).
        /// </summary>
        public int NumberOfGraphs
        {
            get { return m_numberOfGraphs; }
            set
            {
                if (m_numberOfGraphs != value)
                {
                    m_numberOfGraphs = value;
                    OnPropertyChanged("NumberOfGraphs");
                }
            }
        }

        /// <summary>
        /// Gets or sets how many sample steps a graph spans.
        /// </summary>
        public int DataDisplayInterval
        {
            get { return m_dataDisplayInterval; }
            set
            {
                if (m_dataDisplayInterval != value)
                {
                    m_dataDisplayInterval = value;
                    OnPropertyChanged("DataDisplayInterval");
                }
            }
        }

        /// <summary>
        /// Gets the number of the sample shown (one more than its index; 0 for none).
        /// </summary>
        public int CurrentSampleNumber
        {
            get { return m_currentSampleNumber; }
        }

        /// <summary>
        /// Gets or sets whether live data is recorded, paused or loaded data played back. Only
        /// Recording lets samples in; Playback steps through the samples, from the first when it
        /// starts at the last.
        /// </summary>
        public RecordOrPlaybackState RecordOrPlaybackState
        {
            get { return m_recordOrPlaybackState; }
            set
            {
                if (m_recordOrPlaybackState != value)
                {
                    m_recordOrPlaybackState = value;
                    DataSource.PauseUpdates = (value != RecordOrPlaybackState.Recording);
                    if (value == RecordOrPlaybackState.Playback && m_currentSampleNumber >= DataSource.SampleCount)
                    {
                        SetCurrentSampleNumber(1);
                    }
                    m_playbackTimer.Enabled = (value == RecordOrPlaybackState.Playback);
                    OnPropertyChanged("RecordOrPlaybackState");
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SetCurrentSampleNumber(int sampleNumber)
        {
            if (m_currentSampleNumber != sampleNumber)
            {
                m_currentSampleNumber = sampleNumber;
                OnPropertyChanged("CurrentSampleNumber");
            }
        }

        private void DataSource_DataItemsChanged(object sender, EventArgs e)
        {
            CustomDataListItems = null;
            ClearGraphsProperties();
            SetCurrentSampleNumber(DataSource.SampleCount);
        }

        private void DataSource_SamplesChanged(object sender, EventArgs e)
        {
            if (m_recordOrPlaybackState == RecordOrPlaybackState.Recording || m_currentSampleNumber > DataSource.SampleCount)
            {
                SetCurrentSampleNumber(DataSource.SampleCount);
            }
        }

        private void PlaybackTimer_Tick(object sender, EventArgs e)
        {
            if (m_currentSampleNumber < DataSource.SampleCount)
            {
                SetCurrentSampleNumber(m_currentSampleNumber + 1);
            }
            else
            {
                RecordOrPlaybackState = RecordOrPlaybackState.PlaybackStopped;
            }
        }
    }
}
