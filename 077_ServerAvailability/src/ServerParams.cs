using System.Data;

using Obrotro.CMI.ReportCentre.Interface;
using System.ComponentModel;

namespace ServerAvailability
{
	/// <summary>
	/// Server restriction parameters class 
	/// </summary>
	[WizardDescriptionAttribute("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription"),
	EditorDescriptionAttribute("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
	public class ServerParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members

		#region Order property

		int ICategoryDescriptor.Order
		{
			get
			{
				// This runs after the farm category (20), whose validation sets
				// ServerSelection.Scope. The filtered selection is therefore taken within that
				// farm.
				return 30;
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
			if (null != report) {
				// At least one server must remain after filtering. An empty selection is reported
				// against the ServerSelection property.
				if(report.ServerSelection.FilteredSelection.Length < 1) {
					return new ValidationError(TypeDescriptor.GetProperties(report)["ServerSelection"], Resources.GetString("ErrorNoServersSpecified"));
				}
			} else {
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			return null;
		}

		#endregion

		#endregion
	}


}
