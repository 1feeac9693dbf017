/*
 * Wraps a DataTable with the names of its time and count columns. RowCount gives the table's row
 * count, and Sample reads one row as a DateTime and a double.
 */
using System;
using System.Data;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions
{
    public class GraphData
    {
        public GraphData(DataTable connections, String timeColumn, string countColumn)
        {
            m_Connections = connections;
            m_TimeColumnName = timeColumn;
            m_CountColumnName = countColumn;
        }

        public int RowCount
        {
            get{ return m_Connections.Rows.Count; }
        }

        public void Sample(int index, out DateTime time, out double count)
        {
            DataRow row = m_Connections.Rows[index];

            time = (DateTime)row[m_TimeColumnName];
            count = Convert.ToDouble( row[m_CountColumnName] );
        }
        
        DataTable m_Connections;
        String m_TimeColumnName;
        String m_CountColumnName;
    }
}
