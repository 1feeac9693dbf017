/*
 * Describes the report-selection details category for the wizard and editor, with Order value 40;
 * its validation accepts every report.
 */
using Obrotro.CMI.ReportCentre.Interface;

namespace PolicyReport
{
	[WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]//#res
	[EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]//#res
	public class ReportSelectionParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get { return 40; }
		}

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate) 
		{
			// Nothing in this category is checked, so it never reports an error.
			return null;
		}
	}
}
