/*
 * Static helpers that activities use to turn loosely typed property values into strings, integers
 * and decimals, and to add design-time ValidationErrors. Conversions try the boolean form first
 * and then the numeric forms, and throw a plain Exception with a readable message when nothing
 * fits. Validation helpers add an error with number 101, no warning flag, and the dependency
 * property name to a caller-supplied collection; most also return a bool so the caller can stop
 * further checks. GetFriendlyName supplies the property label that every message uses.
 */
using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// Internal to the assembly, and only static members are used.
    /// </summary>
    class LocalUtilities
    {
        /// <summary>
        /// Any failure of ToString, including on a null input, yields string.Empty; otherwise the
        /// result is trimmed.
        /// </summary>
        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                return (inputObject.ToString().Trim());
            }
            catch
            {
                return (string.Empty);
            }
        }

        /// <summary>
        /// Tries a boolean first, so "true" gives 1 and "False" gives 0. Next comes decimal parsing
        /// with truncation toward zero: "3.7" gives 3 and "-3.7" gives -3. A value outside the
        /// Int32 range makes decimal.ToInt32 throw, and the catch turns that into the "expected to
        /// be a number" message.
        /// </summary>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool result;
                bool tempValue;

                result = Boolean.TryParse(Input.ToString(), out tempValue);
                if (result == true)
                {
                    return (System.Convert.ToInt32(tempValue));
                }

                Decimal tempDecValue;
                result = Decimal.TryParse(Input.ToString(), out tempDecValue);
                if (result == true)
                {
                    return (decimal.ToInt32(tempDecValue));
                }

                return (System.Convert.ToInt32(Input.ToString()));
            }
            catch
            {
                throw new System.Exception("The provided value '" + Input.ToString() + "' was expected to be a number, but could not be converted to an integer data type.");
            }
        }

        /// <summary>
        /// Both bounds are inclusive. With min 1 and max 10, "10" is returned, while "11" or "true"
        /// (converted to 1) is checked the same way and "0" throws.
        /// </summary>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int tempVal = LocalUtilities.ConvertObjectToInt32(Input);
            if (tempVal < min || tempVal > max)
            {
                throw new System.Exception("You must specify a valid integer value between " + min + " and " + max + ".");
            }

            return (tempVal);
        }

        /// <summary>
        /// Same order as the Int32 version: "true" gives 1m, and "2.50" is returned as 2.50 with no
        /// rounding.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool result;
                bool tempValue;

                result = Boolean.TryParse(Input.ToString(), out tempValue);
                if (result == true)
                {
                    return (System.Convert.ToDecimal(tempValue));
                }

                decimal tempDecValue;
                result = decimal.TryParse(Input.ToString(), out tempDecValue);
                if (result == true)
                {
                    return (tempDecValue);
                }

                return (System.Convert.ToDecimal(Input.ToString()));
            }
            catch
            {
                throw new System.Exception("The provided value '" + Input.ToString() + "' was expected to be a number, but could not be converted to a Decimal data type.");
            }
        }

        /// <summary>
        /// The input is converted through its string form, and the bounds are inclusive, as in the
        /// integer overload.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            decimal tempVal = LocalUtilities.ConvertObjectToDecimal(Input.ToString());
            if (tempVal < min || tempVal > max)
            {
                throw new System.Exception("You must specify a valid integer value between " + min + " and " + max + ".");
            }

            return (tempVal);
        }

        /// <summary>
        /// Returns true when the value has already been dealt with here: it is bound (adding an
        /// error only if the binding is no longer valid), it is null or empty (adding a
        /// required-value error), or it contains a binding string. Returns false only for a plain
        /// literal value that the caller still needs to check by type.
        /// </summary>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            String propertyDisplayName = LocalUtilities.GetFriendlyName(callingActivity, dependencyValue);

            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError("The '" + propertyDisplayName + "' property is bound, but the provided binding string is no longer valid.", 101, false, dependencyValue.Name));
                }
                return true;
            }
            else
            {
                // Only null or an empty ToString counts as missing; a whitespace-only value passes
                // on to the binding-string check.
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    errs.Add(new ValidationError("You must specify a value for '" + propertyDisplayName + "'.", 101, false, dependencyValue.Name));
                    return true;
                }

                if (Obrotro.WorkflowStudio.Common.GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both bounds are inclusive. With min 3 and max 5, "ab" adds an error, while "abc" and
        /// "abcde" pass. Only the first failing bound is reported.
        /// </summary>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (inputValue.Length < min)
            {
                errs.Add(new ValidationError("The string provided is " + inputValue.Length + " characters. You must specify a value for '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "' that is more than " + min + " characters.", 101, false, dependencyValue.Name));
                return (false);
            }
            else if (inputValue.Length > max)
            {
                errs.Add(new ValidationError("The string provided is " + inputValue.Length + " characters. You must specify a value for '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "' that is less than " + max + " characters.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// The GUID format test is left to GlobalUtilities.IsValidGUID; an error is added only when
        /// it reports false.
        /// </summary>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidGUID(inputValue))
            {
                errs.Add(new ValidationError("If '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "' is specified, then it must be a valid GUID.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Delegates the integer test to GlobalUtilities; this overload has no range check.
        /// </summary>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue))
            {
                errs.Add(new ValidationError("You must specify a valid integer value for '" + GetFriendlyName(callingActivity, dependencyValue) + "'.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// The range test is delegated to GlobalUtilities, and min and max are repeated in the
        /// message.
        /// </summary>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                errs.Add(new ValidationError("You must specify a valid integer value between " + min + " and " + max + " for '" + GetFriendlyName(callingActivity, dependencyValue) + "'.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Decimal form is checked by GlobalUtilities.DecimalValidates without bounds.
        /// </summary>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue))
            {
                errs.Add(new ValidationError("You must specify a valid decimal value for '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "'.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// The bounds go to GlobalUtilities, but the message does not show them.
        /// </summary>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                errs.Add(new ValidationError("You must specify a valid decimal value for '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "'.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// A false result from BooleanValidates adds the error and makes the method return false.
        /// </summary>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.BooleanValidates(inputValue))
            {
                errs.Add(new ValidationError("You must specify a valid boolean value for '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "'.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // Six hex pairs with an optional ':' or '-' after each of the first five, so
            // separators may be mixed or left out: "00:1A-2b3C4d5E" and "001A2B3C4D5E" both match,
            // but a 13-character value does not.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");

            if (!rx.IsMatch(address))
            {
                errs.Add(new ValidationError("You must specify a valid MAC address for the '" + LocalUtilities.GetFriendlyName(callingActivity, dependencyValue) + "' property.", 101, false, dependencyValue.Name));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Checks only activities whose StopOnError is false. An error is added if no direct child
        /// is exactly a FaultHandlersActivity (a subclass does not count), or if the first such
        /// child has no activities. Nothing is checked when Activities is null.
        /// </summary>
        public static void ValidateStopOnError(Obrotro.WorkflowStudio.User.ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (callingActivity.StopOnError == false)
            {
                bool fhaActivityFound = false;
                string errMessage = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";

                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first FaultHandlersActivity, so only that one is
                    // checked.
                    for (int currentItemIndex = 0; (currentItemIndex < callingActivity.Activities.Count) && (fhaActivityFound == false); currentItemIndex++)
                    {
                        if (callingActivity.Activities[currentItemIndex].GetType() == typeof(FaultHandlersActivity))
                        {
                            fhaActivityFound = true;
                            Activity tempActivity = callingActivity.Activities[currentItemIndex];
                            FaultHandlersActivity tempFHA = (FaultHandlersActivity)tempActivity;
                            if ((tempFHA.Activities == null) || (tempFHA.Activities.Count == 0))
                            {
                                errs.Add(new ValidationError(errMessage, 101, false, "StopOnError"));
                            }
                        }
                    }
                    if (fhaActivityFound == false)
                    {
                        errs.Add(new ValidationError(errMessage, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// A whitespace-only string is not treated as empty, because its ToString is not empty.
        /// </summary>
        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
            {
                return (true);
            }
            return (string.IsNullOrEmpty(inputObject.ToString()));
        }

        /// <summary>
        /// Retrieves the Friendly Name from the DisplayNameAttribute.
        /// </summary>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            // Looks up a public property whose name matches the dependency property and reads its
            // DisplayNameAttribute, without searching inherited attributes. If there is no such
            // attribute, the raw dependency property name is returned.
            try
            {
                System.Type typeOfCallingActivity = callingActivity.GetType();
                System.Reflection.PropertyInfo propertyInfo = typeOfCallingActivity.GetProperty(dependencyValue.Name);
                object[] friendlyNameAttributes = propertyInfo.GetCustomAttributes(typeof(DisplayNameAttribute), false);
                if (friendlyNameAttributes.Length > 0)
                    return ((DisplayNameAttribute)friendlyNameAttributes[0]).DisplayName;
                else
                    return (dependencyValue.Name);
            }
            catch
            {
                // A missing property makes propertyInfo null and the attribute lookup throws, so
                // this fallback also returns the raw name in that case.
                return (dependencyValue.Name);
            }
        }
    }
}
