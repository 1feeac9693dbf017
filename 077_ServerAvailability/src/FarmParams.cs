using System.Data;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerAvailability
{
	/// <summary>
	/// Farm restriction parameters class 
	/// </summary>
	[EditorDescriptionAttribute("FarmCategory_EditorName", "FarmCategory_EditorDescription"),
	WizardDescriptionAttribute("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
	public class FarmParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		#region Order property

		int ICategoryDescriptor.Order
		{
			get
			{
				return 20;
			}
		}

		#endregion

		#region Valiadate method

		/// <summary>
		/// Validate method
		/// Usually it makes sense to check that some mandatory properties have been 
		/// defined as well as the correctness of the provided values
		/// </summary>
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			ServerAvailability report = toValidate as ServerAvailability;
			if (null == report) 
			{
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			// Exactly one farm is required, so both an empty selection and several farms fail.
			SelectedObject[] farms = report.Farm.FilteredSelection;
			if (farms.Length != 1)
			{
				return new ValidationError(null, Resources.GetString("ErrorMustChooseOneFarm"));
			}

			// Validation has a side effect: it limits server selection to the chosen farm. This
			// happens before the database check, so the scope is set even when that check fails.
			report.ServerSelection.Scope = farms[0];

			string sr = "";
			DBMSInfo.FarmInDB isInDB = DBMSInfo.IsFarmInDB(farms[0].Name, report.DB, ref sr);
			switch(isInDB) {
				case(DBMSInfo.FarmInDB.NotPresent):
					// These errors are attached to the Farm property, unlike the report-type error
					// above.
					return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);
				case(DBMSInfo.FarmInDB.UnsupportedSchema):
					return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);
				case(DBMSInfo.FarmInDB.NotSummaryDB):
					return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);
				// The default case shares the Error branch, so any unrecognised result is
				// an error. Only Present passes.
				case(DBMSInfo.FarmInDB.Error):
				default:
					string errMsg5 = Resources.GetString("ErrorFarmInDBFailed");
					return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], string.Format(errMsg5, sr), true);
				case(DBMSInfo.FarmInDB.Present):
					break;
			}

			return null;
		}

		#endregion

		#endregion
	}
}
