using System;

using System.Data;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using System.ComponentModel;

namespace ServerAvailability
{
	/// <summary>
	/// Detail restriction parameters class
	/// </summary>
	[WizardDescriptionAttribute("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription"),
	EditorDescriptionAttribute("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
	public class ReportSelectionParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		#region Order property

		int ICategoryDescriptor.Order
		{
			get
			{
				return 40;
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
			if (null == report) {
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			// Start and end are both evaluated against the same instant, so an interval relative
			// to now gives a consistent length.
			DateTime currentTime = DateTime.Now;
			Interval iv = report.Span;

			// A span shorter than one hour is treated like a missing span. For example, 59 minutes
			// fails and exactly 60 passes.
			if(iv != null && (iv.GetEnd(currentTime) - iv.GetStart(currentTime)).TotalHours < 1.0) {
				iv = null;
			}

			if(iv == null) {
				return new ValidationError(TypeDescriptor.GetProperties(report)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
			}

			// Both bounds are inclusive, so 0 and 100 are accepted.
			if (report.SLA < 0 || report.SLA > 100) {
				return new ValidationError(TypeDescriptor.GetProperties(report)["SLA"], Resources.GetString("ErrorInvalidSLA"));
			}

			return null;
		}

		#endregion

		#endregion

	}
}
