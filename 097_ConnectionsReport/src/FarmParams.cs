/*
 * Validates the farm step of the report settings, which has order 20 among the category
 * descriptors. Exactly one farm must be selected, and that farm is copied into the server
 * selection's scope. The database is then asked whether the farm is present and usable, and each
 * failing outcome becomes an error tied to the Farm property.
 */
using System;
using System.ComponentModel;
using System.Resources;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

using ReportLib = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{

[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
[WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID="FarmCategory_WizardStepDescription")]
public class FarmParams : ICategoryDescriptor
{
	#region ICategoryDescriptor Members
	
	int ICategoryDescriptor.Order
	{
		get
		{
			// This places the step between SDBParams (10) and ServerParams (30) in the shared
			// Order values.
			return 20;
		}
	}

	ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
	{
		ConnectionsReport report = toValidate as ConnectionsReport;
		
		if (report == null)
		{
			return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
		}

		SelectedObject[] farmSelection = report.Farm.FilteredSelection;
		
		// Both an empty selection and a selection of several farms fail here.
		if (farmSelection.Length != 1)
		{
			string message = Resources.GetString("ErrorMustChooseOneFarm");
			return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], message);
		}

		// This runs before the database lookup, so the scope is changed even when one of the
		// checks below then fails.
		report.ServerSelection.Scope = farmSelection[0];
		
		string reason = "";
		
		switch (ReportLib.DBMSInfo.IsFarmInDB(farmSelection[0].Name, report.DB, ref reason))
		{
		case ReportLib.DBMSInfo.FarmInDB.NotPresent:
			// The trailing true is passed only for the database outcomes, not for the selection
			// errors above.
			return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);
		case ReportLib.DBMSInfo.FarmInDB.UnsupportedSchema:
			return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);
		case ReportLib.DBMSInfo.FarmInDB.NotSummaryDB:
			return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);
		case ReportLib.DBMSInfo.FarmInDB.Error:
		{
			string message = Resources.GetString("ErrorFarmInDBFailed");
			// reason is filled in by IsFarmInDB through ref and is placed into the message's
			// format placeholder.
			return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], String.Format(message, reason), true);
		}
		
		}
		
		// Any outcome not listed above, including the farm being found, falls through to null,
		// meaning valid.
		return null;
	}

	#endregion

}

}
