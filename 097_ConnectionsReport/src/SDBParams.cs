/*
 * Validates the database step, which has order 10, by checking that report.DB is a summary
 * database with a supported schema. Unlike the farm checks, its errors name no property, because
 * they are passed null.
 */
using System;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using ReportLib = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{

[WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID="DBCategory_WizardStepDescription")]
[EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription")]
public class SDBParams : ICategoryDescriptor
{
	#region ICategoryDescription Members

	int ICategoryDescriptor.Order
	{
		get
		{
			return 10;
		}
	}

	ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
	{
		ConnectionsReport report = toValidate as ConnectionsReport;

		if (report == null)
		{
			return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
		}

		// First, check if the DB is a summary DB

		string reason = "";
		
		// reason is set by the call through ref and is used only in the Error case.
		switch (ReportLib.DBMSInfo.IsSummaryDB(report.DB, ref reason))
		{
		case ReportLib.DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
			return new ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));
		case ReportLib.DBMSInfo.SummaryDBCheck.UnsupportedSchema:
			return new ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));
		case ReportLib.DBMSInfo.SummaryDBCheck.Error:
			{
				string message = Resources.GetString("ErrorSummaryDBCheckFailed");
				return new ValidationError(null, String.Format(message, reason));
			 }		
		}

		// Results not listed above, including a valid summary database, fall through as valid.
		return null;
	}

	#endregion

}

}
