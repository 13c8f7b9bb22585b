/*
 * Trigger contract with high and low positions, set and active flags, and change notification
 * through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace BradaVio.ScannerApp.PidsDisplay
{
    public interface ITrigger : INotifyPropertyChanged
    {
        double HighTriggerPosition { get; set; }
        bool IsTriggerPositionSet { get; set; }
        double LowTriggerPosition { get; set; }
        bool IsTriggerActive { get; set; }
    }
}
