using System.Data;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.ClientType
{
	/// <summary>
	/// Summary description for GraphData.
	/// </summary>
	public class GraphData
	{
		// Private fields
		private DataTable m_Clients;

		/// <summary>
		///	Constructor
		/// </summary>
		/// <param name="clients"></param>
		public GraphData (DataTable clients)
		{
			// Keeps the caller's table by reference, so later changes to it show in the chart.
			m_Clients = clients;
		}

		/// <summary>
		///		readonly table of data
		/// </summary>
		public DataTable Table
		{
			get {return m_Clients;}
		}

	}
}
