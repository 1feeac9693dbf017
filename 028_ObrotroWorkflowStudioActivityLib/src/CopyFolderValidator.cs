/*
 * Design-time validator for the CopyFolder activity, attached through that class's
 * ActivityValidator attribute. It checks only activities that have a parent. Both folder paths
 * must pass GlobalUtilities.StringValidates, and the create-folder and overwrite flags are parsed
 * as boolean text unless ValidateObjectBindings returns true for them. The stop setting is handled
 * by a shared helper, and all problems are gathered into one returned collection rather than
 * stopping at the first.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    public class CopyFolderValidator : ActivityValidator
    {
        /// <summary>
        /// Validate activity for required properties
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">the activity to validate</param>
        /// <returns>collection of errors that were generated while validating activity</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // An object that is not a CopyFolder, or one with no parent, gets back an empty
            // collection, so a lone root activity is not validated.
            CopyFolder activity = obj as CopyFolder;
            // create the collection to hold validation errors
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            if (activity != null && activity.Parent != null)
            {
                // validate the required properties to be valid
                if (!GlobalUtilities.StringValidates(activity, activity.SourceDirectory, CopyFolder.SourceDirectoryProperty))
                    validationErrors.Add(new ValidationError(Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceDirectory));

                // Each failure adds error number 101, marked as an error rather than a warning,
                // and tied to the property name so the designer can point at the field.
                if (!GlobalUtilities.StringValidates(activity, activity.DestinationDirectory, CopyFolder.DestinationDirectoryProperty))
                    validationErrors.Add(new ValidationError(Resources.VALERR_DestinationDirectory, 101, false, EnglishOnly.Activity_Prop_DestinationDirectory));

                // validate that the optional parameters are either empty or valid.
                if (!LocalUtilities.ValidateObjectBindings(activity, CopyFolder.CreateDestinationDirectoryProperty, activity.CreateDestinationDirectory, ref validationErrors))
                    LocalUtilities.ValidateStringAsBoolean(activity, CopyFolder.CreateDestinationDirectoryProperty, activity.CreateDestinationDirectory.ToString(), ref validationErrors);

                // ValidateObjectBindings can add its own errors through the shared ref collection;
                // only when it returns false is the flag's text parsed as a boolean, as for
                // CreateDestinationDirectory above.
                if (!LocalUtilities.ValidateObjectBindings(activity, CopyFolder.OverwriteExistingFilesProperty, activity.OverwriteExistingFiles, ref validationErrors))
                    LocalUtilities.ValidateStringAsBoolean(activity, CopyFolder.OverwriteExistingFilesProperty, activity.OverwriteExistingFiles.ToString(), ref validationErrors);

                // The shared helper receives only the activity and the error collection, and it
                // runs whenever the checks above run.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
