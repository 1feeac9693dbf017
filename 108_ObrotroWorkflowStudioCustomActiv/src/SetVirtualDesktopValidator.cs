/*
 * Design-time validation for the SetVirtualDesktop activity, returning one validation error per
 * failed check for the workflow designer. The Desktop binding is required, and the other settings
 * are optional strings. The assigned user's SID and name must be given together or not at all. The
 * connection rules match the other desktop validators, requiring a ConnectToFarm activity and
 * warning when the choice is ambiguous, and the stop-on-error check runs last.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class SetVirtualDesktopValidator : ActivityValidator
    {
        #region Public Methods

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            SetVirtualDesktop itemActivity = obj as SetVirtualDesktop;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An object of another type, or an activity with no parent, returns an empty
            // collection without running any check.
            if (itemActivity == null || itemActivity.Parent == null)
            {
                return validationErrors;
            }

            // Desktop is the one required setting; it is tested as a binding rather than a string,
            // yet it reports the mandatory-value message.
            if (!GlobalUtilities.BindingValidates(itemActivity, SetVirtualDesktop.DesktopProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Mandatory,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "Desktop")), 101, false, "Desktop"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, SetVirtualDesktop.AdminAddressProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AdminAddress")), 101, false, "AdminAddress"));
            }

            // These two optional checks only test each value on its own; the pairing rule between
            // them follows below.
            if (!GlobalUtilities.OptionalStringValidates(itemActivity, SetVirtualDesktop.AssignedUserNameProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserName")), 101, false,
                    "AssignedUserName"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, SetVirtualDesktop.AssignedUserSIDProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserSID")), 101, false, "AssignedUserSID"));
            }

            // True when exactly one of SID and name validates as a string. For example, a SID that
            // is set with an empty name makes the first pair true and adds the errors, while both
            // set or both empty makes both pairs false, so nothing is added.
            if ((GlobalUtilities.StringValidates(itemActivity, itemActivity.AssignedUserSID, SetVirtualDesktop.AssignedUserSIDProperty)
                && !GlobalUtilities.StringValidates(itemActivity, itemActivity.AssignedUserName, SetVirtualDesktop.AssignedUserNameProperty))
                || (!GlobalUtilities.StringValidates(itemActivity, itemActivity.AssignedUserSID, SetVirtualDesktop.AssignedUserSIDProperty)
                && GlobalUtilities.StringValidates(itemActivity, itemActivity.AssignedUserName, SetVirtualDesktop.AssignedUserNameProperty)))
            {
                // Two errors are added, one against each property, with the display names swapped
                // in the message so each property's own name comes first where it is shown.
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_BothOrNeither,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserSID"),
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserName")), 101, false, "AssignedUserSID"));
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_BothOrNeither,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserName"),
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignedUserSID")), 101, false, "AssignedUserName"));
            }

            // Maintenance mode is optional and fails only with the invalid-binding message.
            if (!GlobalUtilities.OptionalStringValidates(itemActivity, SetVirtualDesktop.MaintenanceModeProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "MaintenanceMode")), 101, false, "MaintenanceMode"));
            }

            // A missing ConnectToFarm activity is an error; only when one is found does the else
            // branch check whether the choice is ambiguous.
            if (!GlobalUtilities.DependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
            }
            else if (!GlobalUtilities.BindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty) && 
                !GlobalUtilities.OnlyOneDependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                // A warning, since isWarning is true, raised when the connection property is
                // unbound and more than one ConnectToFarm candidate exists; binding the property
                // removes it.
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MoreThanOneConnection,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
            }

            // Checked apart from the chain above, so the connection property can report a missing
            // connection and an invalid binding together.
            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));
            }

            // Runs after every property check and receives the collection by reference, so its
            // additions or replacement form the returned result.
            LocalUtilities.ValidateStopOnError(itemActivity, ref validationErrors);

            return validationErrors;
        }
        #endregion
    }
}
