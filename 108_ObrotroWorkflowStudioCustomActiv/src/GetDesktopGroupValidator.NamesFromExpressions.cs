/*
 * Design-time validator for GetDesktopGroup that gathers its errors into one collection for the
 * workflow designer. Property names are taken from the registered dependency property expressions
 * instead of string literals. NameFilter and AdminAddress are checked as optional strings. The
 * connection check first requires some ConnectToFarm activity, then warns when the connection is
 * not bound and more than one such activity qualifies, then checks the connection binding string
 * on its own. The shared stop-on-error check runs last.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using SDK = Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class GetDesktopGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetDesktopGroup currentActivity = obj as GetDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            // Activities that are not GetDesktopGroup instances, or have no parent, return an
            // empty collection without any checks.
            if (currentActivity != null && currentActivity.Parent != null)
            {
                // Each name serves both as the display-name lookup key in the message and as the
                // property the error is attached to.
                string nameFilter = GlobalUtilities.GetPropertyName(() => GetDesktopGroup.NameFilterProperty);
                string addressName = GlobalUtilities.GetPropertyName(() => GetDesktopGroup.AdminAddressProperty);
                string connectionName = GlobalUtilities.GetPropertyName(() => GetDesktopGroup.XenDesktopConnectionProperty);

                // NameFilter is optional: an empty value passes, and only a value that fails
                // OptionalStringValidates produces the invalid-binding error.
                if (!GlobalUtilities.OptionalStringValidates(currentActivity, GetDesktopGroup.NameFilterProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, nameFilter)), 101, false, nameFilter));
                }
                // validate AdminAddress
                if (!GlobalUtilities.OptionalStringValidates(currentActivity, GetDesktopGroup.AdminAddressProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, addressName)), 101, false, addressName));
                }

                // The else branch is reached only when a ConnectToFarm activity was found, and it
                // raises a warning (isWarning is true), not an error.
                if (!GlobalUtilities.DependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, connectionName));
                }
                else if (!GlobalUtilities.BindingValidates(currentActivity, GetDesktopGroup.XenDesktopConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // XD presents the same error whether or not the binding is valid, so if the expression isn't valid
                    // or the binding is, no need to show two errors
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, true, connectionName));
                }
                
                // Evaluated regardless of the branch above, so a connection binding string that no
                // longer resolves is always reported.
                if (!GlobalUtilities.OptionalBindingValidates(currentActivity, GetDesktopGroup.XenDesktopConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, false, connectionName));
                }
                
                // Appends stop-on-error errors by ref into the same collection, after all
                // parameter checks.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(currentActivity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
