/*
 * Design-time validation for the ChangeUserPassword activity. Validate builds a
 * ValidationErrorCollection in which every entry has number 101, is flagged as an error rather
 * than a warning, and is tied to the property it names. It checks three things: that the target
 * user is given by domain plus name, by a path, or by a bound InputUser; that any InputUser
 * binding still validates; and that a literal new password fits 128 characters. It then hands the
 * collection to LocalUtilities for the stop-on-error checks.
 */
using System;
using System.ComponentModel.Design;
using System.DirectoryServices;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Security;
using System.Security.Permissions;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Microsoft.Win32;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class ChangeUserPasswordValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // A non-ChangeUserPassword obj gives null here, and the method returns an empty
            // collection.
            ChangeUserPassword theActivity = obj as ChangeUserPassword;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (theActivity != null)
            {
                // An activity with no Parent gets no checks at all, so the method returns an empty
                // collection for it.
                if (theActivity.Parent != null)
                {
                    // Fires only when every way of naming the user is absent: domain, name and
                    // path all fail StringValidates, and InputUser has no binding. Each of the
                    // four properties then gets its own error, whose message lists that property
                    // first and the alternatives after.
                    if (!GlobalUtilities.StringValidates(theActivity, theActivity.UserDomain, ChangeUserPassword.UserDomainProperty) &&
                        !GlobalUtilities.StringValidates(theActivity, theActivity.UserName, ChangeUserPassword.UserNameProperty) &&
                          !GlobalUtilities.StringValidates(theActivity, theActivity.UserPath, ChangeUserPassword.UserPathProperty) &&
                    !theActivity.IsBindingSet(ChangeUserPassword.InputUserProperty)
                        )
                    {
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_InputUser));
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserPath));
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_3, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_3, Properties.Resources.PropName_UserName, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserName));
                    }

                    // Checks the domain/name pair. If either half is missing and neither a path
                    // nor an InputUser binding stands in, both halves get an error. Example:
                    // domain "corp", an empty name, an empty path and no binding skip the first
                    // block but add two errors here. With all four empty, both blocks fire, so
                    // domain and name each carry two errors.
                    if (!GlobalUtilities.StringValidates(theActivity, theActivity.UserDomain, ChangeUserPassword.UserDomainProperty) ||
                        !GlobalUtilities.StringValidates(theActivity, theActivity.UserName, ChangeUserPassword.UserNameProperty))
                    {
                        if (!GlobalUtilities.StringValidates(theActivity, theActivity.UserPath, ChangeUserPassword.UserPathProperty) &&
                            !theActivity.IsBindingSet(ChangeUserPassword.InputUserProperty)
                           )
                        {
                            validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserDomain, Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                            validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputUser, Properties.Resources.PropName_UserPath, Properties.Resources.PropName_UserName, Properties.Resources.PropName_UserDomain), 101, false, EnglishOnly.Activity_Prop_UserName));
                        }
                    }

                    // Runs apart from the required-identity checks above and reports an InputUser
                    // binding that OptionalBindingValidates rejects.
                    if (!GlobalUtilities.OptionalBindingValidates(theActivity, ChangeUserPassword.InputUserProperty))
                    {
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_BindingNoLongerValid, Properties.Resources.PropName_InputUser), 101, false, EnglishOnly.Activity_Prop_InputUser));
                    }

                    // The length limit applies only to a literal password. It is skipped when
                    // NewPassword is bound, when there is no hidden password or decrypted text, or
                    // when the text holds a binding string. The && chain stops at the first false
                    // test, so DecryptPassword runs up to three times. Example: a 129-character
                    // plain password is reported, while one of 128 characters passes.
                    if (!theActivity.IsBindingSet(ChangeUserPassword.NewPasswordProperty) && theActivity.NewHiddenPassword != null && theActivity.NewHiddenPassword.DecryptPassword() != null && !GlobalUtilities.StringContainsBindingString(theActivity.NewHiddenPassword.DecryptPassword()) && theActivity.NewHiddenPassword.DecryptPassword().Length > 128)
                    {
                        validationErrors.Add(new ValidationError((String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_NewPassword, 128)), 101, false, EnglishOnly.Activity_Prop_NewPassword));
                    }
                    // Passed by ref so the helper can append to, or replace, the same collection
                    // that is returned below.
                    LocalUtilities.ValidateStopOnError(theActivity, ref validationErrors);
                }
            }
            return validationErrors;
        }
    }
}
