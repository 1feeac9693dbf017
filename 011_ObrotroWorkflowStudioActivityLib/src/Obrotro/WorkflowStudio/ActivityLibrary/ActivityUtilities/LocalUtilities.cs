using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using System.Text.RegularExpressions;
using System.Reflection;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// This class contains utilities identical to those found in GlobalUtilities, but without requiring access to the WorkflowStudio API.
    /// This class can be used by other developers wishing to customise the activity library and still be able to support activities that
    /// are run within an execution environment that doesn't have the WorkflowStudio API available.
    /// </summary>
    class LocalUtilities
    {
        /// <summary>
        /// A null input, or a ToString that throws, yields an empty string rather than an
        /// exception. Whitespace-only text trims to empty.
        /// </summary>
        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                return inputObject.ToString().Trim();
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The order matters. Boolean text is tried first, so "True" gives 1 and "False" gives 0.
        /// Decimal text is tried next, so fractional input is accepted. Any failure, including
        /// overflow, becomes the single formatted exception.
        /// </summary>
        public static Int32 ConvertObjectToInt32(Object Input)
        {
            try
            {
                bool boolInput;
                if (bool.TryParse(Input.ToString(), out boolInput))
                {
                    return Convert.ToInt32(boolInput);
                }
                decimal decimalInput;
                if (decimal.TryParse(Input.ToString(), out decimalInput))
                {
                    // decimal.ToInt32 truncates toward zero: "3.7" gives 3 and "-3.7" gives -3. A
                    // value outside the Int32 range, such as "3000000000", throws
                    // OverflowException, and the catch turns it into the formatted message.
                    return decimal.ToInt32(decimalInput);
                }
                // This is reached only when the value is neither boolean nor decimal text. Any
                // exception here is reported through the same message.
                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                throw new Exception(String.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// Both bounds are inclusive and are checked after truncation. With min 1 and max 10,
        /// "10.9" becomes 10 and passes, while "0.5" becomes 0 and fails.
        /// </summary>
        public static Int32 ConvertObjectToInt32(Object Input, Int32 min, Int32 max)
        {
            Int32 temp = ConvertObjectToInt32(Input);
            if (temp < min || temp > max)
            {
                throw new Exception(String.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return temp;
        }

        /// <summary>
        /// This follows the same order as ConvertObjectToInt32, but keeps the fraction. "true"
        /// gives 1 and "2.5" gives 2.5.
        /// </summary>
        public static decimal ConvertObjectToDecimal(Object Input)
        {
            try
            {
                bool boolInput;
                if (bool.TryParse(Input.ToString(), out boolInput))
                {
                    return Convert.ToDecimal(boolInput);
                }
                decimal decimalInput;
                if (decimal.TryParse(Input.ToString(), out decimalInput))
                {
                    return decimalInput;
                }
                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {
                throw new Exception(String.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// The bounds are inclusive. The value is passed as its string form, so it goes through the
        /// same boolean-then-decimal parsing.
        /// </summary>
        public static decimal ConvertObjectToDecimal(Object Input, decimal min, decimal max)
        {
            decimal temp = ConvertObjectToDecimal(Input.ToString());
            if (temp < min || temp > max)
            {
                throw new Exception(String.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            return temp;
        }

        /// <summary>
        /// Decides whether the caller should skip further literal checks. It returns true when the
        /// property is bound, whether or not the binding is valid. It also returns true when the
        /// value is null or empty, after adding an error, and when the value contains a binding
        /// string that can only be resolved at run time. It returns false only when a non-empty
        /// literal value remains for the caller to check.
        /// </summary>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            string friendlyName = GetFriendlyName(callingActivity, dependencyValue);
            // A bound property never gets its literal value checked here. An invalid binding only
            // adds an error, and the method still returns true.
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
                }

                return true;
            }
            // Whitespace counts as a value here, because only null or an empty ToString result is
            // treated as missing.
            if (inputValue == null || String.IsNullOrEmpty(inputValue.ToString()))
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));

                return true;
            }
            else if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates a string is of a certain length.  Will attempt to normalize the string first if it isn't already a string.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // inputValue must not be null. Both bounds are inclusive: with min 3 and max 10,
            // lengths 3 and 10 pass, while 2 and 11 fail.
            if (inputValue.Length < min)
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), min), 101, false, dependencyValue.Name));
                return false;
            }
            else if (inputValue.Length > max)
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), max), 101, false, dependencyValue.Name));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates whether a string is a valid Guid.  
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            // The caller decides whether an empty value is allowed before calling this method.
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is a valid integer, but doesn't try to convert it.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is an Int32 with a min and max value, but doesn't try to convert it.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is a valid decimal, but doesn't try to convert it.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is a valid Decimal with a min and max value, but doesn't try to convert it.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is a valid boolean, but doesn't try to convert it.
        /// This method does NOT check to see if a string is bound.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validates whether a string is a valid MAC address.
        /// </summary>
        /// <param name="callingActivity">The parent activity which is calling this method.  This reference is used to get the
        /// friendly name for the property and the property's name for adding the validation error</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="dependencyValue">The parent activity's dependency property value.  This is used to add a validation
        /// error to the parent accordingly.</param>
        /// <param name="errs">An instance of a ValidationErrorCollection which contains all of the validation errors.
        /// If an error is found, this method will insert the error into this collection.</param>
        /// <returns>Returns true if the input value is valid, or false otherwise.  This method
        /// is not intended to be used as a value assignment.  It does not return a valid!</returns>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, String address, ref ValidationErrorCollection errs)
        {
            // The pattern is anchored and needs exactly six hex pairs. Each separator is optional
            // and may be ':' or '-' on its own, so "001122334455" and mixed forms such as
            // "00:11-22:33:44:55" both match. A null address throws ArgumentNullException from
            // Regex.IsMatch.
            Regex regex = new Regex(@"^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (regex.IsMatch(address))
            {
                return true;
            }

            else
            {
                // The error message that should be provided is: You must specify a valid MAC address for the '{0}' property
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// This check runs only when StopOnError is false. It then needs a child whose exact type
        /// is FaultHandlersActivity and which holds at least one activity. A subclass of
        /// FaultHandlersActivity does not count. When the activity has no child collection at all,
        /// no error is added.
        /// </summary>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (callingActivity.StopOnError == false)
            {
                string msg = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool foundErrorHandler = false;

                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first FaultHandlersActivity, so only that one is
                    // checked for content.
                    for (int i = 0; i < callingActivity.Activities.Count && !foundErrorHandler; i++)
                    {
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            foundErrorHandler = true;
                            FaultHandlersActivity faultHandlerActivity = (FaultHandlersActivity)callingActivity.Activities[i];
                            if (faultHandlerActivity.Activities == null || faultHandlerActivity.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(msg, 101, false, "StopOnError"));
                            }
                        }
                    }

                    if (!foundErrorHandler)
                    {
                        errs.Add(new ValidationError(msg, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// Whitespace-only text is not treated as empty.
        /// </summary>
        public static bool IsNullOrEmpty(object inputObject)
        {
            if (inputObject == null)
                return true;
            else
                return String.IsNullOrEmpty(inputObject.ToString());
        }

        #region "Private Methods"
        /// <summary>
        /// This looks up a DisplayNameAttribute on the CLR property with the same name as the
        /// dependency property. It falls back to the dependency property name when there is no
        /// attribute. It also falls back when the property does not exist: GetProperty returns
        /// null, the next line throws, and the catch handles it.
        /// </summary>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                Type t = callingActivity.GetType();
                PropertyInfo pi = t.GetProperty(dependencyValue.Name);
                object[] atts = pi.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
                if (atts.Length > 0)
                {
                    return ((DisplayNameAttribute)atts[0]).DisplayName;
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
        #endregion
    }
}
