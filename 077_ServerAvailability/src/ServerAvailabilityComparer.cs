using System;

using System.Collections;
using System.Data;

namespace ServerAvailability {

	/// <summary>
	/// A comparer for server availability
	/// </summary>
	class ServerAvailabilityComparer : IComparer {
		private ServerAvailability.OrderByEnum m_sortBy;
		
		/// <summary>
		/// Create an instance of this class
		/// Comparisons will occur in the format specified
		/// </summary>
		/// <param name="sortBy">The required oder for sorting</param>
		public ServerAvailabilityComparer(ServerAvailability.OrderByEnum sortBy) {
			m_sortBy = sortBy;
		}
	
		/// <summary>
		/// Compare two datarows based on the availability columns values and server name
		/// The availability columns are Up and Planned; the sorting is based on the statistics
		/// on Up + Planned, that is why the datarow needs to be sorted typed.
		/// </summary>
		/// <param name="x">The first datarow</param>
		/// <param name="y">The second datarow</param>
		/// <returns>-1 if x is considered less than y0, 0 if x is considered equal to y and 1 if x
		/// is considered greater than y</returns>
		public int Compare(object x, object y) {

			DataRow r1 = x as DataRow;
			DataRow r2 = y as DataRow;

			// Column indexes come from y's table, so both rows must share one schema. If either
			// argument is not a DataRow, the null from the cast makes this throw.
			int idxUp = r2.Table.Columns.IndexOf("Up");
			int idxPlanned = r2.Table.Columns.IndexOf("Planned");

			// Availability order is ascending by Up + Planned. For example, 90 + 5 = 95 sorts
			// before 97. Equal totals fall through to the name comparison.
			if (m_sortBy == ServerAvailability.OrderByEnum.AvailabilityEnum) {
				
				double totalTime1 = (Convert.ToDouble(r1[idxPlanned]) + Convert.ToDouble(r1[idxUp]));
				double totalTime2 = (Convert.ToDouble(r2[idxPlanned]) + Convert.ToDouble(r2[idxUp]));

				if (totalTime1 < totalTime2) return -1;
				else if (totalTime1 > totalTime2) return 1;
			}

			// This is also the whole ordering for name sort. string.Compare is culture-sensitive
			// and case-sensitive.
			return string.Compare(r1["ServerName"].ToString(), r2["ServerName"].ToString());

		}
		
	}
}
