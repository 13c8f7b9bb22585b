/*
 * Maps sample indices to X and values to Y inside a plot rectangle that leaves margins for the
 * title and the axis labels, then paints the frame, the optional grid, the sample line and the
 * markers, in that order. The window ends at LastSample and reaches back SampleSpan steps, so as
 * LastSample grows, older samples leave the left edge. Mouse handling runs the Y mapping in
 * reverse: a press near a draggable marker takes hold of it, each move writes ValueOf into its
 * Position, and a release lets go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BradaVio.Graphs.SimpleClient
{
    /// <summary>
    /// A plain line graph drawn with GDI+: the samples of a data source that end at LastSample and
    /// span SampleSpan sample steps, against YAxisRange, with its markers. Draggable markers
    /// follow the mouse.
    /// </summary>
    internal class SimpleGraph : Control
    {
        /// <summary>
        /// Pixels above or below a marker's line within which a press takes hold of it.
        /// </summary>
        private const int MARKER_HIT_DISTANCE = 4;

        private int m_sampleSpan = 100;
        /// <summary>
        /// Null unless the left button went down on a draggable marker; cleared on any button
        /// release.
        /// </summary>
        private SimpleGraphMarker m_draggedMarker;

        public SimpleGraph()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the samples drawn.
        /// </summary>
        public IGraphDataSource DataSource { get; set; }

        /// <summary>
        /// Gets or sets the markers drawn over the samples.
        /// </summary>
        public IList<SimpleGraphMarker> Markers { get; set; } = new List<SimpleGraphMarker>();

        /// <summary>
        /// Gets or sets the values the Y axis runs between.
        /// </summary>
        public AxisRange YAxisRange { get; set; } = new AxisRange(0, 100);

        /// <summary>
        /// Gets or sets the number of the last sample drawn (one more than its index).
        /// </summary>
        public int LastSample { get; set; }

        /// <summary>
        /// Gets or sets how many sample steps the X axis spans.
        /// </summary>
        public int SampleSpan
        {
            get { return m_sampleSpan; }
            // XOf divides by the span, so zero or negative values become 1.
            set { m_sampleSpan = Math.Max(1, value); }
        }

        /// <summary>
        /// Gets or sets the colour of the samples' line.
        /// </summary>
        public Color PlotColor { get; set; }

        /// <summary>
        /// Gets or sets whether grid lines are drawn.
        /// </summary>
        public bool ShowGrid { get; set; }

        /// <summary>
        /// Gets or sets whether the sample numbers are written under the graph.
        /// </summary>
        public bool ShowXAxisValues { get; set; }

        /// <summary>
        /// Gets or sets whether the axis values are written beside the graph.
        /// </summary>
        public bool ShowYAxisValues { get; set; }

        private int FirstSampleIndex
        {
            // Index of the sample at the left edge; LastSample 150 and span 100 give 49, so
            // indices 49 to 149, 101 samples, fill the width.
            get { return LastSample - 1 - m_sampleSpan; }
        }

        private Rectangle PlotArea
        {
            get
            {
                // The 60-pixel left margin holds the axis value labels; the top leaves a line for
                // the name, and the bottom leaves a line for sample numbers when they are shown.
                int left = ShowYAxisValues ? 60 : 4;
                int top = Font.Height + 4;
                int bottom = Height - (ShowXAxisValues ? Font.Height + 4 : 4);
                return new Rectangle(left, top, Width - left - 6, bottom - top);
            }
        }

        private float YOf(double value, Rectangle plot)
        {
            double span = YAxisRange.Maximum - YAxisRange.Minimum;
            // Minimum maps to the bottom edge and Maximum to the top; with range 0 to 100, Height
            // 200 and Bottom 220, a value of 25 lands at 170.
            return plot.Bottom - (float)((value - YAxisRange.Minimum) / span * plot.Height);
        }

        private float XOf(int sampleIndex, Rectangle plot)
        {
            // FirstSampleIndex lands on the left edge and LastSample - 1 on the right.
            return plot.Left + (float)(sampleIndex - FirstSampleIndex) * plot.Width / m_sampleSpan;
        }

        private double ValueOf(int y, Rectangle plot)
        {
            // Clamping keeps a dragged marker within the axis range when the mouse leaves the
            // plot; this inverts YOf, so y 170 in the example above gives 25.
            y = Math.Max(plot.Top, Math.Min(plot.Bottom, y));
            return YAxisRange.Minimum + (plot.Bottom - y) * (YAxisRange.Maximum - YAxisRange.Minimum) / plot.Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle plot = PlotArea;
            // An empty plot or a range that does not increase would make the Y mapping divide by
            // zero or flip, so nothing is drawn.
            if (plot.Width <= 0 || plot.Height <= 0 || YAxisRange.Maximum <= YAxisRange.Minimum)
            {
                return;
            }

            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                if (DataSource != null)
                {
                    g.DrawString(DataSource.Name, Font, textBrush, plot.Left, 2);
                }
                if (ShowYAxisValues)
                {
                    g.DrawString(YAxisRange.Maximum.ToString("0.##"), Font, textBrush, 2, plot.Top);
                    g.DrawString(YAxisRange.Minimum.ToString("0.##"), Font, textBrush, 2, plot.Bottom - Font.Height);
                }
                if (ShowXAxisValues)
                {
                    // Labels are 1-based sample numbers; while fewer samples than the span exist,
                    // the first label stays at 1.
                    g.DrawString(Math.Max(1, FirstSampleIndex + 1).ToString(), Font, textBrush, plot.Left, plot.Bottom + 2);
                    string last = LastSample.ToString();
                    // The last number is right-aligned to the plot edge by its measured width.
                    g.DrawString(last, Font, textBrush, plot.Right - g.MeasureString(last, Font).Width, plot.Bottom + 2);
                }
            }

            g.DrawRectangle(Pens.Gray, plot);
            if (ShowGrid)
            {
                using (Pen gridPen = new Pen(Color.LightGray))
                {
                    gridPen.DashStyle = DashStyle.Dot;
                    // Three dotted lines split the height into quarters and nine split the width
                    // into tenths.
                    for (int i = 1; i < 4; i++)
                    {
                        g.DrawLine(gridPen, plot.Left, plot.Top + i * plot.Height / 4, plot.Right, plot.Top + i * plot.Height / 4);
                    }
                    for (int i = 1; i < 10; i++)
                    {
                        g.DrawLine(gridPen, plot.Left + i * plot.Width / 10, plot.Top, plot.Left + i * plot.Width / 10, plot.Bottom);
                    }
                }
            }

            // Clipping hides line segments and markers whose values fall outside YAxisRange, along
            // with any marker name that would reach past the plot.
            g.SetClip(plot);
            if (DataSource != null)
            {
                using (Pen plotPen = new Pen(PlotColor, 2))
                {
                    // Stops at the data source's last sample when LastSample runs ahead of it.
                    int last = Math.Min(LastSample, DataSource.SampleCount) - 1;
                    bool hasPrevious = false;
                    PointF previous = PointF.Empty;
                    for (int i = Math.Max(0, FirstSampleIndex); i <= last; i++)
                    {
                        double value = DataSource.GetValue(i);
                        if (double.IsNaN(value))
                        {
                            // A NaN sample leaves a gap: the next value starts a new segment
                            // instead of joining across it.
                            hasPrevious = false;
                            continue;
                        }
                        PointF point = new PointF(XOf(i, plot), YOf(value, plot));
                        if (hasPrevious)
                        {
                            g.DrawLine(plotPen, previous, point);
                        }
                        previous = point;
                        hasPrevious = true;
                    }
                }
            }

            foreach (SimpleGraphMarker marker in Markers)
            {
                if (!marker.Visible)
                {
                    continue;
                }
                using (Pen markerPen = new Pen(marker.Color, 2))
                using (Brush markerBrush = new SolidBrush(marker.Color))
                {
                    float y = YOf(marker.Position, plot);
                    g.DrawLine(markerPen, plot.Left, y, plot.Right, y);
                    g.DrawString(marker.Name, Font, markerBrush, plot.Left + 2, y - Font.Height);
                }
            }
        }

        private SimpleGraphMarker MarkerAt(int y)
        {
            foreach (SimpleGraphMarker marker in Markers)
            {
                // When several markers lie within reach, the first one in list order wins.
                if (marker.Visible && marker.Draggable
                    && Math.Abs(YOf(marker.Position, PlotArea) - y) <= MARKER_HIT_DISTANCE)
                {
                    return marker;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes hold of the marker under the mouse.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || PlotArea.Height <= 0)
            {
                return;
            }
            m_draggedMarker = MarkerAt(e.Y);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_draggedMarker != null)
            {
                // Setting Position raises the marker's PropertyChanged, so listeners see each step
                // of the drag.
                m_draggedMarker.Position = ValueOf(e.Y, PlotArea);
                Invalidate();
            }
            else
            {
                // With nothing held, the cursor shows where a press would grab a marker.
                Cursor = MarkerAt(e.Y) != null ? Cursors.SizeNS : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_draggedMarker = null;
        }

        /// <summary>
        /// Double buffering keeps repaints during drags from flickering, and ResizeRedraw repaints
        /// on resize because PlotArea depends on the size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SimpleGraph
            //
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.Name = "SimpleGraph";
            this.PlotColor = Color.Blue;
            this.ResizeRedraw = true;
            this.Size = new Size(300, 150);
            this.ResumeLayout(false);
        }
    }
}
