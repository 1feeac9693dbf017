/*
 * Validates the farm step. The report must have exactly one farm in its filtered selection, and
 * that farm then becomes the scope of the server selection. DBMSInfo.IsFarmInDB is then asked
 * whether the report's database holds that farm. Every outcome other than Present becomes a
 * ValidationError on the Farm property. Present passes only when the summary schema version is at
 * least 60.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
	[EditorDescriptionAttribute( "FarmCategory_EditorName", "FarmCategory_EditorDescription" )]
	[WizardDescriptionAttribute( "FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID="FarmCategory_WizardStepDescription" )]
	public class FarmParams : ICategoryDescriptor
	{
		#region Required Methods for ICategoryDescriptor

		int	ICategoryDescriptor.Order { get { return 20; } }

		ValidationError ICategoryDescriptor.Validate( IReportType toValidate )
		{
			Alerts report = toValidate as Alerts;
			if ( report == null )
				return new ValidationError( null, Alerts.Resources.GetString("ErrorInvalidReportType"));

			// Get the Farm selection
			SelectedObject[] farmSel = report.Farm.FilteredSelection;
			
			// Check that we got one Farm selected (force it to) 
			if  ( farmSel.Length != 1 )
				return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
					Alerts.Resources.GetString("ErrorMustChooseOneFarm") );
			// The scope is assigned before the database check, so it stays changed even when a
			// later case fails validation.
			report.ServerSelection.Scope= farmSel[0];

			string error = "";
			int summaryDBSchemaVer;

			// summaryDBSchemaVer is only read in the Present case.
			DBMSInfo.FarmInDB farmInDB = DBMSInfo.IsFarmInDB( farmSel[0].Name, report.DB, ref error, out summaryDBSchemaVer );
			switch ( farmInDB )
			{
				case DBMSInfo.FarmInDB.NotPresent    :
				{
					return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
						Alerts.Resources.GetString("ErrorFarmNotInDB"), true );
				}
				case DBMSInfo.FarmInDB.UnsupportedSchema    :
				{
					return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
						Alerts.Resources.GetString("ErrorDBBadSchemaVersion"), true );
				}
				case DBMSInfo.FarmInDB.NotSummaryDB :
				{
					return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
						Alerts.Resources.GetString("ErrorNotSummaryDB"), true );
				}
				case DBMSInfo.FarmInDB.Present :
				{
					// A Present farm below version 60 still fails, but with false as the third
					// argument. The other failures here pass true.
					if (summaryDBSchemaVer < 60)
						return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
						Alerts.Resources.GetString("ErrorDBBadSchemaVersion"), false );
					break;
				}
				case DBMSInfo.FarmInDB.Error :
				// Unknown results are reported like Error, with the detail text placed
				// in the template.
				default :
				{
					// The template's placeholder receives the error text that IsFarmInDB wrote
					// through its ref argument.
					string error_Template = Alerts.Resources.GetString("ErrorFarmInDBFailed");
					return new ValidationError( TypeDescriptor.GetProperties( report )["Farm"],
						String.Format( error_Template, error ), true );
				}
			}
			return null;
		}
		#endregion
	}
}
