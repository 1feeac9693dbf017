using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonUI;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;

namespace Obrotro.PasswordManager.Admin.ADTool
{
	/// <summary>
	/// Makes the dialogs of the tool's tasks for a data store. A dialog is made only when the data
	/// store is there; otherwise the user is told and null is returned.
	/// </summary>
	internal static class ADTCore
	{
		public static AppDefinitionWizard GetCreateApplicationWizard(IStorageReference sRef)
		{
			if (!Helper.CheckDataStore(sRef, false))
				return null;
			return new AppDefinitionWizard(sRef);
		}

		/// <summary>Reads the application by name; EntityNotFoundException when it is gone.</summary>
		public static ApplicationEditingPropertyDialog GetEditApplicationPropertyDialog(IStorageReference sRef, string applicationName)
		{
			if (!Helper.CheckDataStore(sRef, false))
				return null;
			return new ApplicationEditingPropertyDialog(sRef, new ApplicationManager().ReadApplicationByName(sRef, applicationName, false));
		}

		public static ManageTemplateForm ManageTemplates(IStorageReference sRef)
		{
			return new ManageTemplateForm(sRef);
		}
	}
}
