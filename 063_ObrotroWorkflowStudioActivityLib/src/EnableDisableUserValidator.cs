/*
 * Defines the three-state BooleanLeaveType enum and the design-time validator for
 * EnableDisableUser. The validator requires the user to be identified either by an InputUser
 * binding, by UserPath, or by both UserDomain and UserName. Each failed rule adds errors with
 * number 101 that are errors rather than warnings. Each error is attached to a property, so the
 * designer can flag every field involved. Activities without a parent are not checked.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Lets a setting be left unchanged instead of forcing it to true or false.
    /// </summary>
    [Serializable]
    public enum BooleanLeaveType
    {
        DoNotChange,
        True,
        False
    }

    public class EnableDisableUserValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            EnableDisableUser thisActivity = obj as EnableDisableUser;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (thisActivity != null && thisActivity.Parent != null)
            {
                // Fires only when all four ways of naming the user are absent. It adds one error
                // per property, each formatted with that property's name first and the
                // alternatives after it.
                if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.UserDomain, EnableDisableUser.UserDomainProperty) &&
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.UserName, EnableDisableUser.UserNameProperty) &&
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.UserPath, EnableDisableUser.UserPathProperty) &&
                    !thisActivity.IsBindingSet(EnableDisableUser.InputUserProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_InputUser));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserPath));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_UserName, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserName));
                }

                // Catches a partial domain and name pair: either one is missing while no path or
                // InputUser binding supplies the user instead. When everything is empty, this
                // block adds two more errors on top of the four above.
                if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.UserDomain, EnableDisableUser.UserDomainProperty) ||
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.UserName, EnableDisableUser.UserNameProperty))
                {
                    if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.UserPath, EnableDisableUser.UserPathProperty) &&
                        !thisActivity.IsBindingSet(EnableDisableUser.InputUserProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserName, Properties.Resources.PropName_UserDomain), 101, false, EnglishOnly.Activity_Prop_UserName));
                    }
                }

                // Checks that an InputUser binding, if one is set, still resolves. An unset
                // binding is not reported here.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, EnableDisableUser.InputUserProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindingNoLongerValid, Properties.Resources.PropName_InputUser), 101, false, EnglishOnly.Activity_Prop_InputUser));
                }
                // Appends any error for the activity's stop-on-error setting after the identity
                // checks.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
