namespace BradaVio.ScannerApp.DataDisplay.Controls
{
    /// <summary>
    /// A display system that offers a snapshot: collection pauses a set number of samples after a
    /// trigger is hit while the snapshot is armed.
    /// </summary>
    internal interface ITriggerable
    {
        /// <summary>
        /// Gets whether a snapshot can be armed.
        /// </summary>
        bool SnapshotAvailable { get; }

        /// <summary>
        /// Gets or sets whether the snapshot is armed.
        /// </summary>
        bool SnapshotArmed { get; set; }
    }
}
