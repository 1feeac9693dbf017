using System;
using System.Collections;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// CategorySorter is used to sort an arraylist of category descriptors
	/// in order of ascending order number, which is used to sort the order
	/// in which the wizard is displayed
	/// </summary>
	public class CategorySorter : IComparer
	{
		/// <summary>
		/// Compares two category Descriptors.
		/// </summary>
		/// <param name="x">The object to compare</param>
		/// <param name="y">The object to comparte abainst</param>
		/// <returns>less than 0,equals 0 or greater than 0 if consistency is found.</returns>
		public int Compare(object x, object y)
		{
			// Sorts by Order, ascending. Either argument that is not an ICategoryDescriptor throws
			// InvalidCastException. Equal orders return 0, so their relative position is left to
			// the sort.
			int returnValue = ((ICategoryDescriptor)x).Order.CompareTo(((ICategoryDescriptor)y).Order);
			if (returnValue == 0)
			{
				//This is used for debugging to catch if you have any duplicate order
				//numbers in the categorise.
				x.Equals(y);
			}
			return returnValue;
		}

	} //End class
}
