/*
 * Design-time validator for GetVirtualDesktop that gathers every problem into one
 * ValidationErrorCollection rather than stopping at the first. It checks the Group and
 * AdminAddress strings, then that a XenDesktop connection can be found, then the connection
 * binding. Finally it defers to LocalUtilities for the stop-on-error setting. Every entry uses
 * error number 101 and names the property it concerns.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class GetVirtualDesktopValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetVirtualDesktop activity = obj as GetVirtualDesktop;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            // Objects of another type, and activities without a parent, get an empty collection
            // back.
            if (activity != null && activity.Parent != null)
            {
                if (!GlobalUtilities.OptionalStringValidates(activity, GetVirtualDesktop.GroupProperty))
                {
                    valErrors.Add(
                        new ValidationError(
                            String.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "Group")),
                            101,
                            false,
                            "Group"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, GetVirtualDesktop.AdminAddressProperty))
                {
                    valErrors.Add(
                        new ValidationError(
                            String.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "AdminAddress")),
                            101,
                            false,
                            "AdminAddress"));
                }

                // If no usable ConnectToFarm is found, a hard error is added. The else branch runs
                // only when one exists: it adds a warning (the true isWarning argument) when the
                // connection property has no valid binding and OnlyOneDependentActivityValidates
                // fails.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    valErrors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, GetVirtualDesktop.XenDesktopConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    valErrors.Add(
                        new ValidationError(
                            String.Format(Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")),
                            101,
                            true,
                            "XenDesktopConnection"));
                }

                // Runs whichever branch above was taken, so XenDesktopConnection can receive two
                // separate entries.
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetVirtualDesktop.XenDesktopConnectionProperty))
                {
                    valErrors.Add(
                        new ValidationError(
                            String.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")),
                            101,
                            false,
                            "XenDesktopConnection"));
                }

                // Called last so it appends to the errors already collected.
                LocalUtilities.ValidateStopOnError(activity, ref valErrors);
            }

            return valErrors;
        }
    }
}
