namespace BradaVio.Graphs
{
    /// <summary>
    /// The values an axis runs between.
    /// </summary>
    internal class AxisRange
    {
        /// <summary>
        /// Creates a range from minimum to maximum.
        /// </summary>
        public AxisRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Gets the lowest value of the axis.
        /// </summary>
        public double Minimum { get; }

        /// <summary>
        /// Gets the highest value of the axis.
        /// </summary>
        public double Maximum { get; }
    }
}
