namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using SolvoTro.IxsaVex;
	using SolvoTro.IxsaVex.Charting;
	using SolvoTro.IxsaVex.SeriesData;

	/// <summary>
	/// Summary description for GraphBase.
	/// </summary>
	public abstract class GraphBase : ChartBase
	{
		/// <summary>
		/// The configuration for this graph
		/// </summary>
		internal Configuration m_Configuration;

		/// <summary>
		/// Parse the data contained with the RecordSet into a format suitable for a Graph.
		/// </summary>
		/// <param name="data">Data contained in a recordsetCls.</param>
		/// <returns>An ArrayList containing GraphData elements.</returns>
		public abstract ArrayList ParseRecordSetDataToGraphData(ArrayList data, DateTime reportStart, DateTime reportEnd);
		/// <summary>
		/// Generates the legend to be attached to the chart.
		/// </summary>
		/// <returns>A bitmap of the legend. Null if the configuration object has it off.</returns>
		protected abstract Bitmap GenerateLegend();
		/// <summary>
		/// Gives the implentor a chance to set the colors of the series
		/// </summary>
		/// <param name="seriesCount">Number of series to be rendered for each bars</param>
		protected abstract void SetSeriesColors(int seriesCount);

		/// <summary>
		/// Constructor with prefix.
		/// </summary>
		/// <param name="prefix">chart chart name</param>
		internal GraphBase(string prefix) : base(prefix)
		{
			// m_GSChart must already exist when the base constructor returns, because it is set up
			// here.
			InitialisGSWinChart();		
		}

		/// <summary>
		/// Generates the graph and saves the image to the location specified.
		/// </summary>
		/// <param name="fileName">File path.</param>
		/// <param name="start">Start of the period report.</param>
		/// <param name="end">End of the period report.</param>
		/// <param name="slaAgrementLevel">Level of the SLA.</param>
		/// <param name="rowData">Recordset containing uptime and downtime data</param>
		public void Generate(string fileName, DateTime start, DateTime end, double slaAgrementLevel, ArrayList rowData)
		{
			ArrayList graphDataList = ParseRecordSetDataToGraphData (rowData, start, end);
			GenerateGraph(graphDataList, start, end, slaAgrementLevel);
			Bitmap bm = GetBitmap ();
			if (bm != null)
			{
				Bitmap legend = GenerateLegend ();
				if (legend != null)
				{
					Bitmap combined = CombineBitmaps (bm, legend);
					bm.Dispose();
					bm = null;
					legend.Dispose();
					legend = null;
					SaveAsPng (fileName, combined);
				}
				else
				{
					SaveAsPng (fileName, bm);
					bm.Dispose();
					bm = null;
				}
			}
		}

		/// <summary>
		/// Sets all the standard properties for most bar graphs.
		/// </summary>
		private void InitialisGSWinChart()
		{
			#region GSWin chart control initialisation
			// 
			// m_GSChart
			// 
			m_GSChart.AlternateContextMenu = null;
			// Autosizing is off because all sizes and margins are set explicitly in GenerateGraph.
			m_GSChart.AutoSizeChartObjects = false;
			m_GSChart.Chart.AutoSizeText = false;
			m_GSChart.Chart.ChartTitle.IsVisible = false;
			m_GSChart.Chart.ChartTitle.Location = new System.Drawing.Point(200, 10);
			m_GSChart.Chart.ChartTitle.Size = new System.Drawing.Size(200, 40);
			m_GSChart.Chart.ChartTitle.Text = "Chart Title";
			m_GSChart.Chart.ChartTitle.TextFormat.Font = new System.Drawing.Font("Arial", 39F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.ChartType = SolvoTro.IxsaVex.Charting.ChartType.BarHorizontal;
			m_GSChart.Chart.Grid.Axis3DX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.InvisibleFixedScale3D;
			m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
			m_GSChart.Chart.Grid.Axis3DY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.ValueSpecified3D;
			m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
			m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
			m_GSChart.Chart.Grid.Axis3DZ.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.InvisibleFixedScale3D;
			m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisAngular.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.ValueSpecified2D;
			m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisPie.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.InvisibleFixedScale2D;
			m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisRadial.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.ValueSpecified2D;
			m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.InvisibleFixedScale2D;
			m_GSChart.Chart.Grid.AxisX.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Min;
			m_GSChart.Chart.Grid.AxisX.BarGap = 30;
			m_GSChart.Chart.Grid.AxisX.IsGapAligned = true;
			m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisX.MajorTickInterval = 1;
			m_GSChart.Chart.Grid.AxisXPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.InvisibleFixedScale2D;
			m_GSChart.Chart.Grid.AxisXPrime.IsGapAligned = true;
			m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.ValueSpecified2D;
			m_GSChart.Chart.Grid.AxisY.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Min;
			m_GSChart.Chart.Grid.AxisY.AxisScale = SolvoTro.IxsaVex.Charting.AxisScaleType.Linear;
			m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0";
			m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisY.MajorTickInterval = 711573504;
			m_GSChart.Chart.Grid.AxisY.TickDrawStyle = SolvoTro.IxsaVex.Charting.TickDrawStyle.LabelsAndTicks;
			m_GSChart.Chart.Grid.AxisY.TickMode = SolvoTro.IxsaVex.Charting.TickMode.Auto;
			m_GSChart.Chart.Grid.AxisYPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.ValueSpecified2D;
			m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Cage.Outline.Color = System.Drawing.Color.FromArgb(((System.Byte)(228)), ((System.Byte)(228)), ((System.Byte)(228)));
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallThickness = 8;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = ((System.Byte)(65));
			m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = false;
			m_GSChart.Chart.Grid.IsVisible = true;
			m_GSChart.Chart.Grid.Location = new System.Drawing.Point(0, 0);
			m_GSChart.Chart.Grid.MarginAxisBottom = 100;
			m_GSChart.Chart.Grid.MarginAxisRight = 75;
			m_GSChart.Chart.Grid.MarginAxisTop = 10;
			// GenerateGraph replaces this size with one computed from the data.
			m_GSChart.Chart.Grid.Size = new System.Drawing.Size(420, 320);
			m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = System.Drawing.Color.PaleGoldenrod;
			m_GSChart.Chart.Legend.AutoTextColor = false;
			m_GSChart.Chart.Legend.Border.BorderType = BorderType.DropShadowLowered;
			m_GSChart.Chart.Legend.BoxAlignment = SolvoTro.IxsaVex.Charting.LegendBoxAlignment.Near;
			m_GSChart.Chart.Legend.BoxSize = new System.Drawing.Size(27, 20);
			m_GSChart.Chart.Legend.DisplayHorizontal = false;
			// The chart's own legend stays hidden. Generate builds its legend separately through
			// GenerateLegend.
			m_GSChart.Chart.Legend.IsVisible = false;
			m_GSChart.Chart.Legend.Location = new System.Drawing.Point(462, 100);
			m_GSChart.Chart.Legend.NumberOfColumns = 1;
			m_GSChart.Chart.Legend.Size = new System.Drawing.Size(120, 212);
			m_GSChart.Chart.Legend.TextFormat.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.Size = new System.Drawing.Size(600, 400);
			m_GSChart.Location = new System.Drawing.Point(0, 0);
			m_GSChart.Name = "m_GSChart";
			m_GSChart.TabIndex = 0;
			m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();
			#endregion
		}

		private void SetChartFonts()
		{			
			// Each axis gets its own clone, so the chart and the configuration never share a Font
			// instance.
			m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = (System.Drawing.Font)m_Configuration.ChartFont.Clone();
			m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = (System.Drawing.Font)m_Configuration.ChartFont.Clone();
		}

		/// <summary>
		/// Sets up the series and actually generates the bars on the graphic.
		/// </summary>
		/// <param name="graphDataList">Data source.</param>
		/// <param name="start">Start of the period report.</param>
		/// <param name="end">End of the period report.</param>
		/// <param name="slaAgrementLevel">Level of the SLA.</param>
		public void GenerateGraph(ArrayList graphDataList, DateTime start, DateTime end, double slaAgrementLevel)
		{
			// Clears the series so a repeated call doesn't stack them on the previous ones.
			m_GSChart.Chart.RemoveAllSeries ();
			// Needs m_Configuration to be set before this point, since ChartFont is read from it.
			SetChartFonts ();

			int numberOfSeries = 0;
			// The series count is the largest point count across all items. With an empty list it
			// stays 0 and only the offset series is built.
			foreach (GraphBaseData dataCollection in graphDataList)
			{
				if (dataCollection.GetSeriesCount () > numberOfSeries)
				{
					numberOfSeries = dataCollection.GetSeriesCount ();
				}
			}

			int majorTicks = 0;
			int minorTicks = 0;
			String timeLabelFormatString = null;
			long graphStart = 0;
			// start and end are passed by ref, so this call can change them. The axis range, tick
			// values and labels below all use whatever values it leaves.
			CalculateDateAxisRangeAndTickCounts (ref start, ref end, ref majorTicks, ref minorTicks, ref timeLabelFormatString, ref graphStart, m_Configuration.PreferedTicks, m_Configuration.DateFormat, m_Configuration.TimeFormat, m_Configuration.DateTimeFormat);

			// Slot 0 holds each bar's start offset, and slots 1..n hold one value per data point,
			// so n+1 series are needed. For example, if the longest data set has 3 points, there
			// are 4 series.
			Series[] graphSeries = new Series[numberOfSeries + 1];
			for (int i = 0; i < graphSeries.Length; i ++)
			{
				graphSeries[i] = new Series ();
			}

			Series graphLabels = new Series ();

			for (int i = 0; i < graphDataList.Count; i ++)
			{
				GraphBaseData graphData = (GraphBaseData)graphDataList[i];
                graphLabels.SetValue(SeriesComponent.None, i, graphData.Name);
                IEnumerator dataPoints = graphData.GetPointEnumerator();
				// Series 0 places the bar's start at graphStart + DataStart ticks. The later
				// series follow it on the time axis.
				graphSeries[0].SetValue(SeriesComponent.X1, i, (graphStart + graphData.DataStart));

				
				for (int k = 1; k < graphSeries.Length; k ++)
				{
					if (dataPoints.MoveNext ())
					{
						graphSeries[k].SetValue(SeriesComponent.X1, i, System.Convert.ToDouble (dataPoints.Current));
					}
					else
					{
						// Items with fewer points than the longest one are padded with 0 in that
						// series, so every series has a value at every index i.
						graphSeries[k].SetValue(SeriesComponent.X1, i, 0);
					}
				}
			}

			for (int i = 0; i < graphSeries.Length; i ++)
			{
				m_GSChart.Chart.AddSeries (graphSeries[i]);
			}
			// Called after the series are added. The count includes the offset series in slot 0.
			SetSeriesColors (graphSeries.Length);
			
			// Label index i matches bar index i set above.
			m_GSChart.Chart.Grid.AxisX.LabelSeries = graphLabels;

			// This only turns grid lines on. It never turns them off.
			if (ConfigurationBase.VerticalGridLinesOn)
			{
				m_GSChart.Chart.Grid.AxisY.GridLinesOn = true;
				m_GSChart.Chart.Grid.AxisY.GridLineProperties.Color = ConfigurationBase.VerticalGridLineColor;
			}

			//The Y axis is actually a time, so we want it to wind up aligned with the maxaxisvalueuser
			m_GSChart.Chart.Grid.AxisY.MaxAxisValueUser = (end.Ticks - start.Ticks);
			m_GSChart.Chart.Grid.AxisY.MajorTickCount = majorTicks;
			m_GSChart.Chart.Grid.AxisY.MinorTicks = minorTicks;

			ArrayList timeLabelList = new ArrayList(majorTicks + 1);
			// Needs majorTicks > 0, or the long division throws. Integer division truncates, so
			// the last label can fall short of end. For example, a span of 10 ticks with 3 major
			// ticks gives a slice of 3 and labels at 0, 3, 6 and 9.
			long slice = ((end.Ticks - start.Ticks) / majorTicks);
			for (int i = 0; i <= majorTicks; i++)
			{
				long value = slice * i;
				String label = start.AddTicks(value).ToString (timeLabelFormatString);
				m_GSChart.Chart.Grid.AxisY.SetUserLabel(value, label);
				timeLabelList.Add (label);
			}
			// Labels are rotated if configured, or when they would overlap across
			// DefaultGridWidth.
			if (ConfigurationBase.RotateTextByDefault || DateLabelsOverlap (timeLabelList, ConfigurationBase.DefaultGridWidth, ConfigurationBase.ChartFont))
			{
				m_GSChart.Chart.Grid.AxisY.LabelProperties.RotateAngle = ConfigurationBase.TextRotationAngle;
			}
			Size maxNameLabelSize = CalculateMaxApplicationNameSize (graphDataList, m_GSChart.Chart.Grid.AxisX.LabelProperties.Font);
			// Leaves 20 pixels between the longest application name and the axis.
			m_GSChart.Chart.Grid.MarginAxisLeft = maxNameLabelSize.Width + 20;

			Size endLabelSize = CalculateXAxisLabelSize(timeLabelList, m_GSChart.Chart.Grid.AxisY);
			m_GSChart.Chart.Grid.MarginAxisRight = endLabelSize.Width + 5;
			m_GSChart.Chart.Grid.MarginAxisBottom = endLabelSize.Height + m_GSChart.Chart.Grid.AxisY.TickSize + m_GSChart.Chart.Grid.AxisY.LabelOffset + 5;
			// With unrotated time labels, the left margin is raised to at least the label width.
			// For example, a margin of 60 with labels 90 wide becomes 90.
			if (m_GSChart.Chart.Grid.AxisY.LabelProperties.RotateAngle == 0 &&
				m_GSChart.Chart.Grid.MarginAxisLeft < endLabelSize.Width)
			{
				m_GSChart.Chart.Grid.MarginAxisLeft += endLabelSize.Width - m_GSChart.Chart.Grid.MarginAxisLeft;
			}
			// Height grows with the number of bars, at DefaultBarHeight each. Width is the fixed
			// grid width plus both margins.
			long height = ((graphDataList.Count * ConfigurationBase.DefaultBarHeight) + m_GSChart.Chart.Grid.MarginAxisBottom + m_GSChart.Chart.Grid.MarginAxisTop);
			long width = (ConfigurationBase.DefaultGridWidth + m_GSChart.Chart.Grid.MarginAxisLeft + m_GSChart.Chart.Grid.MarginAxisRight);
			m_GSChart.Chart.Grid.Size = new Size((int)width, (int)height);
			// Must run after Grid.Size and the margins are final, because label positions are
			// computed from them.
			int sizex = AddSlaLevels(graphDataList, slaAgrementLevel);
			if (m_GSChart.Chart.Grid.MarginAxisRight < sizex)
			{
				// The right margin and the grid width grow by the same amount, so the plot area's
				// right edge stays where the labels were placed. For example, with width 700,
				// right margin 80 and labels 120 wide: yy = 40, margin = 120, width = 740, and the
				// plot area still ends at x = 620.
				int yy = sizex - m_GSChart.Chart.Grid.MarginAxisRight;
				m_GSChart.Chart.Grid.MarginAxisRight += yy;
				m_GSChart.Chart.Grid.Size = new Size (m_GSChart.Chart.Grid.Size.Width + yy, m_GSChart.Chart.Grid.Size.Height);
			}
			// The control is sized to the grid's bounds, so the saved bitmap holds the whole grid.
			m_GSChart.Size = new Size (m_GSChart.Chart.Grid.Location.X + m_GSChart.Chart.Grid.Size.Width, m_GSChart.Chart.Grid.Location.Y + m_GSChart.Chart.Grid.Size.Height);
			m_GSChart.Chart.RecalcLayout ();
		}

		/// <summary>
		/// Creates the labels containing an application's SLA 
		/// percentage and attaches the labels to the graph.
		/// </summary>
		/// <param name="graphDataList">Collection of the list of application data.</param>
		/// <param name="requiredSlaLevel">Application required SLA.</param>
		/// <returns>Maximum width of the attached labels</returns>
		private int AddSlaLevels(ArrayList graphDataList, double requiredSlaLevel)
		{
			Chart chart = m_GSChart.Chart;
			int maxLabelWidth = 0;
			// Labels start 5 pixels right of the plot area's right edge, inside the right margin.
			int annotationX = m_GSChart.Chart.Grid.Size.Width + m_GSChart.Chart.Grid.Location.X + 5 - chart.Grid.MarginAxisRight;
			float positionY = m_GSChart.Chart.Grid.Location.Y + chart.Grid.MarginAxisTop + 1;
			// Each bar row gets an equal share of the plot height. Labels are stacked top to
			// bottom in list order, one per row.
			float stepY = (float)(m_GSChart.Chart.Grid.Size.Height - (chart.Grid.MarginAxisTop + chart.Grid.MarginAxisBottom)) / (float)graphDataList.Count;
			foreach (GraphBaseData data in graphDataList)
			{
				Annotation label = new Annotation ();
				label.AutoSizeText = false;
				label.TextFormat.Font = (System.Drawing.Font)m_Configuration.ChartFont.Clone();
				label.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
				label.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Near;
				label.TextFormat.TextRenderingMode = chart.Grid.AxisX.LabelProperties.TextRenderingMode;
				// The comparison is strict, so a value exactly at the required level keeps the
				// default colour.
				if (data.SlaPercentage < requiredSlaLevel)
				{
					label.TextFormat.Color = ConfigurationBase.FailedSlaLabelColor;
				}
				// The unknown share is shown only for Application.GraphData, and only when it is
				// at least 0.005. Below that it would print as 0.00 with the "0.00" format.
				if (data is Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application.GraphData && ((Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application.GraphData)data).UnknownPercentage >= 0.005)
				{
					label.Text = LocaleString ("$SLA_Unknown", data.SlaPercentage.ToString("0.00"), ((Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application.GraphData)data).UnknownPercentage.ToString("0.00"));	
				}
				else
				{
					label.Text = LocaleString ("$SLALabel", data.SlaPercentage.ToString("0.00"));	
				}

				// The width is the measured text plus 10 pixels. The height is the row height
				// truncated to an int.
				label.Size = new Size(m_Graphics.MeasureString(label.Text, (System.Drawing.Font)label.TextFormat.Font).ToSize().Width + 10, (int)stepY);
				label.Location = new System.Drawing.Point (annotationX, (int)positionY);
				positionY += stepY;
				// The widest label decides how far the right margin must grow.
				maxLabelWidth = maxLabelWidth < label.Size.Width ? label.Size.Width : maxLabelWidth;
				chart.AnnotationList.Add (label);
			}
			//Let's put in a little padding, so it's not right up against the chart.
			return maxLabelWidth + 5;
		}

		/// <summary>
		/// Returns the largest height and width containing any of the application data names.
		/// </summary>
		/// <param name="graphDataList">Collection of the list of application data.</param>
		/// <param name="font">The font to be used to measure string.</param>
		/// <returns>The maximum size.</returns>
		private Size CalculateMaxApplicationNameSize(ArrayList graphDataList, Font font)
		{
			Size size = new Size (0, 0);
			foreach (GraphBaseData data in graphDataList)
			{
				Size temp = m_Graphics.MeasureString(data.Name, font).ToSize();
				if (size.Width < temp.Width)
				{
					size.Width = temp.Width;
				}
				if (size.Height < temp.Height)
				{
					size.Height = temp.Height;
				}
			}
			return size;
		}

		/// <summary>
		/// Gets the configuration.
		/// </summary>
		internal Configuration ConfigurationBase
		{
			get
			{
				return m_Configuration;
			}
		}
	}

	#region GraphBaseData

	/// <summary>
	/// Summary description for GraphBaseData.
	/// </summary>
	public abstract class GraphBaseData
	{
		#region members
		private string m_Name;
		private double m_SlaPercentage;
		/// <summary>
		/// The period time was start
		/// </summary>
		protected DateTime m_ReportStartTime;
		/// <summary>
		/// The period time was end
		/// </summary>
		protected DateTime m_ReportEndTime;
		/// <summary>
		/// The tick offset at which the data starts
		/// </summary>
		protected long m_DataStart;
		/// <summary>
		/// This contains the conposition of the data, after calling any added functions, in slices of the size you choose
		/// </summary>
		protected ArrayList m_DataPoints = new ArrayList();
		#endregion

		#region constructors
		public GraphBaseData(string name, double slaPercentage, DateTime reportStartTime, DateTime reportEndTime)
		{
			m_Name = name;
			m_SlaPercentage = slaPercentage;
			m_ReportStartTime = reportStartTime;
			m_ReportEndTime = reportEndTime;
		}
		#endregion

		#region accessors
		/// <summary>
		/// Gets the enumerator of the data points.
		/// </summary>
		/// <returns>An enumerator.</returns>
		public IEnumerator GetPointEnumerator()
		{
			return m_DataPoints.GetEnumerator ();
		}

		/// <summary>
		/// Gets the number of series contained within the object
		/// </summary>
		/// <returns>The number of series</returns>
		public int GetSeriesCount()
		{
			// Every data point becomes its own series segment, so the point count is the series
			// count.
			return m_DataPoints.Count;
		}
		#endregion

		#region properties
		/// <summary>
		/// Name of the graph, gives whatever the configurer specified in the process monitor.
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		/// <summary>
		/// Percentage of the SLA.
		/// </summary>
		public double SlaPercentage
		{
			get
			{
				return m_SlaPercentage;
			}
		}
		/// <summary>
		/// Gets the start time of the data.
		/// </summary>
		public long DataStart
		{
			get
			{
				return m_DataStart;
			}
		}
		#endregion
	}
	#endregion
}
