// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's copy of that library cannot
// run the editor and no package serves the real one. It holds only the members the editor calls,
// keeps what the editor sets, and paints each series' points as a line across the control; it
// draws no axes, labels or legends.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            DoubleBuffered = true;
            Series.CollectionChanged += delegate { Invalidate(); };
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<string> Titles { get; } = new Collection<string>();

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The real Chart.ResetAutoValues resets automatically calculated axis values; this stub
        /// only asks for a repaint.
        /// </summary>
        public void ResetAutoValues()
        {
            Invalidate();
        }

        /// <summary>
        /// Unlike the real control, this stub draws every series with two or more points as a line,
        /// whatever its ChartType. One scale fitted to all series' points replaces each axis's
        /// Minimum, Maximum and Interval. Of the dash styles, only Dash changes the pen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var points = Series.SelectMany(s => s.Points).ToList();
            if (points.Count == 0) return;
            double minX = points.Min(p => p.XValue), maxX = points.Max(p => p.XValue);
            double minY = points.Min(p => p.YValues[0]), maxY = points.Max(p => p.YValues[0]);
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            int margin = 10, w = Math.Max(1, Width - 2 * margin), h = Math.Max(1, Height - 2 * margin);
            foreach (Series s in Series.Where(s => s.Points.Count > 1))
            {
                using (var pen = new Pen(s.Color, Math.Max(1, s.BorderWidth)))
                {
                    if (s.BorderDashStyle == ChartDashStyle.Dash) pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawLines(pen, s.Points.Select(p => new PointF(
                        margin + (float)((p.XValue - minX) / spanX * w),
                        margin + h - (float)((p.YValues[0] - minY) / spanY * h))).ToArray());
                }
            }
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
    }

    public class Grid
    {
        public double Interval { get; set; }
    }

    public class Cursor
    {
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class CustomLabel
    {
        public string Text { get; set; }
        public double ToPosition { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public void AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
        }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }

        public DataPoint Clone()
        {
            return new DataPoint(XValue, YValues[0]);
        }
    }
}
