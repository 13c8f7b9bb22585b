namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Whether the data display follows live data or plays back loaded data.
    /// </summary>
    internal enum RecordOrPlaybackState
    {
        /// <summary>
        /// Live data is collected and the display follows the newest sample.
        /// </summary>
        Recording,

        /// <summary>
        /// Live collection is paused and the display stands still.
        /// </summary>
        Paused,

        /// <summary>
        /// The display steps through the loaded samples.
        /// </summary>
        Playback,

        /// <summary>
        /// Playback halted where a snapshot trigger was hit; playing goes on from there.
        /// </summary>
        RePlay,

        /// <summary>
        /// Loaded samples are shown and playback is not running.
        /// </summary>
        PlaybackStopped
    }
}
