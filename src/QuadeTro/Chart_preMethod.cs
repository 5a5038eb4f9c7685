using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;


namespace QuadeTro 
{
    /// <summary>
    /// chart to display temperature approach of the first temperature step, whilch may be done in two steps
    /// </summary>
    class Chart_preMethod : Chart
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Chart_preMethod()
        {
            //Chart settings
            this.Titles.Clear();
            this.Series.Clear();
            this.Legends.Clear();

            //define chart area
            // It is not added: the main window's designer adds its own "PreMethod" area, and the
            // chart refuses a second area of the same name.
            ChartArea area = new ChartArea();
            area.AxisX.Title = "time in minutes";
            area.AxisY.Title = "temperature in °C";
            area.AxisX.Minimum = 0;
            // The x axis covers 15 minutes: a 10 minute ramp plus the 3 minute dashed continuation
            // and margin.
            area.AxisX.Maximum = 15;
            area.AxisX.MajorGrid.Interval = 10;
            area.AxisX.Interval = 10;
            CustomLabel x = new CustomLabel();
            x.Text = "RT";
            // Custom labels sit at axis positions outside the 0 to 99 range of the y axis.
            x.ToPosition = 40;
            area.AxisY.CustomLabels.Add(x);
            CustomLabel y = new CustomLabel();
            y.Text = "100";
            y.ToPosition = 196;
            area.AxisY.CustomLabels.Add(y);
            area.AxisY.MajorGrid.Interval = 20;
            area.AxisY.Minimum = 0;
            // The y range tops out at 99, so target temperatures above that are drawn outside the
            // visible area.
            area.AxisY.Maximum = 99;
            area.Name = "PreMethod";

            this.BackColor = SystemColors.Control;

        }

        /// <summary>
        /// sets the data of the series -> to be called when protocol is starting (the first one)
        /// </summary>
        /// <param name="targetTemp">the first target temperature of the protocol</param>
        public void SetChart(double targetTemp)
        {
            //clear current data
            this.Series.Clear();
            // Resets automatic axis values so scaling from a previous target temperature is not
            // kept.
            ResetAutoValues();

            Series area1 = new Series();
            Series area2 = new Series();

            area1.ChartType = SeriesChartType.Line;
            area2.ChartType = SeriesChartType.Line;

            area2.BorderDashStyle = ChartDashStyle.Dash;

            //set settings of the data points
            area1.Color = Color.Black;
            area1.BorderWidth = 3;

            // The ramp starts at 20 °C at time 0 and reaches the target at 10 minutes.
            area1.Points.AddXY(0, 20);
            area1.Points.AddXY(10, targetTemp);

            this.Series.Add(area1);

            area2.ChartType = SeriesChartType.Line;
            area2.BorderDashStyle = ChartDashStyle.Dash;
            area2.Color = Color.Black;
            area2.BorderWidth = 3;

            //dashed continuation after 10 minutes, for target temperatures not reached within 10 minutes
            area2.Points.AddXY(10, targetTemp);
            area2.Points.AddXY(13, targetTemp);

            this.Series.Add(area2);

        }
    }
}
