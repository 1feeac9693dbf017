/*
 * Design-time validation for the NewDesktopGroup activity, run by the workflow validation
 * framework, which gets back one error per failed check. The group name is required. The admin
 * address, description, icon and assignment behaviour are optional strings, and users, desktops
 * and publish are optional bindings, each failing with the invalid-binding message. The activity
 * must also depend on a ConnectToFarm activity, with a warning when several are found and its own
 * connection property is unbound, and the shared stop-on-error check runs last.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class NewDesktopGroupValidator : ActivityValidator
    {
        #region Public Methods

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            NewDesktopGroup itemActivity = obj as NewDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An object of another type, or an activity with no parent, yields an empty collection
            // and skips every check below.
            if (itemActivity == null || itemActivity.Parent == null)
            {
                return validationErrors;
            }

            // GroupName is the only required value here; as in all checks below, the property is
            // named by a literal string, which is the property the error is reported against.
            if (!GlobalUtilities.StringValidates(itemActivity, itemActivity.GroupName, NewDesktopGroup.GroupNameProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(itemActivity, 
                    "GroupName")), 101, false, "GroupName"));
            }

            // Unlike the required group name, the optional checks pass the dependency property
            // itself rather than its current value.
            if (!GlobalUtilities.OptionalStringValidates(itemActivity, NewDesktopGroup.AdminAddressProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AdminAddress")), 101, false, "AdminAddress"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, NewDesktopGroup.GroupDescriptionProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "GroupDescription")), 101, false, "GroupDescription"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, NewDesktopGroup.IconProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "Icon")), 101, false, "Icon"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, NewDesktopGroup.AssignmentBehaviorProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AssignmentBehavior")), 101, false, "AssignmentBehavior"));
            }

            //Validate the Users
            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, NewDesktopGroup.UsersProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "Users")), 101, false, "Users"));
            }

            // Desktops and Publish follow the same optional-binding rule and message as Users.
            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, NewDesktopGroup.DesktopsProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "Desktops")), 101, false, "Desktops"));
            }

            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, NewDesktopGroup.PublishProperty))
            {
                validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "Publish")), 101, false, "Publish"));
            }


            // The connection checks form a chain: finding no ConnectToFarm activity is an error,
            // and only when one is found does the else branch test for ambiguity.
            if (!GlobalUtilities.DependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
            }
            else if (!GlobalUtilities.BindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty) && 
                !GlobalUtilities.OnlyOneDependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                // Reported as a warning, since isWarning is true, and only when the connection
                // property is not bound and more than one ConnectToFarm candidate is found;
                // binding the property removes it.
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MoreThanOneConnection,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
            }

            // Checked apart from the chain above, so the connection property can collect both a
            // missing-connection error and an invalid-binding error at once.
            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));
            }

            // Runs last with the collection passed by reference, so anything it adds or assigns is
            // part of the returned result.
            LocalUtilities.ValidateStopOnError(itemActivity, ref validationErrors);

            return validationErrors;
        }
        #endregion
    }
}
