/*
 * Checks a ConnectToDevice activity's settings at design time and returns all problems found in
 * one ValidationErrorCollection, without stopping at the first. The two flags go through the
 * binding check and, when that returns false, a boolean text check. NSIP must be present and, when
 * it is literal text, must be a dotted IPv4 address. UserName and the password must be present,
 * and the shared stop-on-error setting is checked last. Each error uses number 101 with isWarning
 * false and carries the property name, so the designer can point at that field.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// A custom validator to validate the activity input parameters
    /// </summary>
    public class ConnectToDeviceValidator : ActivityValidator
    {
        /// <summary>
        /// Validate ConnectToDevice inputs
        /// </summary>
        /// <param name="manager">The ValidationManager</param>
        /// <param name="obj">The ConnectToDevice Activity object</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as cast yields null for any other object type, and the guard below then skips
            // every check.
            ConnectToDevice activity = obj as ConnectToDevice;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An activity with no parent gets an empty collection.
            if (activity != null && activity.Parent != null)
            {
                // The boolean text check runs only when ValidateObjectBindings returns false, so a
                // flag that passes the binding check is never parsed as true or false.
                if (!LocalUtilities.ValidateObjectBindings(activity, ConnectToDevice.StatOnlyProperty, activity.StatOnly, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, ConnectToDevice.StatOnlyProperty, activity.StatOnly.ToString(), ref validationErrors);
                }

                if (!LocalUtilities.ValidateObjectBindings(activity, ConnectToDevice.ConfigOnlyProperty, activity.ConfigOnly, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, ConnectToDevice.ConfigOnlyProperty, activity.ConfigOnly.ToString(), ref validationErrors);
                }
                if (!GlobalUtilities.StringValidates(activity, activity.NSIP, ConnectToDevice.NSIPProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NSIPAddressEmpty), 101, false, ConnectToDevice.NSIPProperty.Name));
                }
                else if (activity.NSIP != null && !GlobalUtilities.StringContainsBindingString(activity.NSIP))
                {
                    string IPv4 = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$"; // regex for IPv4 address

                    Regex regex = new Regex(IPv4);
                    if (!regex.IsMatch(activity.NSIP))
                    {
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NSIPAddressInvalid), 101, false, ConnectToDevice.NSIPProperty.Name));
                    }
                }
                if (!GlobalUtilities.StringValidates(activity, activity.UserName, ConnectToDevice.UserNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_UserNameEmpty), 101, false, ConnectToDevice.UserNameProperty.Name));
                }

                // The password is read from HiddenPassword, but the error is reported against
                // PasswordProperty.
                if (!GlobalUtilities.PasswordValidates(activity, activity.HiddenPassword, ConnectToDevice.PasswordProperty, null, "Password"))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_PasswordEmpty), 101, false, ConnectToDevice.PasswordProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
