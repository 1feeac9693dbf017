/*
 * Design-time checks for the CreateUser activity: Validate gathers every problem into one
 * ValidationErrorCollection instead of stopping at the first. Only an activity that is a
 * CreateUser and has a parent is checked. TargetOU and Password are always mandatory. CNName,
 * DisplayName, SAMName and UPNName become mandatory under two separate conditions. Literal name
 * and password values get length limits, and the three account flags must read as booleans. Some
 * pairs of flags may not both be true, and StopOnError is checked last through LocalUtilities.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    using System;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel;
    using Microsoft.Win32;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    
    #region CreateUser
    /// <summary>
    /// Validate does not call base.Validate, so the returned collection holds only the errors added
    /// in this class.
    /// </summary>
    public class CreateUserValidator : ActivityValidator
    {
        #region Validate method override
        /// <summary>
        /// Returns an empty collection when obj is not a CreateUser or has no parent. Otherwise
        /// every check below runs in order and appends to the same collection.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as cast yields null for any other object type, so a wrong type ends in the empty
            // result rather than an exception.
            CreateUser activity = obj as CreateUser;
            // Created before the guard, so every path returns a non-null collection that the
            // caller can count.
            ValidationErrorCollection valColl = new ValidationErrorCollection();

            // An activity with no parent skips all checks, so a lone CreateUser reports no errors
            // at all.
            if (activity != null && activity.Parent != null)
            {
                #region TargetOU
                // Every error in this method uses number 101 and false for isWarning, so it counts
                // as an error, not a warning. The last argument ties the error to the property
                // named in EnglishOnly.
                if (!Common.GlobalUtilities.StringValidates(activity, activity.TargetOU, CreateUser.TargetOUProperty))
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_TargetADContainer), 101, false, EnglishOnly.Activity_Prop_TargetOU));
                #endregion
                #region Password
                // HiddenPassword is passed with PasswordProperty, so the helper gets both the
                // stored value and the property for its binding check. A failure reports the same
                // mandatory-missing message as TargetOU.
                if (!Common.GlobalUtilities.PasswordValidates(activity, activity.HiddenPassword, CreateUser.PasswordProperty, null, "Password"))
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_Password), 101, false, EnglishOnly.Activity_Prop_Password));
                #endregion
                //Conditionally Mandatory--BEGIN
                //These properties become mandatory when FirstName, LastName, or Initials are bound.
                if (activity.IsBindingSet(CreateUser.FirstNameProperty) || Common.GlobalUtilities.StringContainsBindingString(activity.FirstName) ||
                    activity.IsBindingSet(CreateUser.InitialsProperty) || Common.GlobalUtilities.StringContainsBindingString(activity.Initials) ||
                    activity.IsBindingSet(CreateUser.LastNameProperty) || Common.GlobalUtilities.StringContainsBindingString(activity.LastName))
                {
                    #region CNName
                    // Runs when any of FirstName, Initials or LastName is bound, either through
                    // IsBindingSet or through a binding string inside its text. All four naming
                    // properties are then checked one by one, each with its own error.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.CNName, CreateUser.CNNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_CommonNameCN), 101, false, EnglishOnly.Activity_Prop_CNName));
                    #endregion
                    #region DisplayName
                    // Same mandatory check as CNName, applied to DisplayName.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.DisplayName, CreateUser.DisplayNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_DisplayName), 101, false, EnglishOnly.Activity_Prop_DisplayName));
                    #endregion
                    #region SAMName
                    // Same mandatory check, applied to SAMName.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.SAMName, CreateUser.SAMNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_SAMAccountName), 101, false, EnglishOnly.Activity_Prop_SAMName));
                    #endregion
                    #region UPNName
                    // Same mandatory check, applied to UPNName.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.UPNName, CreateUser.UPNNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_UPNName), 101, false, EnglishOnly.Activity_Prop_UPNName));
                    #endregion
                }
                //Conditionally Mandatory--END

                //Special case: with neither FirstName nor LastName, the naming properties are mandatory
                if (!Common.GlobalUtilities.StringValidates(activity, activity.FirstName, CreateUser.FirstNameProperty) &&
                    !Common.GlobalUtilities.StringValidates(activity, activity.LastName, CreateUser.LastNameProperty))
                {
                    #region CNName
                    // This block runs only when FirstName and LastName both fail StringValidates.
                    // It is independent of the block above, so when both conditions hold, a
                    // missing naming property is added once by each block.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.CNName, CreateUser.CNNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_CommonNameCN), 101, false, EnglishOnly.Activity_Prop_CNName));
                    #endregion
                    #region DisplayName
                    // DisplayName, checked again under the no-first-or-last-name condition.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.DisplayName, CreateUser.DisplayNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_DisplayName), 101, false, EnglishOnly.Activity_Prop_DisplayName));
                    #endregion
                    #region SAMName
                    // SAMName, checked again under the same condition.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.SAMName, CreateUser.SAMNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_SAMAccountName), 101, false, EnglishOnly.Activity_Prop_SAMName));
                    #endregion
                    #region UPNName
                    // UPNName, checked again under the same condition.
                    if (!Common.GlobalUtilities.StringValidates(activity, activity.UPNName, CreateUser.UPNNameProperty))
                        valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_UPNName), 101, false, EnglishOnly.Activity_Prop_UPNName));
                    #endregion
                }
                #region FirstName
                // The limit applies only to a literal value: a bound property, a null value or
                // text holding a binding string skips it. A 64-character first name passes and a
                // 65-character one fails.
                if (!activity.IsBindingSet(CreateUser.FirstNameProperty) && activity.FirstName != null && !Common.GlobalUtilities.StringContainsBindingString(activity.FirstName) && activity.FirstName.Length > 64)
                {
                    // The limit 64 is passed into the message format, so the text shows the same
                    // number that the check uses.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_FirstName, 64), 101, false, EnglishOnly.Activity_Prop_FirstName));
                }
                #endregion
                #region Initials
                //Special case: Initials is only a 6-character LDAP property.
                if (!activity.IsBindingSet(CreateUser.InitialsProperty) && activity.Initials != null && !Common.GlobalUtilities.StringContainsBindingString(activity.Initials) && activity.Initials.Length > 6)
                {
                    // Same literal-only rule with a limit of 6, so initials of 6 characters pass
                    // and 7 fail.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_Initials, 6), 101, false, EnglishOnly.Activity_Prop_Initials));
                }
                #endregion
                #region LastName
                // LastName follows the FirstName rule: literal values only, with a maximum of 64
                // characters.
                if (!activity.IsBindingSet(CreateUser.LastNameProperty) && activity.LastName != null && !Common.GlobalUtilities.StringContainsBindingString(activity.LastName) && activity.LastName.Length > 64)
                {
                    // The message reports 64, matching the check above.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_LastName, 64), 101, false, EnglishOnly.Activity_Prop_LastName));
                }
                #endregion
                #region Password
                //Password is already validated to be Mandatory above.

                //Password may be in Clear Text or Unicode
                if (!activity.IsBindingSet(CreateUser.PasswordProperty) && activity.HiddenPassword != null && activity.HiddenPassword.encryptionType != Common.CTXPasswordEncryptionType.NotSet && !Common.GlobalUtilities.StringContainsBindingString(activity.HiddenPassword.DecryptPassword()) && activity.HiddenPassword.DecryptPassword().Length > 128)
                {
                    // The 128-character limit is checked only on a literal password: a bound
                    // password, a null HiddenPassword, a NotSet encryption type and
                    // decrypted text holding a binding string all skip it. The length is taken
                    // from the decrypted text, so 129 characters fail and 128 pass.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_Password, 128), 101, false, EnglishOnly.Activity_Prop_Password));
                }
                #endregion
                #region SetUMCPNL
                // ValidateObjectBindings appends any binding errors to valColl through the ref
                // argument. The text form of the value is checked as a boolean only when that call
                // returns false.
                if (!LocalUtilities.ValidateObjectBindings(activity, CreateUser.SetUMCPNLProperty, activity.SetUMCPNL, ref valColl))
                {
                    // The flag is tested through its ToString() text, so the helper sees the value
                    // in the same string form that GetBooleanValue reads below.
                    LocalUtilities.ValidateStringAsBoolean(activity, CreateUser.SetUMCPNLProperty, activity.SetUMCPNL.ToString(), ref valColl);
                }
                #endregion
                #region SetUCCP
                //SetUCCP may have already been validated if there is a ProperyBindings
                if (!LocalUtilities.ValidateObjectBindings(activity, CreateUser.SetUCCPProperty, activity.SetUCCP, ref valColl))
                {
                    // SetUCCP follows the same binding-first, then boolean-text order as
                    // SetUMCPNL.
                    LocalUtilities.ValidateStringAsBoolean(activity, CreateUser.SetUCCPProperty, activity.SetUCCP.ToString(), ref valColl);
                }
                #endregion
                #region SetPNE
                //SetPNE may have already been validated if there is a ProperyBindings
                if (!LocalUtilities.ValidateObjectBindings(activity, CreateUser.SetPNEProperty, activity.SetPNE, ref valColl))
                {
                    // SetPNE follows the same binding-first, then boolean-text order as SetUMCPNL.
                    LocalUtilities.ValidateStringAsBoolean(activity, CreateUser.SetPNEProperty, activity.SetPNE.ToString(), ref valColl);
                }
                #endregion
                //Special Cases--SetUMCPNL, SetUCCP (UMCOddities)--BEGIN
                //From the AD Users and Computers UI Guide:
                //NOTE: Do not select both of these options because doing so can cause unexpected results.
                if (!activity.IsBindingSet(CreateUser.SetUMCPNLProperty) && Common.GlobalUtilities.GetBooleanValue(activity.SetUMCPNL.ToString()) &&
                    !activity.IsBindingSet(CreateUser.SetUCCPProperty) && Common.GlobalUtilities.GetBooleanValue(activity.SetUCCP.ToString()))
                {
                    // Reached only when neither flag is bound and both read true; a bound flag
                    // skips the conflict check. One error is added per property, with the names
                    // swapped, so each property shows the conflict.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue, Properties.Resources.PropName_SetUMCPNL, Properties.Resources.PropName_UserCannotChangePassword), 101, false, EnglishOnly.Activity_Prop_SetUMCPNL));
                    // This mirror error is attached to SetUCCP, with the two property names in the
                    // other order.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue, Properties.Resources.PropName_UserCannotChangePassword, Properties.Resources.PropName_SetUMCPNL), 101, false, EnglishOnly.Activity_Prop_SetUCCP));
                }
                //NOTE: Do not select both options because doing so can cause unexpected results.
                if (!activity.IsBindingSet(CreateUser.SetUMCPNLProperty) && Common.GlobalUtilities.GetBooleanValue(activity.SetUMCPNL.ToString()) &&
                    !activity.IsBindingSet(CreateUser.SetPNEProperty) && Common.GlobalUtilities.GetBooleanValue(activity.SetPNE.ToString()))
                {
                    // Reached only when neither SetUMCPNL nor SetPNE is bound and both read true.
                    // If SetUMCPNL, SetUCCP and SetPNE are all literal true, both pair checks
                    // fire: four errors, two of them on SetUMCPNL.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue, Properties.Resources.PropName_SetUMCPNL, Properties.Resources.PropName_PasswordNeverExpires), 101, false, EnglishOnly.Activity_Prop_SetUMCPNL));
                    // This mirror error is attached to SetPNE.
                    valColl.Add(new ValidationError(String.Format(Properties.Resources.VALERR_BothPropertiesCannotBeTrue, Properties.Resources.PropName_PasswordNeverExpires, Properties.Resources.PropName_SetUMCPNL), 101, false, EnglishOnly.Activity_Prop_SetPNE));
                }
                //Special Cases--SetUMCPNL, SetUCCP (UMCOddities)--END
                #region StopOnError
                LocalUtilities.ValidateStopOnError(activity, ref valColl);
                #endregion
            }

            // StopOnError has been checked just before this line. An empty collection here means
            // the activity passed every check, and each failed rule adds its own entry.
            return valColl;
        }
        #endregion  //Validate
    }
    #endregion  //CreateUser
}
