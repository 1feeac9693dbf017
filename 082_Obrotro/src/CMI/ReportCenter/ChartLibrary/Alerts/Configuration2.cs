/*
 * Loads the settings of a second, grid-based alerts chart from its own XML file and exposes them
 * read-only. These cover grid size, preferred tick counts, date and time format strings, text
 * rotation, grid lines, borders, plot colour, colours and font. The constructor reads them after
 * the base has filled m_DataSet, and only when the data set is named "AlertsChart2Config". In
 * every other case each field keeps the default set in its declaration. GetColor picks table
 * colours with the same slot scheme as Configuration.
 */
using System;
using System.Collections;
using System.Data;
using SolvoTro.IxsaVex.Charting;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Alerts
{
	internal class Configuration2 : ConfigurationBase
	{
		/// <summary>
		/// Defaults to false until a RotateTextByDefault value is read.
		/// </summary>
		private bool m_RotateTextByDefault;
		private ArrayList m_ColorTable = new ArrayList();
		private Font m_ChartFont = new Font("Arial", 10);
		private bool m_ShowBorders = true;
		private Color m_BorderColor = Color.Black;
		private Color m_PlotColor = Color.Black;
		private int m_GridWidth = 600;
		private int m_GridHeight = 400;
		/// <summary>
		/// These defaults are standard .NET date and time format specifiers: "d" is short date, "t"
		/// is short time and "g" is general date with short time. They hold until the Config row
		/// supplies other strings.
		/// </summary>
		private string m_DateFormat = "d";
		private string m_TimeFormat = "t";
		private string m_DateTimeFormat = "g";
		/// <summary>
		/// Default tick counts. Configured values are read with the bounds 2 and 100.
		/// </summary>
		private int m_AxisXPreferedTicks = 8;
		private int m_AxisYPreferedTicks = 5;
		/// <summary>
		/// Angle in degrees. Configured values are read with the bounds 0 and 90.
		/// </summary>
		private float m_TextRotationAngle = 35f;
		private bool m_VerticalGridLinesOn = true;	
		private Color m_VerticalGridLineColor = Color.LightGray;
		private bool m_HorizontalGridLinesOn = true;
		private Color m_HorizontalGridLineColor = Color.LightGray;

		public Configuration2() : base("AlertsChart2Config.xml")
		{
			// We have read the general config 

			if (m_DataSet != null)
			{
				// Any other data set name leaves all fields at their defaults.
				if (m_DataSet.DataSetName.Equals("AlertsChart2Config"))
				{
					// Read colors
					if (m_DataSet.Tables.Contains("ColorTable"))
					{
						DataTable colorTableTable = m_DataSet.Tables["ColorTable"];
						// Each ColorTable row is tried in order. A row whose colour fails to read
						// adds nothing, so the indices of later colours shift down.
						foreach (DataRow dr in colorTableTable.Rows)
						{
							Color c = Color.Black;
							if (ReadColor(dr, "Color", ref c))
							{
								m_ColorTable.Add(c);
							}
						}
					}

					// Read configuration parameters
					if (m_DataSet.Tables.Contains("Config"))
					{
						DataTable configTable = m_DataSet.Tables["Config"];
						if (configTable.Rows.Count > 0)
						{
							// Only the first Config row is used. Each numeric read passes a lower
							// and an upper bound, for example 20 and 1000 for the grid width and
							// height.
							DataRow configRow = configTable.Rows[0];
							ReadBool(configRow, "ShowBorders", ref m_ShowBorders);
							ReadColor(configRow, "BorderColor", ref m_BorderColor);
							ReadColor(configRow, "PlotColor", ref m_PlotColor);
							ReadInt(configRow, "GridWidth", 20, 1000, ref m_GridWidth);
							ReadInt(configRow, "GridHeight", 20, 1000, ref m_GridHeight);
							// ReadString takes no bounds, so the format strings go through without
							// a range check.
							ReadString(configRow, "DateFormat", ref m_DateFormat);
							ReadString(configRow, "TimeFormat", ref m_TimeFormat);
							ReadString(configRow, "DateTimeFormat", ref m_DateTimeFormat);
							ReadInt(configRow, "AxisXPreferredTicks", 2, 100, ref m_AxisXPreferedTicks);
							ReadInt(configRow, "AxisYPreferredTicks", 2, 100, ref m_AxisYPreferedTicks);
							ReadFloat(configRow, "TextRotationAngle", 0f, 90f, ref m_TextRotationAngle);
							ReadBool(configRow, "RotateTextByDefault", ref m_RotateTextByDefault);

							ReadBool(configRow, "VerticalGridLinesOn", ref m_VerticalGridLinesOn);
							ReadColor(configRow, "VerticalGridLineColor", ref m_VerticalGridLineColor);
							ReadBool(configRow, "HorizontalGridLinesOn", ref m_HorizontalGridLinesOn);
							ReadColor(configRow, "HorizontalGridLineColor", ref m_HorizontalGridLineColor);
						}
					}

					//Read Font
					if (m_DataSet.Tables.Contains("Font"))
					{
						DataTable fontTable = m_DataSet.Tables["Font"];
						// Only the first Font row is used.
						if (fontTable.Rows.Count >0)
						{
							ReadFont(fontTable.Rows[0], ref m_ChartFont);
						}
					}
				}
			}
		}

		public bool HasColorTable
		{
			get 
			{ 
				return m_ColorTable.Count > 0; 
			}
		}

		/// <summary>
		/// One item uses slot 0, two use 1 and 2, three use 3 to 5, four use 6 to 9, and more cycle
		/// through 10 to 25. Example: applicationCount 5 and index 17 give r = 17 % 16 + 10 = 11.
		/// With eight colours that slot is missing, so the fallback returns 17 % 8 = 1.
		/// </summary>
		public Color GetColor(int index, int applicationCount)
		{
			int r = 0;
			switch(applicationCount) 
			{	
				case 1:
					r = 0;
					
					break;

				case 2:
					r = index % 2 + 1;
					break;

				case 3:
					r = index % 3 + 3;
					break;

				case 4:
					r = index % 4 + 6;
					break;

				default:
					r = index % 16 + 10;
					break;
			}

			// The fallback takes the remainder by the table size, so callers must check
			// HasColorTable first.
			if (r < m_ColorTable.Count) 
			{
				return (Color)m_ColorTable[r];
			}
			else
			{
				return (Color)m_ColorTable[index%m_ColorTable.Count];
			}
		}

		public bool ShowBorders
		{
			get { return m_ShowBorders; }
		}

		public Color BorderColor
		{
			get { return m_BorderColor; }
		}

		public Color PlotColor
		{
			get { return m_PlotColor; }
		}

		public int AxisXPreferedTicks
		{
			get { return m_AxisXPreferedTicks; }
		}

		public int AxisYPreferedTicks
		{
			get { return m_AxisYPreferedTicks; }
		}

		public int GridWidth
		{
			get { return m_GridWidth; }
		}

		public int GridHeight
		{
			get { return m_GridHeight; }
		}

		public float TextRotationAngle
		{
			get { return m_TextRotationAngle; }
		}

		public bool RotateTextByDefault
		{
			get { return m_RotateTextByDefault; }
		}

		public string DateFormat
		{
			get { return m_DateFormat; }
		}

		public string TimeFormat
		{
			get { return m_TimeFormat; }
		}

		public string DateTimeFormat
		{
			get { return m_DateTimeFormat; }
		}

		public Font ChartFont
		{
			get { return m_ChartFont; }
		}

		public bool VerticalGridLinesOn
		{
			get { return m_VerticalGridLinesOn; }
		}

		public Color VerticalGridLineColor
		{
			get { return m_VerticalGridLineColor; }
		}

		public bool HorizontalGridLinesOn
		{
			get { return m_HorizontalGridLinesOn; }
		}

		public Color HorizontalGridLineColor
		{
			get { return m_HorizontalGridLineColor; }
		}

	}
}
