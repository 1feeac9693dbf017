/*
 * Defines the farm and server categories of the policy report's wizard and editor, with Order
 * values 10 and 30. Each validator first rejects reports that are not a PolicyReport, then checks
 * its own selection. The farm check also copies the chosen farm into the server selection's Scope,
 * so validating the farm category changes the server parameters as a side effect.
 */
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

using static global::PolicyReport.PolicyReport;

namespace PolicyReport
{
	[WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]//#res
	[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]//#res
	public class FarmParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get { return 10; }
		}

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			PolicyReport pr = toValidate as PolicyReport;
			if (pr == null)
			{
				// No property descriptor is attached because the error concerns the whole object,
				// not one field.
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			SelectedObject[] selections = pr.Farm.FilteredSelection;
			// Both zero farms and several farms are rejected; exactly one is required.
			if (selections.Length != 1)
			{
				// Passing the Farm property descriptor ties the error to that property.
				return new ValidationError(TypeDescriptor.GetProperties(pr)["Farm"], Resources.GetString("ErrorMustChooseOneFarm"));//#res
			}

			// Update servers params.
			pr.MFCOMServerSelection.Scope = selections[0];

			return null;
		}
	}

	[WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription")]//#res
	[EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]//#res
	public class ServerParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get { return 30; }
		}

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			PolicyReport pr = toValidate as PolicyReport;
			if (pr == null)
			{
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}
			
			// At least one server must remain after filtering; an empty selection points the error
			// at MFCOMServerSelection.
			if (pr.MFCOMServerSelection.FilteredSelection.Length < 1)
			{
				return new ValidationError(TypeDescriptor.GetProperties(pr)["MFCOMServerSelection"], Resources.GetString("ErrorNoServersSpecified"));//#res
			}

			return null;
		}
	}
}
