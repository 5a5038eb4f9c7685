using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;


namespace QuadeTro
{
    /// <summary>
    /// serie to represent the method / protocol
    /// </summary>
    class MethSeries : Series
    {
        /// <summary>
        /// standard constructor
        /// </summary>
        public MethSeries()
        {
            // Solid red line of width 2 is the style for the protocol curve; PostSeries uses the
            // same colour dashed.
            this.ChartType = SeriesChartType.Line;
            this.Color = Color.Red;
            this.BorderWidth = 2;
            this.BorderDashStyle = ChartDashStyle.Solid;
        }

        /// <summary>
        /// constructor to be used for the start poitn of the series
        /// </summary>
        /// <param name="x">x value / time</param>
        /// <param name="y">y value / target temperature</param>
        public MethSeries(double x, double y)
        {
            this.ChartType = SeriesChartType.Line;
            this.Color = Color.Red;
            this.BorderWidth = 2;
            this.BorderDashStyle = ChartDashStyle.Solid;
            // Seeds the series with the start point so later points can compute the ramp from the
            // previous y value.
            this.Points.AddXY(x, y);
        }
    }
}
