/*
 * Checks a MoveFolder activity. SourceDirectory and DestinationDirectory each add an error with
 * number 101, not a warning, when StringValidates fails, and the stop-on-error check follows.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    using System.Security.Permissions;
    using System.Workflow.ComponentModel;
    using System.Security.AccessControl;
    using System.Workflow.ComponentModel.Compiler;

	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

	public class MoveFolderValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors;
			MoveFolder activity = obj as MoveFolder;
			errors = new ValidationErrorCollection();

			// Non-MoveFolder objects and activities with no Parent get an empty collection.
			if (activity != null && activity.Parent != null)
			{
				if (!GlobalUtilities.StringValidates(activity, activity.SourceDirectory, MoveFolder.SourceDirectoryProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceDirectory));
				}
				if (!GlobalUtilities.StringValidates(activity, activity.DestinationDirectory, MoveFolder.DestinationDirectoryProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_DestinationDirectory, 101, false, EnglishOnly.Activity_Prop_DestinationDirectory));
				}
				// Runs even when both directory checks failed, so all problems are reported
				// together.
				LocalUtilities.ValidateStopOnError(activity, ref errors);
			}
			return errors;
		}
	}
}
