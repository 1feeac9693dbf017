/*
 * Checks an UnAssignUser activity at design time and collects problems into a
 * ValidationErrorCollection rather than throwing. Only activities with a parent are examined.
 * DesktopGroup must be bound, and a ConnectToFarm activity must be available. An ambiguous
 * connection is flagged as a warning when no connection is bound. A malformed connection binding
 * is rejected. The shared stop-on-error check is applied last to the same collection.
 */
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Validator for the UnAssignUser activity
    /// </summary>
    public class UnAssignUserValidator : ActivityValidator
    {
        /// <summary>
        /// Validates the properties of an UnAssignUser activity.
        /// </summary>
        /// <param name="manager">The validation manager</param>
        /// <param name="obj">The activity to validate</param>
        /// <returns>The validation errors found</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            UnAssignUser thisActivity = obj as UnAssignUser;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();
            // If obj is not an UnAssignUser, or the activity has no parent, an empty collection is
            // returned.
            if (thisActivity != null && thisActivity.Parent != null)
            {
                // Unlike the connection, DesktopGroup is mandatory, so a failed binding check is
                // always reported as an error.
                if (!GlobalUtilities.BindingValidates(thisActivity, UnAssignUser.DesktopGroupProperty))
                {
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory,
                                    GlobalUtilities.GetPropertyDisplayName(thisActivity, "DesktopGroup")),
                                    101, false, "DesktopGroup"));
                }

                // Because of the else-if, the ambiguity check runs only once a ConnectToFarm
                // activity has been found.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    valErrors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection,
                                    101, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(thisActivity, XenDesktopActivityBase.XenDesktopConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // This is reached only when the connection is not bound and
                    // OnlyOneDependentActivityValidates fails. The true argument records it as a
                    // warning.
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection,
                            GlobalUtilities.GetPropertyDisplayName(thisActivity, "XenDesktopConnection")),
                            101, true, "XenDesktopConnection"));
                }

                // This check runs regardless of the results above, so the connection property can
                // gather more than one entry.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString,
                                   GlobalUtilities.GetPropertyDisplayName(thisActivity, "XenDesktopConnection")),
                                   101, false, "XenDesktopConnection"));
                }

                // Runs last and adds its findings to the same collection through ref.
                LocalUtilities.ValidateStopOnError(thisActivity, ref valErrors);
            }

            return valErrors;
        }
    }
}
