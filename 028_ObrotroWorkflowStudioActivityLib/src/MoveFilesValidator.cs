/*
 * Checks a MoveFiles activity and collects every failure instead of stopping at the first. The
 * four object-typed flags (IncludeSubDirectories, CreateDestinationDirectory,
 * OverwriteExistingFiles and StopMoveOnException) each use the same pair of helpers. The three
 * string properties, SourceDirectory, DestinationDirectory and FileName, each add one error with
 * number 101, not a warning, when StringValidates fails. Nothing is checked for an activity with
 * no Parent.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    using System.Security.Permissions;
    using System.Workflow.ComponentModel;
    using System.Security.AccessControl;
    using System.Workflow.ComponentModel.Compiler;

	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

	public class MoveFilesValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors;
			MoveFiles activity = obj as MoveFiles;
			errors = new ValidationErrorCollection();

			if (activity != null && activity.Parent != null)
			{
				// The string-as-boolean check runs only when ValidateObjectBindings returns false;
				// both helpers add their own errors through the ref argument. The three blocks
				// below repeat this for the other flags.
				if (!LocalUtilities.ValidateObjectBindings(activity, MoveFiles.IncludeSubDirectoriesProperty, activity.IncludeSubDirectories, ref errors))
				{
					LocalUtilities.ValidateStringAsBoolean(activity, MoveFiles.IncludeSubDirectoriesProperty, activity.IncludeSubDirectories.ToString(), ref errors);
				}
				if (!LocalUtilities.ValidateObjectBindings(activity, MoveFiles.CreateDestinationDirectoryProperty, activity.CreateDestinationDirectory, ref errors))
				{
					LocalUtilities.ValidateStringAsBoolean(activity, MoveFiles.CreateDestinationDirectoryProperty, activity.CreateDestinationDirectory.ToString(), ref errors);
				}
				if (!LocalUtilities.ValidateObjectBindings(activity, MoveFiles.OverwriteExistingFilesProperty, activity.OverwriteExistingFiles, ref errors))
				{
					LocalUtilities.ValidateStringAsBoolean(activity, MoveFiles.OverwriteExistingFilesProperty, activity.OverwriteExistingFiles.ToString(), ref errors);
				}
				if (!LocalUtilities.ValidateObjectBindings(activity, MoveFiles.StopMoveOnExceptionProperty, activity.StopMoveOnException, ref errors))
				{
					LocalUtilities.ValidateStringAsBoolean(activity, MoveFiles.StopMoveOnExceptionProperty, activity.StopMoveOnException.ToString(), ref errors);
				}
				// These errors are added here, each with its own message and tied to its
				// property's name, so a single activity can report all three.
				if (!GlobalUtilities.StringValidates(activity, activity.SourceDirectory, MoveFiles.SourceDirectoryProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceDirectory));
				}
				if (!GlobalUtilities.StringValidates(activity, activity.DestinationDirectory, MoveFiles.DestinationDirectoryProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_DestinationDirectory, 101, false, EnglishOnly.Activity_Prop_DestinationDirectory));
				}
				if (!GlobalUtilities.StringValidates(activity, activity.FileName, MoveFiles.FileNameProperty))
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_FileName, 101, false, EnglishOnly.Activity_Prop_FileName));
				}
				// Runs last, so its errors, if any, come after the flag and path errors in the
				// returned collection.
				LocalUtilities.ValidateStopOnError(activity, ref errors);
			}
			return errors;
		}
	}
}
