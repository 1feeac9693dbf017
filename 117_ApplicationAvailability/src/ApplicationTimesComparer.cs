using System;
using System.Data;
using System.Collections;

namespace ApplicationAvailability
{
	/// <summary>
	/// Comparer class for Application table rows
	/// </summary>
	internal class ApplicationTimesComparer: IComparer
	{
		/// <summary>
		/// Function to compare two Application times
		/// </summary>
		/// <param name="x">left hand side</param>
		/// <param name="y">right hand side</param>
		/// <returns>-1 if x is earlier than y, otherwise 1</returns>
		public int Compare (Object x, Object y)
		{
            // Both arguments must be DataRows with non-null StartTime and EndTime; otherwise the
            // casts below throw.
            DataRow rx = x as DataRow;
            DataRow ry = y as DataRow;

			// Compare start time
			DateTime tx = (DateTime)rx["StartTime"];
			DateTime ty = (DateTime)ry["StartTime"];
			// Rows sort by StartTime, with EndTime breaking ties.
			if (tx < ty) return -1;
			else if (tx > ty) return 1;

			// Compare end time
			tx = (DateTime)rx["EndTime"];
			ty = (DateTime)ry["EndTime"];
			if (tx < ty) return -1;
			return 1;
		}
	}
}
