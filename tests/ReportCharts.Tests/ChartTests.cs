using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using SolvoTro.IxsaVex.Charting;
using Obrotro.CMI.ReportCenter.ChartLibrary;
using Xunit;
using AlertCharts = Obrotro.CMI.ReportCenter.ChartLibrary.Alerts;
using Sessions = Obrotro.CMI.ReportCenter.ChartLibrary.Sessions;

namespace ReportCharts.Tests
{
	// The connected-sessions chart as a report hands it its XML, and the axis rules it rests on.
	public class ChartTests
	{
		// Reads back the axes the real graph sets up; m_GSChart is the chart it renders.
		class ConnectedGraph : Sessions.Connected.Graph
		{
			public SolvoTro.IxsaVex.Charting.Chart Chart { get { return m_GSChart.Chart; } }
		}

		// Reads back the axes the alert frequency graph sets up.
		class AlertsGraph : AlertCharts.Graph2
		{
			public SolvoTro.IxsaVex.Charting.Chart Chart { get { return m_GSChart.Chart; } }
		}

		static DataTable Samples(DateTime start, params int[] counts)
		{
			DataTable connections = new DataTable("Connections");
			connections.Columns.Add("Time", typeof(DateTime));
			connections.Columns.Add("Connections", typeof(int));
			for (int i = 0; i < counts.Length; i++)
				connections.Rows.Add(start.AddHours(i), counts[i]);
			return connections;
		}

		// A week of alert counts, 1 to 7, one a day from start.
		static DataTable DailyAlerts(DateTime start)
		{
			DataTable alerts = new DataTable("AlertsFrequency");
			alerts.Columns.Add("ALERTCOUNTDATETIME", typeof(DateTime));
			alerts.Columns.Add("ALERTCOUNT", typeof(int));
			for (int day = 0; day < 7; day++)
				alerts.Rows.Add(start.AddDays(day), day + 1);
			return alerts;
		}

		[Fact]
		public void ConnectedSessionsGraph_WritesAPngFromTheReportXml()
		{
			DateTime start = new DateTime(2024, 3, 5, 8, 0, 0);
			DataSet report = new DataSet("connections-report-output");
			DataTable parameters = report.Tables.Add("report-parameters");
			parameters.Columns.Add("start-time-datetime", typeof(DateTime));
			parameters.Columns.Add("end-time-datetime", typeof(DateTime));
			parameters.Rows.Add(start, start.AddHours(6));
			report.Tables.Add(Samples(start, 3, 7, 5, 12));
			MemoryStream xml = new MemoryStream();
			report.WriteXml(xml, XmlWriteMode.WriteSchema);
			string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");

			try
			{
				new Sessions.Connected.Graph().Generate(xml, png);

				byte[] bytes = File.ReadAllBytes(png);
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
			}
			finally
			{
				File.Delete(png);
			}
		}

		[Fact]
		public void BuildGraph_SnapsTheTimeAxisToHoursAndRoundsTheCountAxisToATick()
		{
			DateTime start = new DateTime(2024, 3, 5, 9, 20, 0);
			ConnectedGraph graph = new ConnectedGraph();

			// 9:20 to 19:00 with 8 ticks preferred: the axis starts at 9:00 and keeps hourly ticks
			// (10 is nearer 8 than 5 two-hourly ticks). A top count of 37 gives steps of 5 up to 40.
			graph.BuildGraph(start, new DateTime(2024, 3, 5, 19, 0, 0),
				new Sessions.GraphData(Samples(start, 4, 37, 20), "Time", "Connections"));

			Assert.Equal(10, graph.Chart.Grid.AxisX.MajorTickCount);
			Assert.Equal(TimeSpan.FromHours(10).Ticks, graph.Chart.Grid.AxisX.MaxAxisValueUser);
			Assert.Equal(5d, graph.Chart.Grid.AxisY.MajorTickInterval);
			Assert.Equal(4, graph.Chart.Grid.AxisY.MinorTicks);
			Assert.Equal(40d, graph.Chart.Grid.AxisY.MaxAxisValueUser);
		}

		[Fact]
		public void AlertFrequencyGraph_LabelsItsDaysInTheDateFormatOfItsConfigurationFile()
		{
			// The chart library looks for its configuration file beside the assembly that calls it.
			string config = Path.Combine(Path.GetDirectoryName(typeof(ChartTests).Assembly.Location), "AlertsChart2Config.xml");
			File.WriteAllText(config, "<AlertsChart2Config><Config><DateFormat>dddd d MMMM yyyy</DateFormat></Config></AlertsChart2Config>");
			DateTime start = new DateTime(2024, 3, 4);
			DataTable alerts = DailyAlerts(start);

			try
			{
				AlertsGraph graph = new AlertsGraph();
				graph.BuildGraph(start, start.AddDays(7), new AlertCharts.GraphData(alerts));

				// Eight labels as long as "Wednesday 6 March 2024" overlap across the 600 pixel grid, so they are turned.
				Assert.Equal(40f, graph.Chart.Grid.AxisX.LabelProperties.RotateAngle);
			}
			finally
			{
				File.Delete(config);
			}
		}

