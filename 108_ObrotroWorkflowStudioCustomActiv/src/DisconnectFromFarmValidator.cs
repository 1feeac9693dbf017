/*
 * Checks a DisconnectFromFarm activity at design time and collects problems into a
 * ValidationErrorCollection instead of throwing. Validate examines only activities that sit inside
 * a workflow. It checks that a ConnectToFarm activity is available, that the connection is not
 * ambiguous when it is not bound, and that the connection binding and the admin address are well
 * formed. It then hands the same collection to the shared stop-on-error check.
 */
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Validator for the DisconnectFromFarm activity
    /// </summary>
    public class DisconnectFromFarmValidator : ActivityValidator
    {
        /// <summary>
        /// Validates the properties of a DisconnectFromFarm activity.
        /// </summary>
        /// <param name="manager">The validation manager</param>
        /// <param name="obj">The activity to validate</param>
        /// <returns>The validation errors found</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DisconnectFromFarm thisActivity = obj as DisconnectFromFarm;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();
            // A failed cast (obj is not a DisconnectFromFarm) or an activity with no parent skips
            // every check and returns an empty collection.
            if (thisActivity != null && thisActivity.Parent != null)
            {
                // The else-if below means the ambiguity check runs only after the
                // dependent-activity check has passed, so a missing connection produces one error,
                // not two.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    valErrors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection,
                                    101, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(thisActivity, XenDesktopActivityBase.XenDesktopConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // This case is reached when the connection property is not bound and the
                    // helper rejects the choice of connection. The true argument makes this entry
                    // a warning rather than an error.
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection,
                            GlobalUtilities.GetPropertyDisplayName(thisActivity, "XenDesktopConnection")),
                            101, true, "XenDesktopConnection"));
                }

                // This check is independent of the pair above, so one property can collect both a
                // connection error and a binding error.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString,
                                   GlobalUtilities.GetPropertyDisplayName(thisActivity, "XenDesktopConnection")),
                                   101, false, "XenDesktopConnection"));
                }

                // AdminAddress is optional: the helper decides whether the value it holds is
                // acceptable.
                if (!GlobalUtilities.OptionalStringValidates(thisActivity, DisconnectFromFarm.AdminAddressProperty))
                {
                    valErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString,
                                   GlobalUtilities.GetPropertyDisplayName(thisActivity, "AdminAddress")),
                                   101, false, "AdminAddress"));
                }

                // Runs after the property checks and works on the same collection through ref.
                LocalUtilities.ValidateStopOnError(thisActivity, ref valErrors);
            }

            return valErrors;

        }
    }
}
