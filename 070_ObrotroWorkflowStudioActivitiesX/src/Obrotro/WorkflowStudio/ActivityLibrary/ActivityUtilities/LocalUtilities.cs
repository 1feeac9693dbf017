using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Reflection;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
	/// <summary>
	/// Conversion and validation helpers for activities.
	/// </summary>
	internal class LocalUtilities
	{
        #region Methods for handling strings.

        /// <summary>
        /// This method takes a string as input, trims the leading and trailing white-space 
        /// (tabs, spaces, returns, newlines, etc) and returns the string.
        /// </summary>
        /// <param name="inputObject">The object to be trimmed and returned.</param>
        /// <returns>The trimmed string representing the object passed to the method.</returns>
        public static string ConvertObjectToString(object inputObject)
        {
            // For null input, ToString throws and the catch returns String.Empty; any other
            // ToString failure also returns String.Empty. Example: "  42\t" gives "42".
            try
            {
                return inputObject.ToString().Trim();
            }
            catch
            {
                return String.Empty;
            }
        }  /* --- EOF Method: ConvertObjectToString --- */

        #endregion
  
        #region Methods for converting Object types

        /// <summary>
        /// This method takes an object as an input, and attempts to convert this object into a System.Int32
        /// data type. This method will throw an exception if the object cannot be converted.
        /// </summary>
        /// <param name="Input">An object to convert on input, and a System.Int32 to return on output.</param>
        /// <returns>A converted object (System.Int32).</returns>
        public static Int32 ConvertObjectToInt32(object Input)
        {
            try
            {
                bool result;
                bool boolValue;
                // Boolean text is tried first, so "True" gives 1 and "false" gives 0 instead of
                // failing.
                result = Boolean.TryParse(Input.ToString(), out boolValue);
                if (result == true)
                {
                    return Convert.ToInt32(boolValue);
                }

                decimal decimalValue;
                // Decimal parsing uses the current culture and accepts fractions. Decimal.ToInt32
                // truncates toward zero, so "3.9" gives 3 and "-3.9" gives -3. A value beyond the
                // Int32 range throws OverflowException, which lands in the catch.
                result = Decimal.TryParse(Input.ToString(), out decimalValue);
                if (result == true)
                {
                    return Decimal.ToInt32(decimalValue);
                }

                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                // Every failure is rethrown as a plain Exception carrying the input text. The
                // original exception type and message are not kept.
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }  /* --- EOF Method: ConvertObjectToInt32 --- */

        /// <summary>
        /// This method takes an object as an input, along with parameters for minimum allowed value
        /// and maximum allowed value, and attempts to convert this object into a System.Int32
        /// data type. This method will throw an exception if the object cannot be converted. If the
        /// object falls outside of the conversion range lower or upper specified, then an exception
        /// will also be thrown.
        /// </summary>
        /// <param name="Input">An object to convert on input, and a System.Int32 to return on output.</param>
        /// <param name="min">The minimum allowed integer value to convert the input value to.</param>
        /// <param name="max">The maximum allowed integer value to convert the input value to.</param>
        /// <returns>A converted object (System.Int32) value.</returns>
        public static Int32 ConvertObjectToInt32(object Input, int min, int max)
        {
            Int32 rc;

            // A failed conversion throws here, before the range check runs.
            rc = ConvertObjectToInt32(Input);

            // Both bounds are inclusive. With min 1 and max 10, the values 1 and 10 pass and 11
            // throws.
            if (rc < min || rc > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return rc;
        }
		
		/// <summary>
        /// This method takes an object as an input, and attempts to convert this object into a System.Decimal
        /// data type. This method will throw an exception if the object cannot be converted.
        /// </summary>
        /// <param name="Input">An object to convert on input, and a System.Decimal to return on output.</param>
        /// <returns>A converted object (System.Decimal).</returns>
        public static Decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool result;
                bool boolValue;
                // Boolean text maps to 1m for true and 0m for false.
                result = Boolean.TryParse(Input.ToString(), out boolValue);
                if (result == true)
                {
                    return Convert.ToDecimal(boolValue);
                }

                decimal decimalValue;
                // Unlike the Int32 version, fractions are kept. For example, "2.75" gives 2.75.
                result = Decimal.TryParse(Input.ToString(), out decimalValue);
                if (result == true)
                {
                    return decimalValue;
                }

                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
            }
        }  /* --- EOF Method: ConvertObjectToDecimal --- */

        /// <summary>
        /// This method takes an object as an input, along with parameters for minimum value and maximum value, 
        /// and attempts to convert this object into a System.Decimal data type. This method will throw an exception if the object 
        /// cannot be converted. If the object falls outside of the conversion range lower or upper specified, 
        /// then an exception will also be thrown.
        /// </summary>
        /// <param name="Input">An object to convert on input, and a System.Decimal to return on output.</param>
        /// <param name="min">The minimum allowed value to convert the input value to.</param>
        /// <param name="max">The maximum allowed value to convert the input value to.</param>
        /// <returns>A converted object (System.Decimal) value.</returns>
        public static Decimal ConvertObjectToDecimal(object Input, Decimal min, Decimal max)
        {
            Decimal rc;

            // The input is converted to its string first, so the single-argument overload parses
            // that text.
            rc = ConvertObjectToDecimal(Input.ToString());

            // Both bounds are inclusive. With min 0 and max 1.5, the value 1.5 passes and 1.51
            // throws.
            if (rc < min || rc > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return rc;
        }

        /// <summary>
        /// This method is used to determine if a property has been bound to given dependency value
        /// supplied as a parameter to this method.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the binding string property validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the property is bound, blank or contains a binding string,
        /// false otherwise
        /// </returns>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            // Get the display name of the property from the Activity class
            string displayName = GetFriendlyName(callingActivity, dependencyValue);

            // A bound property always returns true. If the binding no longer resolves, the error
            // is added to errs, but the result stays true.
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                // In this case, the property is bound. We should validate that the binding we have is still
                // valid. If so, return nothing since things are ok now. If not, return validation error.
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", displayName), 101, false, dependencyValue.Name));
                }

                // Validation passed since the property is bound.
                return true;
            }
            else
            {
                // First check is to see if the value is blank.
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    // A blank value also returns true. Here true means no further type checks are
                    // needed, not that the value is valid. The missing-value error is already in
                    // errs.
                    errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", displayName), 101, false, dependencyValue.Name));
                    return true;
                }
                else if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                {
                    // A literal that contains a binding string is accepted with no further checks
                    // and no error.
                    return true;
                }
            }
            // False means an unbound, non-blank literal that the caller still has to check itself,
            // for example with the type checks below.
            return false;
        }

        /// <summary>
        /// Validate that the length of a string fits within the supplied range
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="min">Minimum valid string length</param>
        /// <param name="max">Maximum valid string length</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being valid within the supplied range, 
        /// false otherwise
        /// </returns>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // inputValue must not be null. Both bounds are inclusive: with min 1 and max 5,
            // lengths 1 through 5 pass, and a 6-character string adds one error.
            if (inputValue.Length < min)
            {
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
        /// Validate that the string is a valid GUID.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid GUID, false otherwise
        /// </returns>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            // On failure, exactly one error is added, keyed by dependencyValue.Name, and false is
            // returned. The other ValidateStringAs methods follow the same rule.
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validate that the string is a valid integer.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid integer, false otherwise
        /// </returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            // Int32Validates decides what counts as an integer; this method only reports the
            // result.
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }
            else
			{					
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validate that the string is a valid integer within the given range.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="min">The minumum allowed integer value</param>
        /// <param name="max">The maximum allowed integer value</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid integer, false otherwise
        /// </returns>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // The range passed here also appears in the error text, so the message always shows
            // the limits that were actually checked.
            if (GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                return true;
            }
            else
			{					
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }
		
		 /// <summary>
        /// Validate that the string is a valid Decimal.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid decimal, false otherwise
        /// </returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            // DecimalValidates decides what counts as a decimal; this method only reports the
            // result.
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }
            else
			{					
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validate that the string is a valid Decimal within the given range.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="min">The minumum allowed value</param>
        /// <param name="max">The maximum allowed value</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid decimal, false otherwise
        /// </returns>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, Decimal min, Decimal max, ref ValidationErrorCollection errs)
        {
            // The range message does not include min and max, unlike the Int32 range version.
            if (GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                return true;
            }
            else
			{					
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validate that the string is a valid Boolean.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="inputValue">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid Boolean, false otherwise
        /// </returns>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            // BooleanValidates decides which strings count as boolean; this method only reports
            // the result.
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }
            else
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
        }

        /// <summary>
        /// Validate that the string is a valid MAC address.
        /// </summary>
        /// <param name="callingActivity">The instance of activity making this call</param>
        /// <param name="dependencyValue">This is the DepdencyProperty that we have to do the string validation on</param>
        /// <param name="address">This is the value that is to be validated</param>
        /// <param name="errs">An instance of the ValidationErrorCollection to add
        /// the validation error that is generated as a result of failing validation
        /// </param>
        /// <returns>True if the string validates as being a valid MAC address, false otherwise
        /// </returns>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // The pattern needs six pairs of hex digits. Each separator is optional and may be ':'
            // or '-'. "001A2B3C4D5E" matches, and so does the mixed "00-1A:2B3C4D5E". address must
            // not be null.
            Regex regex = new Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}" +
                "[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (regex.IsMatch(address))
                return true;
            else
                errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;			
        }

        /// <summary>
        /// Validates that if the 'StopOnError' property on the activity is set to false, then the
        /// built-in FaultHandlerActivity to perform a Retry has not been deleted by the user.
        /// </summary>
        /// <param name="callingActivity">The activity that is making the call to this method.</param>
        /// <param name="errs">Collection to contain validation errors.</param>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            // The check runs only when StopOnError is not true. When StopOnError is true, the
            // fault handler may be absent.
            if (callingActivity.StopOnError != true)
            {
                string message = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";

                // Validate that if the Stop On Error property is set, that the handler activity "exists and is not null"
                // first check to see if activities exist within the activity
                bool faultHandlerIsSet = false;
                // If Activities is null, no error is added.
                if (callingActivity.Activities != null)
                {
                    for (int i = 0; i < callingActivity.Activities.Count && !faultHandlerIsSet; i++)
                    {
                        // The loop stops at the first FaultHandlersActivity. The type must match
                        // exactly, so a subclass does not count.
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            faultHandlerIsSet = true;
                            CompositeActivity act2 = (CompositeActivity)callingActivity.Activities[i];
                            // A handler container that exists but has no children gets the same
                            // error as one that was deleted.
                            if (act2.Activities == null || act2.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(message, 101, false, "StopOnError"));
                            }
                        }
                    }

                    if (!faultHandlerIsSet)
                    {
                        errs.Add(new ValidationError(message, 101, false, "StopOnError"));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Null counts as empty, and so does any object whose ToString returns an empty string.
        /// Whitespace does not count as empty here, unlike in ConvertObjectToString, which trims.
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
        /// Get the friendly name of the desired property on the supplied activity
        /// </summary>
        /// <param name="callingActivity">Activity instance that contains the desired property</param>
        /// <param name="dependencyValue">dependency value that we require the friendly name for</param>
        /// <returns>The friendly name of the desired property</returns>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                // The first DisplayNameAttribute on the CLR property wins. Without one, the raw
                // dependency property name is used.
                Type type = callingActivity.GetType();
                // GetProperty returns null when the activity has no CLR property with that name.
                // The exception that follows is caught, and the raw name is returned.
                PropertyInfo prop = type.GetProperty(dependencyValue.Name);
                object[] attr = prop.GetCustomAttributes(typeof(DisplayNameAttribute), false);
                if (attr.Length > 0)
                {
                    return ((DisplayNameAttribute)attr[0]).DisplayName;
                }
                else
                    return dependencyValue.Name;
            }
            catch
            {
                // Something's not right, so just return the dependencyValue Name
                return dependencyValue.Name;
            }
        }
	}
}
