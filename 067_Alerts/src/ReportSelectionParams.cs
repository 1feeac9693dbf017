/*
 * Validates the details step by requiring the report's time span to exist and to cover at least
 * one hour.
 */
using System;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;

namespace Alerts
{
	[EditorDescriptionAttribute( "DetailsCategory_EditorName", "DetailsCategory_EditorDescription" )]
	[WizardDescriptionAttribute( "DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID="DetailsCategory_WizardStepDescription" )]
	public class ReportSelectionParams : ICategoryDescriptor
	{
		#region Required Methods for ICategoryDescriptor

		int	ICategoryDescriptor.Order { get { return 40; } }

		ValidationError ICategoryDescriptor.Validate( IReportType toValidate )
		{
			Alerts report = toValidate as Alerts;
			if ( report == null )
				return new ValidationError( null, Alerts.Resources.GetString("ErrorInvalidReportType"));

			// Check that the supplied Time span is sufficiently large
			DateTime refDate = DateTime.Now;
			Interval span = report.Span;
			// Both ends are resolved against the same current time. For example, a span from 09:00
			// to 09:45 gives 0.75 hours, so it is set to null and rejected like a missing span.
			if( span != null && ( span.GetEnd(refDate) - span.GetStart(refDate) ).TotalHours < 1)
				span = null;

			// Make sure that someone is not trying to pass on an invalid time span.
			if( span == null)
				return new ValidationError( System.ComponentModel.TypeDescriptor.GetProperties( report )["Span"],
					Alerts.Resources.GetString("ErrorInvalidTimeSpan"));
			// A span of exactly one hour passes, because only values below 1 are rejected.
			return null;
		}

		#endregion
	}
}
