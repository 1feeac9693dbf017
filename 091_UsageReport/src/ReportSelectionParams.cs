/*
 * Validates the report details category, ordered 40, by checking the report's time span.
 */
using System;
using System.ComponentModel;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace UsageReport
{
	#region Categories
	[EditorDescriptionAttribute("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
	[WizardDescriptionAttribute("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
	public class ReportSelectionParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		Int32 ICategoryDescriptor.Order
		{
			get { return 40; }
		}

		public ValidationError Validate(IReportType toValidate)
		{
			UsageReport Report = toValidate as UsageReport;
			if (Report == null)
			{
				return new ValidationError(null, UsageReport.Resources.GetString("ErrorInvalidReportType"));
			}

			// Check time span
			DateTime end = DateTime.Now;
			Interval i = Report.Span;
			if (i != null)
			{
				// Both ends are resolved against the same moment, so a relative span is measured
				// consistently; a start and end 30 minutes apart give 0.5 hours and are treated
				// like a missing span.
				if ((i.GetEnd(end) - i.GetStart(end)).TotalHours < 1)
				{
					// Interval specified is less than an hour ... not allowed
					i = null;
				}
			}
			if (i == null)
			{
				// Null spans and too-short spans both end here with one error tied to the Span
				// property.
				return new ValidationError(TypeDescriptor.GetProperties(Report)["Span"], UsageReport.Resources.GetString("ErrorInvalidTimeSpan"));
			}

			return null;
		}
		#endregion
	}
	#endregion
}
