/*
 * Loads the server availability chart settings from ServerAvailabilityChartConfig.xml through the
 * base class. It reads only when the loaded data set has the expected name. The first Config row
 * can replace the green, orange and red defaults for up, scheduled-down and unscheduled-down time,
 * and the same row then goes to ParseConfig. A Font table, when present, goes to ReadFonts.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Server
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	internal class Configuration : Availability.Configuration
	{
		/// <summary>
		/// These defaults are used unless the constructor's ReadColor calls replace them.
		/// </summary>
		private Color m_ServerUpColor = Color.Green;
		private Color m_ScheduledDownColor = Color.Orange;
		private Color m_UnscheduledDownColor = Color.Red;

		public Configuration() : base("ServerAvailabilityChartConfig.xml")
		{
			if (m_DataSet != null && m_DataSet.DataSetName.Equals("ServerAvailabilityChartConfig"))
			{
				if (m_DataSet.Tables.Contains("Config"))
				{
					DataTable table = m_DataSet.Tables["Config"];
					if (table.Rows.Count > 0)
					{
						// Only the first Config row is read; any further rows are ignored.
						DataRow row = table.Rows[0];

						ReadColor(row, "ServerUpColor", ref m_ServerUpColor);
						ReadColor(row, "ScheduledDownColor", ref m_ScheduledDownColor);
						ReadColor(row, "UnscheduledDownColor", ref m_UnscheduledDownColor);
						// Remaining settings in the same row are handed to ParseConfig after the
						// three colours are read.
						ParseConfig(row);
					}
				}

				if (m_DataSet.Tables.Contains("Font"))
				{
					ReadFonts(m_DataSet.Tables["Font"]);
				}
			}
		}


		public Color ServerUpColor
		{
			get
			{
				return m_ServerUpColor;
			}
		}

		public Color ScheduledDownColor
		{
			get
			{
				return m_ScheduledDownColor;
			}
		}

		public Color UnscheduledDownColor
		{
			get
			{
				return m_UnscheduledDownColor;
			}
		}
	}
}
