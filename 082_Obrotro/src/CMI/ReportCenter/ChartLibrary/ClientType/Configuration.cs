/*
 * Loads pie chart settings from ClientTypeChartConfig.xml when the data set has the expected name.
 * The settings are an ordered colour table, the pie size and percentage, borders, start position,
 * rotation direction and a font, and fields keep their defaults where nothing is read. GetColor
 * maps a slice index and a slice count into a block of the colour table, with a fallback for short
 * tables.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;

using SolvoTro.IxsaVex.Charting;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ClientType
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	internal class Configuration : ConfigurationBase
	{
		/// <summary>
		/// Has no initializer, so it keeps the enum's default value unless a recognised Rotation
		/// value is read.
		/// </summary>
		private RotationDirection m_Rotation;
		/// <summary>
		/// Row order matters because GetColor picks colours by position.
		/// </summary>
		private ArrayList m_ColorTable = new ArrayList();
		private Font m_ChartFont = new Font("Arial", 10);
		/// <summary>
		/// The defaults stay in place unless ReadInt replaces them; ReadInt receives the bounds 10
		/// to 1000 for the size and 10 to 100 for the percentage.
		/// </summary>
		private int m_PieSize = 500;
		private int m_PiePercentage = 90;
		private PolarAxisPositionType m_Start =
			PolarAxisPositionType.Right;
		private bool m_ShowBorders = true;
		private Color m_BorderColor = Color.Black;


		public Configuration() : base("ClientTypeChartConfig.xml")
		{
			if (m_DataSet != null && m_DataSet.DataSetName.Equals("ClientTypeChartConfig"))
			{
				if (m_DataSet.Tables.Contains("ColorTable"))
				{
					DataTable table = m_DataSet.Tables["ColorTable"];
					Color color;

					foreach (DataRow row in table.Rows)
					{
						// Reset to black before each row; a colour is added only when ReadColor
						// reports success, so unreadable rows shift later colours down.
						color = Color.Black;
						if (ReadColor(row, "Color", ref color))
						{
							m_ColorTable.Add(color);
						}
					}
				}

				if (m_DataSet.Tables.Contains("Config"))
				{
					DataTable table = m_DataSet.Tables["Config"];

					if (table.Rows.Count > 0)
					{
						DataRow row = table.Rows[0];

						ReadInt(row, "PieSize", 10, 1000, ref m_PieSize);
						ReadInt(row, "PiePercent", 10, 100, ref m_PiePercentage);
						ReadBool(row, "ShowBorders", ref m_ShowBorders);
						ReadColor(row, "BorderColor", ref m_BorderColor);

						string buffer = null;
						if (ReadString(row, "StartPosition", ref buffer))
						{
							// Matching ignores case, and any unrecognised text falls back to
							// Right.
							switch (buffer.ToLower())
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

								default:
									m_Start = PolarAxisPositionType.Right;
									break;
							}
						}

						if (ReadString(row, "Rotation", ref buffer))
						{
							switch (buffer.ToLower())
							{
								case "clockwise":
									m_Rotation = RotationDirection.Clockwise;
									break;

								case "counterclockwise":
									m_Rotation = RotationDirection.CounterClockwise;
									break;

								// An unrecognised rotation leaves the current value unchanged.
								default:
									break;
							}
						}
					}
				}

				if (m_DataSet.Tables.Contains("Font"))
				{
					DataTable table = m_DataSet.Tables["Font"];

					if (table.Rows.Count > 0)
					{
						// Only the first Font row is used.
						ReadFont(table.Rows[0], ref m_ChartFont);
					}
				}
			}
		}


		/// <summary>
		/// The fallback in GetColor divides by the table size, so an empty table makes GetColor
		/// throw DivideByZeroException.
		/// </summary>
		public bool HasColorTable
		{
			get
			{
				return m_ColorTable.Count > 0;
			}
		}


		/// <summary>
		/// Picks a colour from a block that depends on the slice count. One slice uses entry 0, two
		/// use 1 to 2, three use 3 to 5, four use 6 to 9, and more use 10 to 25. For example, index
		/// 5 with a count of 3 gives 5 % 3 + 3 = 5. If the table has only 4 colours, entry 5 is out
		/// of range, so the fallback 5 % 4 gives entry 1.
		/// </summary>
		public Color GetColor(int index, int applicationCount)
		{
			int colorIndex;

			switch (applicationCount)
			{
				case 1:
					colorIndex = 0;
					break;

				case 2:
					colorIndex = (index % 2) + 1;
					break;

				case 3:
					colorIndex = (index % 3) + 3;
					break;

				case 4:
					colorIndex = (index % 4) + 6;
					break;

				default:
					colorIndex = (index % 16) + 10;
					break;
			}

			if (colorIndex < m_ColorTable.Count)
			{
				return (Color)m_ColorTable[colorIndex];
			}
			else
			{
				return (Color)m_ColorTable[index % m_ColorTable.Count];
			}
		}


		public int PieSize
		{
			get
			{
				return m_PieSize;
			}
		}


		public int PiePercentage
		{
			get
			{
				return m_PiePercentage;
			}
		}


		public PolarAxisPositionType StartPosition
		{
			get
			{
				return m_Start;
			}
		}


		public RotationDirection RotationDirection
		{
			get
			{
				return m_Rotation;
			}
		}


		public Font ChartFont
		{
			get
			{
				return m_ChartFont;
			}
		}

		public bool ShowBorders
		{
			get
			{
				return m_ShowBorders;
			}
		}

		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
		}
	}
}
