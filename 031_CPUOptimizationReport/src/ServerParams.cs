/*
 * Checks the server category: once the farm category has set the scope of ServerSelection, at
 * least one server must remain in its filtered selection, or an error is raised on the
 * ServerSelection property.
 */
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;

namespace CPUOptimizationReport
{
	/// <summary>
	/// Server restriction parameters
	/// </summary>
	[EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription"),
	WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription")]
	public class ServerParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get
			{
				// After the farm category, whose validation scopes the server selection.
				return 30;
			}
		}

		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			CPUOptimizationReport report = toValidate as CPUOptimizationReport;
			if (null == report)
			{
				return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorInvalidReportType"));
			}
			// An empty filtered selection fails, and any count of one or more passes.
			if (report.ServerSelection.FilteredSelection.Length < 1)
			{
				return new ValidationError(TypeDescriptor.GetProperties(report)["ServerSelection"], CPUOptimizationReport.Resources.GetString("ErrorNoServersSpecified"));
			}
			return null;
		}
	}
}
