/*
 * Reads a server-availability XML report in which each Chart row is a single timestamped event. It
 * hands the rows to the inherited Generate overload. ParseRecordSetDataToGraphData first derives
 * each event's end time from the next row for the same server, or from the report end. It then
 * groups consecutive rows by server into GraphData and leaves end-of-data markers unplotted.
 * Series colours cycle through up, scheduled-down and unscheduled-down, following the EventType
 * numbering, and the legend lists the same three colours.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Collections;

using SolvoTro.IxsaVex.Charting;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Server
{
	/// <summary>
	/// Summary description for Graph.
	/// </summary>
	public class Graph : GraphBase
	{
		private const string Prefix = "SA_";

		public Graph() : base(Prefix)
		{
			m_Configuration = new Configuration();
		}


		/// <summary>
		/// Renders only when ParseXml returns true; failures produce no file and no exception.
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
				int serverColumn, eventColumn, timeColumn, percentAvailableColumn;

				// Rewinds before reading; a stream that cannot seek throws, and that ends in
				// false.
				inputStream.Seek(0, System.IO.SeekOrigin.Begin);

				System.Data.DataSet ds = new System.Data.DataSet();
				// Column types come from the inline schema. EventCode must be typed as short for
				// the cast below, and a wrong type throws and is caught.
				ds.ReadXml(inputStream, System.Data.XmlReadMode.ReadSchema);

				// Process the rest items.
				if (ds != null && ds.DataSetName.Equals("server-availability-output") &&
					ds.Tables.Contains("report-parameters") && ds.Tables.Contains("Chart"))
				{
					// verify that we only have one result in the tables
					dataTable = ds.Tables["report-parameters"];
					// Exactly one parameter row is required.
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

							dataTable = ds.Tables["Chart"];
							// An empty Chart table returns false.
							if (dataTable.Rows.Count > 0)
							{
								serverColumn = dataTable.Columns.IndexOf("ServerName");
								eventColumn = dataTable.Columns.IndexOf("EventCode");
								timeColumn = dataTable.Columns.IndexOf("EventTime");
								percentAvailableColumn = dataTable.Columns.IndexOf("PercentAvailable");

								// When any of the four columns is missing, no rows are added, yet
								// the method still returns true, so Generate runs with an empty
								// list.
								if (serverColumn != -1 && eventColumn != -1 && timeColumn != -1 &&
									percentAvailableColumn != -1)
								{
									foreach (System.Data.DataRow row in dataTable.Rows)
									{
										// RowData throws for an empty server name, a negative
										// percentage or an event code outside 0 to 3. The catch
										// turns that into false for the whole report.
										rowData.Add(new RowData((string)row[serverColumn],
											(DateTime)row[timeColumn], (short)row[eventColumn],
											(double)row[percentAvailableColumn]));
									}
								}

								return true;
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}

			return false;
		}


		protected override void SetSeriesColors(int seriesCount)
		{
			// Series 0 is not coloured: i = 1 gets the up colour, 2 scheduled-down, 3
			// unscheduled-down, and 4 starts over.
			for (int i = 1; i < seriesCount; ++i)
			{
				SeriesDrawing sDrawing = m_GSChart.Chart.GetSeriesDrawing(i);

				switch ((i - 1) % 3)
				{
					case 0:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).ServerUpColor;
						break;

					case 1:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).ScheduledDownColor;
						break;

					case 2:
						sDrawing.MarkerFill.Color = ((Configuration)ConfigurationBase).UnscheduledDownColor;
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

			legendItems.Add(new Legend.LegendItem(LocaleString("$ServerUP"), 
				((Configuration)ConfigurationBase).ServerUpColor));
			legendItems.Add(new Legend.LegendItem(LocaleString("$ScheduledDown"),
				((Configuration)ConfigurationBase).ScheduledDownColor));
			legendItems.Add(new Legend.LegendItem(LocaleString("$UnscheduledDown"),
				((Configuration)ConfigurationBase).UnscheduledDownColor));

			Legend legend = new Legend(m_Graphics);
			return legend.GetLegend(legendItems, m_GSChart.Chart.Legend.TextFormat.Font);
		}


		/// <summary>
		/// Expects rows ordered by server and then by time, because both passes only compare
		/// neighbouring rows.
		/// </summary>
		public override ArrayList ParseRecordSetDataToGraphData(ArrayList data, DateTime reportStart,
			DateTime reportEnd)
		{
			ArrayList graphDataArrayList = new ArrayList();
			string previousServerName = null;
			GraphData graphData = null;

			// scan the data to determine the end time of each event
			for (int i = 0; i < data.Count; ++i)
			{
				// This first pass writes EventEndTime into the RowData objects in data in place.
				RowData row = (RowData)data[i];

                if (i+1 < data.Count)
				{
					RowData nextRow = (RowData)data[i+1];

					if (row.ServerName.Equals(nextRow.ServerName))
					{
						// For example, server A up at 08:00 and scheduled down at 10:00, followed
						// by server B at 09:00, gives A's up event an end of 10:00, while A's down
						// event and B's event end at reportEnd.
						row.EventEndTime = nextRow.EventStartTime;
					}
					else
					{
						row.EventEndTime = reportEnd;
					}
				}
				else
				{
					row.EventEndTime = reportEnd;
				}
			}

			foreach (RowData row in data)
			{
				// A group starts whenever the name changes and takes its SLA percentage from its
				// first row. A server split across non-adjacent runs produces two entries.
				if (!row.ServerName.Equals(previousServerName))
				{
					if (graphData != null)
					{
						// Closes the finished group before the next one starts; the last group is
						// closed after the loop.
						graphData.CompleteServer();
					}

					graphData = new GraphData(row.ServerName, row.SlaPercentage, reportStart, reportEnd);
					graphDataArrayList.Add(graphData);

					previousServerName = row.ServerName;
				}

				// skip end of data time stamps
				if (row.Event != RowData.EventType.EndOfDataTimeStamp)
				{
					graphData.AddServerRow(row.Event, row.EventStartTime, row.EventEndTime);
				}
			}

			if (graphData != null)
			{
				graphData.CompleteServer();
			}

			return graphDataArrayList;
		}
	}
}
