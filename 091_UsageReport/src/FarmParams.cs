/*
 * Validates the farm category, ordered 20. It checks that exactly one farm is selected and then
 * asks DBMSInfo whether that farm exists in the chosen database. Each failure result becomes a
 * localised error tied to the Farm property.
 */
using System;
using System.ComponentModel;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace UsageReport
{
	#region Categories
	[EditorDescriptionAttribute("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
	[WizardDescriptionAttribute("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
	public class FarmParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		Int32 ICategoryDescriptor.Order
		{
			get { return 20; }
		}

		public ValidationError Validate(IReportType toValidate)
		{
			UsageReport Report = toValidate as UsageReport;
			if (Report == null)
			{
				return new ValidationError(null, UsageReport.Resources.GetString("ErrorInvalidReportType"));
			}

			Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject[] res = Report.Farm.FilteredSelection;
			// Zero selections and several selections both fail here, because the check below reads
			// res[0] and RetrieveDataSet reads FilteredSelection[0].
			if (res.Length != 1)
			{
				return new ValidationError(TypeDescriptor.GetProperties(Report)["Farm"], UsageReport.Resources.GetString("ErrorMustChooseOneFarm"));
			}
				
			String errorReturn = "";
			// errorReturn is filled by the check and is shown only in the message of the
			// Error/default branch.
			DBMSInfo.FarmInDB check = DBMSInfo.IsFarmInDB(res[0].Name, Report.DB, ref errorReturn);
			switch(check)
			{
				case DBMSInfo.FarmInDB.NotPresent:
					return new ValidationError(TypeDescriptor.GetProperties(Report)["Farm"], UsageReport.Resources.GetString("ErrorFarmNotInDB"), true);
				case DBMSInfo.FarmInDB.UnsupportedSchema:
					return new ValidationError(TypeDescriptor.GetProperties(Report)["Farm"], UsageReport.Resources.GetString("ErrorDBBadSchemaVersion"), true);
				case DBMSInfo.FarmInDB.NotSummaryDB:
					return new ValidationError(TypeDescriptor.GetProperties(Report)["Farm"], UsageReport.Resources.GetString("ErrorNotSummaryDB"), true);
				case DBMSInfo.FarmInDB.Error:
				// Error and any result not listed here share this branch, which puts the returned
				// error text into the {0} slot of the localised message.
				default:
					String msg = UsageReport.Resources.GetString("ErrorFarmInDBFailed");
					return new ValidationError(TypeDescriptor.GetProperties(Report)["Farm"], String.Format(msg, errorReturn), true);
				case DBMSInfo.FarmInDB.Present:
					break;
			}
			return null;
		}
		#endregion
	}
	#endregion
}
