/*
 * Checks a CreateFolder activity and returns every problem found. FolderName and ParentFolder each
 * pass through StringValidates, and each failure adds an error with number 101, not a warning,
 * tied to that property's name. CreateAll gets the string-as-boolean check only when
 * ValidateObjectBindings returns false.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    using System.Security.Permissions;
    using System.Workflow.ComponentModel;
    using System.Security.AccessControl;
    using System.Workflow.ComponentModel.Compiler;

	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
     

	public class CreateFolderValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors; 
			CreateFolder activity = obj as CreateFolder;
			errors = new ValidationErrorCollection();

			// An object of another type, or an activity with no Parent, gets an empty collection.
			if (activity != null && activity.Parent != null)
			{
				if (!GlobalUtilities.StringValidates(activity, activity.FolderName, CreateFolder.FolderNameProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_FolderName, 101, false, EnglishOnly.Activity_Prop_FolderName));
				}
				if (!GlobalUtilities.StringValidates(activity, activity.ParentFolder, CreateFolder.ParentFolderProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_ParentFolder, 101, false, EnglishOnly.Activity_Prop_ParentFolder));
				}
				// Both helpers take errors by ref and may add to it themselves.
				if(!LocalUtilities.ValidateObjectBindings(activity, CreateFolder.CreateAllProperty, activity.CreateAll, ref errors))
				{
					LocalUtilities.ValidateStringAsBoolean(activity, CreateFolder.CreateAllProperty, activity.CreateAll.ToString(), ref errors);
				}
			}
			return errors;
		}
	}
     
}
