/*
 * Checks at design time that a GetLorsaLinHostName activity placed in a workflow can reach a
 * LorsaLin device connection. Validate looks for a ConnectToDevice dependency, warns when the
 * connection property is unbound and more than one candidate connection exists, separately checks
 * any connection binding that is set, and then hands the collected list to
 * LocalUtilities.ValidateStopOnError. Every entry it adds carries number 101 and points at the
 * LorsaLinConnection property.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.ComponentModel.Design;
    using Obrotro.WorkflowStudio.CustomActivities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.User;

    #region Activity Helper Classes

    // Activity Validator
    public class GetLorsaLinHostNameValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            GetLorsaLinHostName thisActivity = obj as GetLorsaLinHostName;

            // An object of another type, or an activity that has no parent yet, gets back an empty
            // collection, so nothing is reported until the activity sits inside a workflow.
            if ((thisActivity != null) && (thisActivity.Parent != null))
            {
                // There has to be a Connect To Device activity in the workflow scope.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Reported as an error, since the third argument is false; when this fires,
                    // the multiple-connection check is skipped because it sits in the else branch.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity),
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!(GlobalUtilities.BindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                     && !(GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // Only a warning (third argument true), reached when a ConnectToDevice exists,
                    // the connection property has no valid binding, and more than one candidate
                    // connection could be picked.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Runs whatever the outcome above, so an invalid binding can add a second entry
                // beside a missing-connection error.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Passed by ref so the helper appends to the same collection that is returned
                // below.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }

    #endregion Activity Helper Classes
}
