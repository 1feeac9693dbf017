using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;

namespace CPUOptimizationReport
{
	/// <summary>
	/// Detail restriction parameters: the time span, the number of servers and the order.
	/// </summary>
	[EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription"),
	WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
	public class ReportSelectionParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get
			{
				return 40;
			}
		}

		/// <summary>
		/// A span is required, since the report reads its start and end; at least one server must
		/// be listed.
		/// </summary>
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			CPUOptimizationReport report = toValidate as CPUOptimizationReport;
			if (null == report)
			{
				return new ValidationError(null, CPUOptimizationReport.Resources.GetString("ErrorInvalidReportType"));
			}
			if (report.Span == null)
			{
				return new ValidationError(TypeDescriptor.GetProperties(report)["Span"], CPUOptimizationReport.Resources.GetString("ErrorInvalidTimeSpan"));
			}
			if (report.NumberOfServers < 1)
			{
				return new ValidationError(TypeDescriptor.GetProperties(report)["NumberOfServers"], CPUOptimizationReport.Resources.GetString("ErrorInvalidNumberOfServers"));
			}
			return null;
		}
	}
}
