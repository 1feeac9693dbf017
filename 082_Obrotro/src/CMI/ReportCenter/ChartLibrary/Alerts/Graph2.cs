/*
 * Renders the alert-frequency bar chart to a PNG file. An XML report stream is loaded into a
 * DataSet, its count table is wrapped in a GraphData, and BuildGraph turns each row into one bar
 * on the chart control inherited from ChartBase. The X axis is measured in DateTime ticks from the
 * first row's time, and every bar is shifted by half an interval so it sits between two date
 * labels. BuildGraph also stores the series, maxYDataValue, adj and noDataIndicatorNeeded fields,
 * which the post-paint handler reads to mark where the data ends, so Generate builds the graph
 * before it asks for the bitmap. The painted chart is then combined with a one-pixel ForestGreen
 * bitmap and saved.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Obrotro.CMI.ReportCenter.ChartLibrary;
using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.SeriesData;
using ChartReport = Obrotro.CMI.ReportCenter.ChartLibrary;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Alerts
{
    /// <summary>
    /// This class generates the png file for the Bar chart in Alert Frequency report.
    /// </summary>
    public class Graph2 : ChartReport.ChartBase
    {

        #region Private Field Members

        /// <summary>
        /// Passed to the ChartBase constructor.
        /// </summary>
        private const string Prefix = "AF_";                              // Prefix associated with Alert-Frequency.
        /// <summary>
        /// ParseXml rejects any DataSet whose name is not exactly this value.
        /// </summary>
        private const string c_DataSetName = "alerts-output";                  // DataSet name in resp. XML file to generate Alert Frequency.
        /// <summary>
        /// Name of the table holding one row per interval, with ALERTCOUNTDATETIME and ALERTCOUNT
        /// columns read by BuildGraph.
        /// </summary>
        private const string c_TableName = "AlertsFrequency";


        /// <summary>
        /// Supplies the preferred tick counts, date formats, colours, grid size and font that
        /// BuildGraph applies.
        /// </summary>
        internal Configuration2 m_Configuration;
        /// <summary>
        /// Created fresh in each BuildGraph call and read again by the post-paint handler to find
        /// the last bar's X position.
        /// </summary>
        private SolvoTro.IxsaVex.SeriesData.Series series;
        /// <summary>
        /// Passed by reference to CalculateMaxValueAndTickCounts, so after BuildGraph it holds the
        /// value used as the Y axis maximum; the post-paint handler uses it for the height of the
        /// marker line.
        /// </summary>
        private double maxYDataValue; // This variable stores the Max value among all the rows of Y of the GraphData.
        /// <summary>
        /// Set by BuildGraph when the report span holds at least two more intervals than there are
        /// rows.
        /// </summary>
        private bool noDataIndicatorNeeded; // true, means there is no data in the gaps between the bars
        /// <summary>
        /// Half of one interval in ticks; added to every X value and again in the post-paint
        /// handler to reach the end of the last bar's interval.
        /// </summary>
        private long adj;
        #endregion Private Field Members

        #region Constructor

        /// <summary>
        /// The configuration is created before the chart is set up; InitialisGSWinChart applies
        /// fixed styling to the inherited m_GSChart and hooks the post-paint handler.
        /// </summary>
        public Graph2()
            : base(Prefix)
        {
            m_Configuration = new Configuration2();
            InitialisGSWinChart();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Generates the bit map.
        /// </summary>
        /// <param name="inputStream">The input stream to be parsed for the required alert values.</param>
        /// <param name="outputFileName">The output file name.</param>
        public void Generate(System.IO.Stream inputStream, string outputFileName)
        {
            // Start and end stay at tick zero if the report-parameters table lacks the time
            // columns.
            GraphData graphData = null;
            DateTime start = new DateTime(0);
            DateTime end = new DateTime(0);
            // Nothing is drawn or saved when parsing fails, so no file is written for unreadable
            // or empty input.
            if (ParseXml(inputStream, ref start, ref end, ref graphData))
                Generate(outputFileName, start, end, graphData);
        }

        /// <summary>
        /// Parses the given xml stream for the report output and builds the graph data.
        /// This method reads the report parameters and the alert frequency table
        /// and stores the table in a GraphData object.
        /// </summary>
        /// <param name="inputStream">The input stream to be parsed for the required Alert frequency values.</param>
        /// <param name="reportStart">The start time of the report that xml data corresponds to.</param>
        /// <param name="reportEnd">The end time of the report that xml data corresponds to.</param>
        /// <param name="graphData">The GraphData representing the x,y data for the graph.</param>    
        /// <returns>True indicates parse was successful; otherwise false.</returns>
        private bool ParseXml(Stream inputStream, ref DateTime reportStart, ref DateTime reportEnd, ref GraphData graphData)
        {
            // Any exception while reading or casting, such as a stream that cannot seek or a
            // non-DateTime value, is swallowed and reported as false.
            try
            {
                // Rewinds so the stream can be read even if it was consumed earlier.
                inputStream.Seek(0, SeekOrigin.Begin);
                DataSet data = new DataSet();
                // ReadSchema loads the inline schema, which gives the columns their types so the
                // DateTime casts below work.
                data.ReadXml(inputStream, XmlReadMode.ReadSchema);

                // The name and both tables must match before any value is read.
                if (data != null && data.DataSetName.Equals(c_DataSetName) &&
                    data.Tables.Contains("report-parameters") && data.Tables.Contains(c_TableName))
                {
                    DataTable reportParameters = data.Tables["report-parameters"];
                    // Exactly one parameter row is accepted; zero or several rows fail the parse.
                    if (reportParameters.Rows.Count == 1)
                    {
                        DataRow parameterRow = reportParameters.Rows[0];
                        // Both time columns must exist for either to be read.
                        if (reportParameters.Columns.Contains("start-time-datetime") &&
                            reportParameters.Columns.Contains("end-time-datetime"))
                        {
                            reportStart = (DateTime)parameterRow["start-time-datetime"];
                            reportEnd = (DateTime)parameterRow["end-time-datetime"];
                        }

                        DataTable alertsFrequencyTable = data.Tables[c_TableName];

                        // An empty count table fails the parse, so BuildGraph always gets at least
                        // one row.
                        if (alertsFrequencyTable.Rows.Count > 0)
                        {
                            graphData = new GraphData(alertsFrequencyTable);
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached for every rejected shape and for any caught exception.
            return false;
        }

        /// <summary>
        /// Builds the chart, takes its painted bitmap, merges it with a one-pixel ForestGreen
        /// bitmap through CombineBitmaps and writes the result with SaveAsPng; the source bitmaps
        /// are disposed once the combined one exists.
        /// </summary>
        public void Generate(string outputFileName, DateTime reportStart, DateTime reportEnd, GraphData graphData)
        {
            // Must run first: it fills the fields the post-paint handler reads while GetBitmap
            // paints the chart.
            BuildGraph(reportStart, reportEnd, graphData);

            // A null bitmap means nothing is saved.
            Bitmap bitmap = GetBitmap();
            if (bitmap != null)
            {
                Bitmap alertBitmap = new Bitmap(1, 1);
                alertBitmap.SetPixel(0, 0, Color.ForestGreen);
                if (alertBitmap != null)
                {
                    // Both inputs are disposed right after this call, so the combined bitmap must
                    // not depend on them.
                    Bitmap textBitmap = CombineBitmaps(bitmap, alertBitmap);
                    bitmap.Dispose(); //destroy the bitmap after it been used.
                    bitmap = null;

                    alertBitmap.Dispose(); //destroy the bitmap after it been used.
                    alertBitmap = null;

                    // Only the combined bitmap is saved.
                    ChartReport.ChartBase.SaveAsPng(outputFileName, textBitmap);
                }
                else
                {
                    bitmap.Dispose(); //destroy the bitmap after it been used.
                    bitmap = null;
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Applies fixed styling to the chart control: a bar chart with Arial 10 labels, light grey
        /// translucent cage walls with the front wall hidden, no title and no legend; sizes set
        /// here are placeholders that BuildGraph replaces.
        /// </summary>
        private void InitialisGSWinChart()
        {
            m_GSChart.AlternateContextMenu = null;
            m_GSChart.AutoSizeChartObjects = false;
            //
            // Chart
            //
            m_GSChart.Chart.AutoSizeText = false;
            m_GSChart.Chart.ChartTitle.AutoSizeText = false;
            m_GSChart.Chart.ChartTitle.IsVisible = false;
            m_GSChart.Chart.ChartTitle.Location = new System.Drawing.Point(191, 11);
            m_GSChart.Chart.ChartTitle.Size = new System.Drawing.Size(191, 37);
            m_GSChart.Chart.ChartTitle.Text = "Chart Title";
            m_GSChart.Chart.ChartTitle.TextFormat.Font = new System.Drawing.Font("Arial", 37F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
            m_GSChart.Chart.ChartTitle.TooltipText = "";
            // Selects bars, so each series data point is drawn as one bar.
            m_GSChart.Chart.ChartType = SolvoTro.IxsaVex.Charting.ChartType.Bar;

            //
            // Chart.Grid.Axis3DX
            //
            m_GSChart.Chart.Grid.Axis3DX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Default;
            m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            // BuildGraph later sets the X and Y tick intervals itself.
            m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
            //
            // Chart.Grid.Axis3DY
            //
            m_GSChart.Chart.Grid.Axis3DY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            // BuildGraph measures the widest Y label with this mask when it sizes the left margin.
            m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
            m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
            //
            // Chart.Grid.Axis3DZ
            //
            m_GSChart.Chart.Grid.Axis3DZ.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Default;
            m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.AxisAngular
            //
            m_GSChart.Chart.Grid.AxisAngular.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.AxisPie
            //
            m_GSChart.Chart.Grid.AxisPie.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Default;
            m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.AxisRadial
            //
            m_GSChart.Chart.Grid.AxisRadial.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.AxisX
            //
            m_GSChart.Chart.Grid.AxisX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            m_GSChart.Chart.Grid.AxisX.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Left;
            m_GSChart.Chart.Grid.AxisX.AxisScale = SolvoTro.IxsaVex.Charting.AxisScaleType.Linear;
            m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            m_GSChart.Chart.Grid.AxisX.TickDrawStyle = SolvoTro.IxsaVex.Charting.TickDrawStyle.Downward;
            m_GSChart.Chart.Grid.AxisX.TickMode = SolvoTro.IxsaVex.Charting.TickMode.Value;
            //
            // Chart.Grid.AxisXPrime
            //
            m_GSChart.Chart.Grid.AxisXPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Default;
            m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.AxisY
            //
            m_GSChart.Chart.Grid.AxisY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            m_GSChart.Chart.Grid.AxisY.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Left;
            m_GSChart.Chart.Grid.AxisY.AxisScale = SolvoTro.IxsaVex.Charting.AxisScaleType.Linear;
            m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0.";
            m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            m_GSChart.Chart.Grid.AxisY.TickDrawStyle = SolvoTro.IxsaVex.Charting.TickDrawStyle.Downward;
            m_GSChart.Chart.Grid.AxisY.TickMode = SolvoTro.IxsaVex.Charting.TickMode.Value;
            //
            // Chart.Grid.AxisYPrime
            //
            m_GSChart.Chart.Grid.AxisYPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Logical;
            m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
            //
            // Chart.Grid.Cage.Outline
            //
            m_GSChart.Chart.Grid.Cage.Outline.Color = System.Drawing.Color.FromArgb(0xe4, 0xe4, 0xe4);
            //
            // Chart.Grid.Cage.WallBack.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            // The same transparency and colour are used on all six walls.
            m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;
            m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
            //
            // Chart.Grid.Cage.WallBottom.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;
            m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
            //
            // Chart.Grid.Cage.WallFront.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;
            // The front wall is the only wall left hidden, so it does not cover the bars.
            m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
            //
            // Chart.Grid.Cage.WallLeft.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;
            m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
            //
            // Chart.Grid.Cage.WallRight.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;
            m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = true;
            // Walls are drawn eight units thick.
            m_GSChart.Chart.Grid.Cage.WallThickness = 8;
            //
            // Chart.Grid.Cage.WallTop.ExteriorBackground
            //
            m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = System.Drawing.Color.LightGray;
            m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;
            m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = true;
            //
            // Chart.Grid
            //
            m_GSChart.Chart.Grid.Location = new System.Drawing.Point(0, 0);
            m_GSChart.Chart.Grid.IsVisible = true;
            m_GSChart.Chart.Grid.MarginAxisRight = 5;
            m_GSChart.Chart.Grid.MarginAxisTop = 15;
            // Initial grid size only; BuildGraph resizes the grid from the configured plot area
            // plus label margins.
            m_GSChart.Chart.Grid.Size = new System.Drawing.Size(600, 350);
            m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = System.Drawing.Color.PaleGoldenrod;
            //
            // Chart.Legend
            //
            m_GSChart.Chart.Legend.AutoTextColor = false;
            m_GSChart.Chart.Legend.Border.BorderType = SolvoTro.IxsaVex.Charting.BorderType.Line;
            m_GSChart.Chart.Legend.BoxAlignment = SolvoTro.IxsaVex.Charting.LegendBoxAlignment.Left;
            m_GSChart.Chart.Legend.BoxSize = new System.Drawing.Size(27, 20);
            m_GSChart.Chart.Legend.DisplayHorizontal = false;
            // The legend is styled but kept hidden.
            m_GSChart.Chart.Legend.IsVisible = false;
            m_GSChart.Chart.Legend.Location = new System.Drawing.Point(441, 93);
            m_GSChart.Chart.Legend.NumberOfColumns = 1;
            m_GSChart.Chart.Legend.Size = new System.Drawing.Size(114, 197);
            m_GSChart.Chart.Legend.TextFormat.Font = new System.Drawing.Font("Arial", 10F);
            m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
            //
            // Graph2
            //
            m_GSChart.Chart.Size = new System.Drawing.Size(773, 372);
            m_GSChart.Location = new System.Drawing.Point(0, 0);
            m_GSChart.Name = "m_GSChart";
            m_GSChart.Size = new System.Drawing.Size(773, 372);
            //
            // Attributes that are defaults need to be reset to defaults
            // as other subcomponents need them set for correctly laying out
            // various sub-components
            //
            m_GSChart.Chart.Background.Color = System.Drawing.Color.LightSkyBlue;
            m_GSChart.Chart.Grid.Background.Color = System.Drawing.Color.Gainsboro;
            m_GSChart.TabIndex = 0;

            //
            // Recalculate the layout after set the attributes
            //
            m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();

            // The handler draws over the finished chart on every paint and does nothing unless
            // BuildGraph set noDataIndicatorNeeded.
            m_GSChart.Chart.OnPostPaintEvent += new SolvoTro.IxsaVex.Charting.Chart.PostPaintEventHandler(Chart_OnPostPaintEvent);
        }

      
        /// <summary>
        /// Draws a vertical black line at the end of the last bar's interval, from 0 up to
        /// maxYDataValue, and writes the localised no-data text beside it at half that height.
        /// </summary>
        private void Chart_OnPostPaintEvent(PaintEventArgs e)
        {
            if (noDataIndicatorNeeded)
            {
                // The last data point gives the position where the drawn data stops.
                int numDataPoints = series.DataPointCount(SeriesComponent.X);
                // The last X already includes one adj, so adding another reaches the end of its
                // interval; with hourly rows, adj is 18,000,000,000 ticks and tx is one full hour
                // past the last row's start.
                double tx = series.GetValue(SeriesComponent.X, numDataPoints - 1) + adj;

                // Axis transforms give positions inside the grid, so the grid location is added to
                // get chart coordinates.
                float x0 = m_GSChart.Chart.Grid.AxisX.TransformPoint(tx);
                PointF p0 = new PointF(x0 + m_GSChart.Chart.Grid.Location.X, m_GSChart.Chart.Grid.AxisY.TransformPoint(0) + m_GSChart.Chart.Grid.Location.Y);
                float x = m_GSChart.Chart.Grid.AxisX.TransformPoint(tx);
                // The top end of the line is at the Y axis maximum, so the line spans the full
                // plot height.
                PointF p = new PointF(x + m_GSChart.Chart.Grid.Location.X, m_GSChart.Chart.Grid.AxisY.TransformPoint(maxYDataValue) + m_GSChart.Chart.Grid.Location.Y);
                Pen pen = new Pen(Color.Black, 1);
                e.Graphics.DrawLine(pen, p0, p);

                // The text comes from the base class's localised strings.
                string text = LocaleString("$No_Alert_Data");
                x = m_GSChart.Chart.Grid.AxisX.TransformPoint(tx);
                // Set 5 pixels right of the line and halfway up the Y range.
                PointF p2 = new PointF(x + m_GSChart.Chart.Grid.Location.X + 5, m_GSChart.Chart.Grid.AxisY.TransformPoint(maxYDataValue / 2) + m_GSChart.Chart.Grid.Location.Y);
                SolidBrush brush = new SolidBrush(Color.Black);
                e.Graphics.DrawString(text, m_GSChart.Chart.Grid.AxisX.LabelProperties.Font, brush, p2);
            }
        }
        /// <summary>
        /// Builds the Graph.
        /// </summary>
        /// <param name="graphData">GraphData which draws the points.</param>

        public void BuildGraph(DateTime start, DateTime end, GraphData graphData)
        {
            // These locals are filled by reference in the call below.
            int dateAxisMajorTicks = 0;
            int dateAxisMinorTicks = 0;
            string dateTimeFormat = null;
            long dateAxisAdjustment = 0;

            // May move start and end and chooses the date label format and minor tick count from
            // the configured preferences and formats.
            CalculateDateAxisRangeAndTickCounts(ref start,
                                                ref end,
                                                ref dateAxisMajorTicks,
                                                ref dateAxisMinorTicks,
                                                ref dateTimeFormat,
                                                ref dateAxisAdjustment,
                                                m_Configuration.AxisXPreferedTicks,
                                                m_Configuration.DateFormat,
                                                m_Configuration.TimeFormat,
                                                m_Configuration.DateTimeFormat);

            // A new series is created for each build.
            series = new SolvoTro.IxsaVex.SeriesData.Series(); ;

            // X values are measured from the first row's time, so start is replaced after the
            // date-range calculation and every later offset is relative to that row.
            start = (DateTime)graphData.Table.Rows[0]["ALERTCOUNTDATETIME"];

            // calculate the adj to make the bar start from 0
            // need to calculate avergae length of one interval into
            // number of ticks
            long interval_value = 0;
            adj = 0;
            // The interval is taken from the first two rows, so rows are expected to be evenly
            // spaced; hourly rows give 36,000,000,000 ticks.
            if (graphData.Table.Rows.Count > 1)
            {
                DateTime CurrentRowTime = (DateTime)graphData.Table.Rows[1]["ALERTCOUNTDATETIME"];
                interval_value
                = CurrentRowTime.Ticks
                           - ((DateTime)graphData.Table.Rows[0]["ALERTCOUNTDATETIME"]).Ticks;
            }
            else //single row, we use the hours from the start to the end
            {
                // With one row, the whole span from the first row's time to end counts as one
                // interval.
                interval_value = end.Ticks - start.Ticks;
            }

            // Half an interval centres each bar between labels that sit on interval boundaries.
            adj = interval_value / 2;

            // Row i becomes point i: its count on Y and its time offset plus adj on X; with hourly
            // rows, row 2 lands at 2.5 hours in ticks.
            for (int i = 0; i < graphData.Table.Rows.Count; i++)
            {
                series.SetValue(SeriesComponent.Y, i, graphData.Table.Rows[i]["ALERTCOUNT"]);
                series.SetValue(SeriesComponent.X, i, ((DateTime)graphData.Table.Rows[i]["ALERTCOUNTDATETIME"]).Ticks - start.Ticks + adj);
            }

            // Added to the chart before styling, because the drawing is fetched by index 0.
            m_GSChart.Chart.AddSeries(series);

            // Bars take the configured plot colour for both the marker line and the symbol fill.
            SolvoTro.IxsaVex.Charting.SeriesDrawing seriesDrawing = m_GSChart.Chart.GetSeriesDrawing(0);

            seriesDrawing.MarkerLine.Color = m_Configuration.PlotColor;
            seriesDrawing.Symbol.Background.Color = m_Configuration.PlotColor;

            // Grid lines are turned on only when configured; nothing here turns them off.
            if (m_Configuration.VerticalGridLinesOn)
            {
                m_GSChart.Chart.Grid.AxisX.GridLinesOn = true;
                m_GSChart.Chart.Grid.AxisX.GridLineProperties.Color = m_Configuration.VerticalGridLineColor;
            }

            if (m_Configuration.HorizontalGridLinesOn)
            {
                m_GSChart.Chart.Grid.AxisY.GridLinesOn = true;
                m_GSChart.Chart.Grid.AxisY.GridLineProperties.Color = m_Configuration.HorizontalGridLineColor;
            }

            int dataAxisMinorTicks = 0; // Number of minor ticks for Y axis.
            double dataAxisMajorTicksQuantum = 0;
            double dataValueMin = 0;
            maxYDataValue = 0; // Assign the default value to 0 for this field


            // Calculate the Data qunatum.
            series.FindMinMaxValues(SeriesComponent.Y, 0, graphData.Table.Rows.Count, out dataValueMin, out maxYDataValue);
            // Works out a step for the major Y ticks and a minor tick count from the preferred
            // tick count, and may adjust maxYDataValue by reference.
            CalculateMaxValueAndTickCounts(ref maxYDataValue,
                                 ref dataAxisMajorTicksQuantum,
                                 ref dataAxisMinorTicks,
                                 m_Configuration.AxisYPreferedTicks);

            // Presetting these two axis, because we need following ar retrieve the size of the labels
            m_GSChart.Chart.Grid.AxisY.MajorTickInterval = dataAxisMajorTicksQuantum;
            m_GSChart.Chart.Grid.AxisY.MinorTicks = dataAxisMinorTicks;
            // Fixes the top of the Y axis at the value computed above.
            m_GSChart.Chart.Grid.AxisY.MaxAxisValueUser = maxYDataValue;

            // Puts a label at every step from 0 up to the maximum inclusive; with a maximum of 20
            // and a step of 5 the labels are 0, 5, 10, 15 and 20.
            for (double j = 0; j <= maxYDataValue; j = j + dataAxisMajorTicksQuantum)
            {
                double scale = j;
                string label = scale.ToString();
                m_GSChart.Chart.Grid.AxisY.SetUserLabel(scale, label);
            }
            // Calulate the X Axis with the number of data points.

            this.noDataIndicatorNeeded = false;

            // A major tick falls after every minor-tick count plus one intervals; with hourly rows
            // and three minor ticks, a major tick every four hours.
            m_GSChart.Chart.Grid.AxisX.MajorTickInterval = interval_value * (dateAxisMinorTicks + 1);
            m_GSChart.Chart.Grid.AxisX.MinorTicks = dateAxisMinorTicks;
            // The X axis ends at the report end, measured from the first row's time.
            m_GSChart.Chart.Grid.AxisX.MaxAxisValueUser = end.Ticks - start.Ticks;

            // Number of whole intervals that fit the span; a 24-hour span of hourly rows gives 24.
            int row_count = (int)((end.Ticks - start.Ticks) / interval_value);

            // With 24 expected intervals and 20 rows the difference is 4, so the marker is drawn;
            // a difference of 0 or 1 leaves it off.
            if (row_count - graphData.Table.Rows.Count > 1)
            {
                this.noDataIndicatorNeeded = true;
            }

            // One label per interval boundary, row_count plus one in all, so the labels bracket
            // every bar.
            ArrayList labels = new ArrayList(row_count + 1);
            // set the labels
            for (int i = 0; i <= row_count; i++)
            {
                // Each label sits on a boundary at whole multiples of the interval, while the bars
                // sit half an interval later.
                long tickValue = interval_value * i;
                string l = start.AddTicks(tickValue).ToString(dateTimeFormat);
                m_GSChart.Chart.Grid.AxisX.SetUserLabel(tickValue, l);
                labels.Add(l);
            }


            // Labels are turned 40 degrees when configured to rotate or when their text would
            // collide across the configured grid width.
            if (m_Configuration.RotateTextByDefault
                || DateLabelsOverlap(labels, m_Configuration.GridWidth, m_Configuration.ChartFont))
            {
                m_GSChart.Chart.Grid.AxisX.LabelProperties.RotateAngle = 40.0f;
            }
            // The widest Y label is taken to be that of the maximum value, formatted with the axis
            // mask.
            SizeF maxYDataValueSize = m_Graphics.MeasureString(maxYDataValue.ToString(m_GSChart.Chart.Grid.AxisY.LabelFormatMask),
                                                    m_Configuration.ChartFont);
            Size maxYStrSize = maxYDataValueSize.ToSize();
            int maxYStrWidth = maxYStrSize.Width;
            // Left margin gives the Y labels 20 pixels of room beyond their width.
            m_GSChart.Chart.Grid.MarginAxisLeft = maxYStrWidth + 20;
            // Measured after any rotation is set, so rotated labels get the height they need.
            Size xLabelsSize = CalculateXAxisLabelSize(labels, m_GSChart.Chart.Grid.AxisX);

            // Right margin leaves room for a label that spills past the last boundary.
            m_GSChart.Chart.Grid.MarginAxisRight = xLabelsSize.Width + 5;
            // Bottom margin stacks the label height, tick size and label offset plus 5 pixels.
            m_GSChart.Chart.Grid.MarginAxisBottom = xLabelsSize.Height +
                                                    m_GSChart.Chart.Grid.AxisY.TickSize +
                                                    m_GSChart.Chart.Grid.AxisY.LabelOffset + 5;
            // Unrotated labels can reach left past the first boundary, so the left margin is
            // raised to the label width when it is smaller; with a margin of 40 and a width of 70
            // it becomes 70.
            if (m_GSChart.Chart.Grid.AxisX.LabelProperties.RotateAngle == 0.0f
                && m_GSChart.Chart.Grid.MarginAxisLeft < xLabelsSize.Width)
            {
                m_GSChart.Chart.Grid.MarginAxisLeft += xLabelsSize.Width - m_GSChart.Chart.Grid.MarginAxisLeft;
            }

            // The configured grid size is the plot area, so the margins are added around it.
            long gridHeight = m_Configuration.GridHeight +
                              m_GSChart.Chart.Grid.MarginAxisBottom +
                              m_GSChart.Chart.Grid.MarginAxisTop;
            long gridWidth = m_Configuration.GridWidth +
                             m_GSChart.Chart.Grid.MarginAxisLeft +
                             m_GSChart.Chart.Grid.MarginAxisRight;

            // The grid fills the control from its top-left corner.
            m_GSChart.Chart.Grid.Size = new System.Drawing.Size((int)gridWidth, (int)gridHeight); ;
            m_GSChart.Chart.Grid.Location = new System.Drawing.Point(0, 0);

            //Now we have all the sizes we need, resize the grid...
            m_GSChart.Size = new System.Drawing.Size(m_GSChart.Chart.Grid.Location.X +
                                                      m_GSChart.Chart.Grid.Size.Width,
                                                        m_GSChart.Chart.Grid.Location.Y +
                                                      m_GSChart.Chart.Grid.Size.Height);

            // Applies the new margins, axis values and sizes before the chart is painted.
            m_GSChart.Chart.RecalcLayout();
        }

        /// <summary>
        /// Sets the chart colors.
        /// </summary>
        /// <param name="graphData">Graph data.</param>
        private void SetSeriesColors(GraphData graphData)
        {
            // Gives every bar a solid fill in the plot colour, one point per table row, and adds a
            // border in the configured colour when borders are enabled.
            SolvoTro.IxsaVex.Charting.SeriesDrawing seriesDrawing = m_GSChart.Chart.GetSeriesDrawing(0);

            seriesDrawing.MarkerLine.Color = m_Configuration.PlotColor;

            // Indexes match the order in which BuildGraph added the rows to the series.
            for (int i = 0; i < graphData.Table.Rows.Count; i++)
            {
                seriesDrawing.SetDataPointMarkerFill(i, new Background(Background.BackgroundTypeEnum.Solid, m_Configuration.PlotColor));
            }

            // Without ShowBorders the outline setting is left unchanged.
            if (m_Configuration.ShowBorders)
            {
                seriesDrawing.MarkerOutlineEnabled = true;
                seriesDrawing.MarkerOutline.Color = m_Configuration.BorderColor;
            }
        }


        #endregion
        #endregion
    }
}
