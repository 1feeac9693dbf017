/*
 * Renders an application-usage report as a PNG. An XML stream is loaded into a DataSet, and its
 * ChartTable is wrapped in GraphData. The chart control inherited from ChartBase is then filled
 * with one stacked series per application across the sample times. The constructor applies fixed
 * chart defaults once; each BuildGraph call clears the series and overrides fonts, axis scale,
 * margins and grid size from the data and the configuration. Generate then renders the chart
 * bitmap, draws a separate legend in the same per-application colors, joins the two images and
 * saves the result. BuildGraph must run before the legend is drawn, because legend colors may be
 * read back from the series it adds.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.SeriesData;
using SolvoTro.IxsaVex.TextureFill;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ApplicationUsage
{
	public class Graph : ChartBase
	{
		private const string Prefix="AU_";
		/// <summary>
		/// Holds the tunable values used here: fonts, date format, colors, bar and chart sizes, and
		/// the preferred tick count. It is created once in the constructor and only read
		/// afterwards.
		/// </summary>
		internal Configuration m_Configuration;

		/// <summary>
		/// Chart defaults are set once per instance. An instance can produce several charts,
		/// because BuildGraph starts by removing all series left from the previous run.
		/// </summary>
		public Graph():base(Prefix)
		{
			m_Configuration = new Configuration();
			InitialisGSWinChart();
		}

		/// <summary>
		/// When the stream cannot be parsed or holds no chart rows, this returns quietly and writes
		/// no output file.
		/// </summary>
		public void Generate(Stream inputStream, string outputFileName)
		{
			GraphData graphData=null;

			if(ParseXml(inputStream, ref graphData))
				Generate(outputFileName,graphData);
		}

		/// <summary>
		/// Returns true only with graphData set. Every failure, including a non-seekable stream,
		/// malformed XML or a DTD in the input, is caught and reported as false.
		/// </summary>
		private bool ParseXml(Stream inputStream, ref GraphData graphData)
		{
			try
			{
				// Set the stream position to begining before using it to create data set
				inputStream.Seek(0, SeekOrigin.Begin);

				DataSet ds=new DataSet();

				XmlReaderSettings settings=new XmlReaderSettings();
				// DTDs are rejected and no resolver is set, so the reader fetches no external
				// entities; a document carrying a DOCTYPE throws and ends as a false return.
				settings.DtdProcessing=DtdProcessing.Prohibit;
				settings.XmlResolver=null;
				using(XmlReader reader=XmlReader.Create(inputStream,settings))
				{
					// ReadSchema takes the schema embedded in the document, which gives the
					// columns the types that GetSampleTime's DateTime cast and GetCount's
					// conversion depend on.
					ds.ReadXml(reader,XmlReadMode.ReadSchema);
				}

				// Only a DataSet named application-usage-output with a non-empty ChartTable is
				// accepted; any other document yields false without an exception.
				if(ds!=null && 
					ds.DataSetName.Equals("application-usage-output") &&
					ds.Tables.Contains("ChartTable"))
				{
					DataTable table=ds.Tables["ChartTable"];

					if(table.Rows.Count>0)
					{
						// GraphData assumes the rows are grouped by application, with each group
						// listing the same sample times in the same order.
						graphData=new GraphData(table);
						return true;
					}

				}
			}
			catch(Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Order matters: BuildGraph configures and fills the chart before GetBitmap renders it,
		/// and the legend is built afterwards from the same GraphData. If the chart bitmap is null,
		/// nothing is done.
		/// </summary>
		public void Generate(string outputFileName, GraphData graphData)
		{
			BuildGraph(graphData);

			// First generate the charts
			Bitmap chartBitmap =GetBitmap();
			
			if(chartBitmap!=null)
			{
				// generate legend
				Bitmap legendBitmap= GenerateLegend(graphData);
				if(legendBitmap!=null)
				{
					// combine these two
					Bitmap combinedBitmap=CombineBitmaps(chartBitmap,legendBitmap);
					
					// Destroy the bitmaps supporing the combined bitmap
					chartBitmap.Dispose();			chartBitmap=null;
					legendBitmap.Dispose();			legendBitmap=null;

					// Save combined bitmap in a file as PNG
					SaveAsPng(outputFileName,combinedBitmap); 
				}
				else
				{
					// Without a legend no image is written; only the chart bitmap is released.
					chartBitmap.Dispose();
					chartBitmap=null;
				}
			}
		}

		/// <summary>
		/// Builds one legend entry per application, in row order, colored the way SetSeriesColors
		/// colors the bars. The color comes from the configured color table when one exists;
		/// otherwise it is the fill the chart library gave series i, which exists only after
		/// BuildGraph has added the series.
		/// </summary>
		private Bitmap GenerateLegend(GraphData graphData)
		{
			ArrayList items = new ArrayList(graphData.ApplicationCount);

			for(int i=0; i<graphData.ApplicationCount; i++)
			{
				if(m_Configuration.HasColorTable)
				{
					items.Add(new Legend.LegendItem(graphData.GetApplication(i),
						m_Configuration.GetColor( i, graphData.ApplicationCount)));					
				}
				else
				{
					items.Add(new Legend.LegendItem(graphData.GetApplication(i),
						m_GSChart.Chart.GetSeriesDrawing(i).MarkerFill.Color));					
				}

			}

			Legend legend=new Legend(m_Graphics);

			// Cloning gives the legend its own Font instance instead of the configuration's shared
			// one.
			return legend.GetLegend(items, (Font)m_Configuration.ChartFont.Clone());
		}

		/// <summary>
		/// Sets fixed defaults for the chart control. BuildGraph overwrites several of them for
		/// every data set: the axis label fonts, the X-axis format mask, the left margin, and the
		/// grid size and location. The values here therefore last only for properties BuildGraph
		/// leaves alone.
		/// </summary>
		private void InitialisGSWinChart()
		{
			// Font Properties are overriden apparently onCenterToChartObjects, so set this false
            m_GSChart.AutoSizeChartObjects = false;
			m_GSChart.Chart.AutoSizeText = false;

			#region ChartTitle
			// ChartTitle
			m_GSChart.Chart.ChartTitle.IsVisible = false;
			// The title was hidden above, so this location, size and text are not drawn.
			m_GSChart.Chart.ChartTitle.Location = new Point(200,11);
			m_GSChart.Chart.ChartTitle.Size = new Size(200, 39);
			m_GSChart.Chart.ChartTitle.Text = "Chart Title";
			m_GSChart.Chart.ChartTitle.TextFormat.Font = new Font("Arial", 18f);
			m_GSChart.Chart.ChartTitle.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.ChartTitle.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;
			#endregion chartTitle
			
			m_GSChart.Chart.ChartType = SolvoTro.IxsaVex.Charting.ChartType.BigStack;

			#region Grid
			// Grid
			#region Axis3DX
			// Grid.Axis3DX
			m_GSChart.Chart.Grid.Axis3DX.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			m_GSChart.Chart.Grid.Axis3DX.IsGapAligned = true;
			m_GSChart.Chart.Grid.Axis3DX.LabelProperties.Font = new Font("Arial", 10f);
			m_GSChart.Chart.Grid.Axis3DX.MajorTickInterval = 1;
			#endregion Axis3DX
			#region Axis3DY
			// Grid.Axis3DY
			m_GSChart.Chart.Grid.Axis3DY.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Normal;
			m_GSChart.Chart.Grid.Axis3DY.LabelFormatMask = "#0.";
			m_GSChart.Chart.Grid.Axis3DY.LabelProperties.Font = new Font("Arial", 10f);
			m_GSChart.Chart.Grid.Axis3DY.MajorTickCount = 5;
			#endregion Axis3DY
			#region Axis3DZ
			// Grid.Axis3DZ
			m_GSChart.Chart.Grid.Axis3DZ.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			m_GSChart.Chart.Grid.Axis3DZ.IsGapAligned = true;
			m_GSChart.Chart.Grid.Axis3DZ.LabelProperties.Font = new Font("Arial", 10f);
			#endregion Axis3DZ
			#region AxisAngular
			// Grid.AxisAngular
			m_GSChart.Chart.Grid.AxisAngular.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Normal;
			m_GSChart.Chart.Grid.AxisAngular.LabelProperties.Font = new Font("Arial", 10f);
			#endregion AxisAngular
			#region AxisPie
			// Grid.AxisPie
			m_GSChart.Chart.Grid.AxisPie.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			m_GSChart.Chart.Grid.AxisPie.LabelProperties.Font = new Font("Arial", 10f);
			#endregion AxisPie
			#region AxisRadial
			// Grid.AxisRadial
			m_GSChart.Chart.Grid.AxisRadial.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Normal;
			m_GSChart.Chart.Grid.AxisRadial.LabelProperties.Font = new Font("Arial", 10f);
			#endregion AxisRadial
			#region AxisX
			// Grid.AxisX
			m_GSChart.Chart.Grid.AxisX.AxisMode = AxisMode.Linear;
			m_GSChart.Chart.Grid.AxisX.AxisPosition = AxisPositionType.Zero;
			m_GSChart.Chart.Grid.AxisX.IsGapAligned = true;
			m_GSChart.Chart.Grid.AxisX.LabelFormatMask = "g";
			m_GSChart.Chart.Grid.AxisX.LabelProperties.Font = new Font("Arial", 10f);
			m_GSChart.Chart.Grid.AxisX.MajorTickInterval = 1.0;
			#endregion AxisX
			#region AxisXPrim
			// Grid.AxisXPrim
			m_GSChart.Chart.Grid.AxisXPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Linear;
			m_GSChart.Chart.Grid.AxisXPrime.IsGapAligned = true;
			m_GSChart.Chart.Grid.AxisXPrime.LabelProperties.Font = new Font("Arial", 10f);
			#endregion AxisXPrim
			#region AxisY
			// Grid.AxisY
			m_GSChart.Chart.Grid.AxisY.AxisMode = AxisMode.Normal;
			m_GSChart.Chart.Grid.AxisY.AxisPosition = AxisPositionType.Zero;
			m_GSChart.Chart.Grid.AxisY.AxisScale = AxisScaleType.Linear;
			m_GSChart.Chart.Grid.AxisY.LabelFormatMask = "#0";
			m_GSChart.Chart.Grid.AxisY.LabelProperties.Font = new Font("Arial", 10f);
			m_GSChart.Chart.Grid.AxisY.TickDrawStyle = TickDrawStyle.Both;
			#endregion AxisY
			#region AxisYPrim
			// Grid.AxisYPrime
			m_GSChart.Chart.Grid.AxisYPrime.AxisMode = SolvoTro.IxsaVex.Charting.AxisMode.Normal;
			m_GSChart.Chart.Grid.AxisYPrime.LabelProperties.Font = new Font("Arial", 10f);
			#endregion AxisYPrim
			#region Cage
			// Grid.Cage
			m_GSChart.Chart.Grid.Cage.Outline.Color = Color.FromArgb(228, 228, 228);
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallBack.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallBottom.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallFront.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallLeft.IsVisible = true;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallRight.IsVisible = false;
			m_GSChart.Chart.Grid.Cage.WallThickness = 8;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Color = Color.LightGray;
			m_GSChart.Chart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;
			m_GSChart.Chart.Grid.Cage.WallTop.IsVisible = false;
			#endregion Cage
			m_GSChart.Chart.Grid.IsVisible = true;
			m_GSChart.Chart.Grid.Location = new Point(0, 0);
			m_GSChart.Chart.Grid.MarginAxisBottom = 40;
			m_GSChart.Chart.Grid.MarginAxisLeft = 80;
			m_GSChart.Chart.Grid.MarginAxisTop = 10;
			m_GSChart.Chart.Grid.Size = new Size(420, 312);
			m_GSChart.Chart.Grid.SurfaceChart.SideWallsFill.Color = Color.PaleGoldenrod;
			#endregion Grid

			#region Legend
			// Legend
			// Font Properties are auto-overridden on changing chart type
			m_GSChart.Chart.Legend.AutoTextColor = false; // Turning this off makes sure Legend->TextColor is used
			// always otherwise it is used only in certain cases
			m_GSChart.Chart.Legend.Border.BorderType = BorderType.Frame;
			m_GSChart.Chart.Legend.BoxAlignment = LegendBoxAlignment.Right;
			m_GSChart.Chart.Legend.BoxMode = LegendBoxMode.Color;
			m_GSChart.Chart.Legend.BoxSize = new Size(20, 20);
			m_GSChart.Chart.Legend.DisplayHorizontal = false;
			// The chart's own legend stays hidden because GenerateLegend draws a separate legend
			// bitmap that Generate joins to the chart.
			m_GSChart.Chart.Legend.IsVisible = false;
			m_GSChart.Chart.Legend.NumberOfColumns = 1;
			m_GSChart.Chart.Legend.Size = new Size(0, 0);
			m_GSChart.Chart.Legend.TextFormat.Font = new Font("Arial", 10f);
			m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = System.Drawing.StringAlignment.Center;

			#endregion Legend

			// Chart
			m_GSChart.Chart.Size = new Size(600, 390);

			// GSnetwinChart
			m_GSChart.Location = new Point(0, 0);
			m_GSChart.Name = "m_GSChart";
			m_GSChart.Size = new Size(600, 390);
			m_GSChart.TabIndex = 0;
            m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();
		}

		/// <summary>
		/// Public, so it can be called without Generate; the chart is then configured but not
		/// rendered. It clears the series, resets the label fonts, fills one series per application
		/// and colors them. It then attaches the sample-time labels and sizes the axes, margins and
		/// grid from the data.
		/// </summary>
		public void BuildGraph(GraphData graphData)
		{
			// Remove all series
			m_GSChart.Chart.RemoveAllSeries();

			// Default fonts setting : Required if the value was not specified/can
			// be removed if it are always specified in the configuration
			SetChartFonts();
			
			// Count series
			Series[] countSeries=new Series[graphData.ApplicationCount];
			for(int i=0; i<countSeries.Length; i++)
			{
				countSeries[i]=new Series();
			}

			Series labelSeries=new Series();

			#region Count values and lable series initialisation
			// Reading values from GraphData and adding it to series
			double maxCount=1;

			// Series i is application i and point j is sample j. Because maxCount starts at 1, it
			// ends as the larger of 1 and the largest count: counts 0, 0, 0 leave it at 1, while
			// 3, 7, 2 give 7.
			for(int i=0; i<graphData.ApplicationCount; i++)
			{
				for(int j=0; j<graphData.SampleCount; j++)
				{
					double count=graphData.GetCount(i,j);
					countSeries[i].SetValue(SeriesComponent.Value, j, count);
					if(maxCount<count)
						maxCount=count;
				}
			}

			// The labels are also kept in a list so CalculateXAxisLabelSize can measure them. They
			// use the first application's sample times, since GetSampleTime reads rows 0 to
			// SampleCount-1.
			ArrayList labels=new ArrayList();
			// Values for the x-axis; do not want to double for loop
			for(int j=0; j<graphData.SampleCount; j++)
			{
				string label=graphData.GetSampleTime(j).ToString(m_Configuration.DateTimeFormat);
				labels.Add(label);
				labelSeries.SetValue(SeriesComponent.Label, j, label);
			}

			#endregion
			// Add series to the chart
			for(int i=0; i<countSeries.Length; i++)
			{
				// Series are added in application order, so series drawing i in SetSeriesColors
				// and GenerateLegend matches application i.
				m_GSChart.Chart.AddSeries(countSeries[i]);
			}
			
			// Color the status bars
			SetSeriesColors(graphData);

			m_GSChart.Chart.Grid.AxisX.LabelSeries = labelSeries;

			// Grid lines
			if(m_Configuration.VerticalGridLinesOn)
			{
				m_GSChart.Chart.Grid.AxisY.GridLinesOn = true; //(Horizontal lines only)
				m_GSChart.Chart.Grid.AxisY.GridLineProperties.Color = m_Configuration.VerticalGridLineColor;
			}

			#region Set Axis properties
			// Y Axis 
			int tickCount=0;
			double tickIncrement=0;
			// maxCount, tickIncrement and tickCount are passed by ref so the base-class
			// calculation can return them. It uses the configured preferred tick count, and its
			// results set the Y-axis interval, the minor tick count and the user maximum.
			CalculateMaxValueAndTickCounts(ref maxCount, ref tickIncrement, ref tickCount, m_Configuration.PreferedTicks);
			m_GSChart.Chart.Grid.AxisY.MajorTickInterval= tickIncrement;
			m_GSChart.Chart.Grid.AxisY.MinorTicks = tickCount;
			m_GSChart.Chart.Grid.AxisY.MaxAxisValueUser = maxCount;

			// X Axis 
			m_GSChart.Chart.Grid.AxisX.LabelFormatMask=m_Configuration.DateTimeFormat;
			// The widest formatted X label sets the left margin at twice its width plus the label
			// offset, the tick size and 20. For example, width 60, offset 5 and tick size 4 give
			// 120+5+4+20 = 149.
			Size maxSizeXAxis= CalculateXAxisLabelSize(labels, m_GSChart.Chart.Grid.AxisX);
			m_GSChart.Chart.Grid.MarginAxisLeft=2*maxSizeXAxis.Width+
				m_GSChart.Chart.Grid.AxisX.LabelOffset+
				m_GSChart.Chart.Grid.AxisX.TickSize+20;

			#endregion Set Axis properties

			// Set chart size
			long chartHeight=m_Configuration.BarHeight*(graphData.ApplicationCount*graphData.SampleCount);

			// height upperbound
			if(chartHeight>m_Configuration.ChartHeight)
			{
				// Decrease the bar height
				int barHeight=m_Configuration.ChartHeight/(graphData.ApplicationCount*graphData.SampleCount);

				// Each application-sample pair gets one bar of BarHeight. If the total exceeds
				// ChartHeight, the bar height is cut by integer division, but never below
				// MinBarHeight, so the chart can still end up taller than ChartHeight. Example:
				// BarHeight 20 with 3 applications and 10 samples gives 600. With ChartHeight 400
				// the bar becomes 13, giving 390, or 450 if MinBarHeight is 15.
				if(barHeight<m_Configuration.MinBarHeight)
				{
					chartHeight=m_Configuration.MinBarHeight*(graphData.ApplicationCount*graphData.SampleCount);
				}
				else
				{
					chartHeight = barHeight*(graphData.ApplicationCount*graphData.SampleCount);
				}
			}

			// The grid height adds the top and bottom axis margins to the bar area. The width is
			// the configured MaxWidth whatever the data.
			long gridHeight=chartHeight+
				m_GSChart.Chart.Grid.MarginAxisBottom+
				m_GSChart.Chart.Grid.MarginAxisTop;

			long gridWidth = m_Configuration.MaxWidth;
			
			m_GSChart.Chart.Grid.Size = new Size((int)gridWidth , (int)gridHeight);
			
			m_GSChart.Chart.Grid.Location = new Point(0,0);
			
			// Set parent(GSNetwinChart) size to grid width, height
			m_GSChart.Size = new Size( m_GSChart.Chart.Grid.Location.X+
				m_GSChart.Chart.Grid.Size.Width,
				m_GSChart.Chart.Grid.Location.Y+
				m_GSChart.Chart.Grid.Size.Height);
			// The control is sized to the grid's extent, which equals the grid size because the
			// grid sits at (0,0). RecalcLayout comes last, after every size and margin is set.
			m_GSChart.Chart.RecalcLayout();
		}

		// Utitlity functions
		private int CalculateMaxYLabelWidth(double maxValue)
		{
			// Converting value to string using chart label formats.
			string labelString= maxValue.ToString(m_GSChart.Chart.Grid.AxisY.LabelFormatMask);

			// Formats maxValue with the Y-axis mask and measures it in the axis font, in
			// m_Graphics units. ToSize drops the fractional part.
			return m_Graphics.MeasureString(labelString,m_GSChart.Chart.Grid.AxisY.LabelProperties.Font).ToSize().Width;
		}

		#region Set X and Y axis fonts
		/// <summary>
		/// Gives each axis its own clone of the configured font, replacing the Arial 10 set in
		/// InitialisGSWinChart.
		/// </summary>
		private void SetChartFonts()
		{
			m_GSChart.Chart.Grid.AxisX.LabelProperties.Font=(Font)m_Configuration.ChartFont.Clone();
			m_GSChart.Chart.Grid.AxisY.LabelProperties.Font=(Font)m_Configuration.ChartFont.Clone();
		}

		#endregion

		/// <summary>
		/// Must follow AddSeries, because GetSeriesDrawing(i) addresses the added series. With
		/// neither a color table nor borders configured, the library's default fills and outlines
		/// stay. GetColor receives the application count along with the index.
		/// </summary>
		private void SetSeriesColors(GraphData graphData)
		{
			if( m_Configuration.HasColorTable ||
				m_Configuration.ShowBorders)
			{
				for(int i=0; i<graphData.ApplicationCount; i++)
				{
					SeriesDrawing sd=m_GSChart.Chart.GetSeriesDrawing(i);

					if(m_Configuration.HasColorTable)
					{
						sd.MarkerFill.Color=m_Configuration.GetColor(i,graphData.ApplicationCount);
					}
					if(m_Configuration.ShowBorders)
					{
						sd.MarkerOutlineEnabled=true;
						sd.MarkerOutline.Color=m_Configuration.BorderColor;
					}
				}
			}
		}
	}
}
