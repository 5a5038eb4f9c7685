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
            CustomLabel rtLabel = new CustomLabel();
            rtLabel.Text = "RT";
            // Custom labels sit at axis positions outside the 0 to 99 range of the y axis.
            rtLabel.ToPosition = 40;
            area.AxisY.CustomLabels.Add(rtLabel);
            CustomLabel label100 = new CustomLabel();
            label100.Text = "100";
            label100.ToPosition = 196;
            area.AxisY.CustomLabels.Add(label100);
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

            Series rampSeries = new Series();
            Series holdSeries = new Series();

            rampSeries.ChartType = SeriesChartType.Line;
            holdSeries.ChartType = SeriesChartType.Line;

            holdSeries.BorderDashStyle = ChartDashStyle.Dash;

            //set settings of the data points
            rampSeries.Color = Color.Black;
            rampSeries.BorderWidth = 3;

            // The ramp starts at 20 °C at time 0 and reaches the target at 10 minutes.
            rampSeries.Points.AddXY(0, 20);
            rampSeries.Points.AddXY(10, targetTemp);

            this.Series.Add(rampSeries);

            holdSeries.ChartType = SeriesChartType.Line;
            holdSeries.BorderDashStyle = ChartDashStyle.Dash;
            holdSeries.Color = Color.Black;
            holdSeries.BorderWidth = 3;

            //dashed continuation after 10 minutes, for target temperatures not reached within 10 minutes
            holdSeries.Points.AddXY(10, targetTemp);
            holdSeries.Points.AddXY(13, targetTemp);

            this.Series.Add(holdSeries);

        }
    }
}
