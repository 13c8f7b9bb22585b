/*
 * Keeps two draggable horizontal graph lines in two-way sync with a data item's high and low
 * trigger thresholds. The constructor fetches the trigger, subscribes to its changes, then builds
 * the markers hidden and adds them to the plot's marker list. Trigger changes move the markers or
 * show and hide them, and dragging a marker writes its position back to the trigger. On first
 * activation, thresholds are seeded from the current Y range, and the overridden Y range widens to
 * take in active thresholds.
 */
using BradaVio.ScannerApp.DataDisplay;
using System.ComponentModel;
using BradaVio.Graphs.SimpleClient;
using BradaVio.Graphs;
using System.Drawing;

namespace BradaVio.ScannerApp.PidsDisplay
{
    class PidsGraphProperties : DataItemGraphProperties
    {
        /// <summary>
        /// Both marker positions are mirrored into this object, and it is the only source of the
        /// active flag.
        /// </summary>
        ITrigger m_trigger;
        SimpleGraphMarker m_highTriggerMarker;
        SimpleGraphMarker m_lowTriggerMarker;

        public PidsGraphProperties(PidsDataDisplaySystem displaySystem, int dataItemId)
            : base(displaySystem, dataItemId)
        {
            // The data source adaptor for the item doubles as its trigger.
            m_trigger = displaySystem.GetDataSourceFor(dataItemId);
            // Changes made to the trigger elsewhere reach the markers through this handler.
            m_trigger.PropertyChanged += new PropertyChangedEventHandler(m_trigger_PropertyChanged);

            // The markers read the trigger's current positions, so the trigger must be assigned
            // first.
            CreateTriggerMarkers();
        }

        void m_trigger_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as literal strings, and any other name is ignored.
            switch (e.PropertyName)
            {
                case "IsTriggerActive":
                    OnIsTriggerActiveChanged();
                    break;

                case "LowTriggerPosition":
                    // If the marker then raises its own Position change, its handler writes the
                    // same value back to the trigger.
                    m_lowTriggerMarker.Position = m_trigger.LowTriggerPosition;
                    break;

                case "HighTriggerPosition":
                    m_highTriggerMarker.Position = m_trigger.HighTriggerPosition;
                    break;

                default:
                    break;
            }
        }

        private void OnIsTriggerActiveChanged()
        {
            // Activation goes through ShowTriggerMarkers, which may seed the positions before
            // showing them.
            if (m_trigger.IsTriggerActive)
                ShowTriggerMarkers();
            else
                HideTriggerMarkers();
        }

        private void CreateTriggerMarkers()
        {
            //
            // High marker
            //
            m_highTriggerMarker = new SimpleGraphMarker("Trigger High Setting", MarkerOrientation.Horizontal, m_trigger.HighTriggerPosition,
                Color.Red);
            // With click-moving off, a marker moves only by dragging or through the trigger.
            m_highTriggerMarker.MovesOnClick = false;
            m_highTriggerMarker.Draggable = true;
            m_highTriggerMarker.PropertyChanged += new PropertyChangedEventHandler(m_highTriggerMarker_PropertyChanged);

            //
            // Low marker
            //
            m_lowTriggerMarker = new SimpleGraphMarker("Trigger Low Setting", MarkerOrientation.Horizontal, m_trigger.LowTriggerPosition,
                Color.Blue);
            m_lowTriggerMarker.MovesOnClick = false;
            m_lowTriggerMarker.Draggable = true;
            m_lowTriggerMarker.PropertyChanged += new PropertyChangedEventHandler(m_lowTriggerMarker_PropertyChanged);

            //
            // Add markers into graph
            //
            HideTriggerMarkers();
            // The markers join the list hidden and appear only when IsTriggerActive later changes
            // to true.
            m_plotMarkers.Add(m_highTriggerMarker);
            m_plotMarkers.Add(m_lowTriggerMarker);
        }

        public void RemoveTriggerMarkers()
        {
            // This does nothing unless a position was set. Clearing the flag makes the next
            // activation reseed from the Y range.
            if (m_trigger.IsTriggerPositionSet)
            {
                HideTriggerMarkers();
                m_trigger.IsTriggerPositionSet = false;
                m_trigger.IsTriggerActive = false;
            }
        }

        void m_highTriggerMarker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Position changes feed back to the trigger; visibility changes do not.
            if (e.PropertyName == "Position")
                m_trigger.HighTriggerPosition = m_highTriggerMarker.Position;
        }

        void m_lowTriggerMarker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Position")
                m_trigger.LowTriggerPosition = m_lowTriggerMarker.Position;
        }

        private void ShowTriggerMarkers()
        {
            //
            // If trigger position isn't set, set it to the current range
            //
            if (!m_trigger.IsTriggerPositionSet)
            {
                m_trigger.IsTriggerPositionSet = true;
                // High is set before low and after the flag, and these setters notify the markers.
                // The trigger is already on here, so the plain base range is read, leaving out
                // earlier positions, e.g. 0 to 100 gives lines at 100 and 0.
                m_trigger.HighTriggerPosition = base.YAxisRange.Maximum;
                m_trigger.LowTriggerPosition = base.YAxisRange.Minimum;
            }

            //
            // Show the markers
            //
            m_highTriggerMarker.Visible = true;
            // Both markers are shown whether or not seeding just happened.
            m_lowTriggerMarker.Visible = true;
        }

        private void HideTriggerMarkers()
        {
            m_highTriggerMarker.Visible = false;
            m_lowTriggerMarker.Visible = false;
        }

        public override AxisRange YAxisRange
        {
            get
            {
                AxisRange range = base.YAxisRange;

                //
                // Make sure the range includes any active trigger markers
                //
                if (m_trigger.IsTriggerActive)
                {
                    // For example, a base range of 10 to 50 with an active low of 5 and high of 40
                    // becomes 5 to 50.
                    if (m_trigger.LowTriggerPosition < range.Minimum)
                        range = new AxisRange(m_trigger.LowTriggerPosition, range.Maximum);
                    if (m_trigger.HighTriggerPosition > range.Maximum)
                        range = new AxisRange(range.Minimum, m_trigger.HighTriggerPosition);
                }

                // When the trigger is inactive, the base range is returned unchanged.
                return range;
            }
        }
    }
}
