/*
 * Specialises the base display system for PID data. Factory overrides supply a PID list filter
 * built on the custom PID list, PID graph properties and PID graph data sources, and typed
 * accessors return them without casts at the call site. Snapshot and post-trigger sample settings
 * raise PropertyChanged only on a real change. View and graph settings are loaded from and saved
 * to the application Settings.
 */
using BradaVio.ScannerApp.DataDisplay;
using System.ComponentModel;
using BradaVio.ScannerBridge.Pids;
using Settings = BradaVio.ScannerApp.Properties.Settings;

namespace BradaVio.ScannerApp.PidsDisplay
{
    class PidsDataDisplaySystem : DataDisplaySystem, DataDisplay.Controls.ITriggerable, INotifyPropertyChanged
    {
        #region ManagedDataItemsList

        /// <summary>
        /// The filter is given the custom PID list adaptor held by this instance.
        /// </summary>
        protected override DataListFilter CreateFilteringData(DisplayData dataItemsData)
        {
            return new PidsDataListFilter(dataItemsData, m_customPidsListAdaptor);
        }

        #endregion ManagedDataItemsList

        private CustomPidListAdaptor m_customPidsListAdaptor;

        /// <summary>
        /// The adaptor is only stored here, for CreateFilteringData to pass on; it is not checked
        /// for null.
        /// </summary>
        public PidsDataDisplaySystem(CustomPidListAdaptor customPidsListAdaptor)
        {
            m_customPidsListAdaptor = customPidsListAdaptor;
        }

        #region Properties

        private bool m_snapshotAvailable = true;
        public bool SnapshotAvailable
        {
            get
            {
                return m_snapshotAvailable;
            }
            set
            {
                // Each setter raises PropertyChanged only when the value really changes, so
                // assigning the current value notifies no one; the controller listens for the
                // "SnapshotArmed" name to run its trigger check.
                if (m_snapshotAvailable != value)
                {
                    m_snapshotAvailable = value;
                    OnPropertyChanged("SnapshotAvailable");
                }
            }
        }

        private bool m_snapshotArmed;
        public bool SnapshotArmed
        {
            get
            {
                return m_snapshotArmed;
            }
            set
            {
                if (m_snapshotArmed != value)
                {
                    m_snapshotArmed = value;
                    OnPropertyChanged("SnapshotArmed");
                }
            }
        }

        /// <summary>
        /// this is how many samples to take when a trigger event is hit after a snapshot has been armed
        /// on a pid (this is a per pid value- currently they all get the same number of samples taken)
        /// </summary>
        private int m_samplesToTakeAfterTrigger = 10;
        /// <summary>
        /// Defaults to 10 until LoadUserSettings replaces it with the saved SamplesAfterTrigger
        /// value.
        /// </summary>
        public int SamplesToTakeAfterTrigger
        {
            get
            {
                return m_samplesToTakeAfterTrigger;
            }
            set
            {
                if (m_samplesToTakeAfterTrigger != value)
                {
                    m_samplesToTakeAfterTrigger = value;
                    OnPropertyChanged("SamplesToTakeAfterTrigger");
                }
            }
        }

        #endregion Properties

        protected override DataItemGraphProperties CreateDataItemGraphProperties(
            DataDisplaySystem displaySystem,
            int dataItemId)
        {
            // The as downcast passes null for any system that is not a PidsDataDisplaySystem.
            return new PidsGraphProperties(displaySystem as PidsDataDisplaySystem, dataItemId);
        }

        protected override GraphDataSourceAdaptor CreateGraphDataSource(
            DataDisplaySystem displaySystem,
            DisplayData dataItemsData,
            int dataItemId)
        {
            return new PidsGraphDataSourceAdaptor(displaySystem as PidsDataDisplaySystem, dataItemsData, dataItemId);
        }

        #region PublicHelperMethods

        #region AccessorWithDowncast

        /// <summary>
        /// Hides the base accessor and returns null when the stored source is not a
        /// PidsGraphDataSourceAdaptor.
        /// </summary>
        public PidsGraphDataSourceAdaptor GetDataSourceFor(int dataItemId)
        {
            return base.GetDataSourceFor(dataItemId) as PidsGraphDataSourceAdaptor;
        }

        public PidsGraphProperties GetGraphPropertiesFor(int dataItemId)
        {
            return base.GetGraphPropertiesFor(dataItemId) as PidsGraphProperties;
        }

        #endregion AccessorWithDowncast

        public void InvalidateAllTriggers()
        {
            // The foreach casts each element to PidsGraphProperties, so any other properties type
            // would throw InvalidCastException; the CreateDataItemGraphProperties override here
            // creates only PidsGraphProperties.
            foreach(PidsGraphProperties properties in GetAllDataItemProperties())
            {
                properties.RemoveTriggerMarkers();
            }
        }

        #endregion PublicHelperMethods

        #region PersistingUserSettings

        /// <summary>
        /// Values are assigned through properties, so SamplesToTakeAfterTrigger raises
        /// PropertyChanged if the saved value differs. The "Graph Background" and "Plot" color keys
        /// must match those used in SaveUserSettings.
        /// </summary>
        public override void LoadUserSettings()
        {
            DataViewMode = Settings.Default.PidViewMode;
            SharedGraphProperties.SetColor("Graph Background", Settings.Default.BackgroundColor);
            SharedGraphProperties.SetColor("Plot", Settings.Default.PlotColor);
            SharedGraphProperties.DisplayGrid = Settings.Default.ShowGrid;
            SharedGraphProperties.ShowXAxisValues = Settings.Default.ShowXAxisValues;
            SharedGraphProperties.ShowYAxisValues = Settings.Default.ShowYAxisValues;
            NumberOfGraphs = Settings.Default.NumberOfGraphs;
            SamplesToTakeAfterTrigger = Settings.Default.SamplesAfterTrigger ;
        }

        /// <summary>
        /// Writes the same values LoadUserSettings reads, then Save persists them; changes made to
        /// Settings.Default without Save are not kept across runs.
        /// </summary>
        public override void SaveUserSettings()
        {
            Settings.Default.PidViewMode = DataViewMode;
            Settings.Default.BackgroundColor = SharedGraphProperties.GetColor("Graph Background");
            Settings.Default.PlotColor = SharedGraphProperties.GetColor("Plot");
            Settings.Default.ShowGrid = SharedGraphProperties.DisplayGrid;

            Settings.Default.NumberOfGraphs = NumberOfGraphs;
            Settings.Default.SamplesAfterTrigger = SamplesToTakeAfterTrigger;
            Settings.Default.ShowXAxisValues = SharedGraphProperties.ShowXAxisValues;
            Settings.Default.ShowYAxisValues = SharedGraphProperties.ShowYAxisValues;

            Settings.Default.Save();           
        }

        #endregion
    }
}
