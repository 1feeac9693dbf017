using System;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// CategorySorter orders these by Order. A null result from Validate means no errors were
	/// detected.
	/// </summary>
	public interface ICategoryDescriptor
	{
		/// <summary>
		/// Gets the position in which this item should show up in order in the
		/// report type uii.
		/// </summary>
		int Order
		{
			get;
		}
	
		/// <summary>
		/// Is used to validae the items within the CUI, ie you can check for invalid userinput.
		/// </summary>
		/// <param name="toValidate">The IReportType supplied can be used to check validity</param>
		/// <returns>A ValidationError Object, set to null if no errors were detected</returns>
		ValidationError Validate (IReportType toValidate);
	
	} //Interface
}
