using Obrotro.WorkflowStudio.User;
using System;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Security;
using System.Security.Authentication;
using System.Text.RegularExpressions;
using System.Reflection;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// Static helpers for the networking activities. The Convert methods throw a plain Exception
    /// whose message is meant for the user. The Validate methods add a ValidationError (number 101,
    /// isWarning false, tagged with the property name) to errs and return a bool.
    /// </summary>
    internal class LocalUtilities
    {
        #region Miscellaneous Validation Methods
        /// <summary>
        /// Given an object, convert it to a string value. If the object is null, return an empty string.
        /// </summary>
        /// <param name="inputObject">The object to convert to a string</param>
        /// <returns>The converted string value, or String.Empty is the variable is null.</returns>
        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                // A null inputObject throws here and falls into the catch, which is how null
                // becomes String.Empty. Surrounding whitespace is trimmed, so "  abc " gives
                // "abc".
                return inputObject.ToString().Trim();
            }
            catch
            {
                // Any other exception thrown by an overridden ToString also ends up as
                // String.Empty.
                return string.Empty;
            }
        }


        /// <summary>
        /// Given an object, attempt to convert it to an integer. If the object is null, return
        /// an exception, otherwise it's expected this method will be wrapped in a try-catch.
        /// </summary>
        /// <param name="Input">The object to decode as an integer</param>
        /// <returns>An integer from the object</returns>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool isNumeric;
                // Test whether the value can be parsed as a boolean.
                isNumeric = Boolean.TryParse(Input.ToString(), out bool boolResult);

                // The boolean test must come before the decimal test. Boolean.TryParse accepts
                // "true" or "false" in any case, with surrounding whitespace. Decimal.TryParse
                // would reject those strings, so moving this test later would turn "True" into an
                // error instead of 1.
                if (isNumeric == true)
                {
                    // Convert.ToInt32(bool) gives 1 for true and 0 for false.
                    return Convert.ToInt32(boolResult);
                }

                // Test whether the value can be parsed as a decimal.
                isNumeric = Decimal.TryParse(Input.ToString(), out decimal decimalResult);

                if (isNumeric == true)
                {
                    // decimal.ToInt32 truncates toward zero: "3.7" gives 3 and "-3.7" gives -3. A
                    // decimal outside the Int32 range throws OverflowException, which the catch
                    // rewraps. Decimal.TryParse uses the current culture, so the decimal separator
                    // follows the machine's settings.
                    return decimal.ToInt32(decimalResult);
                }

                // Anything else, attempt to convert the raw value.
                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                // Every conversion failure, including overflow, is reported with this one message.
                // With a null Input the Input.ToString() here throws as well, so the caller gets a
                // NullReferenceException rather than this message.
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }


        /// <summary>
        /// Given an object, attempt to convert it to an integer, and validate the integer value falls within
        /// the minimum and maximum value. If the object is null, return
        /// an exception, otherwise it's expected this method will be wrapped in a try-catch.
        /// </summary>
        /// <param name="Input">The object to decode as an integer</param>
        /// <returns>An integer from the object</returns>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int convertedInteger = LocalUtilities.ConvertObjectToInt32(Input);

            // Both bounds are inclusive. With min 1 and max 10, "10" passes and "10.9" passes as
            // 10 after truncation. "0" and "11" throw.
            if ((convertedInteger < min) || (convertedInteger > max))
            {
                // The range check runs only after a successful conversion. A non-numeric value
                // throws the conversion message from the single-argument overload instead of this
                // one.
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return convertedInteger;
        }


        /// <summary>
        /// Given an object, attempt to convert it to a decimal. If the object is null, return
        /// an exception, otherwise it's expected this method will be wrapped in a try-catch
        /// </summary>
        /// <param name="Input">The object to decode as a decimal value</param>
        /// <returns>A decimal value from the object</returns>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            // Convert the object to a decimal value, if the object is null and return an error.
            try
            {
                bool isNumeric;
                // Test whether the value can be parsed as a boolean.
                isNumeric = Boolean.TryParse(Input.ToString(), out bool boolResult);

                if (isNumeric == true)
                {
                    // Convert.ToDecimal(bool) gives 1 for true and 0 for false, the same mapping
                    // as the integer conversion.
                    return Convert.ToDecimal(boolResult);
                }

                // Test whether the value can be parsed as a decimal.
                isNumeric = Decimal.TryParse(Input.ToString(), out decimal decimalResult);

                if (isNumeric == true)
                {
                    // The parsed value is returned unrounded, so fractional input keeps its
                    // fraction.
                    return decimalResult;
                }

                // Anything else, attempt to convert the raw value.
                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }


        /// <summary>
        /// Given an object, attempt to convert it to a decimal, and validate the decimal value falls within
        /// the minimum and maximum value. If the object is null, return
        /// an exception, otherwise it's expected this method will be wrapped in a try-catch.
        /// </summary>
        /// <param name="Input">The object to decode as a decimal</param>
        /// <returns>A decimal from the object</returns>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            // Input.ToString() is called before the conversion, so a null Input throws
            // NullReferenceException here and never reaches the conversion's catch. The result is
            // the same as passing Input directly, because the conversion also calls ToString.
            decimal convertedInteger = LocalUtilities.ConvertObjectToDecimal(Input.ToString());

            // Both bounds are inclusive. With min 0.5 and max 2, "0.5" and "2" pass and "2.01"
            // throws.
            if ((convertedInteger < min) || (convertedInteger > max))
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return convertedInteger;
        }
        #endregion

        #region Validation functions and methods
        /// <summary>
        /// Using the 'Bind' workflow expression, we need to validate that if we're binding a property,
        /// that the provided binding string is still valid. In some cases we're doing to have to cast bindings as 
        /// certain data types, and this is used for runtime validation to make sure they're scoped correctly as well.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The object input value to be tested</param>
        /// <param name="errs"><see cref="System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"/></param>
        /// <returns>True if the property is bound, has no value, or holds a binding string; otherwise False.</returns>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            // The friendly name is resolved first so that every error below names the property as
            // it appears in the Property Panel.
            string friendlyName = LocalUtilities.GetFriendlyName(callingActivity, dependencyValue);

            // Returning true means the caller should skip any further value checks for this
            // property. That holds whether the property is bound, missing, or holds a binding
            // string, even when an error was added. False means a literal value is present that
            // the caller still has to validate.
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
                }
                // A bound property never reaches the null or empty checks below, even if its
                // binding is invalid. Only the invalid-binding error is reported.
                return true;
            }

            if (inputValue == null)
            {
                errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));
                return true;
            }

            // Only an empty string counts as missing here. A whitespace-only value is not caught
            // and continues to the binding-string test.
            if (string.IsNullOrEmpty(inputValue.ToString()))
            {
                errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));
                return true;
            }

            // A literal value that contains a binding string is treated like a binding. It is not
            // checked as a number, MAC address, and so on.
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Validates that the given string is between a minimum and maximum number of characters.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the length of</param>
        /// <param name="min">The minimum number of characters</param>
        /// <param name="max">The maximum number of characters</param>
        /// <param name="errs"><see cref="System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"/></param>
        /// <returns>True if the string is between the minimum and maximum lengths, otherwise False.</returns>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // inputValue must not be null, because Length is read without a check. Both limits are
            // inclusive: with min 2 and max 255, lengths 2 and 255 pass.
            if (inputValue.Length < min)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), min), 101, false, dependencyValue.Name));
                return false;
            }
            if (inputValue.Length > max)
            {
                // Only one error is added per call. A string can fail at most one of the two
                // bounds, because the first failure returns.
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue), max), 101, false, dependencyValue.Name));
                return false;
            }

            return true;
        }


        /// <summary>
        /// Validates that the given string can be parsed as a valid GUID
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <param name="errs"><see cref="System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"/></param>
        /// <returns>True if the string can be parsed as a valid GUID, otherwise False.</returns>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidGUID(inputValue) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the given string can be parsed as an integer.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <returns>True if the object can be parsed as a valid integer, otherwise False.</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the given string can be parsed as an integer withing a minimum and maximum value.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <param name="min">Minimum value for the object</param>
        /// <param name="max">Maximum value for the object</param>
        /// <returns>True if the object can be parsed as a valid integer within the minimum and maximum value, otherwise False.</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.Int32Validates(inputValue, min, max) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the given string can be parsed as a decimal
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <returns>True if the string can be parsed as a valid decimal, otherwise False.</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the given string can be parsed as a decimal between a minimum and maximum value.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <param name="min">Minimum value for the decimal</param>
        /// <param name="max">Maximum value for the decimal</param>
        /// <returns>True if the string validates as a decimal that is between the maximum and minimum value, otherwise False.</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.DecimalValidates(inputValue, min, max) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the given string can be parsed as a boolean
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists</param>
        /// <param name="inputValue">The string value to test the validity of</param>
        /// <returns>True if the string can be parsed as a valid boolean, otherwise False.</returns>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (Obrotro.WorkflowStudio.Common.GlobalUtilities.BooleanValidates(inputValue) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates the given string as a valid MAC address.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method.</param>
        /// <param name="dependencyValue">The DependencyProperty to validate the binding exists.</param>
        /// <param name="address">The string to validate as a properly formatted MAC address.</param>
        /// <param name="errs"><see cref="System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"/></param>
        /// <returns>True if the string presented validates into a valid MAC address.</returns>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // Create regex pattern matching for MAC address; Regex impiles 'Anchored' way of matching sequence.
            Regex check = new Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");

            // The pattern needs exactly twelve hex digits in pairs. Each of the five gaps may hold
            // ':', '-' or nothing, chosen independently. So "001122334455", "00-11-22-33-44-55"
            // and the mixed "00:11-2233:44-55" all match, and "00.11.22.33.44.55" does not. A null
            // address makes IsMatch throw ArgumentNullException.
            if (check.IsMatch(address) == true)
            {
                return true;
            }
            errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
            return false;
        }


        /// <summary>
        /// Validates that the StopOnError property has ben satisified.
        /// </summary>
        /// <param name="callingActivity">The 'system.workflow.componentmodel.activity' object calling this method.</param>
        /// <param name="errs"><see cref="System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"/></param>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            // If the StopOnError is false, we have to ensure the faulthandler activity with the error has not been deleted by the Workflow Designer.
            if (callingActivity.StopOnError == false)
            {
                string errorMessage = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool faultFound = false;

                // Make sure the FaultHandlersActivity and the Activity(ies) contained within it are still present.
                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first FaultHandlersActivity. Any later one is not
                    // inspected.
                    for (int a = 0; (a < callingActivity.Activities.Count) && (!faultFound); a++)
                    {
                        // This is an exact type comparison, so a class derived from
                        // FaultHandlersActivity is not recognised as the fault handler.
                        if (callingActivity.Activities[a].GetType() == typeof(System.Workflow.ComponentModel.FaultHandlersActivity))
                        {
                            faultFound = true;

                            // If there is no Activity in between FaultHandlersActivity, add error.
                            System.Workflow.ComponentModel.CompositeActivity faultHandlerActivity = (System.Workflow.ComponentModel.CompositeActivity)callingActivity.Activities[a];
                            // An empty FaultHandlersActivity counts as deleted. Because faultFound
                            // is already true, only this one error is added, not a second one from
                            // the check below.
                            if (faultHandlerActivity.Activities == null || faultHandlerActivity.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(errorMessage, 101, false, "StopOnError"));
                            }
                        }
                    }

                    // If there was no fault handler found, create validation error.
                    if (faultFound == false)
                    {
                        errs.Add(new ValidationError(errorMessage, 101, false, "StopOnError"));
                    }
                }
            }
        }


        /// <summary>
        /// Determine whether the object has been set at all.
        /// </summary>
        /// <param name="inputObject">The object to test</param>
        /// <returns>True if the object is null or an empty string</returns>
        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
            {
                return true;
            }

            // A whitespace-only string counts as set. An object whose ToString returns null counts
            // as not set.
            return string.IsNullOrEmpty(inputObject.ToString());
        }


        /// <summary>
        /// Given a Dependency Property, return the friendly name of the property as it can be seen in the Property Panel window.
        /// If the friendly name is not available for any reason, or an exception occurs, return the standard property name.
        /// </summary>
        /// <param name="dependencyValue">The dependency property to return the friendly name for.</param>
        /// <returns>The friendly name of the Dependency Property, or if not available the method will return the standard depenency property name.</returns>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                Type activityType = callingActivity.GetType();
                // The friendly name is found only when the activity exposes a public property
                // whose name matches dependencyValue.Name. If there is none, activityProperty is
                // null and the next line throws into the catch. An ambiguous match also throws
                // into the catch.
                PropertyInfo activityProperty = activityType.GetProperty(dependencyValue.Name);
                object[] readOnlyPropertiesAttributes = activityProperty.GetCustomAttributes(typeof(DisplayNameAttribute), false);

                if (readOnlyPropertiesAttributes.Length > 0)
                {
                    // Only the first DisplayNameAttribute is used.
                    return ((DisplayNameAttribute)readOnlyPropertiesAttributes[0]).DisplayName;
                }
                else
                {
                    return dependencyValue.Name;
                }
            }
            catch
            {
                // Any reflection failure falls back to the raw dependency property name, so
                // validation messages always have a name to show.
                return dependencyValue.Name;
            }
        }
        #endregion
    }
}
