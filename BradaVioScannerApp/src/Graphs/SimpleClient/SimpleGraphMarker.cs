using System.ComponentModel;
using System.Drawing;

namespace BradaVio.Graphs.SimpleClient
{
    /// <summary>
    /// A line drawn across a graph at a value. The user can drag a draggable marker; a change of
    /// Position raises PropertyChanged.
    /// </summary>
    internal class SimpleGraphMarker : INotifyPropertyChanged
    {
        private double m_position;

        /// <summary>
        /// Raised with "Position" when the marker moves.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates a visible marker; only horizontal markers exist.
        /// </summary>
        public SimpleGraphMarker(string name, MarkerOrientation orientation, double position, Color color)
        {
            Name = name;
            m_position = position;
            Color = color;
            Visible = true;
        }

        /// <summary>
        /// Gets the name drawn beside the line.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the line's colour.
        /// </summary>
        public Color Color { get; }

        /// <summary>
        /// Gets or sets whether a click on the graph away from the line should move the marker there
        /// (always false; the graph moves markers only by dragging).
        /// </summary>
        public bool MovesOnClick { get; set; }

        /// <summary>
        /// Gets or sets whether the user can drag the line.
        /// </summary>
        public bool Draggable { get; set; }

        /// <summary>
        /// Gets or sets whether the line is drawn.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the value the line is drawn at.
        /// </summary>
        public double Position
        {
            get { return m_position; }
            set
            {
                if (m_position != value)
                {
                    m_position = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Position"));
                    }
                }
            }
        }
    }
}
