/*
 * Validates the server step, which has order 30, and requires at least one server to remain in the
 * selection after filtering.
 */
using System.ComponentModel;
using System.Resources;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{
[WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID="ServerCategory_WizardStepDescription")]
[EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
public class ServerParams : ICategoryDescriptor
{
	#region ICategoryDescriptor Members

	int ICategoryDescriptor.Order
	{
		get
		{
			return 30;
		}
	}

	ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
	{
		ConnectionsReport report = toValidate as ConnectionsReport;

		if (report == null)
		{
			return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
		}

		// FarmParams assigns this selection's Scope during its own validation, and the filtered
		// result is what gets counted here.
		if (report.ServerSelection.FilteredSelection.Length < 1)
		{
			return new ValidationError(TypeDescriptor.GetProperties(report)["ServerSelection"], Resources.GetString("ErrorNoServersSpecified"));
		}

		return null;
	}

	#endregion

}

}
