namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// How the data display shows its items.
    /// </summary>
    public enum DataViewMode
    {
        /// <summary>
        /// The list alone.
        /// </summary>
        TableOnly,

        /// <summary>
        /// The graphs alone.
        /// </summary>
        GraphOnly,

        /// <summary>
        /// The graphs and the list.
        /// </summary>
        TableAndGraph
    }
}
