/*
 * Design-time validator for the LaunchProcess activity, run only for activities that have a
 * parent. FileToRun must be non-empty unless a binding is set on it. When RemoteLauch passes
 * through ValidateObjectBindings without a true result and reads as true, only the remote machine,
 * user, domain and password values are checked. Otherwise the working directory, two boolean flags
 * and the success exit code are checked. The stop setting is checked in both cases, and all errors
 * go into one collection.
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
    public class LaunchProcessValidator : ActivityValidator
    {
        /// <summary>
        /// Validate activity for required properties
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">the activity to validate</param>
        /// <returns>collection of errors that were generated while validating activity</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // An object that is not a LaunchProcess, or one with no parent, gets back an empty
            // collection.
            LaunchProcess activity = obj as LaunchProcess;
            // create the collection to hold validation errors
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            if (activity != null && activity.Parent != null)
            {
                // validate the required properties to be valid
                if (!activity.IsBindingSet(LaunchProcess.FileToRunProperty))
                {
                    // A binding supplies the value at run time, so the emptiness check applies
                    // only to a literal value; null and the empty string both fail.
                    if (activity.FileToRun == null || activity.FileToRun.Length == 0)
                        validationErrors.Add(new ValidationError(Resources.VALERR_FileToRun, 101, false, EnglishOnly.Activity_Prop_FileToRun));
                }

                // The && short-circuits, so GetBooleanValue runs only when ValidateObjectBindings
                // returns false. If that call returns true, or the flag reads false, the local
                // branch below runs instead.
                if (!LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.RemoteLauchProperty, activity.RemoteLauch, ref validationErrors)
                    && GlobalUtilities.GetBooleanValue(activity.RemoteLauch.ToString()))
                {
                    // In the remote branch these four values only go through
                    // ValidateObjectBindings, which can add errors to the collection; no further
                    // content check follows.
                    LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.RemoteMachineProperty, activity.RemoteMachine, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.UserNameProperty, activity.UserName, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.DomainNameProperty, activity.DomainName, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.PasswordProperty, activity.Password, ref validationErrors);
                }
                else
                {
                    // validate that the optional parameters are either empty or valid.
                    if (activity.WorkingDirectory != null && activity.WorkingDirectory.Length > 0)
                    {
                        // An empty working directory is allowed; a non-empty one must pass
                        // IsValidFolderPath.
                        if (!GlobalUtilities.IsValidFolderPath(activity.WorkingDirectory))
                            validationErrors.Add(new ValidationError(Resources.VALERR_WorkingDirectory, 101, false, EnglishOnly.Activity_Prop_WorkingDirectory));
                    }
                    // check boolean property
                    if (!LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.WaitForProcessExitProperty, activity.WaitForProcessExit, ref validationErrors))
                        LocalUtilities.ValidateStringAsBoolean(activity, LaunchProcess.WaitForProcessExitProperty, activity.WaitForProcessExit.ToString(), ref validationErrors);

                    // check boolean property
                    if (!LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.UseSuccessResultProperty, activity.UseSuccessResult, ref validationErrors))
                        LocalUtilities.ValidateStringAsBoolean(activity, LaunchProcess.UseSuccessResultProperty, activity.UseSuccessResult.ToString(), ref validationErrors);

                    // The exit code text must parse as a 32-bit integer within the limits passed,
                    // 0 and 65535.
                    if (!LocalUtilities.ValidateObjectBindings(activity, LaunchProcess.SuccessResultProperty, activity.SuccessResult, ref validationErrors))
                        LocalUtilities.ValidateStringAsInt32(activity, LaunchProcess.SuccessResultProperty, activity.SuccessResult.ToString(), 0, 65535, ref validationErrors);
                }

                // Runs after either branch, so the stop setting is validated for both remote and
                // local launches.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
