/*
 * Checks, for a ServerAvailability report, that its database passes the DBMSInfo summary-database
 * test, turning each failing result into a ValidationError that names no property, and returns
 * null otherwise.
 */
using System.Data;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerAvailability
{
	/// <summary>
	/// Properties that only the summarydb needed
	/// </summary>
	[EditorDescriptionAttribute("DBCategory_EditorName", "DBCategory_EditorDescription"),
		WizardDescriptionAttribute("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
	public class SDBParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		#region Order property

		int ICategoryDescriptor.Order
		{
			get
			{
				return 10;
			}
		}

		#endregion

		#region Valiadate method

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			ServerAvailability report = toValidate as ServerAvailability;
			// Any other report type is rejected before the database is queried.
			if (null == report)
			{
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			string sr = "";
			// sr receives detail text. It is only used in the Error message.
			DBMSInfo.SummaryDBCheck isSummaryDB = DBMSInfo.IsSummaryDB(report.DB, ref sr);
			// With no default branch, any result not listed here, including a passing one, falls
			// through to the null return.
			switch(isSummaryDB) 
			{
				case(DBMSInfo.SummaryDBCheck.IsNotSummaryDB):
					return new ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));
				case (DBMSInfo.SummaryDBCheck.UnsupportedSchema):
					return new ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));
				case (DBMSInfo.SummaryDBCheck.Error):
					string errMsg5 = Resources.GetString("ErrorSummaryDBCheckFailed");
					// The resource text acts as a format string with the detail from sr as its
					// argument.
					return new ValidationError(null, string.Format(errMsg5, sr));
			}

			return null;
		}

		#endregion

		#endregion
	}
}
