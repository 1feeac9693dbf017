/*
 * Checks a RemoveDesktopGroup activity at design time and collects each problem as a
 * ValidationError instead of throwing, so several problems can be reported together. DesktopGroup
 * must be bound, and AdminAddress must pass the optional-string check. A ConnectToFarm dependency
 * must also validate, and the XenDesktopConnection binding is checked. Checks on StopOnError are
 * then appended by a shared helper.
 */
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using Obrotro.PS.Commands;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{    
    public class RemoveDesktopGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RemoveDesktopGroup activity = obj as RemoveDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();            
                       
            // If the object is not a RemoveDesktopGroup or has no parent, nothing is checked and
            // the empty collection is returned. Inside this block, the "only one connection" check
            // runs only when a ConnectToFarm dependency validates but XenDesktopConnection is not
            // bound. Its error is created as a warning (true), while the others are errors, and
            // all of them use number 101.
            if (activity != null && activity.Parent != null)
            {
                // desktopgroup                            
                if (!GlobalUtilities.BindingValidates(activity, RemoveDesktopGroup.DesktopGroupProperty))
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, "DesktopGroup")), 101, false, "DesktopGroup"));

                // adminaddress
                if (!GlobalUtilities.OptionalStringValidates(activity, RemoveDesktopGroup.AdminAddressProperty))
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "AdminAddress")), 101, false, "AdminAddress"));

                // Connection
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                    validationErrors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
                else if (!GlobalUtilities.BindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    // only one Connection
                    if (!GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection,
                            GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
                }

                // Runs regardless of the branch above, so XenDesktopConnection can collect both a
                // missing-connection error and an invalid-binding error in one pass.
                if (!GlobalUtilities.OptionalBindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));

                // Adds StopOnError findings to the same collection through the ref argument; they
                // come after the property checks in the returned list.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            
            // An empty collection means the activity passed every check above.
            return validationErrors;
        }       
    }
}
