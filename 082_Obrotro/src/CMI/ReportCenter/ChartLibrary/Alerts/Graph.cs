/*
 * Turns an XML alerts summary into a pie chart image with a legend beside it. Generate(Stream,
 * string) parses the stream into a GraphData that wraps the AlertsProportion table.
 * Generate(string, GraphData) then builds the pie from the ALERTPERCENT column and renders it
 * through the base class. It draws a legend with one entry per row, combines the two bitmaps and
 * saves a PNG. Slices and legend entries both call Configuration.GetColor with the row position
 * and the row count, so their colours line up. The chart control is set up once in the
 * constructor, and BuildGraph replaces the series on each build.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Xml;
using Obrotro.CMI.ReportCenter.ChartLibrary;
using SolvoTro.IxsaVex.SeriesData;
using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.Exceptions;
using Background = SolvoTro.IxsaVex.Charting.NestedTypeBackground;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Alerts
{
	/// <summary>
	/// Carries the alerts table from parsing to chart building and legend drawing. It keeps the
	/// table by reference.
	/// </summary>
	public class GraphData
	{
		private DataTable m_Alerts;
		public GraphData(DataTable alerts)
		{
			m_Alerts = alerts;
		}

		public DataTable Table
		{
			get { return m_Alerts;}
		}
	}

	/// <summary>
	/// Each instance owns one Configuration, read when the instance is created, and one chart
	/// control set up once. The "AP_" prefix is passed to the base constructor.
	/// </summary>
	public class Graph : ChartBase
	{
		private const string Prefix = "AP_";
		private const string c_DataSetName = "alerts-output";
		private const string c_TableName = "AlertsProportion";
		private const string c_PercentageColumn = "ALERTPERCENT";
		private const string c_AlertColumn = "ALERT";

		internal Configuration m_Configuration;
		public Graph() : base(Prefix)
		{
			// The configuration must exist before any build, because BuildGraph and GenerateLegend
			// read it. Chart defaults are set once here, and later builds override only the
			// pie-related settings.
			m_Configuration = new Configuration();
			InitialisGSWinChart();
		}

		/// <summary>
		/// Writes nothing when parsing fails or the table has no rows.
		/// </summary>
		public void Generate(Stream inputStream, string outputFileName)
		{
			GraphData graphData = null;

			if (ParseXml(inputStream, ref graphData))
			{
				Generate(outputFileName, graphData);
			}
		}

		private bool ParseXml(Stream inputStream, ref GraphData graphData)
		{
			try
			{
				// reset the stream
				inputStream.Seek(0L,SeekOrigin.Begin);

				DataSet dataSet = new DataSet();

				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are refused and no external resources are resolved while reading.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				XmlReader reader = XmlReader.Create(inputStream, settings);

				// read the xml together with its inline schema
				dataSet.ReadXml(reader, XmlReadMode.ReadSchema);

				// Accepts only a data set named alerts-output that holds an AlertsProportion table
				// with at least one row. Otherwise graphData stays null.
				if (dataSet != null 
					&& dataSet.DataSetName.Equals(c_DataSetName) 
					&& dataSet.Tables.Contains(c_TableName))
						{
					DataTable alertsTable = dataSet.Tables[c_TableName];
					if (alertsTable.Rows.Count>0)
					{
						graphData = new GraphData(alertsTable);

						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			// Reached when the document is rejected and when any exception was caught above, so
			// the caller never builds from partial data.
			return false;
		}

		/// <summary>
		/// BuildGraph must run before GetBitmap, because the bitmap is rendered from the layout
		/// BuildGraph has just set. If either bitmap is missing, no file is written.
		/// </summary>
		public void Generate(string outputFileName, GraphData graphData)
		{
			// First build the chart
			BuildGraph(graphData);
			Bitmap graph = GetBitmap();
			if (graph != null)
			{
				// Build the legend
				Bitmap legend = GenerateLegend(graphData);
				if (legend != null)
				{
					// Both source bitmaps are disposed only after CombineBitmaps returns, because
					// it reads from both.
					Bitmap final = CombineBitmaps(graph, legend);
					graph.Dispose();
					graph = null;
					legend.Dispose();
					legend = null;

					SaveAsPng(outputFileName, final);
				}
        else
        {
          // Without a legend nothing is saved, and the chart bitmap is released.
          graph.Dispose();
          graph = null;
        }
			}
		}

		/// <summary>
		/// Builds one legend entry per row, labelled with the ALERT value and its percentage to two
		/// decimals. For example, ALERT "Disk" with 7.5 gives "Disk (7.50%)".
		/// </summary>
		private Bitmap GenerateLegend(GraphData graphData)
		{
			ArrayList legendItems = new ArrayList(graphData.Table.Rows.Count);
			int i=0;

			foreach (DataRow dr in graphData.Table.Rows)
			{
				String percentValue = Convert.ToDouble(dr[c_PercentageColumn]).ToString("0.00");
				if (m_Configuration.HasColorTable)
				{
					// i counts rows in table order, matching the y index in SetSeriesColors, so
					// each entry gets its slice's colour.
					legendItems.Add(new Legend.LegendItem(dr[c_AlertColumn] + " (" + percentValue + "%)", m_Configuration.GetColor(i++, graphData.Table.Rows.Count)));
				}
				else
				{
					// Without a colour table, the item is built with no colour argument.
					legendItems.Add(new Legend.LegendItem(dr[c_AlertColumn] + " (" + percentValue + "%)"));
				}
			}

			Legend legend = new Legend(m_Graphics);
			// Passes a clone of the configured font rather than the instance Configuration holds.
			return legend.GetLegend(legendItems, (Font)m_Configuration.ChartFont.Clone());
		}

		/// <summary>
		/// Sets fixed chart defaults: pie chart type, hidden title, hidden built-in legend, axis
		/// fonts and cage walls. The built-in legend stays hidden because GenerateLegend draws a
		/// separate bitmap. BuildGraph replaces the AxisPie direction and start position and the
		/// grid location and size set here on every build.
		/// </summary>
		private void InitialisGSWinChart() 
		{
			this.m_GSChart.AutoSizeChartObjects = false;
			this.m_GSChart.AlternateContextMenu = null;
			this.m_GSChart.Chart.ChartTitle.IsVisible = false;
			this.m_GSChart.Chart.ChartTitle.Location = new System.Drawing.Point(167, 14);
			this.m_GSChart.Chart.ChartTitle.Size = new System.Drawing.Size(166, 49);
			this.m_GSChart.Chart.ChartTitle.Text = "Chart Title";
			this.m_GSChart.Chart.ChartTitle.TextFormat.Font = new System.Drawing.Font("Arial", 39F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			this.m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.m_GSChart.Chart.ChartType = SolvoTro.IxsaVex.Charting.ChartType.PieChart;
			this.m_GSChart.Chart.Grid.Axis3DX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			this.m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
			this.m_GSChart.Chart.Grid.Axis3DY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Automatic;
			this.m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
			this.m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
			this.m_GSChart.Chart.Grid.Axis3DZ.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			this.m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisAngular.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Automatic;
			this.m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisPie.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			this.m_GSChart.Chart.Grid.AxisPie.Direction = SolvoTro.IxsaVex.Charting.RotationDirection.CounterClockwise;
			this.m_GSChart.Chart.Grid.AxisPie.LabelFormatMask = "";
			this.m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisPie.LabelProperties.TextTransparency = 1;
			this.m_GSChart.Chart.Grid.AxisPie.StartPosition = SolvoTro.IxsaVex.Charting.PolarAxisPositionType.Bottom;
			this.m_GSChart.Chart.Grid.AxisRadial.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Automatic;
			this.m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			this.m_GSChart.Chart.Grid.AxisX.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Near;
			this.m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisX.MajorTickInterval = 1;
			this.m_GSChart.Chart.Grid.AxisXPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			this.m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Automatic;
			this.m_GSChart.Chart.Grid.AxisY.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.Near;
			this.m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0.";
			this.m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.AxisY.MajorTickCount = 5;
			this.m_GSChart.Chart.Grid.AxisYPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Automatic;
			this.m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Grid.Cage.Outline.Color = System.Drawing.Color.FromArgb(((System.Byte)(228)), ((System.Byte)(228)), ((System.Byte)(228)));
			this.m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
			this.m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
			this.m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
			this.m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
			this.m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = false;
			this.m_GSChart.Chart.Grid.Cage.WallThickness = 8;
			this.m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			this.m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;
			this.m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = false;
			this.m_GSChart.Chart.Grid.IsVisible = true;
			this.m_GSChart.Chart.Grid.Location = new System.Drawing.Point(15, 73);
			this.m_GSChart.Chart.Grid.MarginAxisBottom = 0;
			this.m_GSChart.Chart.Grid.MarginAxisLeft = 0;
			this.m_GSChart.Chart.Grid.MarginAxisRight = 0;
			this.m_GSChart.Chart.Grid.MarginAxisTop = 0;
			this.m_GSChart.Chart.Grid.Size = new System.Drawing.Size(350, 394);
			this.m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = System.Drawing.Color.PaleGoldenrod;
			this.m_GSChart.Chart.Legend.AutoTextColor = false;
			this.m_GSChart.Chart.Legend.Border.BorderType = SolvoTro.IxsaVex.Charting.BorderType.NoBorder;
			this.m_GSChart.Chart.Legend.BoxAlignment = SolvoTro.IxsaVex.Charting.LegendBoxAlignment.Left;
			this.m_GSChart.Chart.Legend.BoxSize = new System.Drawing.Size(27, 20);
			this.m_GSChart.Chart.Legend.DisplayHorizontal = false;
			this.m_GSChart.Chart.Legend.IsVisible = false;
			this.m_GSChart.Chart.Legend.Location = new System.Drawing.Point(385, 123);
			this.m_GSChart.Chart.Legend.NumberOfColumns = 1;
			this.m_GSChart.Chart.Legend.Size = new System.Drawing.Size(100, 261);
			this.m_GSChart.Chart.Legend.TextFormat.Font = new System.Drawing.Font("Arial", 10F);
			this.m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			this.m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.m_GSChart.Chart.Size = new System.Drawing.Size(500, 493);
			this.m_GSChart.Location = new System.Drawing.Point(0, 0);
			this.m_GSChart.Name = "m_GSChart";
			this.m_GSChart.Size = new System.Drawing.Size(500, 493);
			this.m_GSChart.TabIndex=0;
			this.m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();
		}
		
		public void BuildGraph(GraphData graphData)
		{
			this.m_GSChart.Chart.RemoveAllSeries();
			Series series = new Series();

			int x=0;
			foreach (DataRow dr in graphData.Table.Rows)
			{
				series.SetValue(SeriesComponent.Y, x++, Convert.ToDouble(dr[c_PercentageColumn]));
			}

			this.m_GSChart.Chart.AddSeries(series);

			// Must come after AddSeries, because it fetches the drawing of series 0.
			SetSeriesColors(graphData);

			SeriesDrawing seriesDrawing = this.m_GSChart.Chart.GetSeriesDrawing(0);
			// PiePercentage (bounded to 10 to 100 by the configuration, default 90) is passed as
			// the pie size in PercentOfCircle units.
			seriesDrawing.PieSize = m_Configuration.PiePercentage;
			seriesDrawing.MarkerLabelsOn = false;
			seriesDrawing.PieUnits = SolvoTro.IxsaVex.Charting.PieUnits.PercentOfCircle;
			this.m_GSChart.Chart.Grid.AxisPie.Direction = m_Configuration.RotationDirection;
			this.m_GSChart.Chart.Grid.AxisPie.StartPosition = m_Configuration.StartPosition;

			// The grid becomes a PieSize square at the origin, 500 by 500 by default. The control
			// takes the same size before the layout is recalculated.
			this.m_GSChart.Chart.Grid.Location = new Point(0, 0);
			this.m_GSChart.Chart.Grid.Size = new System.Drawing.Size(m_Configuration.PieSize, m_Configuration.PieSize);

			this.m_GSChart.Size = m_GSChart.Chart.Grid.Size;
			this.m_GSChart.Chart.RecalcLayout();
		}

		/// <summary>
		/// Does nothing when there is neither a colour table nor borders, leaving the chart's own
		/// slice colours and outline.
		/// </summary>
		private void SetSeriesColors(GraphData graphData)
		{

			if (m_Configuration.HasColorTable || m_Configuration.ShowBorders)
			{
				SeriesDrawing seriesDrawing = this.m_GSChart.Chart.GetSeriesDrawing(0);
				if (m_Configuration.HasColorTable)
				{
					// Set the color for each data point
					for (int y=0; y<graphData.Table.Rows.Count; y++)
					{
						// The colour index y and the row count match the arguments in
						// GenerateLegend, so slice y and legend entry y share a colour.
						seriesDrawing.SetDataPointMarkerFill(y, new Background(Background.BackgroundType.Solid, m_Configuration.GetColor(y, graphData.Table.Rows.Count)));
					}
				}

				if (m_Configuration.ShowBorders)
				{
					// Outlines every slice with the single configured border colour.
					seriesDrawing.MarkerOutlineEnabled = true;
					seriesDrawing.MarkerOutline.Color = m_Configuration.BorderColor;
				}
			}		
		}

	}
}
