/*
 * Turns client-type usage XML into a 3D pie chart PNG with a separately drawn legend. The
 * constructor creates a Configuration and sets fixed chart properties once; Generate(Stream,
 * string) then runs ParseXml and, on success, Generate(string, GraphData). That second Generate
 * calls BuildGraph, takes the chart bitmap, draws the legend and saves the two bitmaps merged.
 * BuildGraph, SetSeriesColors and GenerateLegend all walk the same table rows in order, so pie
 * slice i and legend entry i refer to the same row and get the same colour index.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.SeriesData;
using System.Collections;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ClientType
{
	/// <summary>
	/// Summary description for Client Type Report
	/// </summary>
	public class Graph : ChartBase
	{
		/// <summary>
		/// Passed to the base constructor as this chart type's prefix.
		/// </summary>
		private const string Prefix = "CT_";
		private const string c_DataSetName = "client-type-output";
		private const string c_TableName = "ClientTypeProportion";
		private const string c_PercentageColumn = "USEPERCENT";
		private const string c_ClientNameColumn = "CLIENT";

		/// <summary>
		/// Supplies pie size, direction, start position, colours, borders and font to BuildGraph,
		/// SetSeriesColors and GenerateLegend.
		/// </summary>
		internal Configuration m_Configuration;

		/// <Summary>
		/// Constructor 
		/// </Summary>
		public Graph() : base(Prefix)
		{
			// load up the config
			m_Configuration = new Configuration();
			// Runs after m_Configuration is set; BuildGraph later replaces the pie direction,
			// start position and grid layout set here.
			InitialisGSWinChart();
		}

		/// <summary>
		///		Simple interface to generate a pie chart.
		/// </summary>
		/// <param name="inputStream">input stream - Xml</param>
		/// <param name="outputFileName">file to store png image in</param>
		public void Generate(Stream inputStream, string outputFileName)
		{
			// Stays null when parsing fails, and nothing is generated in that case.
			GraphData gData = null;

			// A false result means no image is written and the caller gets no error.
			if (ParseXml(inputStream, ref gData))
			{
				Generate(outputFileName, gData);
			}
		}

		/// <summary>
		///		Checks input stream for required dataset and table and if found
		///		generates a GraphData object from it.
		/// </summary>
		/// <param name="inputStream"></param>
		/// <param name="graphData"></param>
		/// <returns>true if parsing PASSED</returns>
		private bool ParseXml(Stream inputStream, ref GraphData graphData)
		{
			// Any exception from reading or parsing is swallowed, so malformed XML, an unseekable
			// stream and a wrong format all end up as a false return.
			try
			{
				// rewind the data stream
				inputStream.Seek(0, SeekOrigin.Begin);

				// read it in as xml into a dataset
				DataSet ds = new DataSet();
				// DTDs are refused and no resolver is set, so the XML cannot pull in outside
				// entities or files.
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(inputStream, settings))
				{
					// ReadSchema applies any inline schema, which types the columns before the
					// rows are read.
					ds.ReadXml(reader, System.Data.XmlReadMode.ReadSchema);
				}

				// did it parse - check for required format
				if ((ds != null) && (ds.DataSetName.Equals(c_DataSetName)))
				{
					// The DataSet must be named c_DataSetName, contain c_TableName and have at
					// least one row; an empty table also gives false.
					if (ds.Tables.Contains(c_TableName))
					{
						DataTable table = ds.Tables[c_TableName];
						if (table.Rows.Count > 0)
						{
							// GraphData keeps a reference to the parsed table, and the chart and
							// legend are built from it.
							graphData = new GraphData(table);
							return true;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		///		Builds the pie chart from the graph data and saves it
		///		as a png image in the given output file
		/// </summary>
		/// <param name="outputFileName"></param>
		/// <param name="graphData"></param>
		public void Generate(string outputFileName, GraphData graphData)
		{
			// build the graph
			BuildGraph(graphData);

			// get the chart as a bitmap
			Bitmap chart = GetBitmap();

			// did we get one?
			if (chart != null)
			{
				// Draw in the legend
				Bitmap legend = GenerateLegend(graphData);
				// The legend is required: if it is null, the chart bitmap is disposed and no file
				// is written.
				if (legend != null)
				{
					// merge when configured to
					Bitmap merged = CombineBitmaps(chart, legend);
					// The source bitmaps are disposed once merged; only the merged bitmap goes on
					// to SaveAsPng.
					chart.Dispose();
					chart = null;
					legend.Dispose();
					legend = null;

					// save as a PNG 
					SaveAsPng(outputFileName, merged);
					return;
				}
				else
				{
					chart.Dispose();
					chart = null;
				}
			}

			// Also reached when GetBitmap returns null, in which case no file is written.
			return;
		}

		/// <summary>
		///		Generates a bitmap image for the legend. The image will have the same
		///		dimensions as the texts bounding box.
		/// </summary>
		/// <param name="graphData"></param>
		/// <returns></returns>
		private Bitmap GenerateLegend(GraphData graphData)
		{
			// build item list
			ArrayList items = new ArrayList(graphData.Table.Rows.Count);
			// Counts rows in the same order as SetSeriesColors, so each legend swatch gets the
			// same colour as its slice.
			int colorTableIndex = 0;
			string percent;

			foreach(DataRow row in graphData.Table.Rows)
			{
				// Formats the percentage with two decimals, e.g. 42.5 becomes "42.50".
				percent = Convert.ToDouble(row[c_PercentageColumn]).ToString("0.00");

				if (m_Configuration.HasColorTable)
				{
					// The localized "$ClientTypeLegend" text receives the client name and the
					// formatted percent as its two arguments.
					items.Add(new Legend.LegendItem(LocaleString("$ClientTypeLegend", new object[2] {row[c_ClientNameColumn], percent}), m_Configuration.GetColor(colorTableIndex++, graphData.Table.Rows.Count)));
				}
				else
				{
					// Without a colour table the item is made without a colour argument.
					items.Add( new Legend.LegendItem(LocaleString("$ClientTypeLegend", new object[2] {row[c_ClientNameColumn], percent})));
				}
			}

			// perform the layout and draw new one into off-screen buffer.
			Legend l = new Legend(m_Graphics);
			// The configured font is cloned, so the legend gets its own Font instance and not the
			// configuration's.
			return l.GetLegend(items, (Font)m_Configuration.ChartFont.Clone());

		}

		/// <summary>
		///		Initialise the GSWinChart control.
		/// </summary>
		private void InitialisGSWinChart()
		{
			// Designer-style fixed layout for the control, applied once from the constructor.
			m_GSChart.AutoSizeChartObjects = false;
			m_GSChart.AlternateContextMenu = null;

			// The built-in title is hidden, so the title text and position below have no visible
			// effect.
			m_GSChart.Chart.ChartTitle.IsVisible = false;
			m_GSChart.Chart.ChartTitle.Location = new System.Drawing.Point(167, 14);
			m_GSChart.Chart.ChartTitle.Size = new System.Drawing.Size(166, 49);
			m_GSChart.Chart.ChartTitle.Text = "Chart Title";
			m_GSChart.Chart.ChartTitle.TextFormat.Font = new System.Drawing.Font("Arial", 39F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			// Only the pie axis matters for this chart type; the other axes are still given fonts
			// and modes.
			m_GSChart.Chart.ChartType = SolvoTro.IxsaVex.Charting.ChartType.The3DPie;
			m_GSChart.Chart.Grid.Axis3DX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.UseNone;
			m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
			m_GSChart.Chart.Grid.Axis3DY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.AutoScale;
			m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
			m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
			m_GSChart.Chart.Grid.Axis3DZ.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.UseNone;
			m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisAngular.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.AutoScale;
			m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisPie.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.UseNone;
			m_GSChart.Chart.Grid.AxisPie.Direction = SolvoTro.IxsaVex.Charting.RotationDirection.ANTICLOCKWISE;
			m_GSChart.Chart.Grid.AxisPie.LabelFormatMask = "";
			m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			// Pie labels get a text transparency setting, and BuildGraph also turns marker labels
			// off.
			m_GSChart.Chart.Grid.AxisPie.LabelProperties.TextTransparency = 1;
			m_GSChart.Chart.Grid.AxisPie.StartPosition = SolvoTro.IxsaVex.Charting.PolarAxisPositionType.RIGHT;
			m_GSChart.Chart.Grid.AxisRadial.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.AutoScale;
			m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.UseNone;
			m_GSChart.Chart.Grid.AxisX.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.START;
			m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisX.MajorTickInterval = 1;
			m_GSChart.Chart.Grid.AxisXPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.UseNone;
			m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.AutoScale;
			m_GSChart.Chart.Grid.AxisY.AxisPosition = SolvoTro.IxsaVex.Charting.AxisPositionType.START;
			m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0.";
			m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.AxisY.MajorTickCount = 5;
			m_GSChart.Chart.Grid.AxisYPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.AutoScale;
			m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Grid.Cage.Outline.Color = System.Drawing.Color.FromArgb(((System.Byte)(228)), ((System.Byte)(228)), ((System.Byte)(228)));
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallThickness = 8;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = System.Drawing.Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = false;
			m_GSChart.Chart.Grid.IsVisible = true;
			m_GSChart.Chart.Grid.Location = new System.Drawing.Point(15, 73);
			m_GSChart.Chart.Grid.MarginAxisBottom = 0;
			m_GSChart.Chart.Grid.MarginAxisLeft = 0;
			m_GSChart.Chart.Grid.MarginAxisRight = 0;
			m_GSChart.Chart.Grid.MarginAxisTop = 0;
			m_GSChart.Chart.Grid.Size = new System.Drawing.Size(350, 394);
			m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = System.Drawing.Color.PaleGoldenrod;
			m_GSChart.Chart.Legend.AutoTextColor = false;
			m_GSChart.Chart.Legend.Border.BorderType = SolvoTro.IxsaVex.Charting.BorderType.SINGLE_LINE;
			m_GSChart.Chart.Legend.BoxAlignment = SolvoTro.IxsaVex.Charting.LegendBoxAlignment.LEFT;
			m_GSChart.Chart.Legend.BoxSize = new System.Drawing.Size(27, 20);
			m_GSChart.Chart.Legend.DisplayHorizontal = false;
			// The control's own legend stays hidden; GenerateLegend draws a separate legend bitmap
			// instead.
			m_GSChart.Chart.Legend.IsVisible = false;
			m_GSChart.Chart.Legend.Location = new System.Drawing.Point(385, 123);
			m_GSChart.Chart.Legend.NumberOfColumns = 1;
			m_GSChart.Chart.Legend.Size = new System.Drawing.Size(100, 261);
			m_GSChart.Chart.Legend.TextFormat.Font = new System.Drawing.Font("Arial", 10F);
			m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.Size = new System.Drawing.Size(500, 493);
			m_GSChart.Location = new System.Drawing.Point(0, 0);
			m_GSChart.Name = "m_GSChart";
			m_GSChart.Size = new System.Drawing.Size(500, 493);
			m_GSChart.TabIndex = 0;
			// Applies the property values set above to the chart.
			m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();
		}

		/// <summary>
		///	Does the actual work required to generate the pie chart
		/// </summary>
		/// <param name="graphData"></param>
		public void BuildGraph(GraphData graphData)
		{
			// start with a clean state
			m_GSChart.Chart.RemoveAllSeries();

			//
			// create graph data
			//
			Series s = new Series();

			// build graph
			int index = 0;
			// Each row becomes one data point, indexed 0..n-1 in row order, with its USEPERCENT
			// value as the slice value.
			foreach (DataRow row in graphData.Table.Rows)
			{
				s.SetValue(SeriesComponent.MARKER_VALUE, index++, Convert.ToDouble(row[c_PercentageColumn]));
			}
			
			// add series to graph
			m_GSChart.Chart.AddSeries(s);

			// set custom colors
			SetSeriesColors(graphData);
				
			// Series 0 is the one just added, because RemoveAllSeries cleared any earlier series
			// first.
			SeriesDrawing sd = m_GSChart.Chart.GetSeriesDrawing(0);
			sd.PieSize = m_Configuration.PiePercentage;
			sd.MarkerLabelsOn = false;
			// With PieUnits.Percent the values are used as percentages, e.g. rows 60 and 40 give
			// slices of 60% and 40%.
			sd.PieUnits = PieUnits.Percent;
			m_GSChart.Chart.Grid.AxisPie.Direction = m_Configuration.RotationDirection;
			m_GSChart.Chart.Grid.AxisPie.StartPosition = m_Configuration.StartPosition;
			m_GSChart.Chart.Grid.Location = new System.Drawing.Point(0,0);
			// The grid becomes a PieSize square at the origin, and the control is resized to
			// match; a PieSize of 300 gives a 300x300 chart bitmap.
			m_GSChart.Chart.Grid.Size = new System.Drawing.Size(m_Configuration.PieSize, m_Configuration.PieSize);
			m_GSChart.Size = new System.Drawing.Size(m_GSChart.Chart.Grid.Size.Width, m_GSChart.Chart.Grid.Size.Height);
			// Recalculates the layout after the size and axis changes, before the caller takes the
			// bitmap.
			m_GSChart.Chart.RecalcLayout();
		}

		/// <summary>
		///		Sets custom series colors
		/// </summary>
		/// <param name="graphData"></param>
		private void SetSeriesColors(GraphData graphData)
		{
			// With neither option set, the series keeps its default fills and outline.
			if (m_Configuration.HasColorTable || m_Configuration.ShowBorders)
			{
				// Must run after AddSeries in BuildGraph, since it fetches series 0.
				SeriesDrawing sd = m_GSChart.Chart.GetSeriesDrawing(0);
				if (m_Configuration.HasColorTable)
				{
					// user has a color table to use
					for (int i = 0; i < graphData.Table.Rows.Count; i++)
					{
						// GetColor gets the row count as well as the index, and GenerateLegend
						// makes the same call, so slice and legend colours match.
						sd.SetDataPointMarkerFill(i, new SolvoTro.IxsaVex.Charting.Background(BackgroundType.BG_SOLID, m_Configuration.GetColor(i, graphData.Table.Rows.Count)));
					}
				}
				if (m_Configuration.ShowBorders)
				{
					// user wants to turn on borders
					sd.MarkerOutlineEnabled = true;
					// A single border colour is used for the outline of every slice.
					sd.MarkerOutline.Color = m_Configuration.BorderColor;
				}
			}
		}		
	}
}
