using System;
using System.ComponentModel;
using BradaVio.ScannerApp.DataDisplay;

namespace BradaVio.ScannerApp.PidsDisplay
{
    /// <summary>
    /// Provides exception free checking of dataitem values against a trigger level.  Consumers of this object
    /// attach an event handler that is called when the dataitem enters a trigger range -  specified threshold,
    /// between low and high limits.
    /// </summary>
    /// <remarks>
    /// This class provides a signalling mechanism between a Pids Data Display and other parts of a Snapshot.
    /// This class is not responsible for reading value data; it checks the samples already held in the display data.
    /// 
    /// When a trigger range threshold is passed, it can be cleared by calling InvalidateTriggers.
    /// 
    /// The instantiator must call InvalidateTriggers when different data items are set to be displayed.
    /// </remarks>
    class DataItemWatcher
    {
        /// <summary>
        /// Marks that no delayed trigger is pending; sample numbers used for firing are never
        /// negative.
        /// </summary>
        private const int SAMPLE_TO_FIRE_AT_NOT_SET = -1;

        public event EventHandler TriggerHit;

        private PidsDataDisplaySystem m_displaySystem;
        private DisplayData m_displayData;

        int m_lastSampleChecked;
        /// <summary>
        /// Holds the sample number at which a delayed trigger fires, once a limit has been crossed.
        /// </summary>
        int m_sampleToFireAt = SAMPLE_TO_FIRE_AT_NOT_SET;

        public DataItemWatcher( PidsDataDisplaySystem dataItemDisplaySystem, DisplayData dataItemsData )
        {
            m_displaySystem = dataItemDisplaySystem;
            m_displayData = dataItemsData;
            m_displaySystem.PropertyChanged += m_displaySystem_PropertyChanged;
        }

        private void m_displaySystem_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if ( e.PropertyName == "CurrentSampleNumber" )
            {
                CheckCurrentSample();
            }
        }
        /// <summary>
        /// This is where the data buffer is checked.
        /// </summary>
        private void CheckCurrentSample()
        {
            // If a new snapshot triggered C++ code will have reset its circular buffer
            if ( m_displayData.SampleCount < m_lastSampleChecked )
            {
                m_lastSampleChecked = 0;
            }

            // Sample reads and firing are done under the display data's lock.
            lock ( m_displayData )
            {
                try
                {
                    // While a delayed trigger is pending no new data is scanned, so later
                    // crossings do not move the firing point.
                    if ( m_sampleToFireAt == SAMPLE_TO_FIRE_AT_NOT_SET )
                    {
                        foreach ( int dataItemId in m_displaySystem.DataSource.DataItemIds )
                        {
                            CheckNewData( dataItemId );
                            // Stops early when the data source has emptied during the loop.
                            if ( m_displaySystem.DataSource.DataItemCount == 0 )
                            {
                                break;
                            }
                        }
                        // No sample to fire at has been set, so record the last sample checked
                        // for use when the next sample number arrives.
                        m_lastSampleChecked = m_displaySystem.CurrentSampleNumber - 1;
                    }
                    // With, for example, current sample 100 and 20 samples after trigger, this
                    // fires when SampleCount reaches 120.
                    if ( m_sampleToFireAt != SAMPLE_TO_FIRE_AT_NOT_SET && m_displayData.SampleCount >= m_sampleToFireAt )
                    {
                        OnTriggerHit();
                        m_sampleToFireAt = SAMPLE_TO_FIRE_AT_NOT_SET;
                    }
                }
                catch ( InvalidOperationException )
                {
                    // swallow the exception - due to m_displayData cached in c++ being deleted, but this object not being garbage collected.
                }
            }
        }

        /// <summary>
        /// Scans samples from the last one checked up to the current count and, on the first
        /// out-of-range value, fires at once or schedules a delayed fire.
        /// </summary>
        private void CheckNewData( int dataItemId )
        {
            int currentSampleCount = m_displayData.SampleCount;
            if ( m_displaySystem.SnapshotArmed )
            {
                PidsGraphDataSourceAdaptor dataSource = m_displaySystem.GetDataSourceFor( dataItemId );
                if ( dataSource.IsTriggerActive )
                {
                    for ( int sampleToCheck = m_lastSampleChecked ; sampleToCheck < currentSampleCount ; sampleToCheck++ )
                    {
                        double val = m_displayData.GetSampleValue( dataItemId, sampleToCheck );
                        // A value exactly on a limit does not count as a hit; only values strictly
                        // outside the range do.
                        if ( val > dataSource.HighTriggerPosition || val < dataSource.LowTriggerPosition )
                        {
                            // With zero samples after trigger the event fires straight away.
                            if ( m_displaySystem.SamplesToTakeAfterTrigger == 0 )
                            {
                                OnTriggerHit();
                                m_sampleToFireAt = SAMPLE_TO_FIRE_AT_NOT_SET;
                                return;
                            }
                            else if ( m_sampleToFireAt != SAMPLE_TO_FIRE_AT_NOT_SET )
                            {
                                break;
                            }
                            else
                            {
                                // The firing point counts from the current sample number, not from
                                // the sample that crossed the limit.
                                m_sampleToFireAt = m_displaySystem.CurrentSampleNumber + m_displaySystem.SamplesToTakeAfterTrigger;
                                return;
                            }
                        }
                    }
                }
            }
        }



        private void OnTriggerHit()
        {
            if ( TriggerHit != null )
            {
                TriggerHit( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Must be called by the owner whenever the displayed data items change.
        /// </summary>
        public void InvalidateTriggers()
        {
            m_displaySystem.InvalidateAllTriggers();
            m_sampleToFireAt = SAMPLE_TO_FIRE_AT_NOT_SET;
        }


    }
}
