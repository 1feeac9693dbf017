namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    using System;
    using System.ComponentModel;
    using System.Management.Automation;
    using System.Text.RegularExpressions;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// Static helpers shared by the activity validators. Every Validate* method appends to the
    /// caller's collection and returns a bool, and none of them removes errors added earlier.
    /// </summary>
    internal class LocalUtilities
    {
        #region Object/Type Methods

        /// <summary>
        /// Converts an arbitrary type of object to a string.
        /// </summary>
        /// <param name="inputObject">The object to be converted.</param>
        /// <returns>A string representation of the object.</returns>
        public static string ConvertObjectToString(object inputObject)
        {
            // A null input throws on ToString and lands in the catch, so null and any object whose
            // ToString throws both yield an empty string.
            try
            {
                // Trim strips leading and trailing white space, so "  42 " becomes "42" and an
                // all-blank value becomes empty.
                return inputObject.ToString().Trim();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts an arbitrary type of object to a 32-bit integer, throwing an exception for a value that cannot be converted.
        /// </summary>
        /// <param name="Input">The object to be converted.</param>
        /// <returns>A 32-bit integer representation of the object.</returns>
        public static int ConvertObjectToInt32(object Input)
        {
            // The parse order matters: boolean text is tried first, so "True" gives 1 and "False"
            // gives 0 instead of a conversion error.
            try
            {
                bool booleanValue;
                if (bool.TryParse(Input.ToString(), out booleanValue))
                {
                    return Convert.ToInt32(booleanValue);
                }

                decimal DecimalValue;
                // decimal.TryParse uses the current culture, so the accepted decimal and group
                // separators depend on the machine running the designer.
                if (decimal.TryParse(Input.ToString(), out DecimalValue))
                {
                    // Decimal.ToInt32 truncates toward zero, so "3.9" gives 3 and "-3.9" gives -3.
                    // A value outside the Int32 range throws OverflowException, which the catch
                    // turns into the message below.
                    return Decimal.ToInt32(DecimalValue);
                }

                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                // Every failure, including overflow, becomes a plain Exception carrying the
                // offending text, so callers cannot tell the cause from the exception type.
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }            
        }

        /// <summary>
        /// Converts an arbitrary type of object to a 32-bit integer, throwing an exception for a value that cannot be converted or is out of range.
        /// </summary>
        /// <param name="Input">The object to be converted.</param>
        /// <param name="min">The minimum value of the integer.</param>
        /// <param name="max">The maximum value of the integer.</param>
        /// <returns>A 32-bit integer representation of the object.</returns>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            // Conversion errors propagate before the range test runs.
            int value = LocalUtilities.ConvertObjectToInt32(Input);
            // Both bounds are inclusive: with min 1 and max 10, the values 1 and 10 pass and 11
            // throws.
            if (value < min || value > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return value;
        }
        

        /// <summary>
        /// Converts an arbitrary type of object to a decimal, throwing an exception for a value that cannot be converted.
        /// </summary>
        /// <param name="Input">The object to be converted.</param>
        /// <returns>A decimal representation of the object.</returns>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool booleanValue;
                // As in the Int32 version, boolean text is accepted, so "True" gives 1m and
                // "False" gives 0m.
                if (bool.TryParse(Input.ToString(), out booleanValue))
                {
                    return Convert.ToDecimal(booleanValue);
                }

                decimal DecimalValue;
                if (decimal.TryParse(Input.ToString(), out DecimalValue))
                {
                    // A parsed decimal keeps its scale, so "2.50" comes back as 2.50 rather than
                    // 2.5.
                    return DecimalValue;
                }

                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// Converts an arbitrary type of object to a decimal, throwing an exception for a value that cannot be converted or is out of range.
        /// </summary>
        /// <param name="Input">The object to be converted.</param>
        /// <param name="min">The minimum value of the decimal.</param>
        /// <param name="max">The maximum value of the decimal.</param>
        /// <returns>A decimal representation of the object.</returns>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            decimal value = LocalUtilities.ConvertObjectToDecimal(Input.ToString());
            // Both bounds are inclusive, as in the Int32 overload.
            if (value < min || value > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return value;
        }

        /// <summary>
        /// Validates whether a given dependency property 
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The value being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the activity validates.</returns>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            // get the property's friendly name so validation errors don't refer to your property's variable name
            string friendlyName = GetFriendlyName(callingActivity, dependencyValue);

            // check to see if the property has a valid binding
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                // A true result means no literal value checks should follow, not that the property
                // is error-free. A stale binding here, or an empty value below, adds an error and
                // still returns true.
                if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    // 101 is the error number and false marks this as an error rather than a
                    // warning. Every helper in this class uses the same pair.
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
                }
                // A bound property is never checked further, whether or not its binding is still
                // valid.
                return true;
            }
            else if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
            {
                // the property does not have a valid binding, so check to see if it has a valid value
                errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));
                return true;
            }
            else
            {
                // if this value has no binding, check whether it contains a binding string
                if (Obrotro.WorkflowStudio.Common.GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                {
                    // Text that embeds a binding string is treated like a binding and skips the
                    // literal checks.
                    return true;
                }
            }

            // False means a literal value is present, and the caller should apply its type or
            // range checks to it.
            return false;
        }

        /// <summary>
        /// Validates the length of a string value.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="min">The minimum value of the string.</param>
        /// <param name="max">The maximum value of the string.</param>
        /// <param name="inputValue">The value being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string length validates.</returns>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // check the length of the provided string
            if (inputValue.Length < min)
            {
                // Both bounds are inclusive, so with min 3 and max 10 the lengths 3 through 10
                // pass. A null inputValue throws on Length before either test.
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), min), 101, false, dependencyValue.Name));
                return false;
            }
            else if (inputValue.Length > max)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), max), 101, false, dependencyValue.Name));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates whether a string is a valid GUID.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The string being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a string can be converted to a 32-bit integer.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The string being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a string can be converted to a 32-bit integer, and confirms the integer is within a specified range.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The string being validated.</param>
        /// <param name="min">The minimum value of the object.</param>
        /// <param name="max">The maximum value of the object.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a string can be converted to a decimal.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The string being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a string can be converted to a decimal, and confirms the decimal is within a specified range.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The string being validated.</param>
        /// <param name="min">The minimum value of the object.</param>
        /// <param name="max">The maximum value of the object.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, Decimal min, Decimal max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a string is "True" or "False".
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="inputValue">The value being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether a given a string is a valid MAC address.
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="dependencyValue">The dependency being validated.</param>
        /// <param name="address">The string being validated.</param>
        /// <param name="errs">The validation error messages.</param>
        /// <returns>A boolean value indicating if the string validates.</returns>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // check to see if a given string validates as a MAC address
            Regex regex = new Regex(@"^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            // The pattern accepts six hex pairs with each separator optional and chosen
            // independently. So "001A2B3C4D5E", "00-1A-2B-3C-4D-5E" and the mixed "00:1A-2B3C4D5E"
            // all match, and the anchors reject any surrounding text. A null address throws from
            // IsMatch.
            if (regex.IsMatch(address))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// Validates whether the StopOnError property and the fault
        /// handler activity are consistent
        /// </summary>
        /// <param name="callingActivity">The calling activity.</param>
        /// <param name="errs">The validation error messages.</param>
        public static void ValidateStopOnError(Obrotro.WorkflowStudio.User.ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            // A fault handler is only expected when StopOnError is cleared, so nothing is checked
            // when it is true.
            if (!callingActivity.StopOnError)
            {
                string error = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool hasFaultHandlerActivity = false;
                // With a null child collection, no error is added at all.
                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first FaultHandlersActivity, and only that one's
                    // children are inspected.
                    for (int i = 0; i < callingActivity.Activities.Count && !hasFaultHandlerActivity; i++)
                    {
                        // This is an exact type comparison, so a subclass of FaultHandlersActivity
                        // is not recognised.
                        if (callingActivity.Activities[i].GetType() == typeof(System.Workflow.ComponentModel.FaultHandlersActivity))
                        {
                            hasFaultHandlerActivity = true;
                            CompositeActivity fa = (CompositeActivity)callingActivity.Activities[i];
                            // A handler container with no handlers inside counts the same as a
                            // deleted one.
                            if (fa.Activities == null || fa.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(error, 101, false, "StopOnError"));
                            }
                        }
                    }

                    // Having no FaultHandlersActivity child at all reports the same error.
                    if (!hasFaultHandlerActivity)
                    {
                        errs.Add(new ValidationError(error, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// Validates if the provided input is Null or empty. 
        /// </summary>
        /// <param name="inputObject">The input to be validated</param>
        /// <returns>A boolean value indicating if the input is null or empty</returns>
        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
            {
                return true;
            }

            // Only null, or a value whose ToString is empty, counts here. White space such as " "
            // does not.
            return string.IsNullOrEmpty(inputObject.ToString());
        }

        /// <summary>
        /// Gets the display name of the specified property. 
        /// </summary>
        /// <param name="callingActivity">An instance of an activity</param>
        /// <param name="dependencyValue">Dependency property</param>
        /// <returns>the display name of the property, or its name if it has none</returns>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                // This looks up the public CLR property whose name equals the dependency property
                // name, so the two names must match for a display name to be found.
                Type type = callingActivity.GetType();
                System.Reflection.PropertyInfo pInfo = type.GetProperty(dependencyValue.Name);
                // Only System.ComponentModel.DisplayNameAttribute is read, and only its first
                // instance. The full name matters because the activity files alias
                // DisplayNameAttribute to a different type.
                object[] attributes = pInfo.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
                if (attributes.Length > 0)
                {
                    return ((System.ComponentModel.DisplayNameAttribute)attributes[0]).DisplayName;
                }

                return dependencyValue.Name;
            }
            catch
            {
                // A missing property (null PropertyInfo) or an ambiguous match ends here and falls
                // back to the raw dependency property name.
                return dependencyValue.Name;
            }
        }

        #endregion
    }
}
