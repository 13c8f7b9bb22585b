namespace BradaVio.Graphs
{
    /// <summary>
    /// Which way a graph marker's line runs.
    /// </summary>
    internal enum MarkerOrientation
    {
        /// <summary>
        /// A line across the graph at a value.
        /// </summary>
        Horizontal
    }
}
