using System.Collections.Generic;
using System.Drawing;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// How every graph is drawn: its colours by name ("Graph Background", "Plot"), its grid and
    /// its axis values.
    /// </summary>
    internal class SharedGraphProperties
    {
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        /// <summary>
        /// Sets a named colour.
        /// </summary>
        public void SetColor(string name, Color color)
        {
            m_colors[name] = color;
        }

        /// <summary>
        /// Gets a named colour.
        /// </summary>
        public Color GetColor(string name)
        {
            return m_colors[name];
        }

        /// <summary>
        /// Gets or sets whether grid lines are drawn.
        /// </summary>
        public bool DisplayGrid { get; set; }

        /// <summary>
        /// Gets or sets whether sample numbers are written under the graphs.
        /// </summary>
        public bool ShowXAxisValues { get; set; }

        /// <summary>
        /// Gets or sets whether axis values are written beside the graphs.
        /// </summary>
        public bool ShowYAxisValues { get; set; }
    }
}
