namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Drawing;

    using Obrotro.CMI.ReportCenter.ChartLibrary.Localisation;

    using SolvoTro.IxsaVex.Charting;
    using SolvoTro.IxsaVex.SeriesData;
    using Legend = Obrotro.CMI.ReportCenter.ChartLibrary.Legend;

    /// <summary>
    /// Base for the session charts. Each subclass supplies ParseXml and the Configuration; this
    /// class lays out the scatter chart, adds the trend line and legend, and writes one PNG.
    /// </summary>
    public abstract class GraphBase : ChartBase
    {
        /// <summary>
        /// Assigned by the subclass constructor after the base constructor has run.
        /// InitialisGSWinChart therefore runs before this is set and must not read it.
        /// </summary>
        internal Configuration m_Configuration;

        /// <summary>
        /// A linear trend needs at least two points. BuildGraph and GenerateLegend both test this
        /// constant, so the trend line and its legend entry always appear together.
        /// </summary>
        private const int c_MinTrendDataPointCount = 2;

        public GraphBase(string prefix)
            : base(prefix)
        {
            // Initialise the solvotro chart.
            InitialisGSWinChart();
        }
        
        /****
         * This method will parse the xml and retrieve the connection info.
         *
         * The returned boolean result signifies whether or not the parse was successful or not.
         *  <param>inputStream</param> stream containing the connection data
         *  <param>reportStart</param> the start time for the report
         *  <param>reportEnd</param> the end time for the report
         *  <param>graphData</param> the connection data to be plotted
         ****/
        protected abstract bool ParseXml( Stream inputStream,
                                          ref DateTime reportStart,
                                          ref DateTime reportEnd,
                                          ref GraphData graphData);
        

        /// <summary>
        /// Method to generate the bitmap of the graph of the data from the XML passed in.
        /// </summary>
        /// <remarks>
        /// This method works as follows:
        /// 
        /// 1. Parse the XML
        /// 2. Build the graph from the parsed XML
        /// 3. Save the output
        /// </remarks>
        /// <param>inputStream</param> The stream containing the data to produce the graph from.
        /// <param>outputFileName</param> The output file name to save the graph bitmap.
        public void Generate( Stream inputStream, String outputFileName)
        {
            // Parse the xml and check to see if it was successful.
            GraphData graphData = null;
            // Placeholder values. ParseXml overwrites both when it succeeds, and nothing is drawn
            // when it fails.
            DateTime reportStart = new DateTime(0);
            DateTime reportEnd = new DateTime(0);
            // A failed parse writes no file and raises nothing to the caller.
            if (ParseXml(inputStream, ref reportStart, ref reportEnd, ref graphData))
            {
                // Generate the graph and save the output.
                Generate(outputFileName, reportStart, reportEnd, graphData);
            }
        }

        /// <summary>
        /// Method to generate the bitmap of the graph.
        /// </summary>
        /// <remarks>
        /// This method works as follows:
        /// 
        /// 1. Build the graph from the parsed XML
        /// 2. Save the output
        /// </remarks>
        /// <param>outputFileName</param> The output file name to save the graph bitmap.
        /// <param>graphData</param> The data to plot.
        public void Generate(String outputFileName, DateTime reportStart, DateTime reportEnd, GraphData graphData)
        {
            // Build the graph.
            BuildGraph(reportStart, reportEnd, graphData);

            // Get the resultant bitmap of the graph.
            Bitmap graphBitmap = GetBitmap();
            // If there is no graph bitmap, no output file is written.
            if (graphBitmap != null)
            {
                // Build and scale the legend.
                Bitmap legendBitmap = GenerateLegend(graphData);
                // Only the combined image is ever saved. Without a legend, the graph is discarded
                // rather than saved alone.
                if (legendBitmap != null)
                {
                    // Combine the graph and the legend.
                    Bitmap combinedBitmap = CombineBitmaps(graphBitmap, legendBitmap);

                    // Free the bitmaps.
                    graphBitmap.Dispose(); graphBitmap = null;
                    legendBitmap.Dispose(); legendBitmap = null;

                    // Save the result.
                    SaveAsPng(outputFileName, combinedBitmap);
                }
                else
                {
                    // Free the bitmap.
                    graphBitmap.Dispose(); graphBitmap = null;
                }
            }
        }
        

        /// <summary>
        /// Generates a legend for the graph.
        /// </summary>
        private Bitmap GenerateLegend(GraphData graphData)
        {
            // Build the list of items.
            ArrayList items = new ArrayList();

            // The data entry always comes first. Its colour must match the scatter symbol colour
            // set in BuildGraph.
            items.Add(new Legend.LegendItem(base.LocaleString("$LegendDataName"), m_Configuration.ScatterColor));
            {
                if (graphData.RowCount >= c_MinTrendDataPointCount)
                {
                    // Uses the same threshold as BuildGraph, so the trend is listed only when its
                    // line is drawn.
                    items.Add(new Legend.LegendItem(base.LocaleString("$LegendTrendName"), m_Configuration.TrendColor));
                }
            }

            // Create the legend and get it to generate the icons.
            Legend legend = new Legend(m_Graphics);
            // The font is cloned so the legend gets its own instance and the configuration font is
            // left as it is.
            return legend.GetLegend(items, (Font)m_Configuration.ChartFont.Clone());
        }


        /// <summary>
        /// Initialise the solvotro chart.
        /// </summary>
        private void InitialisGSWinChart()
        {
            // Default chart layout. BuildGraph later replaces the X and Y fonts, the margins, the
            // grid size and the control size with values from the configuration.
            this.m_GSChart.AlternateContextMenu = null;
            this.m_GSChart.AutoSizeChartObjects = false;
            this.m_GSChart.Chart.AutoSizeText = false;
            this.m_GSChart.Chart.ChartTitle.AutoSizeText = false;
            // The chart's own title is not drawn in the output.
            this.m_GSChart.Chart.ChartTitle.IsVisible = false;
            this.m_GSChart.Chart.ChartTitle.Location = new Point(191, 11);
            this.m_GSChart.Chart.ChartTitle.Size = new Size(191, 37);
            this.m_GSChart.Chart.ChartTitle.Text = "Chart Title";
            this.m_GSChart.Chart.ChartTitle.TextFormat.Font = new Font("Arial", 37F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = StringAlignment.Center;
            this.m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = StringAlignment.Center;
            this.m_GSChart.Chart.ChartTitle.TooltipText = "";
            // Scatter with X as elapsed ticks since the report start, so the X axis is linear in
            // time.
            this.m_GSChart.Chart.ChartType = ChartType.Scatter;
            this.m_GSChart.Chart.Grid.Axis3DX.AxisMode = AxisMode.On;
            this.m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
            this.m_GSChart.Chart.Grid.Axis3DY.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
            this.m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
            this.m_GSChart.Chart.Grid.Axis3DZ.AxisMode = AxisMode.On;
            this.m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisAngular.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisPie.AxisMode = AxisMode.On;
            this.m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisRadial.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisX.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.AxisX.AxisPosition = AxisPositionType.AtMinimum;
            this.m_GSChart.Chart.Grid.AxisX.AxisScale = AxisScaleType.Linear;
            this.m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisX.TickDrawStyle = TickDrawStyle.Outside;
            // Manual ticks, so the X tick count and user labels set in BuildGraph decide what is
            // shown.
            this.m_GSChart.Chart.Grid.AxisX.TickMode = TickMode.Manual;
            this.m_GSChart.Chart.Grid.AxisXPrime.AxisMode = AxisMode.On;
            this.m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisY.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.AxisY.AxisPosition = AxisPositionType.AtMinimum;
            this.m_GSChart.Chart.Grid.AxisY.AxisScale = AxisScaleType.Linear;
            this.m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0.";
            this.m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.AxisY.TickDrawStyle = TickDrawStyle.Outside;
            // Likewise, the Y ticks come from the MajorTickInterval set in BuildGraph.
            this.m_GSChart.Chart.Grid.AxisY.TickMode = TickMode.Manual;
            this.m_GSChart.Chart.Grid.AxisYPrime.AxisMode = AxisMode.Auto;
            this.m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Grid.Cage.Outline.Color = Color.FromArgb(((Int32)(((Byte)(228)))), ((Int32)(((Byte)(228)))), ((Int32)(((Byte)(228)))));
            this.m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
            this.m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
            this.m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
            this.m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
            this.m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = false;
            this.m_GSChart.Chart.Grid.Cage.WallThickness = 8;
            this.m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = Color.LightGray;
            this.m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;
            this.m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = false;
            this.m_GSChart.Chart.Grid.Location = new Point(0, 0);
            this.m_GSChart.Chart.Grid.IsVisible = true;
            this.m_GSChart.Chart.Grid.MarginAxisRight = 5;
            this.m_GSChart.Chart.Grid.MarginAxisTop = 15;
            // Placeholder size. BuildGraph resizes the grid to the configured plot size plus its
            // margins.
            this.m_GSChart.Chart.Grid.Size = new Size(400, 350);
            this.m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = Color.PaleGoldenrod;
            this.m_GSChart.Chart.Legend.AutoTextColor = false;
            this.m_GSChart.Chart.Legend.Border.BorderType = BorderType.Frame;
            this.m_GSChart.Chart.Legend.BoxAlignment = LegendBoxAlignment.Left;
            this.m_GSChart.Chart.Legend.BoxSize = new Size(27, 20);
            this.m_GSChart.Chart.Legend.DisplayHorizontal = false;
            // The built-in legend is off. GenerateLegend draws its own legend, which is joined to
            // the graph bitmap.
            this.m_GSChart.Chart.Legend.IsVisible = false;
            this.m_GSChart.Chart.Legend.Location = new Point(441, 93);
            this.m_GSChart.Chart.Legend.NumberOfColumns = 1;
            this.m_GSChart.Chart.Legend.Size = new Size(114, 197);
            this.m_GSChart.Chart.Legend.TextFormat.Font = new Font("Arial", 10F);
            this.m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = StringAlignment.Center;
            this.m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = StringAlignment.Center;
            // Overwritten by BuildGraph, which sizes the control to the grid.
            this.m_GSChart.Chart.Size = new Size(573, 372);
            this.m_GSChart.Location = new Point(0, 0);
            this.m_GSChart.Name = "m_GSChart";
            this.m_GSChart.Size = new Size(573, 372);
            this.m_GSChart.TabIndex = 0;

            m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();

        }


        /// <summary>
        /// Define the font to use with the graph.
        /// </summary>
        private void SetChartFonts()
        {
            // Each axis gets its own clone, separate from the configuration font.
            m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = (Font) m_Configuration.ChartFont.Clone();
            m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = (Font) m_Configuration.ChartFont.Clone();
        }


        /// <summary>
        /// Method to produce the graph bitmap
        /// </summary>
        public void BuildGraph(DateTime start, DateTime end, GraphData graphData)
        {
            // Define the appropriate fonts - this is done here so that the currently defined settings are applied
            SetChartFonts();

            // Filled in by CalculateDateAxisRangeAndTickCounts. That call can also adjust start
            // and end, which are passed by ref, before they are used below.
            int axisXTicks = 0;
            int axisXMinorTicks = 0;
            string axisXLabelFormat = null;
            Int64 axisXMajorTickInterval = 0;

            CalculateDateAxisRangeAndTickCounts(ref start, ref end, ref axisXTicks, ref axisXMinorTicks,
                                                ref axisXLabelFormat, ref axisXMajorTickInterval,
                                                m_Configuration.AxisXPreferedTicks, m_Configuration.DateFormat, m_Configuration.TimeFormat,
                                                m_Configuration.DateTimeFormat);

            // build the data set
            // this data set can be used for both the x and y ordinal
            // if the x and y ordinal is correct for the given input values
            // then the id's of the actual data containing the x and y values
            // will be the same
            SolvoTro.IxsaVex.SeriesData.Series series = new SolvoTro.IxsaVex.SeriesData.Series();

            // Starts at 1 so that an all-zero series still gets a Y range of 0 to 1.
            double axisYMax = 1;
            for (int i = 0; i < graphData.RowCount; ++i)
            {

                DateTime time;
                double count;
                graphData.Sample(i, out time, out count);

                if (axisYMax < count)
                {
                    axisYMax = count;
                }

                // Both ordinals use index i, which pairs each count with its time.
                series.SetValue(SeriesComponent.YOrdinal, i, count);
                // X is in ticks since the adjusted start, the same units as MaxAxisValueUser and
                // the user labels. A sample one hour after start has X = 36,000,000,000.
                series.SetValue(SeriesComponent.XOrdinal, i, time.Ticks - start.Ticks);
            }


            m_GSChart.Chart.AddSeries(series);
            // Index 0 is the series added above, as long as it is the chart's first series.
            SeriesDrawing seriesDrawing = m_GSChart.Chart.GetSeriesDrawing(0);

            // Create the points for the graph.
            seriesDrawing.Symbol.Shape = SymbolShape.Sphere;
            seriesDrawing.Symbol.Size = m_Configuration.ScatterSize;
            seriesDrawing.Symbol.Background.Color = m_Configuration.ScatterColor;

            // Same threshold as the legend, so a single sample gets no trend line.
            if (graphData.RowCount >= c_MinTrendDataPointCount)
            {
                // first order polynomial gives us a linear trend line
                TrendVariableOrderPolynomial trend = new TrendVariableOrderPolynomial(SeriesComponent.YOrdinal, 1);
                trend.LineProperties.Color = m_Configuration.TrendColor;
                trend.LineProperties.Thickness = 2;
                seriesDrawing.AddTrend(trend);
            }

            // Grid lines are only ever switched on here; a false setting leaves them as they
            // already are.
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

            // Work out axis and tick counts (and for the Y axis set the additional data)
            int axisYMinorTicks = 0;
            double axisYMajorTickInterval = 0;
            // axisYMax is passed by ref and may change. The value that comes back is used both as
            // the axis maximum and to size the left margin.
            CalculateMaxValueAndTickCounts(ref axisYMax, ref axisYMajorTickInterval, ref axisYMinorTicks, m_Configuration.AxisYPreferedTicks);

            m_GSChart.Chart.Grid.AxisY.MajorTickInterval = axisYMajorTickInterval;
            m_GSChart.Chart.Grid.AxisY.MinorTicks = axisYMinorTicks;
            m_GSChart.Chart.Grid.AxisY.MaxAxisValueUser = axisYMax;

            // The axis spans exactly the report range, in the same tick units as the X ordinals.
            m_GSChart.Chart.Grid.AxisX.MaxAxisValueUser = (end.Ticks - start.Ticks);
            m_GSChart.Chart.Grid.AxisX.MajorTickCount = axisXTicks;
            m_GSChart.Chart.Grid.AxisX.MinorTicks = axisXMinorTicks;

            // Add the X-Axis labels
            ArrayList xAxisLabels = new ArrayList(axisXTicks + 1);
            TimeSpan difference = end - start;
            // axisXTicks intervals give axisXTicks + 1 labels, with both ends included. For
            // example, 24 hours with 4 ticks gives labels at 0, 6, 12, 18 and 24 hours.
            for (int iter = 0; iter <= axisXTicks; ++iter)
            {
                // Dividing before multiplying keeps the value within a long. The integer division
                // can put a label a few ticks early: a span of 10 ticks over 3 gives 3, so the
                // last label sits at 9.
                long xValue = difference.Ticks / axisXTicks * iter;
                String label = start.AddTicks(xValue).ToString(axisXLabelFormat);

                m_GSChart.Chart.Grid.AxisX.SetUserLabel(xValue, label);
                xAxisLabels.Add(label);
            }

            // Set the solvotro bits and pieces
            if (m_Configuration.RotateTextByDefault || DateLabelsOverlap(xAxisLabels, m_Configuration.GridWidth, m_Configuration.ChartFont))
            {
                // We need to rotate the labels to prevent them from overlaping.
                m_GSChart.Chart.Grid.AxisX.LabelProperties.RotateAngle = (m_Configuration.TextRotationAngle);
            }

            // Determine and set the left margin offset to allow the axisY labels to fit properly
            int marginLeft = m_Graphics.MeasureString(axisYMax.ToString(m_GSChart.Chart.Grid.AxisY.LabelFormatMask), m_Configuration.ChartFont).ToSize().Width;
            // Measured on axisYMax with the axis's own format mask, taking that as the widest Y
            // label. The extra 20 pixels leave room for the ticks and spacing.
            m_GSChart.Chart.Grid.MarginAxisLeft = marginLeft + 20;

            // Determine and set the right margin offset to allow the axisX labels to fit properly
            Size sizeOfMargin = CalculateXAxisLabelSize(xAxisLabels, m_GSChart.Chart.Grid.AxisX);
            // A full label width on the right lets the last X label extend past the grid edge
            // without being clipped.
            m_GSChart.Chart.Grid.MarginAxisRight = sizeOfMargin.Width + 5;

            // Determine and set the bottom margin offset to allow the axisX labels to fit properly
            m_GSChart.Chart.Grid.MarginAxisBottom = sizeOfMargin.Height + m_GSChart.Chart.Grid.AxisY.TickSize + m_GSChart.Chart.Grid.AxisY.LabelOffset + 5;

            // Applies to unrotated labels only. The first X label can extend left of the grid, so
            // the left margin is widened to at least one full label width.
            if (m_GSChart.Chart.Grid.AxisX.LabelProperties.RotateAngle == 0 &&
                m_GSChart.Chart.Grid.MarginAxisLeft < sizeOfMargin.Width)
            {
                // This leaves MarginAxisLeft equal to sizeOfMargin.Width.
                m_GSChart.Chart.Grid.MarginAxisLeft += (sizeOfMargin.Width - m_GSChart.Chart.Grid.MarginAxisLeft);
            }

            // Set the size of the graph grid - This is because the x axis labels can overflow to the left and right of the grid.
            long newHeight = m_Configuration.GridHeight + m_GSChart.Chart.Grid.MarginAxisBottom + m_GSChart.Chart.Grid.MarginAxisTop;
            // Margins are added on top, so GridWidth and GridHeight are the plot area alone. For
            // example, 400 wide with margins of 50 and 60 gives a grid 510 wide.
            long newWidth = m_Configuration.GridWidth + m_GSChart.Chart.Grid.MarginAxisLeft + m_GSChart.Chart.Grid.MarginAxisRight;
            m_GSChart.Chart.Grid.Size = new Size((int)newWidth, (int)newHeight);
            m_GSChart.Chart.Grid.Location = new Point(0, 0);

            // Set the size of the overall chart
            m_GSChart.Size = new Size(m_GSChart.Chart.Grid.Location.X + m_GSChart.Chart.Grid.Size.Width, m_GSChart.Chart.Grid.Location.Y + m_GSChart.Chart.Grid.Size.Height);
            // Layout is recalculated after the size changes so the next render uses them.
            m_GSChart.Chart.RecalcLayout();
        }
    }
}
