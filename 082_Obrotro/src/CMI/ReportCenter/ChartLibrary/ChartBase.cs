/*
 * Wraps an IxsaVexWinChart and a Graphics context so subclasses can configure m_GSChart, render it
 * with GetBitmap, put a graph and a legend side by side with CombineBitmaps and write the result
 * with SaveAsPng. The same Graphics measures label text and gives combined bitmaps their
 * resolution. Two static helpers choose axis ranges. CalculateDateAxisRangeAndTickCounts rounds a
 * date range out to whole hours or days and picks tick counts and a label format.
 * CalculateMaxValueAndTickCounts picks a value step near a preferred tick count and rounds the
 * maximum up to it. Localised strings are looked up with m_Prefix, which only the prefix
 * constructor sets.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SolvoTro.IxsaVex.Charting;
using Obrotro.CMI.ReportCenter.ChartLibrary.Localisation;

namespace Obrotro.CMI.ReportCenter.ChartLibrary
{
    /// <summary>
    /// Common functionality for all charts: bitmap export, legend combination,
    /// file output, localised strings and axis range calculations.
    /// </summary>
    public abstract class ChartBase
    {
        #region Members
        /// <summary>
        /// Measures text for axis and date labels, and is passed to Export and to new bitmaps as
        /// their resolution source.
        /// </summary>
        protected Graphics m_Graphics;
        /// <summary>
        /// Created by both constructors; subclasses configure it before calling GetBitmap.
        /// </summary>
        protected IxsaVexWinChart m_GSChart;
        /// <summary>
        /// Passed to LocalisedString.LoadString; it stays null when the Graphics constructor is
        /// used.
        /// </summary>
        protected string m_Prefix;
        /// <summary>
        /// Holds the 1x1 bitmap that m_Graphics draws into when the prefix constructor is used;
        /// null with the Graphics constructor.
        /// </summary>
        private Bitmap m_Bitmap;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor, creates its own graphics context.
        /// </summary>
        internal ChartBase(string prefix)
        {
            m_Prefix = prefix;
            m_GSChart = new IxsaVexWinChart();

            // The 1x1 bitmap exists only to yield a Graphics context, which is later used to
            // measure text and as the resolution source for combined bitmaps.
            // It is 32bpp because Mono's GDI+ cannot draw into 16bpp bitmaps.
            Bitmap bitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
            m_Graphics = Graphics.FromImage(bitmap);
            m_Bitmap = bitmap;
        }

        /// <summary>
        /// Constructor, uses the supplied graphics context.
        /// </summary>
        internal ChartBase(Graphics graphics)
        {
            // The supplied Graphics stays with the caller: nothing in this class disposes
            // m_Graphics.
            m_GSChart = new IxsaVexWinChart();
            m_Graphics = graphics;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Renders the chart into a bitmap.
        /// </summary>
        protected internal Bitmap GetBitmap()
        {
            MemoryStream stream = null;
            Bitmap bitmap = null;

            // Any exception leaves bitmap null, so callers receive null rather than an exception.
            try
            {
                stream = new MemoryStream();
                m_GSChart.Chart.Export(m_Graphics, stream, ImageFormat.Bmp);
                // A Bitmap read from a stream depends on that stream staying open, so it is copied
                // into a new Bitmap and the stream-backed one is disposed, which lets the stream
                // be closed in finally.
                using (Bitmap streamBitmap = new Bitmap(stream))
                {
                    bitmap = new Bitmap(streamBitmap);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Places the legend to the right of the graph, centring the smaller of the two vertically.
        /// </summary>
        protected internal Bitmap CombineBitmaps(Bitmap graph, Bitmap legend)
        {
            // Returns null when either input is null; the input bitmaps are not disposed here and
            // stay with the caller.
            Bitmap combined = null;

            if (graph != null && legend != null)
            {
                Graphics graphics = null;
                // Example: a 400x300 graph and a 120x200 legend give a 520x300 bitmap.
                Size size = new Size(graph.Width + legend.Width, Math.Max(graph.Height, legend.Height));

                try
                {
                    // Takes its resolution from m_Graphics, the same context GetBitmap exports
                    // with.
                    combined = new Bitmap(size.Width, size.Height, m_Graphics);
                    graphics = Graphics.FromImage(combined);

                    if (graph.Height == legend.Height)
                    {
                        graphics.DrawImageUnscaled(graph, 0, 0);
                        graphics.DrawImageUnscaled(legend, graph.Width, 0);
                    }
                    else if (graph.Height < legend.Height)
                    {
                        // Integer division puts any odd pixel in the lower band: a height
                        // difference of 101 gives a 50 pixel band above and 51 below.
                        int offset = (legend.Height - graph.Height) / 2;
                        graphics.DrawImageUnscaled(graph, 0, offset);
                        graphics.DrawImageUnscaled(legend, graph.Width, 0);
                        // The two fills cover the left column above and below the shorter graph,
                        // which neither drawn image covers.
                        graphics.FillRectangle(Brushes.White, 0, 0, graph.Width, offset);
                        graphics.FillRectangle(Brushes.White, 0, offset + graph.Height, graph.Width, combined.Height - (offset + graph.Height));
                    }
                    else
                    {
                        // Continuing the example, offset is (300 - 200) / 2 = 50, so the legend is
                        // drawn at (400, 50) and 120x50 white bands fill the space above and below
                        // it.
                        int offset = (graph.Height - legend.Height) / 2;
                        graphics.DrawImageUnscaled(graph, 0, 0);
                        graphics.DrawImageUnscaled(legend, graph.Width, offset);
                        graphics.FillRectangle(Brushes.White, graph.Width, 0, combined.Width - graph.Width, offset);
                        graphics.FillRectangle(Brushes.White, graph.Width, offset + legend.Height, combined.Width - graph.Width, combined.Height - (offset + legend.Height));
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (graphics != null)
                    {
                        graphics.Dispose();
                        graphics = null;
                    }
                }
            }

            return combined;
        }

        /// <summary>
        /// Saves the bitmap as a png to the specified file.
        /// </summary>
        internal static void SaveAsPng(string fileName, Bitmap bitmap)
        {
            // A null bitmap writes nothing.
            if (bitmap != null)
            {
                MemoryStream memoryStream = null;
                FileStream fileStream = null;

                try
                {
                    memoryStream = new MemoryStream();
                    bitmap.Save(memoryStream, ImageFormat.Png);
                    // The file is opened only after the PNG has been encoded into memory, and
                    // FileMode.Create replaces any existing file. An encoding failure therefore
                    // leaves an existing file as it was. Errors end the method without reaching
                    // the caller.
                    fileStream = new FileStream(fileName, FileMode.Create);
                    memoryStream.WriteTo(fileStream);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                        fileStream = null;
                    }
                    if (memoryStream != null)
                    {
                        memoryStream.Close();
                        memoryStream = null;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up id under m_Prefix; the params overload passes args along with it.
        /// </summary>
        protected string LocaleString(string id)
        {
            return LocalisedString.LoadString(m_Prefix, id);
        }

        protected string LocaleString(string id, params object[] args)
        {
            return LocalisedString.LoadString(m_Prefix, id, args);
        }

        /// <summary>
        /// Rounds the report range out to whole hours or days and chooses the tick counts
        /// and label format for a date axis.
        /// </summary>
        public static void CalculateDateAxisRangeAndTickCounts(ref DateTime reportStart, ref DateTime reportEnd,
            ref int majorTickCount, ref int minorTickCount, ref string dateFormatingString, ref long dateAdjustment,
            int preferedTicks, string dateFormat, string timeFormat, string dateTimeFormat)
        {
            // An empty range becomes the hour before reportEnd, so the axis has a span to divide.
            if (reportEnd == reportStart)
                reportStart = reportStart.AddHours(-1d);

            TimeSpan range = reportEnd - reportStart;
            long unit;
            long totalHours = (long)Math.Floor(range.TotalHours);

            // Ranges of up to 48 whole hours use hour units and longer ones use day units; this
            // also decides the tick tables and label format used below.
            if (totalHours <= 48L)
                unit = TimeSpan.TicksPerHour;
            else
                unit = TimeSpan.TicksPerDay;

            // Rounds start down to a unit boundary. dateAdjustment records the ticks removed, and
            // is 0 when start was already on a boundary. Example: 09:40 with hour units becomes
            // 09:00, with 40 minutes of ticks recorded.
            DateTime roundedStart = new DateTime(reportStart.Ticks - reportStart.Ticks % unit);
            if (!roundedStart.Equals(reportStart))
            {
                dateAdjustment = reportStart.Ticks - roundedStart.Ticks;
                reportStart = roundedStart;
            }
            else
            {
                dateAdjustment = 0L;
            }

            // Rounds end up to the next unit boundary, e.g. 17:10 becomes 18:00.
            if (reportEnd.Ticks % unit != 0L)
                reportEnd = new DateTime((reportEnd.Ticks / unit + 1L) * unit);

            range = reportEnd - reportStart;
            // After rounding, the range is a whole number of the unit in use, so truncating it
            // loses nothing.
            totalHours = (long)range.TotalHours;
            long totalDays = (long)range.TotalDays;

            if (unit == TimeSpan.TicksPerHour)
            {
                // Candidate hour intervals and the minor tick count that goes with each, matched
                // by index.
                long[] hourIntervals = new long[] { 1L, 2L, 4L, 6L, 12L, 48L };
                long[] hourMinorTicks = new long[] { 3L, 1L, 3L, 5L, 3L, 3L };
                long previousTickCount = 0L;
                long previousHours = 0L;
                int index = 0;

                // Tries intervals from smallest up; for each one, hours is the range rounded up to
                // a multiple of the interval. The first interval that gives fewer than
                // preferedTicks ticks, or the last interval, stops the search. Then either it or
                // the previous interval is kept, whichever tick count is nearer preferedTicks,
                // with ties going to the previous one. Example with preferedTicks 8 and 10 hours:
                // interval 1 gives 10 ticks and interval 2 gives 5. Since 8 - 5 = 3 is not less
                // than 10 - 8 = 2, 10 one-hour ticks with 3 minor ticks are used.
                while (true)
                {
                    long hours = totalHours;
                    if (totalHours % hourIntervals[index] != 0L)
                        hours += hourIntervals[index] - totalHours % hourIntervals[index];

                    long tickCount = hours / hourIntervals[index];
                    if (tickCount < preferedTicks || index == hourIntervals.Length - 1)
                    {
                        // Index 0 has no previous interval, so its result is always taken.
                        if (preferedTicks - tickCount < previousTickCount - preferedTicks || index == 0)
                        {
                            reportEnd = reportStart.AddHours(hours);
                            majorTickCount = (int)tickCount;
                            minorTickCount = (int)hourMinorTicks[index];
                            break;
                        }

                        reportEnd = reportStart.AddHours(previousHours);
                        majorTickCount = (int)previousTickCount;
                        minorTickCount = (int)hourMinorTicks[index - 1];
                        break;
                    }

                    previousTickCount = tickCount;
                    previousHours = hours;
                    index++;
                }

                // A range that reaches into another day gets date and time labels, including one
                // that ends exactly at the next midnight.
                if (reportStart.DayOfYear != reportEnd.DayOfYear)
                    dateFormatingString = dateTimeFormat;
                else
                    dateFormatingString = timeFormat;
                return;
            }

            // Day intervals beyond this table come from GetDayIntervalValue, so this search has no
            // last entry and ends only when the tick count drops below preferedTicks.
            long[] dayIntervals = new long[] { 1L, 2L, 4L, 7L };
            int[] dayMinorTicks = new int[] { 3, 1, 3, 6 };
            long previousDayTickCount = 0L;
            long previousDays = 0L;
            int dayIndex = 0;

            // Uses the same choice rule as the hour search. Example with preferedTicks 8 and 30
            // days: intervals 1 and 2 give 30 and 15 ticks. Interval 4 rounds to 32 days and 8
            // ticks, and interval 7 rounds to 35 days and 5 ticks. Since 8 - 5 = 3 is not less
            // than 8 - 8 = 0, the result is 32 days in 8 four-day ticks with 3 minor ticks.
            while (true)
            {
                long days = totalDays;
                long interval = GetDayIntervalValue(dayIntervals, dayIndex);
                if (totalDays % interval != 0L)
                    days += interval - totalDays % interval;

                long tickCount = days / interval;
                if (tickCount < preferedTicks)
                {
                    if (preferedTicks - tickCount < previousDayTickCount - preferedTicks || dayIndex == 0)
                    {
                        reportEnd = reportStart.AddDays(days);
                        majorTickCount = (int)tickCount;
                        minorTickCount = GetDayMinorTickValue(dayMinorTicks, dayIndex, days);
                        break;
                    }

                    reportEnd = reportStart.AddDays(previousDays);
                    majorTickCount = (int)previousDayTickCount;
                    minorTickCount = GetDayMinorTickValue(dayMinorTicks, dayIndex - 1, previousDays);
                    break;
                }

                previousDayTickCount = tickCount;
                previousDays = days;
                dayIndex++;
            }

            // Only day-unit ranges reach this point, and they always use dateFormat.
            dateFormatingString = dateFormat;
        }

        /// <summary>
        /// Past the table, the interval grows by whole multiples of the last entry: indices 4, 5
        /// and 6 give 14, 21 and 28 days.
        /// </summary>
        private static long GetDayIntervalValue(long[] array, int index)
        {
            if (index < array.Length)
                return array[index];

            return array[array.Length - 1] * (index - (array.Length - 2));
        }

        /// <summary>
        /// Inside the table, returns the matching entry; past it, returns 0 or 1 from the parity of
        /// dayInterval divided by the tick count of a week.
        /// </summary>
        private static int GetDayMinorTickValue(int[] array, int index, long dayInterval)
        {
            if (index < array.Length)
                return array[index];

            long weeks = dayInterval / (TimeSpan.TicksPerDay * 7);
            if (weeks % 2L != 0L)
                return 0;

            return 1;
        }

        /// <summary>
        /// Measures the space required by the X axis labels, allowing for label rotation.
        /// </summary>
        protected Size CalculateXAxisLabelSize(ArrayList labels, AxisBase axis)
        {
            // Keeps the widest and the tallest label measurements separately; an empty list gives
            // 0x0.
            SizeF labelSize = new SizeF(0f, 0f);

            for (int i = 0; i < labels.Count; i++)
            {
                SizeF size = m_Graphics.MeasureString((string)labels[i], axis.LabelProperties.Font);
                if (labelSize.Width < size.Width)
                    labelSize.Width = size.Width;
                if (labelSize.Height < size.Height)
                    labelSize.Height = size.Height;
            }

            // Unrotated labels report half the widest label's width.
            if (axis.LabelProperties.RotateAngle == 0f)
            {
                labelSize.Width /= 2f;
            }
            else
            {
                // For rotated labels, the height becomes the vertical extent of the rotated box,
                // h*cos + w*sin, and the width becomes w*cos. At 90 degrees, a 60x15 label gives
                // about 60 high and 0 wide.
                double angle = axis.LabelProperties.RotateAngle * (Math.PI / 180.0);
                double sin = Math.Sin(angle);
                double cos = Math.Cos(angle);
                labelSize.Height = (float)(labelSize.Height * cos + labelSize.Width * sin);
                labelSize.Width = (float)(labelSize.Width * cos);
            }

            // ToSize truncates the fractional parts.
            return labelSize.ToSize();
        }

        /// <summary>
        /// Indicates whether adjacent date labels would overlap within the grid width.
        /// </summary>
        protected bool DateLabelsOverlap(ArrayList dateLabels, int gridWidth, Font labelFont)
        {
            int count = dateLabels.Count;
            // With fewer than two labels there is no adjacent pair to overlap.
            if (count < 2)
                return false;

            // Labels are taken as evenly spaced across the grid; with integer division, 600 pixels
            // and 7 labels give a spacing of 100.
            long spacing = gridWidth / (count - 1);
            int previousWidth = 0;

            for (int i = 0; i < count; i++)
            {
                string label = (string)dateLabels[i];
                int width = m_Graphics.MeasureString(label, labelFont).ToSize().Width;
                // Adjacent labels overlap when their half widths plus a 15 pixel gap exceed the
                // spacing: two 90 pixel labels need 45 + 45 + 15 = 105, which is more than 100.
                if (i > 0 && previousWidth / 2 + width / 2 + 15 > spacing)
                    return true;

                previousWidth = width;
            }

            return false;
        }

        /// <summary>
        /// Chooses a major tick interval and minor tick count close to the preferred number of
        /// ticks and rounds the maximum value up to a whole major tick.
        /// </summary>
        protected static void CalculateMaxValueAndTickCounts(ref double maxYDataValue, ref double majorTickInterval,
            ref int minorTickCount, int preferedTicks)
        {
            double maxValue = maxYDataValue;
            double multiplier = 1d;
            double preferred = preferedTicks;
            double lastMultiplier = 1d;
            int lastIndex = 0;

            // Values below 1 are treated as 1, so the step search always has a positive range.
            if (maxValue < 1d)
                maxValue = 1d;

            // Candidate steps are these values times a multiplier that grows tenfold on each pass.
            // Row 0 of minorTicks holds the minor count for each step, and row 1 the fallback used
            // when a minor division would be under 1.
            double[] steps = new double[] { 1d, 2d, 2.5, 5d };
            int[,] minorTicks = new int[,] { { 4, 3, 4, 4 }, { 1, 1, 0, 0 } };

            // Steps giving more than preferedTicks ticks are remembered when whole. The first
            // whole step giving at most preferedTicks ends the search, and either it or the
            // remembered step is chosen, whichever tick count is nearer; ties go to the current
            // step. Example with 37 and 8: steps 1 and 2 give 37 and 18.5 ticks, 2.5 is skipped as
            // not whole, and step 5 gives 7.4. Since 10.5 is not less than 0.6, the interval is 5
            // with 4 minor ticks, and the maximum becomes 40.
            while (true)
            {
                for (int i = 0; i < steps.Length; i++)
                {
                    double tickCount = maxValue / (steps[i] * multiplier);
                    if (tickCount > preferedTicks)
                    {
                        // Only whole steps qualify, so 2.5 becomes usable only from a multiplier
                        // of 10, as 25.
                        if (IsIntegralMajorStep(steps[i], multiplier))
                        {
                            lastMultiplier = multiplier;
                            lastIndex = i;
                        }
                    }
                    else if (IsIntegralMajorStep(steps[i], multiplier))
                    {
                        double lastTickCount = maxValue / (steps[lastIndex] * lastMultiplier);
                        if (lastTickCount - preferred < preferred - tickCount)
                        {
                            majorTickInterval = steps[lastIndex] * lastMultiplier;
                            minorTickCount = minorTicks[0, lastIndex];
                            // Example: maxValue 3 with preferedTicks 8 picks step 1; 1 / 4 is
                            // below 1, so the minor count falls back to row 1, giving 1.
                            if (majorTickInterval / minorTickCount < 1d)
                                minorTickCount = minorTicks[1, lastIndex];
                        }
                        else
                        {
                            majorTickInterval = steps[i] * multiplier;
                            minorTickCount = minorTicks[0, i];
                            if (majorTickInterval / minorTickCount < 1d)
                                minorTickCount = minorTicks[1, i];
                        }

                        // Rounds the maximum up to the next whole interval, so 37 with interval 5
                        // gives 40; an exact multiple is kept as it is.
                        if (Modulus(maxValue, majorTickInterval) != 0d)
                        {
                            maxYDataValue = (Math.Floor(maxValue / majorTickInterval) + 1d) * majorTickInterval;
                            return;
                        }

                        maxYDataValue = maxValue;
                        return;
                    }
                }

                multiplier *= 10d;
            }
        }

        /// <summary>
        /// Treats a remainder within 1e-9 of the divisor as 0, which absorbs floating point error
        /// such as 0.3 % 0.1 coming out just under 0.1.
        /// </summary>
        private static double Modulus(double dividend, double divisor)
        {
            double remainder = dividend % divisor;
            if (remainder != 0d && Math.Abs(Math.Abs(remainder) - divisor) < 1e-09)
                remainder = 0d;

            return remainder;
        }

        /// <summary>
        /// True when range times multiplier is a whole number.
        /// </summary>
        private static bool IsIntegralMajorStep(double range, double multiplier)
        {
            return Modulus(range * multiplier, 1d) == 0d;
        }

        #endregion
    }
}
