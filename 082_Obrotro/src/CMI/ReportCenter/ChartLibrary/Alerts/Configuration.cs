/*
 * Loads the pie settings for the alerts chart from the XML file named in the base constructor and
 * exposes them read-only. The constructor runs once, after the base has filled m_DataSet. Each
 * field keeps its default unless the data set is named "AlertsChart1Config" and holds the matching
 * table and column. Graph reads the pie size, start position, rotation, borders and font when it
 * builds. It checks HasColorTable before calling GetColor, so slices and legend entries take
 * colours from the same table.
 */
using System;
using System.Collections;
using System.Data;
using SolvoTro.IxsaVex.Charting;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Alerts
{
	internal class Configuration : ConfigurationBase
	{
		/// <summary>
		/// Colours in the row order of the ColorTable table. A row whose Color value does not read
		/// adds nothing, so every later colour moves up one index.
		/// </summary>
		private ArrayList m_ColorTable = new ArrayList();
		private Font m_ChartFont = new Font("Arial", 10);
		private int m_PieSize = 500;
		private int m_PiePercentage = 90;
		private PolarAxisPositionType m_Start = PolarAxisPositionType.Right;
		/// <summary>
		/// Stays at the enum's default value unless a recognised Rotation string is read.
		/// </summary>
		private RotationDirection m_Rotation;
		private bool m_ShowBorders = true;
		private Color m_BorderColor = Color.Black;

		public Configuration() : base("AlertsChartConfig.xml")
		{
			// We have read the general config 

			if (m_DataSet != null)
			{
				// A data set with any other name leaves every field at its default.
				if (m_DataSet.DataSetName.Equals("AlertsChart1Config"))
				{
					// Read colors
					if (m_DataSet.Tables.Contains("ColorTable"))
					{
						DataTable colorTableTable = m_DataSet.Tables["ColorTable"];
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
							DataRow configRow = configTable.Rows[0];
							// Only the first Config row is read. The two numbers are the lower and
							// upper bounds handed to the base reader for each integer.
							ReadInt(configRow, "PieSize", 10, 1000, ref m_PieSize);
							ReadInt(configRow, "PiePercent", 10, 100, ref m_PiePercentage);
							ReadBool(configRow, "ShowBorders", ref m_ShowBorders);
							ReadColor(configRow, "BorderColor", ref m_BorderColor);

							string direction = null;

							// Unrecognised text falls through to Right, which is also the field
							// default.
							if (ReadString(configRow, "StartPosition", ref direction))
							{
								switch (direction.ToLower())
								{
									case "top":
										m_Start = PolarAxisPositionType.Top;
										break;
									case "left":
										m_Start = PolarAxisPositionType.Left;
										break;
									case "bottom":
										m_Start = PolarAxisPositionType.Bottom;
										break;
									case "right":
									default:
										m_Start = PolarAxisPositionType.Right;
										break;
								}
							}

							// direction is reused from the start-position read. Any text other
							// than the two rotation names leaves m_Rotation unchanged.
							if (ReadString(configRow, "Rotation", ref direction))
							{
								switch (direction.ToLower())
								{
									case "clockwise":
										m_Rotation = RotationDirection.Clockwise;
										break;
									case "counterclockwise":
										m_Rotation = RotationDirection.CounterClockwise;
										break;
								}
							}
						}
					}

					//Read Font
					if (m_DataSet.Tables.Contains("Font"))
					{
						DataTable fontTable = m_DataSet.Tables["Font"];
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
		/// Maps a slice index to a colour, giving each chart size its own block of table slots. One
		/// item uses slot 0, two use 1 and 2, three use 3 to 5, four use 6 to 9, and more cycle
		/// through 10 to 25. Example: applicationCount 3 and index 4 give r = 4 % 3 + 3 = 4. With
		/// only two colours configured, r is out of range and the fallback returns entry 4 % 2 = 0.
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

			if (r < m_ColorTable.Count) 
			{
				return (Color)m_ColorTable[r];
			}
			else
			{
				return (Color)m_ColorTable[index%m_ColorTable.Count];
			}

			}

		public int PieSize 
		{
			get { return m_PieSize; }
		}

		public int PiePercentage 
		{
			get { return m_PiePercentage; }
		}

		public PolarAxisPositionType StartPosition
		{
			get	{ return m_Start; }
		}

		public RotationDirection RotationDirection
		{
			get	{ return m_Rotation; }
		}

		public Font ChartFont
		{
			get { return m_ChartFont; }
		}

		public bool ShowBorders
		{
			get { return m_ShowBorders; }
		}

		public Color BorderColor
		{
			get { return m_BorderColor; }
		}

	}
}
