/*
 * Validates the server step only by checking that the object is an Alerts report. Any Alerts
 * report passes, whatever servers it selects.
 */
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
	[EditorDescriptionAttribute( "ServerCategory_EditorName", "ServerCategory_EditorDescription" )]
	[WizardDescriptionAttribute( "ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID="ServerCategory_WizardStepDescription" )]
	public class ServerParams : ICategoryDescriptor
	{
		#region Required Methods for ICategoryDescriptor

		/// <summary>
		/// 30 lies between the farm step's 20 and ObjectCheckedTree's 35.
		/// </summary>
		int	ICategoryDescriptor.Order { get { return 30; } }

		ValidationError ICategoryDescriptor.Validate( IReportType toValidate )
		{
			Alerts report = toValidate as Alerts;
			if ( report == null )
				return new ValidationError( null, Alerts.Resources.GetString("ErrorInvalidReportType"));
			return null;
		}
		#endregion
	}
}
