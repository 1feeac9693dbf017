namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    using System;
    using System.Data.Common;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Text.RegularExpressions;

    using Obrotro.WorkflowStudio.Common;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// This utility class is used by most activities that need to perform some data conversion,
    /// validation, error call, etc.
    /// </summary>
    internal class LocalUtilities
    {
        #region String Handling - Conversion, Casting, etc.

        /// <summary>
        /// Converts an object to a string
        /// </summary>
        public static string ConvertObjectToString(object inputObject)
        {
            try
            {
                // Surrounding whitespace is trimmed. A null input throws inside the try and comes
                // back as an empty string.
                return inputObject.ToString().Trim();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts an object to an Int32
        /// </summary>
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool success;

                // Order matters here. Booleans are tried first, so "True" or "false" become 1 or 0
                // instead of failing the numeric parse.
                success = bool.TryParse(Input.ToString(), out bool boolTemp);
                if (success)
                {
                    return Convert.ToInt32(boolTemp);
                }

                // Parsing uses the current culture, so the accepted decimal separator depends on
                // the machine running the workflow.
                success = decimal.TryParse(Input.ToString(), out decimal decTemp);
                if (success)
                {
                    // Truncates toward zero, so "2.9" gives 2 and "-2.9" gives -2. A value outside
                    // the Int32 range throws OverflowException, which the catch turns into the
                    // conversion message.
                    return decimal.ToInt32(decTemp);
                }

                return Convert.ToInt32(Input.ToString());
            }
            catch
            {throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));}
        }
        
        /// <summary>
        /// Converts an object to an Int32
        /// </summary>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            int intTemp = ConvertObjectToInt32(Input);

            // Both bounds are inclusive: min 1 and max 10 accept 1 and 10 and reject 0 and 11.
            if (intTemp < min || intTemp > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return intTemp;
        }

        /// <summary>
        /// Converts an object to a Decimal
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool success;

                success = bool.TryParse(Input.ToString(), out bool boolTemp);
                if (success)
                {
                    // True gives 1 and false gives 0.
                    return Convert.ToDecimal(boolTemp);
                }

                success = decimal.TryParse(Input.ToString(), out decimal decTemp);
                if (success)
                {
                    // The parsed scale is kept, so "2.50" stays 2.50 instead of becoming 2.5.
                    return decTemp;
                }

                return Convert.ToDecimal(Input.ToString());
            }
            catch
            {throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));}
        }

        /// <summary>
        /// Converts an object to a Decimal
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            decimal decTemp = ConvertObjectToDecimal(Input.ToString());

            // Both bounds are inclusive, and the value is compared after the boolean and
            // culture-dependent parsing above.
            if (decTemp < min || decTemp > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }

            return decTemp;
        }

        #endregion

        #region Activity Validation

        /// <summary>
        /// Validates that a bindable property is not null and has a valid binding if applicable
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property to validate</param>
        /// <param name="inputValue">The inputValue to be validate (e.g. a boolean or string)</param>
        /// <param name="errs">Validation error collection</param>
        /// <returns>Primarily just an indicator of whether or not further validations on the invidual object matter</returns>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            // Returns true when the caller should skip type checks for this value: the value is
            // bound, empty, or holds a binding string. False means a plain literal that still
            // needs checking.
            string friendlyName = GetFriendlyName(callingActivity, dependencyValue);

            if (callingActivity.IsBindingSet(dependencyValue))
            {
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101) { PropertyName = dependencyValue.Name });
                }

                // Returns true even for an invalid binding, so the literal type checks never run
                // against a bound property.
                return true;
            }
            else
            {
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101) { PropertyName = dependencyValue.Name });
                    // Returning true stops the caller from adding a second, type-specific error
                    // for the same empty value.
                    return true;
                }

                // Text holding a binding string is only known at run time, so it passes without
                // error and without type checks.
                if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                {
                    return true;
                }
            }

            // Only a non-empty, unbound literal with no binding string reaches this point.
            return false;
        }

        /// <summary>
        /// Validates that the length of a string is between a provided minimum and maximum
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">the string to check</param>
        /// <param name="min">The minimum acceptable length</param>
        /// <param name="max">the maximum acceptable length</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            // Length limits are inclusive: min 3 and max 5 accept lengths 3 to 5. Only the first
            // failing bound is reported.
            if (inputValue.Length < min)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is more than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), min), 101) { PropertyName = dependencyValue.Name });
                return false;
            }

            if (inputValue.Length > max)
            {
                errs.Add(new ValidationError(string.Format("The string provided is {0} characters. You must specify a value for '{1}' that is less than {2} characters.", inputValue.Length, GetFriendlyName(callingActivity, dependencyValue), max), 101) { PropertyName = dependencyValue.Name });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates that an object can be converted to a valid GUID
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        /// <returns>Returns true on valid string, false on invalid string</returns>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.IsValidGUID(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });
            
            return false;
        }

        /// <summary>
        /// Validates that an object can be converted to an int32 data type
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }

        /// <summary>
        /// Validates that an object can be converted to a int32 value
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                return true;
            }
            
            errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }

        /// <summary>
        /// Validates that an object can be converted to a decimal data type
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }

        /// <summary>
        /// Validates that an object can be converted to a decimal value
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }
        
        /// <summary>
        /// Validates that an object can be converted to a boolean data type
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="inputValue">String to check</param>
        /// <param name="errs">Validation error collection</param>
        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (GlobalUtilities.BooleanValidates(inputValue))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }

        /// <summary>
        /// Validates that a string is a valid MAC address
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependency property</param>
        /// <param name="address">MAC address to validate</param>
        /// <param name="errs">Validation error collection</param>
        /// <returns>true if address is a valid MAC address</returns>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            // The pattern takes six hex pairs, and each separator is optional and chosen
            // independently. So "AABBCCDDEEFF", "AA:BB:CC:DD:EE:FF" and "AA-BB:CC-DD:EE:FF" all
            // match, in upper or lower case.
            Regex regExp = new Regex(@"^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (regExp.IsMatch(address))
            {
                return true;
            }

            errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101) { PropertyName = dependencyValue.Name });

            return false;
        }

        /// <summary>
        /// Validates that a StopOnError activity is present inside a fault handler when StopOnError
        /// is set to false.  This is to make the StopOnError property value (which is relied upon at design time)
        /// consistent with the contents on the fault handler and catch the situation where a user manually
        /// deletes the auto-generated contents of the fault handler.
        /// </summary>
        /// <param name="callingActivity">Calling activity.</param>
        /// <param name="errs">Validation error collection.</param>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            // Checked only when StopOnError is false. When it is true, no fault handler is
            // required.
            if (!callingActivity.StopOnError)
            {
                const string message = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool found = false;

                // When the child collection is null, no error is raised at all.
                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first fault handler found, and any later ones are not
                    // inspected.
                    for (int i = 0; ((i < callingActivity.Activities.Count) && (!found)); i++)
                    {
                        // The type comparison is exact, so a subclass of FaultHandlersActivity
                        // does not count as the handler.
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            found = true;
                            CompositeActivity fha = (CompositeActivity)callingActivity.Activities[i];

                            // An empty handler is reported with the same message as a missing one.
                            if (fha.Activities == null || fha.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(message, 101) { PropertyName = "StopOnError" });
                            }
                        }
                    }

                    if (!found)
                    {
                        errs.Add(new ValidationError(message, 101) { PropertyName = "StopOnError" });
                    }
                }
            }
        }

        #endregion

        #region Activity General Helpers
        /// <summary>
        /// Simple Method to determine if an input object is either null OR contains an empty string after toString()
        /// </summary>
        /// <param name="inputObject"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(object inputObject)
        {
            // Whitespace-only text counts as not empty.
            if (inputObject == null) return true;

            return string.IsNullOrEmpty(inputObject.ToString());
        }

        /// <summary>
        /// Returns the friendly name displayed on the designer for a dependency value
        /// If there is a 'DisplayNameAttribute' on the property, then that friendly name will
        /// be used, otherwise the 'Name' property of the dependency value will
        /// be returned.  This is used when spitting out validation messages.
        /// </summary>
        /// <param name="callingActivity">The activity that called this method (e.g. 'this')</param>
        /// <param name="dependencyValue">The dependencyvalue to get a friendly name for</param>
        /// <returns>A friendly name for a dependency property</returns>
        public static string GetFriendlyName(Activity callingActivity, DependencyProperty dependencyValue)
        {
            try
            {
                Type objectType = callingActivity.GetType();
                System.Reflection.PropertyInfo pi = objectType.GetProperty(dependencyValue.Name);

                // Subclasses of DisplayNameAttribute also match. Attributes declared on an
                // overridden base property do not, because inherit is false.
                object[] attrs = pi.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
                if (attrs.Length > 0)
                {
                    return ((System.ComponentModel.DisplayNameAttribute)attrs[0]).DisplayName;
                }
                else
                {
                    return dependencyValue.Name;
                }
            }
            catch
            {
                // Any failure, such as no public property carrying the dependency property's name,
                // falls back to that name.
                return dependencyValue.Name;
            }
        }
        #endregion
    }
}
