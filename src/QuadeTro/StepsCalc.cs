using System;
using System.Data;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace QuadeTro
{
    /// <summary>
    /// calculates the method for protocol preview and the estimated time etc. (includes goto and loop steps)
    /// </summary>
    class StepsCalc
    {
        private const string COLNAME_STEP = "step";
        private const string COLNAME_SLOPE = "slope\nin K/s";
        private const string COLNAME_PLAT_TEMP_LONG = "plateau temperature\nin °C";
        private const string COLNAME_PLAT_TEMP = "plateau temp.\nin °C";
        private const string COLNAME_PLAT_TIME = "plateau time\nin s";
        private const string COLNAME_OVER_SLOPE1 = "overshoot slope 1\nin K/s";
        private const string COLNAME_OVER_TIME = "overshoot time\nin s";
        private const string COLNAME_OVER_TEMP = "overshoot temp\nin °C";
        private const string COLNAME_OVER_SLOPE2 = "overshoot slope 2\nin K/s";
        private const string COLNAME_GOTO = "go to step";
        private const string COLNAME_LOOPS = "loops";
        private const string COLNAME_PID = "pid";
        private const string COLNAME_LID = "LID";

        /// <summary>
        /// the protocol time in seconds and the number of steps
        /// </summary>
        /// <param name="steps">number of steps</param>
        /// <param name="activDataTable">current data table</param>
        /// <returns>time in seconds</returns>
        public static double TimeCalc(out int steps, DataTable activDataTable)
        {
            // A local series that is never returned; it only supplies the previous point for the
            // ramp time of each step.
            MethSeries serie = new MethSeries();
            serie.Points.Add(new DataPoint(0, 0.00));

            steps = 0;
            double seconds = 0;

            for (int i = 0; i <= activDataTable.Rows.Count - 1; i++)
            {
                // Ramp time is the temperature difference over the slope, e.g. from 0 to 95 °C at
                // 2 K/s gives 47.5 s; a zero slope adds no ramp time, as in GetSeries.
                if ((double)activDataTable.Rows[i][COLNAME_SLOPE] > 0)
                    seconds += Math.Abs((double)activDataTable.Rows[i][COLNAME_PLAT_TEMP] - serie.Points[serie.Points.Count - 1].YValues[0]) / (double)activDataTable.Rows[i][COLNAME_SLOPE];
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                seconds += (double)activDataTable.Rows[i][COLNAME_PLAT_TIME];
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                steps++;

                ///jump
                if ((int)activDataTable.Rows[i][COLNAME_LOOPS] > 0 && (int)activDataTable.Rows[i][COLNAME_GOTO] > 0)
                {
                    for (int count = 0; count < (int)activDataTable.Rows[i][COLNAME_LOOPS]; count++)
                    {
                        // The jump is taken only when the target is not after the current step
                        // (1-based target against 0-based index), so forward jumps are ignored.
                        if (i >= (int)activDataTable.Rows[i][COLNAME_GOTO])
                        {
                            // Replays steps from the target up to and including the current step
                            // once per loop, adding time and steps.
                            TimeCalc((int)activDataTable.Rows[i][COLNAME_GOTO], i + 1, serie, activDataTable, ref seconds, ref steps);
                        }
                    }
                }
            }

            return seconds;
        }

        /// <summary>
        /// calculates the protocol time in seconds
        /// </summary>
        /// <param name="activDataTable">current data table</param>
        public static void TimeCalc(DataTable activDataTable)
        {
            // The same calculation as above; the caller only needs its checks.
            TimeCalc(out _, activDataTable);
        }

        /// <summary>
        /// recursion for jumping (next) STEP backwards, calculates the protocol time in seconds
        /// </summary>
        /// <param name="start">first STEP</param>
        /// <param name="stop">last STEP</param>
        /// <param name="serie">data series</param>
        /// <param name="activDataTable">current data table</param>
        /// <param name="seconds">time in seconds</param>
        /// <param name="steps">number of steps</param>
        private static void TimeCalc(int start, int stop, MethSeries serie, DataTable activDataTable, ref double seconds, ref int steps)
        {
            // The start is 1-based, so start - 1 is its row index; stop is exclusive, ending at
            // the jumping row.
            for (int i = start -1; i < stop; i++)
            {
                // Limits on step count and runtime stop runaway nested loops; the exception
                // reaches the caller.
                if (steps > 100000)
                    throw new InvalidOperationException("more than 100.000 steps are not allowed");

                if (TimeSpan.FromSeconds(seconds).TotalHours > 12)
                    throw new InvalidOperationException("runtime of more than 12 hours is not allowed");

                // Time is rebuilt from the last point's x value, not added to seconds, so seconds
                // always follows the curve end. A zero slope adds no ramp time.
                seconds = serie.Points[serie.Points.Count - 1].XValue;
                if ((double)activDataTable.Rows[i][COLNAME_SLOPE] > 0)
                    seconds += Math.Abs((double)activDataTable.Rows[i][COLNAME_PLAT_TEMP] - serie.Points[serie.Points.Count - 1].YValues[0]) / (double)activDataTable.Rows[i][COLNAME_SLOPE];
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                seconds += (double)activDataTable.Rows[i][COLNAME_PLAT_TIME];
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                steps++;

                // The last replayed row is the one that started the jump; skipping its jump here
                // avoids recursing into the same loop again.
                if (i == stop - 1) { }
                else if ((int)activDataTable.Rows[i][COLNAME_LOOPS] > 0 && (int)activDataTable.Rows[i][COLNAME_GOTO] > 0)
                {
                    for (int count = 0; count < (int)activDataTable.Rows[i][COLNAME_LOOPS]; count++)
                    {
                        if (i >= (int)activDataTable.Rows[i][COLNAME_GOTO])
                        {
                            TimeCalc((int)activDataTable.Rows[i][COLNAME_GOTO], i + 1, serie, activDataTable, ref seconds, ref steps);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// constructs the protocol serie with temperature (y) on time (x), including jumps (goto), to be called by load etc. events
        /// </summary>
        /// <param name="steps">number of steps</param>
        /// <param name="serie">MethSeries object for the chart</param>
        /// <param name="activDataTable">current datatable</param>
        /// <param name="startTemp">the chamber temperature at protocol start (room temp. or pre-meth)</param>
        /// <returns>time in seconds</returns>
        public static double GetSeries(out int steps, out MethSeries serie, DataTable activDataTable, double startTemp)
        {
            serie = new MethSeries();
            serie.ChartType = SeriesChartType.Line;
            serie.Color = System.Drawing.Color.Red;
            serie.BorderWidth = 2;
            serie.Points.Add(new DataPoint(0, startTemp));

            steps = 0;
            double seconds = 0;

            //removing empty rows (for protocols from PCR 3)
            int RowCount = activDataTable.Rows.Count - 1;
            // Drops a trailing row when any of columns 1 to 3 is empty; only the last row is
            // checked and the table itself is changed.
            if (activDataTable.Rows.Count != 0)
            {
                if (activDataTable.Rows[RowCount][1].ToString() == "" || activDataTable.Rows[RowCount][2].ToString() == ""
                    || activDataTable.Rows[RowCount][3].ToString() == "")
                {
                    activDataTable.Rows.RemoveAt(RowCount);
                }
            }

            for (int i = 0; i <= activDataTable.Rows.Count - 1; i++)
            {
                // A zero or negative slope adds no ramp time, so the plateau point is drawn at the
                // same time as the previous point.
                if ((double)activDataTable.Rows[i][COLNAME_SLOPE] > 0)
                {
                    seconds += Math.Abs((double)activDataTable.Rows[i][COLNAME_PLAT_TEMP] - serie.Points[serie.Points.Count - 1].YValues[0]) / (double)activDataTable.Rows[i][COLNAME_SLOPE];
                }

                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                seconds += (double)activDataTable.Rows[i][COLNAME_PLAT_TIME];

                double overshoot = 0;
                // Overshoot time adds to the plateau, plus ramp time up and down at the two
                // overshoot slopes; e.g. 5 K at 1 and 2.5 K/s adds 5 s plus 2 s. A zero slope
                // contributes nothing.
                overshoot += (double)activDataTable.Rows[i][COLNAME_OVER_TIME];
                if ((double)activDataTable.Rows[i][COLNAME_OVER_SLOPE1] != 0)
                {
                    overshoot += Math.Abs((double)activDataTable.Rows[i][COLNAME_OVER_TEMP] / (double)activDataTable.Rows[i][COLNAME_OVER_SLOPE1]);
                }
                if ((double)activDataTable.Rows[i][COLNAME_OVER_SLOPE2] != 0)
                {
                    overshoot += Math.Abs((double)activDataTable.Rows[i][COLNAME_OVER_TEMP] / (double)activDataTable.Rows[i][COLNAME_OVER_SLOPE2]);
                }
                seconds += overshoot;

                // The plateau end point includes the overshoot time although the curve stays at
                // the plateau temperature.
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                steps++;

                ///jump
                if ((int)activDataTable.Rows[i][COLNAME_LOOPS] > 0 && (int)activDataTable.Rows[i][COLNAME_GOTO] > 0)
                {
                    for (int count = 0; count < (int)activDataTable.Rows[i][COLNAME_LOOPS]; count++)
                    {
                        if (i >= (int)activDataTable.Rows[i][COLNAME_GOTO])
                        {
                            GetSeries((int)activDataTable.Rows[i][COLNAME_GOTO], i + 1, ref serie, activDataTable, ref seconds, ref steps);
                        }
                    }
                }
            }

            return seconds;
        }

        /// <summary>
        /// recursion for jumping (next) STEP backwards
        /// </summary>
        /// <param name="start">first STEP</param>
        /// <param name="stop">last STEP</param>
        /// <param name="serie">data series</param>
        /// <param name="activDataTable">current datatable</param>
        /// <param name="seconds">time in seconds</param>
        /// <param name="steps">number of steps</param>
        private static void GetSeries(int start, int stop, ref MethSeries serie, DataTable activDataTable, ref double seconds, ref int steps)
        {
            for (int i = start-1; i < stop; i++)
            {
                if (steps > 100000)
                    throw new InvalidOperationException("more than 100.000 steps are not allowed");

                // Days counts whole days, so any runtime of 7 days or more raises the exception.
                if (TimeSpan.FromSeconds(seconds).Days >= 7)
                    throw new InvalidOperationException("runtime of more than 7 days are not allowed");

                // A zero slope adds no ramp time, as in the first pass.
                seconds = serie.Points[serie.Points.Count - 1].XValue;
                if ((double)activDataTable.Rows[i][COLNAME_SLOPE] > 0)
                    seconds += Math.Abs((double)activDataTable.Rows[i][COLNAME_PLAT_TEMP] - serie.Points[serie.Points.Count - 1].YValues[0]) / (double)activDataTable.Rows[i][COLNAME_SLOPE];
                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                seconds += (double)activDataTable.Rows[i][COLNAME_PLAT_TIME];

                double overshoot = 0;
                overshoot += (double)activDataTable.Rows[i][COLNAME_OVER_TIME];
                if ((double)activDataTable.Rows[i][COLNAME_OVER_SLOPE1] != 0)
                {
                    overshoot += Math.Abs((double)activDataTable.Rows[i][COLNAME_OVER_TEMP] / (double)activDataTable.Rows[i][COLNAME_OVER_SLOPE1]);
                }
                if ((double)activDataTable.Rows[i][COLNAME_OVER_SLOPE2] != 0)
                {
                    overshoot += Math.Abs((double)activDataTable.Rows[i][COLNAME_OVER_TEMP] / (double)activDataTable.Rows[i][COLNAME_OVER_SLOPE2]);
                }
                seconds += overshoot;

                serie.Points.Add(new DataPoint(
                    seconds, (double)activDataTable.Rows[i][COLNAME_PLAT_TEMP]));

                steps++;

                // Same rule as the other recursion: the row that opened this jump does not jump
                // again.
                if (i == stop - 1) { }
                else if ((int)activDataTable.Rows[i][COLNAME_LOOPS] > 0 && (int)activDataTable.Rows[i][COLNAME_GOTO] > 0)
                {
                    for (int count = 0; count < (int)activDataTable.Rows[i][COLNAME_LOOPS]; count++)
                    {
                        if (i >= (int)activDataTable.Rows[i][COLNAME_GOTO])
                        {
                            GetSeries((int)activDataTable.Rows[i][COLNAME_GOTO], i + 1, ref serie, activDataTable, ref seconds, ref steps);
                        }
                    }
                }
            }
        }
    }
}
