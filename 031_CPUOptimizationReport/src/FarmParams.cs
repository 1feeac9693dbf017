/*
 * Checks the farm category of a CPU optimization report. The report must be a
 * CPUOptimizationReport, and its Farm selection must hold exactly one object after filtering. That
 * farm must then be found by DBMSInfo.IsFarmInDB in the report's DB. Before the database lookup
 * runs, the chosen farm is written into ServerSelection, so the server category, which is ordered
 * after this one, sees the narrowed scope.
 */
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace CPUOptimizationReport
{
	/// <summary>
	/// Farm restriction parameters
	/// </summary>
	[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription"),
	WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
	public class FarmParams : ICategoryDescriptor
	{
		/// <summary>
		/// Places this category between the summary database category (10) and the server category
		/// (30).
		/// </summary>
		int ICategoryDescriptor.Order
		{
			get
			{
				return 20;
			}
		}

		/// <summary>
		/// Exactly one farm, present in the summary database. The chosen farm becomes the scope
		/// of the server selection.
		/// </summary>
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			CPUOptimizationReport report = toValidate as CPUOptimizationReport;
			// Any other report type fails at once, with an error bound to no property.
			if (null == report)
			{
				return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorInvalidReportType"));
			}
			SelectedObject[] farms = report.Farm.FilteredSelection;
			// Zero farms and several farms both fail here, and the error is not tied to the Farm
			// field.
			if (farms.Length != 1)
			{
				return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorMustChooseOneFarm"));
			}
			// This runs before the database check, so the scope is updated even when the farm
			// later turns out to be absent from the database.
			report.ServerSelection.Scope = farms[0];

			string sr = "";
			// The Farm descriptor ties the database errors below to that field, and those errors
			// pass a third argument, true, which the two earlier errors leave out.
			PropertyDescriptor farm = TypeDescriptor.GetProperties(report)["Farm"];
			// sr goes in by reference and is read only by the default branch, which formats it
			// into the ErrorFarmInDBFailed text.
			switch (DBMSInfo.IsFarmInDB(farms[0].Name, report.DB, ref sr))
			{
				case DBMSInfo.FarmInDB.Present:
					return null;
				case DBMSInfo.FarmInDB.NotPresent:
					return new ValidationError(farm, CPUOptimizationReport.Resources.GetString("ErrorFarmNotInDB"), true);
				case DBMSInfo.FarmInDB.UnsupportedSchema:
					return new ValidationError(farm, CPUOptimizationReport.Resources.GetString("ErrorDBBadSchemaVersion"), true);
				case DBMSInfo.FarmInDB.NotSummaryDB:
					return new ValidationError(farm, CPUOptimizationReport.Resources.GetString("ErrorNotSummaryDB"), true);
				default:
					return new ValidationError(farm, string.Format(CPUOptimizationReport.Resources.GetString("ErrorFarmInDBFailed"), sr), true);
			}
		}
	}
}
