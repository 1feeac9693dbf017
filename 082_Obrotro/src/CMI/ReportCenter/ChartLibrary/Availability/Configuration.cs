/*
 * Holds the chart settings shared by availability configurations, each field starting with a
 * built-in default. Subclasses pass a configuration file name to ConfigurationBase, then call
 * ParseConfig on a settings row and ReadFonts on a font table. The values are exposed only through
 * read-only properties.
 */
using System.Data;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability
{
	internal abstract class Configuration : ConfigurationBase
	{
		private bool m_RotateTextByDefault=false;
		private Color m_FailedSlaLabelColor =Color.Red;
		private int  m_DefaultGridWidth = 400;
		private int m_DefaultBarHeight = 30;
		private string m_DateFormat="d";
		private string m_TimeFormat="t";
		private string m_DateTimeFormat="g";
		private int m_PreferedTicks=8;
		private float m_TextRotationAngle=35;
		private Font m_ChartFont =new Font("Arial", 10);
		private bool m_VerticalGridLinesOn=true;
		private Color m_VerticalGridLineColor=Color.LightGray;

		private bool m_ShowBorders=true;
		private Color m_BorderColor=Color.Black;

		protected Configuration( string configFileName) : base(configFileName)
		{
		}

		/// <summary>
		/// Each reader gets its field by ref, so a field keeps its default when the reader leaves
		/// it unchanged. The integer and float readers also get lower and upper bounds, such as 20
		/// and 1000 for the grid width. DateTimeFormat is not read here, so it always returns "g".
		/// </summary>
		protected void ParseConfig( DataRow row)
		{
			ReadColor( row, "FailedSlaLabelColor", ref m_FailedSlaLabelColor );

			ReadInt( row, "DefaultGridWidth", 20 , 1000, ref m_DefaultGridWidth );
			ReadInt( row, "DefaultBarHeight", 15 , 100, ref m_DefaultBarHeight );
			ReadString( row, "DateFormat", ref m_DateFormat );
			ReadString( row, "TimeFormat", ref m_TimeFormat );
			ReadInt( row, "PreferedTicks", 2 , 100, ref m_PreferedTicks ); 
			ReadFloat( row, "TextRotationAngle", 0f, 90f, ref m_TextRotationAngle );
			ReadBool( row, "RotateTextByDefault", ref m_RotateTextByDefault );

			ReadBool( row, "VerticalGridLinesOn", ref m_VerticalGridLinesOn );
			ReadColor( row, "VerticalGridLineColor", ref m_VerticalGridLineColor );

			ReadBool( row, "ShowBorders", ref m_ShowBorders );
			ReadColor( row, "BorderColor", ref m_BorderColor );
		}

		/// <summary>
		/// Only the first row of the table is used; an empty table keeps the Arial 10 default.
		/// </summary>
		protected void ReadFonts(DataTable table)
		{
			if(table.Rows.Count>0)
				ReadFont(table.Rows[0], ref m_ChartFont);
		}

		#region Public Accessors

		public Color FailedSlaLabelColor
		{
			get
			{
				return m_FailedSlaLabelColor;
			}
		}


		public int DefaultGridWidth
		{
			get
			{
				return m_DefaultGridWidth;
			}
		}

		public int DefaultBarHeight
		{
			get
			{
				return m_DefaultBarHeight;
			}
		}


		public string DateFormat
		{
			get
			{
				return m_DateFormat;
			}
		}

		public string TimeFormat
		{
			get
			{
				return m_TimeFormat;
			}

		}

		public string DateTimeFormat
		{
			get
			{
				return m_DateTimeFormat;
			}

		}


		public int PreferedTicks
		{
			get
			{
				return m_PreferedTicks;
			}
		}

		public float TextRotationAngle
		{
			get
			{
				return m_TextRotationAngle;
			}
		}

		public bool RotateTextByDefault
		{
			get
			{
				return m_RotateTextByDefault;
			}
		}

		/// <summary>
		/// Returns the stored Font itself rather than a copy.
		/// </summary>
		public Font ChartFont
		{
			get
			{
				return m_ChartFont;
			}
		}


		public bool VerticalGridLinesOn
		{
			get
			{
				return m_VerticalGridLinesOn;
			}
		}



		public Color VerticalGridLineColor
		{
			get
			{
				return m_VerticalGridLineColor;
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
		#endregion
	}
}
