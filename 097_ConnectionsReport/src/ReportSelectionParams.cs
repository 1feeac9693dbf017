/*
 * Validates the details step, which has order 40. The report's time span must cover at least one
 * hour, and TopN must be at least one.
 */
using System;
using System.ComponentModel;
using System.Resources;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{

[WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID="DetailsCategory_WizardStepDescription")]
[EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
public class ReportSelectionParams : ICategoryDescriptor
{
	#region ICategoryDescriptor Members

	int ICategoryDescriptor.Order
	{
		get
		{
			return 40;
		}
	}

	ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
	{
		ConnectionsReport report = toValidate as ConnectionsReport;

		if (report == null)
		{
			return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
		}

		// A single timestamp is used so that both ends of a relative span are resolved against the
		// same moment.
		DateTime now = DateTime.Now;
			
		Interval span = report.Span;
		
		if (span != null)
		{
			// For example, a span that resolves to 30 minutes gives 0.5 hours and is treated as
			// missing, while exactly one hour passes.
			if ((span.GetEnd(now) - span.GetStart(now)).TotalHours < 1)
			{
				span = null;
			}
		}
			
		// This covers both a span that was never set and one rejected as too short, and both give
		// the same error on Span.
		if (span == null)
		{
			return new ValidationError(TypeDescriptor.GetProperties(report)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
		}

		// Zero and negative values are rejected.
		if (report.TopN < 1)
		{
			return new ValidationError(TypeDescriptor.GetProperties(report)["TopN"], Resources.GetString("ErrorInvalidTopN"));
		}

		return null;
	}

    #endregion

}

}
