/*
 * Validates the database category, ordered 5 so that it comes first, by asking DBMSInfo whether
 * the chosen connection is a summary database with a supported schema.
 */
using System;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace UsageReport
{
	#region Categories
	[WizardDescriptionAttribute("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
	[EditorDescriptionAttribute("DBCategory_EditorName", "DBCategory_EditorDescription")]
	public class SDBParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		Int32 ICategoryDescriptor.Order
		{
			get { return 5; }
		}

		public ValidationError Validate(IReportType toValidate)
		{
			UsageReport Report = toValidate as UsageReport;
			if (Report == null)
			{
				return new ValidationError(null, UsageReport.Resources.GetString("ErrorInvalidReportType"));
			}

			String errorReturn = "";
			// errorReturn receives detail text from the check and is shown only for the Error
			// result.
			DBMSInfo.SummaryDBCheck check = DBMSInfo.IsSummaryDB(Report.DB, ref errorReturn);
			switch(check)
			{
				case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
					return new ValidationError(null, UsageReport.Resources.GetString("ErrorNotSummaryDB"));
				case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
					return new ValidationError(null, UsageReport.Resources.GetString("ErrorDBBadSchemaVersion"));
				case DBMSInfo.SummaryDBCheck.Error:
					string msg = UsageReport.Resources.GetString("ErrorSummaryDBCheckFailed");
					// These errors name no property; any result not listed in the switch falls
					// through to return null.
					return new ValidationError(null, String.Format(msg, errorReturn));
			}

			return null;
		}
		#endregion
	}
	#endregion
}
