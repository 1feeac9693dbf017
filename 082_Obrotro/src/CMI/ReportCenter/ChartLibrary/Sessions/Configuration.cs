/*
 * Reads optional chart settings from the first row of a "Config" table and a font from the first
 * row of a "Font" table. The dataset is the base class's m_DataSet, and it is read only when its
 * name matches the name the subclass passes in. Field initializers run before the base
 * constructor, so each setting already holds its default, and a skipped read leaves it there. The
 * read-only properties return the resulting values.
 */
using System;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	internal abstract class Configuration : ConfigurationBase
	{
		/// <summary>
		/// Subclasses supply the config file, which goes to the base class, and the dataset name
		/// they expect.
		/// </summary>
		public Configuration(string configFileName, string dataSetName) : base(configFileName)
		{
			// If the dataset is missing or has another name, every setting keeps its default.
			if ((m_DataSet != null) && (m_DataSet.DataSetName.Equals(dataSetName)))
			{
				// read the configs
				if (m_DataSet.Tables.Contains("Config"))
				{
					System.Data.DataTable configTable = m_DataSet.Tables["Config"];
					if(configTable.Rows.Count > 0)
					{
						// Only the first row is read; any extra rows are ignored.
						System.Data.DataRow configRow = configTable.Rows[0];

						// read the settings
						ReadInt(configRow, "GridWidth", 20, 1000, ref m_GridWidth);
						ReadInt(configRow, "GridHeight", 20, 1000, ref m_GridHeight);
						ReadColor(configRow, "ScatterColor", ref m_ScatterColor);
						ReadColor(configRow, "TrendColor", ref m_TrendColor);
						ReadInt(configRow, "ScatterSize", 1, 100, ref m_ScatterSize);
						ReadInt(configRow, "AxisXPreferedTicks", 2, 100, ref m_AxisXPreferedTicks);
						ReadInt(configRow, "AxisYPreferedTicks", 2, 100, ref m_AxisYPreferedTicks);
						// The angle is passed a range of 0 to 90.
						ReadFloat(configRow, "TextRotationAngle", 0.0f, 90.00f, ref m_TextRotationAngle);
						ReadBool(configRow, "RotateTextByDefault", ref m_RotateTextByDefault);
						// The defaults "d", "t" and "g" are the standard .NET short date, short
						// time and general short date/time patterns.
						ReadString(configRow, "DateFormat", ref m_DateFormat);
						ReadString(configRow, "TimeFormat", ref m_TimeFormat);
						ReadString(configRow, "DateTimeFormat", ref m_DateTimeFormat);
						ReadBool(configRow, "VerticalGridLinesOn", ref m_VerticalGridLinesOn);
						ReadColor(configRow, "VerticalGridLineColor", ref m_VerticalGridLineColor);
						ReadBool(configRow, "HorizontalGridLinesOn", ref m_HorizontalGridLinesOn);
						ReadColor(configRow, "HorizontalGridLineColor", ref m_HorizontalGridLineColor);
					}
				}

				// read the fonts
				if (m_DataSet.Tables.Contains("Font"))
				{
					// The font table is checked separately, so a font can be read even when there
					// is no Config table.
					System.Data.DataTable fontTable = m_DataSet.Tables["Font"];
					if(fontTable.Rows.Count > 0)
					{
						ReadFont(fontTable.Rows[0], ref m_ChartFont);
					}
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		// Public bodies
		public Color ScatterColor
		{
			get {return m_ScatterColor;}
		}
		public int  ScatterSize
		{
			get {return m_ScatterSize;}
		}

		public Color TrendColor
		{
			get {return m_TrendColor;}
		}

		public int AxisXPreferedTicks
		{
			get {return m_AxisXPreferedTicks;}
		}
		
		public int AxisYPreferedTicks
		{
			get {return m_AxisYPreferedTicks;}
		}

		public int GridWidth
		{
			get {return m_GridWidth;}
		}

		public int GridHeight
		{
			get {return m_GridHeight;}
		}

		public float TextRotationAngle
		{
			get {return m_TextRotationAngle;}
		}
		public bool RotateTextByDefault
		{
			get {return m_RotateTextByDefault;}
		}

		public string DateFormat
		{
			get {return m_DateFormat;}
		}

		public string TimeFormat
		{
			get {return m_TimeFormat;}
		}

		public string DateTimeFormat
		{
			get {return m_DateTimeFormat;}
		}

		/// <summary>
		/// Returns the stored Font instance itself, not a copy.
		/// </summary>
		public Font ChartFont
		{
			get {return m_ChartFont;}
		}

		public bool VerticalGridLinesOn
		{
			get {return m_VerticalGridLinesOn;}
		}

		public Color VerticalGridLineColor
		{
			get {return m_VerticalGridLineColor;}
		}

		public bool HorizontalGridLinesOn
		{
			get {return m_HorizontalGridLinesOn;}
		}

		public Color HorizontalGridLineColor
		{
			get {return m_HorizontalGridLineColor;}
		}


		////////////////////////////////////////////////////////////////////////
		// Private fields
		private Color m_ScatterColor = Color.Red;
		/// <summary>
		/// These defaults apply whenever the constructor reads nothing for a setting.
		/// </summary>
		private Color m_TrendColor = Color.Black;
		private Font  m_ChartFont = new Font ("Arial", 10);
		private int m_GridWidth = 350;
		private int m_GridHeight = 300;
		private int m_AxisXPreferedTicks = 8;
		private int m_AxisYPreferedTicks = 8;
		private float  m_TextRotationAngle = 35.0f;
		private bool m_RotateTextByDefault = false;
		private string m_DateFormat = "d";
		private string m_TimeFormat = "t";
		private string m_DateTimeFormat = "g";
		private int m_ScatterSize = 8;
		private bool m_VerticalGridLinesOn = true;
		private Color m_VerticalGridLineColor = Color.LightGray;
		private bool m_HorizontalGridLinesOn = true;
		private Color m_HorizontalGridLineColor = Color.LightGray;
	}
}
