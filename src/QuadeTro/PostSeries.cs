/*
 * Chart series preset as a red line two pixels wide, dashed to set it apart from the solid red
 * method series.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace QuadeTro
{
    /// <summary>
    /// serie of calculated postcycle temperature
    /// </summary>
    class PostSeries :Series
    {
        public PostSeries()
        {
            this.ChartType = SeriesChartType.Line;
            this.Color = Color.Red;
            this.BorderWidth = 2;
            this.BorderDashStyle = ChartDashStyle.Dash;
        }
    }
}
