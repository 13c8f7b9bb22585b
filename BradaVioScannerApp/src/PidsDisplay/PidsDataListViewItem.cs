using System.Drawing;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerApp.DataDisplay.Controls;
using BradaVio.ScannerBridge.Pids;

namespace BradaVio.ScannerApp.PidsDisplay
{
    /// <summary>
    /// A row of the PID list: a discrete state shows as On or Off, and a PID whose alarm is
    /// enabled shows red while it is on.
    /// </summary>
    internal class PidsDataListViewItem : DataListViewItem
    {
        public override void UpdateValue(DataDisplaySystem displaySystem, int sampleIndex)
        {
            PidsGraphDataSourceAdaptor source = ((PidsDataDisplaySystem)displaySystem).GetDataSourceFor(DataItemId);
            if ((source.ValueDisplayHints & PidDisplayHints.DiscreteState) != PidDisplayHints.DiscreteState)
            {
                base.UpdateValue(displaySystem, sampleIndex);
                return;
            }

            double value = GetValue(displaySystem, sampleIndex);
            bool on = !double.IsNaN(value) && value != 0;
            SubItems[1].Text = double.IsNaN(value) ? "---" : (on ? "On" : "Off");
            BackColor = (on && source.AlarmEnabled) ? Color.Red : SystemColors.Window;
        }
    }
}
