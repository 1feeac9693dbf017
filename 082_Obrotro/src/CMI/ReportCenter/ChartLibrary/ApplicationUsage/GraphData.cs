/*
 * Wraps the ChartTable of an application-usage document and addresses its rows as application by
 * sample. The rows are grouped by application, one row per sample time, and every getter computes
 * a flat row index from that layout.
 */
using System;
using System.Data;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ApplicationUsage
{
	public class GraphData
	{
		private const string c_Application="Application";
		private const string c_SampleTime="SampleTime";
		private const string c_Count="Count";

		private DataTable m_ChartTable=null;

		private int m_ApplicationCount=0;
		private int m_SampleCount=1;

		/// <summary>
		/// SampleCount is the length of the first run of equal Application values. ApplicationCount
		/// is the row count divided by it, so a short trailing group is dropped. Rows A,A,A,B,B,B
		/// give 3 samples and 2 applications, and GetCount(1,2) reads row 5. The table needs at
		/// least one row.
		/// </summary>
		public GraphData(DataTable chartTable)
		{
			m_ChartTable=chartTable;

			string application=m_ChartTable.Rows[0][c_Application].ToString();

			for(int i=1; i<m_ChartTable.Rows.Count; i++)
			{
				if(!application.Equals(m_ChartTable.Rows[i][c_Application]))
					break;
				m_SampleCount++;
			}

			m_ApplicationCount=m_ChartTable.Rows.Count/m_SampleCount;

		}

		public int ApplicationCount
		{
			get
			{
				return m_ApplicationCount;
			}
		}

		public int SampleCount
		{
			get
			{
				return m_SampleCount;
			}
		}

		public double GetCount(int applicationIndex, int sampleIndex)
		{
			return Convert.ToDouble(m_ChartTable.Rows[applicationIndex * SampleCount + sampleIndex][c_Count]);
		}

		public string GetApplication(int applicationIndex)
		{
			return (string)m_ChartTable.Rows[applicationIndex * SampleCount][c_Application];
		}

		public DateTime GetSampleTime(int sampleIndex)
		{
			return (DateTime)m_ChartTable.Rows[sampleIndex][c_SampleTime];
		}
	}
}
