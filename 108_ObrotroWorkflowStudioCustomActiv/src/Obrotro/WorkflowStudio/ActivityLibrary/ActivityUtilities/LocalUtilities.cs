/*
 * Static helpers for workflow activities: reading a member name from a lambda, turning loosely
 * typed input into strings, Int32 or decimal values, and adding designer ValidationErrors for
 * bindings, string lengths, formats and the Stop On Error fault handler rule. Each Validate method
 * adds at most one error with number 101 to the caller's collection and returns whether the value
 * passed, so a validator can chain several checks into one collection. Friendly property names in
 * the messages come from GetFriendlyName, which falls back to the dependency property name. The
 * Convert methods throw an Exception with a readable message instead of returning a flag.
 */
using System;
using System.Linq.Expressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    class LocalUtilities
    {
        /// <summary>
        /// The name of the member the expression reads: () => DesktopGroup gives "DesktopGroup".
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            // The cast throws InvalidCastException when the lambda body is not a plain member
            // access, such as a method call.
            return ((MemberExpression)property.Body).Member.Name;
        }

        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                // Surrounding whitespace is removed, so "  abc " gives "abc"; a null input throws
                // inside the try and gives an empty string.
                return (inputObject.ToString().Trim());
            }
            catch (Exception)
            {
                return (string.Empty);
            }
        }

        /// <summary>
        /// Tries three readings of Input.ToString() in turn: boolean, then decimal, then Int32; any
        /// failure becomes one Exception quoting the value.
        /// </summary>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool rslt;
                bool blnResult;
                //First test to see if the number passed is a boolean
                rslt = Boolean.TryParse(Input.ToString(), out blnResult);
                if (rslt)
                {
                    // A boolean string maps to 1 or 0, so "True" gives 1 and "false" gives 0.
                    return (Convert.ToInt32(blnResult));
                }

                //Second test to see if the number passed is a decimal
                decimal decResult;
                rslt = Decimal.TryParse(Input.ToString(), out decResult);
                if (rslt)
                {
                    // Decimal.ToInt32 drops the fraction toward zero: "12.7" gives 12 and "-3.9"
                    // gives -3; "3000000000" parses as decimal but overflows here and is caught.
                    return (Decimal.ToInt32(decResult));
                }

                //Third convert the number as an Int32
                return (Convert.ToInt32(Input.ToString()));
            }
            catch (Exception)
            {
                // With a null Input the catch also calls ToString, so the caller sees a
                // NullReferenceException rather than this message.
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }

        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int i = ConvertObjectToInt32(Input);
            // Both bounds are inclusive: with min 1 and max 10, "10.9" truncates to 10 and passes,
            // while "11" throws.
            if (i < min || i > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return i;
        }

        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool rslt;
                bool blnResult;
                //First test to see if the number passed is a boolean
                rslt = Boolean.TryParse(Input.ToString(), out blnResult);
                if (rslt)
                {
                    // As in the Int32 version, "true" becomes 1 and "false" becomes 0.
                    return (Convert.ToDecimal(blnResult));
                }

                //Second test to see if the number passed is a decimal
                decimal decResult;
                rslt = Decimal.TryParse(Input.ToString(), out decResult);
                if (rslt)
                {
                    // Decimal.TryParse uses the current culture, so which decimal separator is
                    // accepted depends on the machine settings.
                    return (decResult);
                }

                //Third convert the number as a Decimal
                return (Convert.ToDecimal(Input.ToString()));
            }
            catch (Exception)
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }

        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            // The value is passed on as a string; a null Input throws NullReferenceException here
            // before any conversion.
            decimal d = ConvertObjectToDecimal(Input.ToString());
            if (d < min || d > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return d;
        }

        /// <summary>
        /// Returns true when the value needs no further checking: a set binding (with an error if
        /// it is no longer valid), a blank value (with a mandatory error) or a string holding a
        /// binding string. False means an unbound literal, which the caller must check itself.
        /// </summary>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            string propertyName;

            propertyName = GetFriendlyName(callingActivity, dependencyValue);

            // A set binding is checked before inputValue, so a bound property passes even while
            // its current value is null.
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                    errs.Add((new ValidationError((string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", propertyName)), 101, false, dependencyValue.Name)));

                return (true);
            }

            //Test to see if the input is blank
            if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
            {
                errs.Add((new ValidationError((string.Format("You must specify a value for '{0}'.", propertyName)), 101, false, dependencyValue.Name)));
                return (true);
            }

            //If the value passed is a valid binding string, we will return true;
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                return (true);

            //Else return false
            return (false);
        }

        /// <summary>
        /// Both bounds are inclusive: with min 3 and max 10, "ab" fails with the first message,
        /// "abcdefghij" passes and eleven characters fail with the second; a null inputValue
        /// throws.
        /// </summary>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            //Test string length
            if (inputValue.Length < min)
            {
                errs.Add((new ValidationError((string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), min)), 101, false, dependencyValue.Name)));
                return (false);
            }
            if (inputValue.Length > max)
            {
                errs.Add((new ValidationError((string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), max)), 101, false, dependencyValue.Name)));
                return (false);
            }
            return (true);
        }

        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid GUID, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidGUID(inputValue))
                return (true);

            // Reached only when IsValidGUID rejects the value; the caller is expected to call this
            // only when a value was given.
            errs.Add((new ValidationError((string.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue))), 101, false, dependencyValue.Name)));

            return (false);
        }

        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid Integer, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue))
                return (true);

            errs.Add((new ValidationError(
                    (string.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue))),
                    101,
                    false, dependencyValue.Name)));

            return (false);
        }

        /// <summary>
        /// The same check as above, with the inclusive range passed through to Int32Validates; the
        /// message names both bounds.
        /// </summary>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid Int32, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue, min, max))
                return (true);

            errs.Add((new ValidationError(
                    (string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue))),
                    101,
                    false, dependencyValue.Name)));

            return (false);
        }

        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid Decimal, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue))
                return (true);

            errs.Add((new ValidationError(
                    (string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue))),
                    101,
                    false, dependencyValue.Name)));

            return (false);
        }

        /// <summary>
        /// The range goes to DecimalValidates, but the message reads the same as the unbounded
        /// version.
        /// </summary>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid Decimal, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue, min, max))
                return (true);

            errs.Add((new ValidationError(
                    (string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue))),
                    101,
                    false, dependencyValue.Name)));

            return (false);
        }

        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            //If the value passed is a valid Boolean, we will return true
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.BooleanValidates(inputValue))
                return (true);

            errs.Add((new ValidationError(
                    (string.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue))),
                    101, 
                    false, dependencyValue.Name)));

            return (false);
        }

        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            
            //usage - regex.IsMatch(XXXXXXXXXXXX) - XXXXXXXXXXXX can be any of the following formats, hex only. 000000000000, 00:00:00:00:00:00, 00-00-00-00-00-00, 0000:0000:0000

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");

            // Six hex pairs, each followed by at most one ':' or '-'; separators may be mixed, so
            // "00-11:2233-44:55" matches, while a null address throws ArgumentNullException.
            if (regex.IsMatch(address))
                return (true);

            errs.Add((new ValidationError(
                     (string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue))),
                     101,
                     false, dependencyValue.Name)));
            return false;
        }

        /// <summary>
        /// Nothing is checked when StopOnError is true, or when the activity has no child list.
        /// </summary>
        public static void ValidateStopOnError(Obrotro.WorkflowStudio.User.ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (!callingActivity.StopOnError)
            {
                string reason = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool faultHandlerActivityFound = false;

                if (null != callingActivity.Activities)
                {
                    // The loop stops at the first child whose type is exactly
                    // FaultHandlersActivity; a subclass would not count.
                    for (int i = 0; i < callingActivity.Activities.Count && !faultHandlerActivityFound; i++)
                    {
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            faultHandlerActivityFound = true;

                            CompositeActivity compositActivity = (CompositeActivity)callingActivity.Activities[i];
                            if (null == compositActivity.Activities || compositActivity.Activities.Count == 0)
                            {
                                // A fault handler with no child activities counts the same as a
                                // deleted one and reports the same reason.
                                errs.Add((new ValidationError(reason, 101, false, "StopOnError")));
                            }
                        }
                    }

                    // Runs after the whole child list was searched, so it reports at most one
                    // error when no handler exists.
                    if (!faultHandlerActivityFound)
                    {
                        errs.Add((new ValidationError(reason, 101, false, "StopOnError")));
                    }
                }
            }
        }
        #region Utilities

        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
                return (true);

            // Only null or an empty ToString() result counts as empty; a string of spaces returns
            // false.
            return (string.IsNullOrEmpty(inputObject.ToString()));
        }

        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            //This should only fail if we can't pull the DisplayName attribute
            try
            {
                // Reflection looks for a property named after the dependency property; for
                // DesktopGroup without a DisplayNameAttribute the result is "DesktopGroup".
                Type T = callingActivity.GetType();
                System.Reflection.PropertyInfo prop = T.GetProperty(dependencyValue.Name);

                object[] attribs = prop.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
                if (attribs.Length > 0)
                {
                    return (((System.ComponentModel.DisplayNameAttribute)attribs[0]).DisplayName);
                }
                else
                {
                    return (dependencyValue.Name);
                }
            }
            catch
            {
                // Reached when no such property exists (prop is null) or reflection throws, so the
                // plain dependency property name is used.
                return (dependencyValue.Name);
            }
        }
        #endregion
    }
}
