/*
 * Checks an ImportMetadata activity at design time and adds its own errors to those from the base
 * validator. Force and Restore must resolve to a boolean string. FolderPath and Filename get
 * binding checks only; Execute rejects them at run time if they are empty.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using System.Workflow.ComponentModel.Compiler;

    using Obrotro.WorkflowStudio.Common;

    public partial class ImportMetadata
    {
        #region Validator
        public class ImportMetadataValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                ImportMetadata activity = obj as ImportMetadata;
                ValidationErrorCollection ValidationErrors = base.Validate(manager, obj);

                // A null cast result or an activity with no parent skips every check, so only the
                // base errors come back.
                if (null != activity && null != activity.Parent)
                {
                    // The boolean check runs only when ValidateObjectBindings returns false. For
                    // example, a default Force of BoolDropdown_False is tested as text.
                    if (!LocalUtilities.ValidateObjectBindings(activity, ImportMetadata.ForceProperty
                        , activity.Force, ref ValidationErrors))
                    {
                        // ForceProperty not support metadata type, so we only check the boolean value here.
                        LocalUtilities.ValidateStringAsBoolean(activity, ImportMetadata.ForceProperty, 
                            activity.Force.ToString(), ref ValidationErrors);
                    }

                    if (!LocalUtilities.ValidateObjectBindings(activity, ImportMetadata.RestoreProperty
                        , activity.Restore, ref ValidationErrors))
                    {
                        // RestoreProperty not support metadata type, so we only check the boolean value here.
                        LocalUtilities.ValidateStringAsBoolean(activity, ImportMetadata.RestoreProperty,
                            activity.Restore.ToString(), ref ValidationErrors);
                    }
                
                    // Both results are ignored here; any errors are already added through the ref
                    // collection.
                    LocalUtilities.ValidateObjectBindings(activity, ImportMetadata.FolderPathProperty, 
                        activity.FolderPath, ref ValidationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, ImportMetadata.FilenameProperty,
                        activity.Filename, ref ValidationErrors);

                    LocalUtilities.ValidateStopOnError(activity, ref ValidationErrors);
                }

                // Errors from the base Validate call come first, then the ones added above.
                return ValidationErrors;
            }
        }
        #endregion //Validator
    }
}
