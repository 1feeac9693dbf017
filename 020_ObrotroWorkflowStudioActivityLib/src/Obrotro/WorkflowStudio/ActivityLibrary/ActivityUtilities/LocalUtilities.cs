/*
 * Converts loosely typed property values to strings, integers and decimals, and runs design-time
 * checks on workflow activity properties. Each validator adds a ValidationError to a collection
 * passed by ref and returns whether the value passed. Every error uses number 101, is not a
 * warning and carries the property name. GetFriendlyName supplies the label in each message,
 * preferring a DisplayNameAttribute on the matching CLR property. ValidateStopOnError also checks
 * that a FaultHandlersActivity child is present and has content.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.Common;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    internal class LocalUtilities
    {
        /// <summary>
        /// Returns the trimmed ToString text. A null input throws inside the try and yields an
        /// empty string, as does any other failure.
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
        /// Tries formats in order: boolean text first, so "True" gives 1 and "false" gives 0. Then
        /// decimal text, where "12.7" becomes 12 because decimal.ToInt32 truncates toward zero.
        /// Anything else goes to Convert.ToInt32.
        /// </summary>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool result;
                if (bool.TryParse(Input.ToString(), out result) == true)
                {
                    return Convert.ToInt32(result);
                }

                decimal decvalue;
                if (decimal.TryParse(Input.ToString(), out decvalue) == true)
                {
                    return decimal.ToInt32(decvalue);
                }

                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                throw new Exception(String.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// The bounds are inclusive: with min 1 and max 10, both 1 and 10 pass and 11 throws.
        /// Conversion errors from the single-argument overload propagate unchanged.
        /// </summary>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int result = ConvertObjectToInt32(Input);
            if ((result < min) || (result > max))
            {
                throw new Exception(String.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            
            return result;
        }

        /// <summary>
        /// Uses the same order as the integer conversion: boolean text becomes 1 or 0, then decimal
        /// parsing keeps the fraction, so "2.5" gives 2.5.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool result;
                if (bool.TryParse(Input.ToString(), out result) == true)
                {
                    return Convert.ToDecimal(result);
                }

                decimal decvalue;
                if (decimal.TryParse(Input.ToString(), out decvalue) == true)
                {
                    return decvalue;
                }

                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {
                throw new Exception(String.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// Converts the input's string form and then checks the inclusive range; an out-of-range
        /// value throws.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            decimal result = ConvertObjectToDecimal(Input.ToString());
            if ((result < min) || (result > max))
            {
                throw new Exception(String.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return result;
        }

        /// <summary>
        /// Returns true whenever the value is not a plain literal: the property is bound, the value
        /// is null or empty, or the text holds a binding string. An error is added only for an
        /// invalid binding or a missing value. Returns false only for a non-empty literal, whose
        /// content the caller still has to check.
        /// </summary>
        public static bool ValidateObjectBindings(System.Workflow.ComponentModel.Activity callingActivity,
                                                  DependencyProperty dependencyValue,
                                                  object inputValue,
                                                  ref ValidationErrorCollection errs)
        {
            string friendlyName = LocalUtilities.GetFriendlyName(callingActivity, dependencyValue);
            // The binding check comes first, so a bound property is never reported as missing even
            // when inputValue is empty.
            if (callingActivity.IsBindingSet(dependencyValue) == true)
            {
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
                }
                return true;
            }

            if ((inputValue == null) || (string.IsNullOrEmpty(inputValue.ToString())))
            {
                errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));
                return true;
            }

            // Embedded binding text is accepted without an error, because its content is not known
            // until it is resolved.
            if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both limits are inclusive: with min 1 and max 5, "abc" passes, an empty string fails the
        /// first check and "abcdef" fails the second. Only one error is added per call.
        /// </summary>
        public static bool ValidateStringLength(System.Workflow.ComponentModel.Activity callingActivity,
                                                DependencyProperty dependencyValue,
                                                string inputValue,
                                                int min,
                                                int max,
                                                ref ValidationErrorCollection errs)
        {
            if (inputValue.Length < min)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), min), 101, false, dependencyValue.Name));
                return false;
            }

            if (inputValue.Length > max)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), max), 101, false, dependencyValue.Name));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delegates the format test to GlobalUtilities.IsValidGUID and adds an error when it
        /// fails.
        /// </summary>
        public static bool ValidateStringAsGuid(System.Workflow.ComponentModel.Activity callingActivity,
                                                DependencyProperty dependencyValue,
                                                string inputValue,
                                                ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        public static bool ValidateStringAsInt32(System.Workflow.ComponentModel.Activity callingActivity,
                                                 DependencyProperty dependencyValue,
                                                 string inputValue,
                                                 ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Range variant; the range test itself is done by GlobalUtilities.Int32Validates.
        /// </summary>
        public static bool ValidateStringAsInt32(System.Workflow.ComponentModel.Activity callingActivity,
                                                 DependencyProperty dependencyValue,
                                                 string inputValue,
                                                 int min, int max,
                                                 ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        public static bool ValidateStringAsDecimal(System.Workflow.ComponentModel.Activity callingActivity,
                                                   DependencyProperty dependencyValue,
                                                   string inputValue,
                                                   ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Range variant; GlobalUtilities.DecimalValidates decides both the format and the range.
        /// </summary>
        public static bool ValidateStringAsDecimal(System.Workflow.ComponentModel.Activity callingActivity,
                                                   DependencyProperty dependencyValue,
                                                   string inputValue,
                                                   decimal min, decimal max,
                                                   ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        public static bool ValidateStringAsBoolean(System.Workflow.ComponentModel.Activity callingActivity,
                                                   DependencyProperty dependencyValue,
                                                   string inputValue,
                                                   ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Accepts exactly six hex pairs, each optionally followed by ':' or '-'. Separators may be
        /// mixed or omitted, so "001A2B3C4D5E" and "00:1A-2B3C4D5E" both match. The anchors reject
        /// any leading or trailing text.
        /// </summary>
        public static bool ValidateStringAsMACAddress(System.Workflow.ComponentModel.Activity callingActivity,
                                                      DependencyProperty dependencyValue,
                                                      string address,
                                                      ref ValidationErrorCollection errs)
        {
            Regex regex = new System.Text.RegularExpressions.Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (regex.IsMatch(address))
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }

        public static void ValidateStopOnError(User.ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            // The check applies only when StopOnError is false. In that case the activity must
            // keep a FaultHandlersActivity child that has at least one activity in it.
            if (callingActivity.StopOnError == false)
            {
                string errorMsg = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool faultHandlerFound = false;

                // When Activities is null, no error is reported.
                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first FaultHandlersActivity found, so only that one's
                    // contents are checked.
                    for (int i = 0; (i < callingActivity.Activities.Count) && (faultHandlerFound == false); i++)
                    {
                        // The exact type comparison means a subclass of FaultHandlersActivity is
                        // not counted.
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            //We found the FaultHandlerActivity.  We just want to validate that it contains any activities
                            faultHandlerFound = true;
                            CompositeActivity faultActivity = ((CompositeActivity)callingActivity.Activities[i]);
                            if ((faultActivity.Activities == null) || (faultActivity.Activities.Count == 0))
                            {
                                errs.Add(new ValidationError(errorMsg, 101, false, "StopOnError"));
                            }
                        }
                    }
                    
                    // A missing fault handler and an empty one add the same error message.
                    if (faultHandlerFound == false)
                    {
                        errs.Add(new ValidationError(errorMsg, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// Treats null, and any object whose ToString returns an empty string, as empty; whitespace
        /// counts as content.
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
        /// Looks up a public CLR property with the same name as the dependency property and returns
        /// its DisplayNameAttribute text, ignoring inherited attributes. Without an attribute the
        /// raw dependency property name is used.
        /// </summary>
        public static string GetFriendlyName(System.Workflow.ComponentModel.Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                System.Type callingActivityType = callingActivity.GetType();
                System.Reflection.PropertyInfo pi = callingActivityType.GetProperty(dependencyValue.Name);
                object[] attr = pi.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);

                if (attr.Length > 0)
                {
                    return ((System.ComponentModel.DisplayNameAttribute)attr[0]).DisplayName;
                }
                else
                {
                    return dependencyValue.Name;
                }
            }
            catch
            {
                return dependencyValue.Name;
            }
        }
    }
}
