/*
 * Reads an application-availability XML report from a stream and turns each ApplicationUpTimes row
 * into a RowData. When the report parses, it passes the report window, the SLA level and those
 * rows to the inherited Generate overload. ParseRecordSetDataToGraphData groups consecutive rows
 * by application name into GraphData objects. SetSeriesColors colours the series in a repeating
 * unavailable, available, unknown cycle, which follows the AppState numbering DOWN, UP, UNKNOWN
 * that GraphData pads its points into. GenerateLegend builds a three-entry legend from the same
 * configured colours.
 */
using System;
using System.Drawing;
using System.Collections;

using SolvoTro.IxsaVex.Charting;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application
{
	/// <summary>
	/// Summary description for Graph.
	/// </summary>
	public class Graph : GraphBase
	{
		private const string Prefix = "AA_";

		public Graph() : base(Prefix)
		{
			// The casts of ConfigurationBase to Configuration in SetSeriesColors and
			// GenerateLegend assume the object created here.
			m_Configuration = new Configuration();
		}


		/// <summary>
		/// Rendering happens only when ParseXml returns true, so a malformed or incomplete report
		/// writes no output file and raises no exception.
		/// </summary>
		public void Generate(System.IO.Stream inputStream, string outputFileName)
		{
			DateTime reportStart = new DateTime();
			DateTime reportEnd = new DateTime();
			double slaLevel = 0.0;
			ArrayList rowData = new ArrayList();

			if (ParseXml(inputStream, ref reportStart, ref reportEnd, ref slaLevel, rowData))
			{
				Generate(outputFileName, reportStart, reportEnd, slaLevel, rowData);
			}
		}


		private bool ParseXml(System.IO.Stream inputStream, ref DateTime reportStart, ref DateTime reportEnd, ref double slaLevel, ArrayList rowData)
		{
			try
			{
				System.Data.DataTable dataTable;
				System.Data.DataRow dataRow;
				int appColumn, startTimeColumn, endTimeColumn, slaColumn, unknownColumn, upCodeColumn;

				// Rewinds so a stream that was already read can be parsed again; a stream that
				// cannot seek throws here, and the throw ends in a false result.
				inputStream.Seek(0, System.IO.SeekOrigin.Begin);

				System.Data.DataSet ds = new System.Data.DataSet();
				// ReadSchema takes column types from the inline schema, so the DateTime, double
				// and int casts below only hold when the schema declares those types; a mismatch
				// throws InvalidCastException and is caught.
				ds.ReadXml(inputStream, System.Data.XmlReadMode.ReadSchema);

				// Process the rest items.
				if (ds != null && ds.DataSetName.Equals("application-availability-output") &&
					ds.Tables.Contains("report-parameters") && ds.Tables.Contains("ApplicationUpTimes"))
				{
					// verify that we only have one result in the tables
					dataTable = ds.Tables["report-parameters"];
					// Exactly one parameter row is accepted; zero rows or several rows reject the
					// whole report.
					if (dataTable.Rows.Count == 1)
					{
						dataRow = dataTable.Rows[0];
						if (dataTable.Columns.Contains("start-time-datetime") &&
							dataTable.Columns.Contains("end-time-datetime") &&
							dataTable.Columns.Contains("SLA"))
						{
							reportStart = (DateTime)dataRow["start-time-datetime"];
							reportEnd = (DateTime)dataRow["end-time-datetime"];
							slaLevel = (double)dataRow["SLA"];

							dataTable = ds.Tables["ApplicationUpTimes"];
							// An empty uptimes table returns false, so a report with no rows
							// renders nothing.
							if (dataTable.Rows.Count > 0)
							{
								appColumn = dataTable.Columns.IndexOf("Application");
								startTimeColumn = dataTable.Columns.IndexOf("StartTime");
								endTimeColumn = dataTable.Columns.IndexOf("EndTime");
								slaColumn = dataTable.Columns.IndexOf("SLA");
								unknownColumn = dataTable.Columns.IndexOf("Unknown");
								upCodeColumn = dataTable.Columns.IndexOf("UpCode");

								// All six columns must be present, or no rows are read.
								if (appColumn != -1 && startTimeColumn != -1 && endTimeColumn != -1 &&
									slaColumn != -1 && unknownColumn != -1 && upCodeColumn != -1)
								{
									foreach (System.Data.DataRow row in dataTable.Rows)
									{
										// RowData throws ArgumentException for an UpCode outside 0
										// to 2. The catch turns that into false for the whole
										// report, even though earlier rows are already in rowData.
										rowData.Add(new RowData((string)row[appColumn], (DateTime)row[startTimeColumn],
												(DateTime)row[endTimeColumn], (int)row[upCodeColumn],
												(double)row[slaColumn], (double)row[unknownColumn]));
									}

									return true;
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}

			// Reached on any failed check and after any caught exception.
			return false;
		}


		protected override void SetSeriesColors(int seriesCount)
		{
			// Series 0 is skipped, so the cycle starts at 1: i = 1 gives unavailable, 2 available,
			// 3 unknown, and 4 starts over with unavailable.
			for (int i = 1; i < seriesCount; ++i)
			{
				SeriesDrawing sDrawing = m_GSChart.Chart.GetSeriesDrawing(i);

				switch ((i - 1) % 3)
				{
					case 0:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).UnavailableColor;
						break;

					case 1:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).AvailableColor;
						break;

					case 2:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).UnknownColor;
						break;
				}

				if (this.ConfigurationBase.ShowBorders)
				{
					sDrawing.MarkerOutlineEnabled = true;
					sDrawing.MarkerOutline.Color = this.ConfigurationBase.BorderColor;
				}
			}
		}


		protected override Bitmap GenerateLegend()
		{
			ArrayList legendItems = new ArrayList(3);

			// The legend lists Available first, which is not the order of the series colour cycle.
			legendItems.Add(new Legend.LegendItem(LocaleString("$Available"), 
				((Configuration)ConfigurationBase).AvailableColor));
			legendItems.Add(new Legend.LegendItem(LocaleString("$Unavailable"),
				((Configuration)ConfigurationBase).UnavailableColor));
			legendItems.Add(new Legend.LegendItem(LocaleString("$Unknown"), 
				((Configuration)ConfigurationBase).UnknownColor));

			Legend legend = new Legend(m_Graphics);
			return legend.GetLegend(legendItems, m_GSChart.Chart.Legend.TextFormat.Font);
		}


		/// <summary>
		/// Only adjacent rows with the same name are merged, so an application whose rows are split
		/// by another application gets two GraphData entries. Each group takes its up and unknown
		/// percentages from its first row only. Empty input returns an empty list.
		/// </summary>
		public override ArrayList ParseRecordSetDataToGraphData(ArrayList data, DateTime reportStart,
			DateTime reportEnd)
		{
			ArrayList graphDataArrayList = new ArrayList();
			string previousAppName = null;
			GraphData graphData = null;

			foreach (RowData row in data)
			{
				// On the first row previousAppName is null, so Equals returns false and a group is
				// started; a null ApplicationName would throw here.
				if (!row.ApplicationName.Equals(previousAppName))
				{
					if (graphData != null)
					{
						// Closes the finished group before the next one starts; the same call
						// follows the loop for the last group.
						graphData.CompleteApplication();
					}

					graphData = new GraphData(row.ApplicationName, row.UpPercentage, 
                        row.UnknownPercentage, reportStart, reportEnd);
					graphDataArrayList.Add(graphData);

					previousAppName = row.ApplicationName;
				}

				// Every row, including the first row of a group, adds its state and interval to
				// the current group.
				graphData.AddApplicationRow(row.State, row.StartTime, row.EndTime);
			}

			if (graphData != null)
			{
				graphData.CompleteApplication();
			}

			return graphDataArrayList;
		}
	}
}
