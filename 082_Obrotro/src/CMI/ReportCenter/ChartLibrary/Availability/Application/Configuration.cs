/*
 * Loads the application availability chart settings from its XML file through the base constructor
 * and exposes three status colors as read-only properties. The field initializers give green, red
 * and gray as starting values, and each is passed by ref to ConfigurationBase.ReadColor.
 */
namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application
{
	using System;
	using System.Data;
	using System.Drawing;

	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	internal class Configuration : Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Configuration
	{
		#region members
		private Color m_AvailableColor = Color.Green;
		private Color m_UnavailableColor = Color.Red;
		private Color m_UnknownColor = Color.Gray;
		#endregion members

		#region constructors
		public Configuration(): base("ApplicationAvailabilityChartConfig.xml")
		{
			// If the dataset is missing or has another name, the colors keep their defaults and no
			// fonts are read.
			if (m_DataSet != null && m_DataSet.DataSetName.Equals("ApplicationAvailabilityChartConfig"))
			{
				if (m_DataSet.Tables.Contains("Config"))
				{
					DataTable configtable = m_DataSet.Tables["Config"];
					// An empty Config table skips the colors and ParseConfig, but fonts are still
					// read below.
					if (configtable.Rows.Count > 0)
					{
						DataRow row = configtable.Rows[0];

						ConfigurationBase.ReadColor (row, "AvailableColor", ref m_AvailableColor);
						ConfigurationBase.ReadColor (row, "UnavailableColor", ref m_UnavailableColor);
						ConfigurationBase.ReadColor (row, "UnknownColor", ref m_UnknownColor);

						ParseConfig(row);
					}
				}

				if (m_DataSet.Tables.Contains ("Font"))
				{
					ReadFonts (m_DataSet.Tables["Font"]);
				}
			}
		}
		#endregion constructors

		#region properties
		public Color AvailableColor
		{
			get
			{
				return m_AvailableColor;
			}
		}

		public Color UnavailableColor
		{
			get
			{
				return m_UnavailableColor;
			}
		}

		public Color UnknownColor
		{
			get
			{
				return m_UnknownColor;
			}
		}

		#endregion properties
	}
}
