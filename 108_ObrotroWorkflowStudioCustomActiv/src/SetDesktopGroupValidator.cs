/*
 * Checks a SetDesktopGroup activity at design time and returns every problem found rather than
 * stopping at the first. Only an activity that has a parent is checked. The DesktopGroup binding
 * is required, the optional string properties must bind validly, and a ConnectToFarm activity must
 * be present to supply the connection. Each problem becomes a ValidationError tagged with the
 * property's name, and the stop-on-error setting is checked last through LocalUtilities.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    using System;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using Obrotro.PS.Commands;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    /// <summary>
    /// The validator for setDesktopGroup
    /// Validates the input parameters before converting to PowerShell script
    /// </summary>
    public class SetDesktopGroupValidator : ActivityValidator
    {
        /// <summary>
        /// Error number given to every ValidationError this validator adds, whatever check failed.
        /// </summary>
        private const int InvalidBindingError = 101;

        /// <summary>
        /// The validation routine which validates the parameters against the pre-determined constraints.
        /// </summary>
        /// <param name="manager">Validation manager</param>
        /// <param name="obj">Activity object</param>
        /// <returns>Validation errors</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // A null activity, or one whose Parent is null, gets an empty collection, so nothing
            // is reported for it.
            SetDesktopGroup activity = obj as SetDesktopGroup;
            ValidationErrorCollection valErrCollection = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                // Only DesktopGroup is checked with BindingValidates and reported with
                // ERR_Mandatory; the string properties below use OptionalStringValidates and
                // report ERR_InvalidBindingString.
                if (!GlobalUtilities.BindingValidates(activity, SetDesktopGroup.DesktopGroupProperty))
                {
                    // In the ValidationError constructor the false argument marks this as an error
                    // rather than a warning, and the last argument names the property the designer
                    // should point at.
                    valErrCollection.Add(new ValidationError(String.Format(
                        Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, "DesktopGroup")),
                        InvalidBindingError, false, "DesktopGroup"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.AdminAddressProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "AdminAddress")), InvalidBindingError, false,
                        "AdminAddress"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.GroupNameProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "GroupName")), InvalidBindingError, false,
                        "GroupName"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.GroupDescriptionProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "GroupDescription")), InvalidBindingError, false,
                        "GroupDescription"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.IconProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "Icon")), InvalidBindingError, false,
                        "Icon"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.EnableGroupProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "EnableGroup")), InvalidBindingError, false,
                        "EnableGroup"));
                }

                if (!GlobalUtilities.OptionalStringValidates(activity, SetDesktopGroup.AssignmentBehaviorProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "AssignmentBehavior")), InvalidBindingError, false,
                        "AssignmentBehavior"));
                }

                // If no ConnectToFarm dependency is found, the connection error is reported. If
                // one is found but XenDesktopConnection is not bound,
                // OnlyOneDependentActivityValidates decides; failing it adds
                // ERR_MoreThanOneConnection with isWarning set to true, so that case is only a
                // warning.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    valErrCollection.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection,
                        InvalidBindingError, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    if (!GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                    {
                        valErrCollection.Add(new ValidationError(String.Format(
                            Properties.Resources.ERR_MoreThanOneConnection,
                            GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")),
                            InvalidBindingError, true, "XenDesktopConnection"));
                    }
                }

                // Runs whatever the branch above decided, so one activity can get two entries for
                // XenDesktopConnection.
                if (!GlobalUtilities.OptionalBindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    valErrCollection.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidBindingString,
                        GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), InvalidBindingError,
                        false, "XenDesktopConnection"));
                }

                // Validate stop on error property.
                LocalUtilities.ValidateStopOnError(activity, ref valErrCollection);                
            }

            // Empty when every check passed.
            return valErrCollection;
        }
    }
}
