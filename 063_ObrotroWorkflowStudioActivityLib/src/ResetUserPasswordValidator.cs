/*
 * Checks a ResetUserPassword activity in the designer and returns one error per property involved,
 * so each affected field is flagged. The user may be identified by an InputUser binding, by
 * UserPath, or by UserDomain together with UserName. The checks cover that identification rule,
 * the text of the two boolean flags, two pairs of options that may not both be true, and the
 * maximum password length. Every error uses number 101 with isWarning false, and the checks run
 * only when the activity sits under a parent.
 */
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System;
using Obrotro.WorkflowStudio.Common;
using System.Windows;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.DirectoryServices;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class ResetUserPasswordValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ResetUserPassword activity = obj as ResetUserPassword;

            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An activity without a parent, or an object of another type, gets an empty collection
            // back.
            if (activity != null && activity.Parent != null)
            {
                //****************************
                // Validate InputUser
                //****************************
                if (!GlobalUtilities.StringValidates(activity, activity.UserDomain, ResetUserPassword.UserDomainProperty) &&
                    !GlobalUtilities.StringValidates(activity, activity.UserName, ResetUserPassword.UserNameProperty) &&
                    !GlobalUtilities.StringValidates(activity, activity.UserPath, ResetUserPassword.UserPathProperty) &&
                    !activity.IsBindingSet(ResetUserPassword.InputUserProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1,
                                                                           Properties.Resources.PropName_InputUser,
                                                                           Properties.Resources.PropName_UserPath,
                                                                           Properties.Resources.PropName_UserDomain,
                                                                           Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_InputUser));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_1,
                                                                           Properties.Resources.PropName_UserPath,
                                                                           Properties.Resources.PropName_InputUser,
                                                                           Properties.Resources.PropName_UserDomain,
                                                                           Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserPath));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_3,
                                                                           Properties.Resources.PropName_UserDomain,
                                                                           Properties.Resources.PropName_UserName,
                                                                           Properties.Resources.PropName_InputUser,
                                                                           Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_3,
                                                                          Properties.Resources.PropName_UserName,
                                                                          Properties.Resources.PropName_UserDomain,
                                                                          Properties.Resources.PropName_InputUser,
                                                                          Properties.Resources.PropName_UserPath), 101, false, EnglishOnly.Activity_Prop_UserName));
                }
                // This block catches a half-filled domain and name pair. For example, with
                // UserDomain set, UserName empty, UserPath empty and InputUser unbound, the block
                // above is skipped, and this one adds two errors, on UserDomain and UserName. When
                // all four are missing, both blocks fire, giving six errors in total.
                if (!GlobalUtilities.StringValidates(activity, activity.UserDomain, ResetUserPassword.UserDomainProperty) ||
                    !GlobalUtilities.StringValidates(activity, activity.UserName, ResetUserPassword.UserNameProperty)
                    )
                {
                    if (!GlobalUtilities.StringValidates(activity, activity.UserPath, ResetUserPassword.UserPathProperty) &&
                        !activity.IsBindingSet(ResetUserPassword.InputUserProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_2,
                                                                               Properties.Resources.PropName_InputUser,
                                                                               Properties.Resources.PropName_UserPath,
                                                                               Properties.Resources.PropName_UserDomain,
                                                                               Properties.Resources.PropName_UserName), 101, false, EnglishOnly.Activity_Prop_UserDomain));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_2,
                                                                               Properties.Resources.PropName_InputUser,
                                                                               Properties.Resources.PropName_UserPath,
                                                                               Properties.Resources.PropName_UserName,
                                                                               Properties.Resources.PropName_UserDomain), 101, false, EnglishOnly.Activity_Prop_UserName));
                    }
                }

                // This check runs independently of the ones above, so a stale InputUser binding is
                // reported even when UserPath or the domain and name pair are valid.
                if (!GlobalUtilities.OptionalBindingValidates(activity, ResetUserPassword.InputUserProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindingNoLongerValid,
                                                                          Properties.Resources.PropName_InputUser), 101, false, EnglishOnly.Activity_Prop_InputUser));
                }

                // ****************************
                // Validate SetUMCPNL
                // ****************************
                if (!LocalUtilities.ValidateObjectBindings(activity, ResetUserPassword.SetUMCPNLProperty, activity.SetUMCPNL, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, ResetUserPassword.SetUMCPNLProperty, activity.SetUMCPNL.ToString(), ref validationErrors);
                }

                // ****************************
                // Validate SetUCCP
                // ****************************
                if (!LocalUtilities.ValidateObjectBindings(activity, ResetUserPassword.SetUCCPProperty, activity.SetUCCP, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, ResetUserPassword.SetUCCPProperty, activity.SetUCCP.ToString(), ref validationErrors);
                }

                // Check SetUMCPNL SetUCCP - 
                // These 2 properties can not be set to true at the same time in normal cases. 
                // However, if both of them are binded, we should allowed to set them as true.
                if (!activity.IsBindingSet(ResetUserPassword.SetUMCPNLProperty) && GlobalUtilities.GetBooleanValue(activity.SetUMCPNL.ToString()))
                {
                    if (!activity.IsBindingSet(ResetUserPassword.SetUCCPProperty) && GlobalUtilities.GetBooleanValue(activity.SetUCCP.ToString()))
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue,
                                                                               Properties.Resources.PropName_SetUMCPNL,
                                                                               Properties.Resources.PropName_UserCannotChangePassword), 101, false, EnglishOnly.Activity_Prop_SetUMCPNL));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue,
                                                                               Properties.Resources.PropName_UserCannotChangePassword,
                                                                               Properties.Resources.PropName_SetUMCPNL), 101, false, EnglishOnly.Activity_Prop_SetUCCP));
                    }
                }

                // Check SetUMCPNL SetPNE - 
                // These 2 properties can not be set to true at the same time in normal cases. 
                // However, if both of them are binded, we should allowed to set them as true.
                if (!activity.IsBindingSet(ResetUserPassword.SetUMCPNLProperty) && GlobalUtilities.GetBooleanValue(activity.SetUMCPNL.ToString()))
                {
                    // SetPNE is converted to text and parsed as a BooleanLeaveType member name.
                    // Only the True member conflicts with SetUMCPNL, so any other member passes.
                    if (!activity.IsBindingSet(ResetUserPassword.SetPNEProperty) &&
                         (BooleanLeaveType)Enum.Parse(typeof(BooleanLeaveType), LocalUtilities.ConvertObjectToString(activity.SetPNE)) == BooleanLeaveType.True)
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue,
                                                                               Properties.Resources.PropName_SetUMCPNL,
                                                                               Properties.Resources.PropName_PasswordNeverExpires), 101, false, EnglishOnly.Activity_Prop_SetUMCPNL));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue,
                                                                               Properties.Resources.PropName_PasswordNeverExpires,
                                                                               Properties.Resources.PropName_SetUMCPNL), 101, false, EnglishOnly.Activity_Prop_SetPNE));
                    }
                }

                // ****************************
                // Validate HiddenPassword
                // ****************************
                if (!activity.IsBindingSet(ResetUserPassword.PasswordProperty) &&
                    activity.HiddenPassword != null && activity.HiddenPassword.DecryptPassword() != null &&
                    !GlobalUtilities.StringContainsBindingString(activity.HiddenPassword.DecryptPassword()) &&
                    activity.HiddenPassword.DecryptPassword().Length > 128)
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength,
                                                                          Properties.Resources.PropName_Password, 128), 101, false, EnglishOnly.Activity_Prop_Password));
                }

                // Added after all property checks, on the same collection passed by ref, as in
                // CreateComputerValidator.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
