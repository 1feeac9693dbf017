using System;
using System.Collections;
using System.Data;
using System.Drawing;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ApplicationUsage
{
    /// <summary>
    /// Supplies configuration data for ApplicationUsageChart. This information may be set via the config files.
    /// </summary>
    internal class Configuration : ConfigurationBase
    {
        private ArrayList m_ColorTable = new ArrayList();

        private int m_ChartHeight = 300;
        private int m_BarHeight = 30;
        private int m_MinBarHeight = 5;
        private int m_MaxWidth = 500;

        private Font m_ChartFont = new Font("Arial", 10);

        private string m_DateTimeFormat = "g";
        private int m_PreferedTicks = 8;
        private bool m_VerticalGridLinesOn = true;
        private Color m_VerticalGridLineColor = Color.LightGray;
        private bool m_ShowBorders = true;
        private Color m_BorderColor = Color.Black;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// The constructor will attempt to load defaults from the Configuration file called
        /// ApplicationUsageChartConfig.xml. If the file is not found or the dataset it contains
        /// is not a match then the defaults will be loaded.
        /// </remarks>
        public Configuration()
        : base("ApplicationUsageChartConfig.xml")
        {
            // ReadXml takes DataSetName from the root element, so a file with another root leaves
            // every default in place.
            if (m_DataSet != null && m_DataSet.DataSetName.Equals("ApplicationUsageChartConfig"))
            {
                if (m_DataSet.Tables.Contains("ColorTable"))
                {
                    DataTable colorTable = m_DataSet.Tables["ColorTable"];

                    Color color;

                    // Rows with unreadable colours are skipped, shifting later entries to lower
                    // indices.
                    foreach (DataRow row in colorTable.Rows)
                    {
                        color = Color.Black;

                        if (ReadColor(row, "Color", ref color))
                        {
                            m_ColorTable.Add(color);
                        }
                    }
                }

                if (m_DataSet.Tables.Contains("Config"))
                {
                    DataTable configTable = m_DataSet.Tables["Config"];

                    if (configTable.Rows.Count > 0)
                    {
                        DataRow configRow = configTable.Rows[0];


                        ReadInt(configRow, "ChartHeight", 50, 1000, ref m_ChartHeight);
                        ReadInt(configRow, "BarHeight", 3, 50, ref m_BarHeight);
                        ReadInt(configRow, "MinBarHeight", 3, 50, ref m_MinBarHeight);
                        // Applied after both heights are read so the minimum never exceeds the bar
                        // height.
                        if (m_MinBarHeight > m_BarHeight)
                            m_MinBarHeight = m_BarHeight;
                        ReadInt(configRow, "MaxWidth", 50, 1000, ref m_MaxWidth);

                        ReadString(configRow, "DateTimeFormat", ref m_DateTimeFormat);
                        // A minimum of 2 is required because the day tick loop only ends below the
                        // preferred count.
                        ReadInt(configRow, "PreferedTicks", 2, 100, ref m_PreferedTicks);
                        ReadBool(configRow, "VerticalGridLinesOn", ref m_VerticalGridLinesOn);
                        ReadColor(configRow, "VerticalGridLineColor", ref m_VerticalGridLineColor);
                        ReadBool(configRow, "ShowBorders", ref m_ShowBorders);

                        ReadColor(configRow, "BorderColor", ref m_BorderColor);
                    }
                }

                if (m_DataSet.Tables.Contains("Font"))
                {
                    DataTable fontTable = m_DataSet.Tables["Font"];

                    if (fontTable.Rows.Count > 0)
                    {
                        ReadFont(fontTable.Rows[0], ref m_ChartFont);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether a color table has been loaded from the configuration file.
        /// </summary>
        public bool HasColorTable
        {
            get
            {
                return m_ColorTable.Count > 0;
            }
        }

        /// <summary>
        /// Retrieves the indexed color table entry for a data series.
        /// </summary>
        /// <remarks>
        /// The color table is wrapped such that indices that exceed the table size will fold back into the table.
        /// e.g. if indexing a 16 color table then index 17 is the same as index 1.
        /// </remarks>
        /// <param name="index">The index into the color table. This value will be wrapped if necessary.</param>
        /// <param name="applicationCount">The number of applications being plotted, this may affect colors selected.</param>
        /// <returns>The requested color.</returns>
        public Color GetColor(int index, int applicationCount)
        {
            // The table is read in groups: entry 0 for one application, 1–2 for two, 3–5 for
            // three, 6–9 for four, and 10–25 for more. For example, index 17 with five
            // applications gives 17 % 16 + 10 = 11.
            int iAppIndex;

            if (applicationCount == 1)
                iAppIndex = 0;
            else if (applicationCount == 2)
                iAppIndex = (index % 2) + 1;
            else if (applicationCount == 3)
                iAppIndex = (index % 3) + 3;
            else if (applicationCount == 4)
                iAppIndex = (index % 4) + 6;
            else	// more than 4
                iAppIndex = (index % 16) + 10;


            // If the group lies beyond the table, the index wraps the whole table instead, so five
            // applications, index 3 and an 8-entry table give entry 3.
            if (iAppIndex < m_ColorTable.Count)
                return (Color)m_ColorTable[iAppIndex];

            // An empty table throws DivideByZeroException here, so check HasColorTable first.
            return (Color)m_ColorTable[index % m_ColorTable.Count];
        }

        /// <summary>
        /// Retrieves the height of a bar.
        /// </summary>
        public int BarHeight
        {
            get
            {
                return m_BarHeight;
            }
        }

        public int MinBarHeight
        {
            get
            {
                return m_MinBarHeight;
            }
        }

        public int ChartHeight
        {
            get
            {
                return m_ChartHeight;
            }
        }
        public int MaxWidth
        {
            get { return m_MaxWidth; }
        }
        /// <summary>
        /// The default "g" is the .NET general short date and short time pattern.
        /// </summary>
        public string DateTimeFormat { get { return m_DateTimeFormat; } }

        /// <summary>
        /// Retrieves the preferred number of major ticks for a date/time axis.
        /// </summary>
        /// <remarks>
        /// The actual number of ticks may differ depending on the data range.
        /// </remarks>
        public int PreferedTicks { get { return m_PreferedTicks; } }

        /// <summary>
        /// Retrieves the default font to use for the chart.
        /// </summary>
        public Font ChartFont { get { return m_ChartFont; } }

        /// <summary>
        /// Indicates whether vertical grid lines should be displayed.
        /// </summary>
        public bool VerticalGridLinesOn { get { return m_VerticalGridLinesOn; } }

        /// <summary>
        /// Retrieves the color of vertical grid lines.
        /// </summary>
        public Color VerticalGridLineColor { get { return m_VerticalGridLineColor; } }

        public bool ShowBorders { get { return m_ShowBorders; } }

        public Color BorderColor { get { return m_BorderColor; } }
    }
}
