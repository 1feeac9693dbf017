/*
 * Validates the user/group category, ordered 16. It rejects any report type other than UsageReport
 * and reports an error when the selection holds no identities.
 */
using System;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace UsageReport
{
	#region Categories
	[WizardDescriptionAttribute("UserGroupSelection_WizardName", "UserGroupSelection_WizardDescription", StepDescriptionID = "UserGroupSelection_WizardStepDescription")]
	[EditorDescriptionAttribute("UserGroupSelection_EditorName", "UserGroupSelection_EditorDescription")]
	public class UserGroupSelectionParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members
		Int32 ICategoryDescriptor.Order
		{
			get { return 16; }
		}

		public ValidationError Validate(IReportType toValidate)
		{
			UsageReport Report = toValidate as UsageReport;
			if (Report == null)
			{
				return new ValidationError(null, UsageReport.Resources.GetString("ErrorInvalidReportType"));
			}

			// A report built with the default UserGroupSelection starts with an empty collection,
			// so it fails here until at least one user or group is picked.
			if (Report.UserGroupSelection.Selection.Count == 0)
			{
				return new ValidationError(null, UsageReport.Resources.GetString("ErrorNoUserSelected"));
			}

			return null;
		}
		#endregion
	}
	#endregion
}
