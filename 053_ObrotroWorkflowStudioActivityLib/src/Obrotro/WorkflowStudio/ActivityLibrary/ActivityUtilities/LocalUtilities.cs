/*
 * Static helpers that activities use to convert loosely typed property values and to validate them
 * at design time. The conversion methods return trimmed strings, integers or decimals. They accept
 * boolean text as 1 or 0, and on a failed conversion or a value out of range they throw a plain
 * Exception with a readable message. Each validation method checks one property, adds a
 * ValidationError with code 101 and the property's name to the caller's collection when the check
 * fails, and returns a bool. GetFriendlyName supplies the display name used in most of these
 * messages.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;

using Obrotro.WorkflowStudio.User;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    class LocalUtilities
    {
        #region Static Conversion Methods

        /// <summary>
        /// Any exception from ToString, including the NullReferenceException for a null input,
        /// yields an empty string instead of propagating.
        /// </summary>
        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                return inputObject.ToString().Trim();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The order of attempts matters. Boolean text is tried first, so "True" gives 1 and
        /// "false" gives 0. Decimal text under the current culture comes next, and Convert.ToInt32
        /// is the last attempt. Every failure is rethrown as a plain Exception that names the
        /// input.
        /// </summary>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                if (bool.TryParse((Input.ToString()), out bool boolResult))
                {
                    return Convert.ToInt32(boolResult);
                }
                else
                {
                    if (decimal.TryParse((Input.ToString()), out decimal decimalResult))
                    {
                        // decimal.ToInt32 truncates toward zero, so "3.7" gives 3 and "-3.7" gives
                        // -3. A value outside the Int32 range, such as "3000000000", throws
                        // OverflowException, which the catch turns into the conversion message.
                        return decimal.ToInt32(decimalResult);
                    }
                    else
                    {
                        return Convert.ToInt32(Input.ToString());
                    }
                }
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with min 1 and max 10, "10" passes and "11" throws.
        /// Conversion errors come from the single-argument overload before the range is checked.
        /// </summary>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int returnVal = ConvertObjectToInt32(Input);
            if ((returnVal < min) || (returnVal > max))
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return returnVal;
        }

        /// <summary>
        /// This uses the same order as the integer version. "true" becomes 1m, and decimal text
        /// keeps its fraction, so "2.5" stays 2.5m.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                if (bool.TryParse((Input.ToString()), out bool boolResult))
                {
                    return Convert.ToDecimal(boolResult);
                }
                else
                {
                    if (decimal.TryParse((Input.ToString()), out decimal decimalResult))
                    {
                        return decimalResult;
                    }
                    else
                    {
                        return Convert.ToDecimal(Input.ToString());
                    }
                }
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }

        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            // The input is turned into its string form before conversion. The bounds are
            // inclusive, as in the integer overload.
            decimal returnVal = ConvertObjectToDecimal(Input.ToString());
            if ((returnVal < min) || (returnVal > max))
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return returnVal;
        }

        #endregion

        #region Scalar Validation Methods

        /// <summary>
        /// Returns true in three cases: the property is bound (after adding an error if the binding
        /// is no longer valid), the value is null or empty (after adding a required-value error),
        /// or the value's text contains a binding string according to
        /// GlobalUtilities.StringContainsBindingString. False therefore means an unbound, non-empty
        /// literal value is present.
        /// </summary>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            String propertyName = LocalUtilities.GetFriendlyName(callingActivity, dependencyValue);

            // A bound property returns here without inputValue being examined.
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", propertyName), 101, false, dependencyValue.Name));
                };
                return true;
            }
            else
            {
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", propertyName), 101, false, dependencyValue.Name));
                    return true;
                }
            }

            // This is reached only with an unbound, non-null, non-empty inputValue, so ToString
            // runs on a real object here.
            if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both limits are inclusive: with min 1 and max 64, lengths 1 through 64 pass and "" adds
        /// the "more than" error. The checks exclude each other, so at most one error is added per
        /// call.
        /// </summary>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (inputValue.Length < min)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), min), 101, false, dependencyValue.Name));
                return false;
            }
            else if (inputValue.Length > max)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), max), 101, false, dependencyValue.Name));
                return false;
            }
            return true;
        }

        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// The range test is delegated to GlobalUtilities.Int32Validates with the bounds, and the
        /// message states both bounds so the user sees the allowed range.
        /// </summary>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue, min,max))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue, min,max))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // The pattern takes six hex pairs with an optional ':' or '-' after each of the first
            // five. Separators may be mixed or left out, so "001A2B3C4D5E", "00:1A:2B:3C:4D:5E"
            // and "00-1A:2B3C4D5E" all match. A trailing separator or a seventh pair does not
            // match.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (r.IsMatch(address))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        /// <summary>
        /// This runs only when StopOnError is false. The first direct child whose exact type is
        /// FaultHandlersActivity must exist and must hold at least one activity. Either failure
        /// adds the same error against "StopOnError". When Activities is null, nothing is checked
        /// and no error is added.
        /// </summary>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (callingActivity.StopOnError == false)
            {
                // Verify that the child activity and faulthandlers have not been deleted
                string errString = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool faultHandlersExist = false;
                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first match, so only the first FaultHandlersActivity
                    // found has its children checked.
                    for (int i = 0; (i < callingActivity.Activities.Count) && (faultHandlersExist == false); i++)
                    {
                        // The exact type is compared, so a subclass of FaultHandlersActivity does
                        // not count as a match.
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            faultHandlersExist = true;
                            CompositeActivity c = (CompositeActivity)callingActivity.Activities[i];
                            if ((c.Activities == null) || (c.Activities.Count == 0))
                            {
                                errs.Add(new ValidationError(errString, 101, false, "StopOnError"));
                            }
                        }
                    }

                    if (faultHandlersExist == false)
                    {
                        errs.Add(new ValidationError(errString, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// Whitespace-only text such as " " counts as not empty here, unlike the trimmed result of
        /// ConvertObjectToString.
        /// </summary>
        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
            {
                return true;
            }
            return string.IsNullOrEmpty(inputObject.ToString());
        }

        /// <summary>
        /// Finds the property on the activity's runtime type whose name matches the dependency
        /// property. It returns the first DisplayNameAttribute text on that property and otherwise
        /// falls back to the dependency property's name.
        /// </summary>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                Type callingType = callingActivity.GetType();
                System.Reflection.PropertyInfo info = callingType.GetProperty(dependencyValue.Name);
                object[] attributes = info.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);

                if (attributes.Length > 0)
                {
                    return ((System.ComponentModel.DisplayNameAttribute)attributes[0]).DisplayName;
                }
                return dependencyValue.Name;
            }
            catch
            {
                // A missing property leaves info null, and the exception this causes when reading
                // attributes lands here, so the raw name is used.
                return dependencyValue.Name;
            }
        }

        #endregion

    }
}
