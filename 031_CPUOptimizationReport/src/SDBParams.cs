/*
 * Checks the database category, which has the lowest Order of the three: the report's DB must pass
 * DBMSInfo.IsSummaryDB before the farm and server categories work against it. Each failing outcome
 * becomes an error bound to no property.
 */
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace CPUOptimizationReport
{
	/// <summary>
	/// Properties that only the summary database needs
	/// </summary>
	[EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription"),
	WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
	public class SDBParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get
			{
				return 10;
			}
		}

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			// A report of any other type is rejected before the database is touched.
			CPUOptimizationReport report = toValidate as CPUOptimizationReport;
			if (null == report)
			{
				return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorInvalidReportType"));
			}

			string sr = "";
			// Only the three listed outcomes give errors, and any other result falls through to
			// null, which means valid. On Error, the text the check left in sr is formatted into
			// the message.
			switch (DBMSInfo.IsSummaryDB(report.DB, ref sr))
			{
				case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
					return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorNotSummaryDB"));
				case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
					return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorDBBadSchemaVersion"));
				case DBMSInfo.SummaryDBCheck.Error:
					return new ValidationError(null, string.Format(CPUOptimizationReport.Resources.GetString("ErrorSummaryDBCheckFailed"), sr));
			}
			return null;
		}
	}
}
