/*
 * Validates the database step. It asks DBMSInfo.IsSummaryDB about the report's database and maps
 * each failing result to a ValidationError that names no property.
 */
using System;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
	[WizardDescriptionAttribute( "DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID="DBCategory_WizardStepDescription" )]
	[EditorDescriptionAttribute( "DBCategory_EditorName", "DBCategory_EditorDescription" )]
	public class SDBParams : ICategoryDescriptor
	{
		#region Required Methods for ICategoryDescriptor
		/// <summary>
		/// 10 is the smallest Order among the category descriptors here, below the farm step's 20.
		/// </summary>
		int	ICategoryDescriptor.Order { get { return 10; } }

		ValidationError ICategoryDescriptor.Validate( IReportType toValidate )
		{
			Alerts report = toValidate as Alerts;
			if ( report == null )
				return new ValidationError( null, Alerts.Resources.GetString("ErrorInvalidReportType"));

			string error = "";
			DBMSInfo.SummaryDBCheck dbCheck;
			// Any result other than IsSummaryDB fails validation. The error text is only used for
			// Error.
			if ( (dbCheck = DBMSInfo.IsSummaryDB( report.DB, ref error )) != DBMSInfo.SummaryDBCheck.IsSummaryDB )
			{
				// The DB is not suitable
				switch ( dbCheck )
				{
					case DBMSInfo.SummaryDBCheck.IsNotSummaryDB    :
					{
						return new ValidationError( null, Alerts.Resources.GetString("ErrorNotSummaryDB") );
					}
					case DBMSInfo.SummaryDBCheck.UnsupportedSchema :
					{
						return new ValidationError( null, Alerts.Resources.GetString("ErrorDBBadSchemaVersion") );
					}
					case DBMSInfo.SummaryDBCheck.Error :
					{
						// The placeholder in this resource string is filled with the text
						// IsSummaryDB wrote into error.
						string error_Template = Alerts.Resources.GetString("ErrorSummaryDBCheckFailed");
						return new ValidationError( null, String.Format( error_Template, error ) );
					}
				}
			}
			// A result outside the three named cases matches no switch case and falls through to
			// here, so it passes validation.
			return null;
		}
		#endregion

	}
}
