namespace BradaVio.Graphs
{
    /// <summary>
    /// The samples a graph draws.
    /// </summary>
    internal interface IGraphDataSource
    {
        /// <summary>
        /// Gets the name shown above the graph.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        int SampleCount { get; }

        /// <summary>
        /// Gets a sample's value; NaN when the sample holds none.
        /// </summary>
        double GetValue(int sampleIndex);
    }
}
