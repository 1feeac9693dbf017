/*
 * Checks a FilesExist activity's Files list. A null or empty list gives one error. Otherwise
 * entries are scanned in order: the first blank value adds a single count error and ends the scan,
 * and each non-blank value that fails IsValidFileName adds an error naming its position and value.
 * The stop-on-error check always runs, once the activity has a Parent.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    using System.Security.Permissions;
    using System.Workflow.ComponentModel;
    using System.Security.AccessControl;
    using System.Workflow.ComponentModel.Compiler;

	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

	public class FilesExistValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors;
			FilesExist activity = obj as FilesExist;
			errors = new ValidationErrorCollection();

			if (activity != null && activity.Parent != null)
			{
				if (activity.Files == null || activity.Files.Count == 0)
				{
					errors.Add(new ValidationError(Properties.Resources.VALERR_Files, 101, false, EnglishOnly.Activity_Prop_Files));
				}
				else
				{
					for (int i = 0; i < activity.Files.Count; i++)
					{
						if (activity.Files[i].Value.Length == 0)
						{
							errors.Add(new ValidationError(Properties.Resources.VALERR_FileCount, 101, false, EnglishOnly.Activity_Prop_Files));
							// Entries after the first blank are not checked, but errors already
							// added for earlier invalid names stay.
							break;
						}
						else
						{
							if (!GlobalUtilities.IsValidFileName(activity.Files[i].Value, true))
							{
								// Positions are reported from 1, so the first entry appears as
								// "1".
								errors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_FilesValue, (i + 1).ToString(), activity.Files[i].Value.ToString()), 101, false, EnglishOnly.Activity_Prop_Files));
							}
						}
					}
				}
				// Runs whether or not the Files checks failed, so its errors follow any Files
				// errors.
				LocalUtilities.ValidateStopOnError(activity, ref errors);
			}
			return errors;
		}
	}
}
