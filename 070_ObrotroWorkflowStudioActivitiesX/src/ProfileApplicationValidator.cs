/*
 * Reports design-time errors for a ProfileApplication activity. Each required property is checked
 * on its own, so one pass lists every missing value at once. A literal TargetOS must also get
 * through the same OS-list conversion that OSsEditor provides. Errors are collected and returned,
 * never thrown.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Design-time checks for ProfileApplication: the installer, the profile directory and name,
    /// and the target operating systems are required (Execute uses each of them), a literal
    /// TargetOS must name known systems, and error handling must stay in place when StopOnError
    /// is off.
    /// </summary>
    public class ProfileApplicationValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ProfileApplication myActivity = obj as ProfileApplication;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Any other object, and an activity with no parent yet, gets an empty list.
            if (myActivity != null && myActivity.Parent != null)
            {
                // Every missing value adds its own error; the checks do not stop at the first
                // failure.
                if (!GlobalUtilities.StringValidates(myActivity, myActivity.InstallerFilePath, ProfileApplication.InstallerFilePathProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropName_ProfileApplication_InstallerFilePath), 101, false, ProfileApplication.InstallerFilePathProperty.Name));
                }

                if (!GlobalUtilities.StringValidates(myActivity, myActivity.ProfileDirectory, ProfileApplication.ProfileDirectoryProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropName_ProfileApplication_ProfileDirectory), 101, false, ProfileApplication.ProfileDirectoryProperty.Name));
                }

                if (!GlobalUtilities.StringValidates(myActivity, myActivity.ProfileName, ProfileApplication.ProfileNameProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropName_ProfileApplication_ProfileName), 101, false, ProfileApplication.ProfileNameProperty.Name));
                }

                // A bound TargetOS is checked when the workflow runs; a literal one must convert.
                string targetOS = myActivity.GetValueBase(ProfileApplication.TargetOSProperty) as string;
                if (!GlobalUtilities.StringValidates(myActivity, targetOS, ProfileApplication.TargetOSProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropName_TargetOS), 101, false, ProfileApplication.TargetOSProperty.Name));
                }
                else if (!myActivity.IsBindingSet(ProfileApplication.TargetOSProperty))
                {
                    try
                    {
                        // The converted result is thrown away; only whether the conversion throws
                        // matters, and the exception's message becomes the error text shown to the
                        // user.
                        OSsEditor.GetOSCodesFromList(targetOS);
                    }
                    catch (Exception e)
                    {
                        // Any exception is caught, so a bad literal becomes a validation error
                        // instead of breaking validation.
                        errors.Add(new ValidationError(e.Message, 101, false, ProfileApplication.TargetOSProperty.Name));
                    }
                }

                LocalUtilities.ValidateStopOnError(myActivity, ref errors);
            }

            return errors;
        }
    }
}
