/*
 * Checks an EnableLorsaLinLBVServer activity that has a parent and returns its errors and warnings
 * in one collection. ServerName only goes through the shared binding check, and that check's
 * return value is discarded. A missing ConnectToDevice activity is an error. When one exists but
 * the connection property is not bound and the single-dependency check fails, a warning is raised
 * instead. The connection binding is validated separately afterwards, so it can add an error in
 * either case, and the stop-on-error check runs last.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// A custom validator to validate the activity input parameters
    /// </summary>
    public class EnableLorsaLinLBVServerValidator : ActivityValidator
    {
        /// <summary>
        /// Validate EnableLorsaLinLBVServer inputs
        /// </summary>
        /// <param name="manager">The ValidationManager</param>
        /// <param name="obj">The EnableLorsaLinLBVServer Activity object</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            EnableLorsaLinLBVServer activity = obj as EnableLorsaLinLBVServer;

            // When obj is not this activity type or has no parent, nothing is checked and an empty
            // collection is returned.
            if (activity != null && activity.Parent != null)
            {
                LocalUtilities.ValidateObjectBindings(activity, EnableLorsaLinLBVServer.ServerNameProperty, activity.ServerName, ref validationErrors);
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