		[Fact]
		public void AlertFrequencyGraph_ReadsTheDotDecimalFontSizeOfItsConfigurationFileUnderACommaDecimalCulture()
		{
			string config = Path.Combine(Path.GetDirectoryName(typeof(ChartTests).Assembly.Location), "AlertsChart2Config.xml");
			File.WriteAllText(config, "<AlertsChart2Config><Config><RotateTextByDefault>true</RotateTextByDefault></Config><Font><size>8.5</size></Font></AlertsChart2Config>");
			DateTime start = new DateTime(2024, 3, 4);
			DataTable alerts = DailyAlerts(start);
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Func<string, int> leftMargin = delegate(string name)
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
				AlertsGraph graph = new AlertsGraph();
				graph.BuildGraph(start, start.AddDays(7), new AlertCharts.GraphData(alerts));
				return graph.Chart.Grid.MarginAxisLeft;
			};

			try
			{
				// With the labels turned, the left margin is the widest count in the chart font plus 20 pixels:
				// 8.5 points under German, where the dot groups thousands, as under English, not 85.
				Assert.Equal(leftMargin("en-US"), leftMargin("de-DE"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				File.Delete(config);
			}
		}

		[Fact]
		public void DateAxis_OverTwoDaysSnapsToDaysAndStretchesTheEndToAWholeInterval()
		{
			DateTime start = new DateTime(2024, 3, 1, 6, 0, 0);
			DateTime end = new DateTime(2024, 3, 14, 0, 0, 0);
			int major = 0, minor = 0;
			string format = null;
			long adjustment = 0;

			ChartBase.CalculateDateAxisRangeAndTickCounts(ref start, ref end, ref major, ref minor, ref format,
				ref adjustment, 8, "d", "t", "g");

			// 13 days: two-day steps (7 ticks) are nearer 8 than daily ones (13), so the end moves to day 14.
			Assert.Equal(new DateTime(2024, 3, 1), start);
			Assert.Equal(TimeSpan.FromHours(6).Ticks, adjustment);
			Assert.Equal(new DateTime(2024, 3, 15), end);
			Assert.Equal(7, major);
			Assert.Equal(1, minor);
			Assert.Equal("d", format);
		}

		[Fact]
		public void DateAxis_UnderTwoDaysThatRoundsOutTo49HoursKeepsHoursAndCoversTheEnd()
		{
			DateTime start = new DateTime(2024, 3, 5, 9, 20, 0);
			DateTime end = new DateTime(2024, 3, 7, 9, 10, 0);
			int major = 0, minor = 0;
			string format = null;
			long adjustment = 0;

			ChartBase.CalculateDateAxisRangeAndTickCounts(ref start, ref end, ref major, ref minor, ref format,
				ref adjustment, 8, "d", "t", "g");

			// 47 h 50 min rounds out to 9:00 - 10:00 two days on, 49 hours: six-hourly ticks (9) are nearest 8.
			Assert.Equal(new DateTime(2024, 3, 5, 9, 0, 0), start);
			Assert.Equal(new DateTime(2024, 3, 7, 15, 0, 0), end);
			Assert.Equal(9, major);
			Assert.Equal("g", format);
		}

		[Fact]
		public void RunTimePropertyPages_SavedAndReadBack_KeepEveryPageTheMenuAndTheStartingPage()
		{
			PropertyPageEnabler saved = new PropertyPageEnabler();
			saved.DisplayLegendPage = false;
			saved.DisplayQuickLayoutPage = false;
			saved.Display3DPage = false;
			saved.ContextMenuItems = ContextMenuItem.None;
			saved.StartingPropertyPage = PropertyPage.Legend;
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			saved.SerializeToTemplate(writer, new TemplateFlags(), "runTimeProperties");
			writer.Flush();

			PropertyPageEnabler read = new PropertyPageEnabler();
			XmlTextReader reader = new XmlTextReader(new StringReader(text.ToString()));
			reader.MoveToContent();
			read.SerializeFromTemplate(reader, new TemplateFlags(), "runTimeProperties");

			Assert.False(read.DisplayLegendPage);
			Assert.False(read.DisplayQuickLayoutPage);
			Assert.False(read.Display3DPage);
			Assert.Equal(ContextMenuItem.None, read.ContextMenuItems);
			Assert.Equal(PropertyPage.Legend, read.StartingPropertyPage);
		}

		[Fact]
		public void QuickLayout_WrittenUnderACommaDecimalCulture_ReadsBackItsFractions()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				QuickLayoutData saved = new QuickLayoutData();
				saved.GridWidth = 0.7f;
				saved.LegendX = 0.8f;
				saved.TitleY = 0.05f;
				XmlDocument doc = new XmlDocument();
				XmlElement node = saved.WriteProperties(doc, "quickLayout");

				QuickLayoutData read = new QuickLayoutData();
				read.ReadProperties(node);
				Assert.Equal(0.7f, read.GridWidth);
				Assert.Equal(0.8f, read.LegendX);
				Assert.Equal(0.05f, read.TitleY);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
