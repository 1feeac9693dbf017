/*
 * Validates the alert-choice step of an Alerts report. It rejects any object that is not an Alerts
 * report, and any report whose AlertSelection holds no entries.
 */
using System;
using Obrotro.CMI.ReportCentre.Interface;

namespace Alerts
{
	[EditorDescriptionAttribute( "AlertCategory_EditorName", "AlertCategory_EditorDescription" )]
	[WizardDescriptionAttribute( "AlertCategory_WizardName", "AlertCategory_WizardDescription", StepDescriptionID="AlertCategory_WizardStepDescription" )]
	public class AlertParams : ICategoryDescriptor
	{
		#region Required Methods for ICategoryDescriptor

		/// <summary>
		/// ObjectCheckedTree, which edits this selection, reports Order 35, so this value sits just
		/// after it.
		/// </summary>
		int	ICategoryDescriptor.Order { get { return 36; } }

		ValidationError ICategoryDescriptor.Validate( IReportType toValidate )
		{
			Alerts report = toValidate as Alerts;
			if ( report == null )
				return new ValidationError( null, Alerts.Resources.GetString("ErrorInvalidReportType"));
			// With an empty selection, the error names the AlertSelection property rather than
			// null.
			if( report.AlertSelection.Count < 1)
				return new ValidationError( System.ComponentModel.TypeDescriptor.GetProperties( report )["AlertSelection"],
					Alerts.Resources.GetString("ErrorNoAlertsSpecified"));
			return null;
		}
		#endregion
	}
}
