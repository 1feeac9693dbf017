/*
 * Static helpers for workflow activity properties: they turn loosely typed values into trimmed
 * strings, integers and decimals, and they check property values. Each failed check adds a
 * ValidationError with code 101 to a collection the caller supplies. The Validate* methods return
 * true on pass and false on fail, except ValidateObjectBindings, whose true means the caller
 * should skip further checks on that property. Error texts label the property through
 * GetFriendlyName, which prefers a DisplayNameAttribute. The GUID, integer, decimal and boolean
 * checks delegate to GlobalUtilities, while the MAC check uses its own regular expression.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// Holds no state; every member is static.
    /// </summary>
    class LocalUtilities
    {

        #region Data Validation Functions

        public static string ConvertObjectToString(object inputObject)
        {
            // A null input throws on ToString and is caught, so null yields an empty string rather
            // than an exception; otherwise "  ab " becomes "ab".
            try
            {
                return inputObject.ToString().Trim();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }            

        }

        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool ResultParse;
                bool BooleanResult;

                // Boolean text is tried first, case-insensitively, so "True" gives 1 and "false"
                // gives 0 before any numeric parsing.
                ResultParse = bool.TryParse(Input.ToString(), out BooleanResult);
                if (ResultParse)
                {
                    //return 1 for true and 0 for false
                    return Convert.ToInt32(BooleanResult);
                }

                //it is possible for 120.0 to be passed in, need to check for that
                decimal decimalResult;
                // Parsing as decimal accepts fractional text, and decimal.ToInt32 truncates toward
                // zero: "-7.8" gives -7. A value beyond the Int32 range makes decimal.ToInt32
                // throw OverflowException, which the catch below turns into the generic message.
                ResultParse = decimal.TryParse(Input.ToString(), out decimalResult);
                if (ResultParse)
                {
                    //no rounding occurs, 120.0 becomes 120 and 120.1 becomes 120
                    return decimal.ToInt32(decimalResult);
                }
                else
                {
                    // Reached only when decimal parsing failed; a failure here is reported by the
                    // catch below.
                    return Convert.ToInt32(Input.ToString());
                }
            }
            catch
            {                
                // Every failure, including overflow, is rethrown as a plain Exception carrying the
                // input text, without the original exception attached.
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }                                        
        }

        /// <summary>
        /// Both bounds are inclusive: with min 1 and max 10, "10" returns 10 and "11" throws.
        /// Conversion failures from the single-argument overload propagate unchanged.
        /// </summary>
        public static int ConvertObjectToInt32(object Input, int min, int max)
        {
            //wrapper to basic function except performs check to make sure the number is within specified range
            int Result = ConvertObjectToInt32(Input);
            if (Result < min || Result > max)
                {
                    throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
                }
            else
            {
                return Result;
            }            
        }

        /// <summary>
        /// Uses the same order as the integer version, boolean text first so "TRUE" gives 1m, but
        /// keeps the fraction instead of truncating.
        /// </summary>
        public static Decimal ConvertObjectToDecimal(object Input)
        {
            try
            {
                bool ResultParse;
                bool BooleanResult;
                decimal DecimalResult;

                ResultParse = bool.TryParse(Input.ToString(), out BooleanResult);
                if (ResultParse)
                {
                    //return 1 for true and 0 for false
                    return Convert.ToDecimal(BooleanResult);
                }

                ResultParse = decimal.TryParse(Input.ToString(), out DecimalResult);
                if (ResultParse)
                {
                    //properly converted
                    return DecimalResult;
                }
                else
                {
                    return Convert.ToDecimal(Input.ToString());
                }
            }
            catch
            {
                throw new Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));                
            }
        }

        /// <summary>
        /// The input's text is converted, not the object itself. Both bounds are inclusive: with
        /// min 0.5 and max 2, "2.0" passes and "2.01" throws.
        /// </summary>
        public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
        {
            //wrapper to basic function except performs check to make sure the number is within specified range
            decimal Result = ConvertObjectToDecimal(Input.ToString());
            if (Result < min || Result > max)
            {
                throw new Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
            }
            else
            {
                return Result;
            }
        }

        /// <summary>
        /// Returns true when the property needs no further literal checks: it is bound, it is
        /// empty, or it contains a binding string. Returns false only for a non-empty literal,
        /// which the caller should then check, for example with ValidateStringLength. Errors may be
        /// added even when the result is true.
        /// </summary>
        public static bool ValidateObjectBindings(Activity callingActivity, DependencyProperty dependencyValue, object inputValue, ref ValidationErrorCollection errs)
        {
            // Computed up front because both error messages below use it.
            string friendlyName = GetFriendlyName(callingActivity, dependencyValue);
            if (callingActivity.IsBindingSet(dependencyValue))
            {
                //The binding is set on the property. Check the GlobalUtilities class for a string parsing function that determines whether the binding appears to be valid
                //if it doesn't pass off as Ok. 
                //If it DOES fail IsValidBinding(), it means the referenced value no longer exists and should throw an error                
                if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
                {
                    //display an error, because the reference object no longer exists, which would cause an error
                    errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
                }
                // Still true after a binding error is added, so the caller does not also run
                // literal checks on a bound property.
                return true;
            }
            else
            {
                // Null, or a value whose text is empty, counts as missing. Whitespace such as " "
                // is not empty here and moves on to the binding-string test.
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));                        
                    return true;
                }
                else
                {
                    if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
                    {
                        return true;
                        //contains binding string, bindings are validated elsewhere in the valiator
                    }
                    else
                    {
                        return false;
                        //do not return TRUE, return FALSE and let outside code perform the length validation
                    }
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with min 3 and max 5, "ab" fails, "abc" passes and "abcdef"
        /// fails. Because of the else-if, at most one error is added per call. A null inputValue
        /// throws at the Length read.
        /// </summary>
        public static bool ValidateStringLength(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {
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
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This and the following ValidateStringAs* methods share one pattern. The actual rule
        /// lives in GlobalUtilities, and a failure adds one error tagged with the property name so
        /// the designer can attach it to that property.
        /// </summary>
        public static bool ValidateStringAsGuid(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {
            if (!GlobalUtilities.IsValidGUID(inputValue))
            {
                //Errors -> If '{0}' is specified, then it must be a valid GUID.
                errs.Add(new ValidationError(string.Format("If '{0}' is specified, then it must be a valid GUID.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {

            if (!GlobalUtilities.Int32Validates(inputValue))
            {
                //Errors -> You must specify a valid integer value for '{0}'.
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        /// <summary>
        /// How min and max are applied is decided by GlobalUtilities.Int32Validates; this method
        /// only puts them into the message.
        /// </summary>
        public static bool ValidateStringAsInt32(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, int min, int max, ref ValidationErrorCollection errs)
        {

            if (!GlobalUtilities.Int32Validates(inputValue, min, max))
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid integer value between {0} and {1} for '{2}'.", min, max, GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {

            if (!GlobalUtilities.DecimalValidates(inputValue))
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        /// <summary>
        /// The bounds go to GlobalUtilities.DecimalValidates but are not shown in the message.
        /// </summary>
        public static bool ValidateStringAsDecimal(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, decimal min, decimal max, ref ValidationErrorCollection errs)
        {

            if (!GlobalUtilities.DecimalValidates(inputValue, min, max))
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid decimal value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        public static bool ValidateStringAsBoolean(Activity callingActivity, DependencyProperty dependencyValue, string inputValue, ref ValidationErrorCollection errs)
        {

            if (!GlobalUtilities.BooleanValidates(inputValue))
            {
                errs.Add(new ValidationError(string.Format("You must specify a valid boolean value for '{0}'.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            else
            {
                return true;
            }
            
        }

        /// <summary>
        /// The pattern matches six pairs of hex digits, anchored at both ends. Each separator is
        /// independently optional and may be a colon or a hyphen, so "001A2B3C4D5E" and
        /// "00:1A-2B3C4D:5E" both pass. A new Regex is built on every call.
        /// </summary>
        public static bool ValidateStringAsMACAddress(Activity callingActivity, DependencyProperty dependencyValue, string address, ref ValidationErrorCollection errs)
        {
            //check to make sure mac address is valid
            Regex checker = new Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
            if (!checker.IsMatch(address))
            {
                //MAC address is not valid        
                errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
                return false;
            }
            return true;

        }

        #endregion

        /// <summary>
        /// Applies only when StopOnError is false. In that case the activity must hold a
        /// FaultHandlersActivity child with at least one activity in it. A missing handler and an
        /// empty handler produce the same error, tagged "StopOnError". If the Activities collection
        /// is null, nothing is reported.
        /// </summary>
        public static void ValidateStopOnError(ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (!callingActivity.StopOnError)
            {
                string errText = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool blnFoundFHA = false;
                if (callingActivity.Activities != null)
                {
                    // The !blnFoundFHA condition ends the loop at the first FaultHandlersActivity,
                    // so only that one is inspected.
                    for (int i = 0; i < callingActivity.Activities.Count && !blnFoundFHA; i++)
                    {
                        // Compares exact runtime types, so a subclass of FaultHandlersActivity is
                        // not counted as a handler.
                        if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            blnFoundFHA = true;
                            FaultHandlersActivity tmpfha = callingActivity.Activities[i] as FaultHandlersActivity;
                            if (tmpfha.Activities == null || tmpfha.Activities.Count == 0)
                            {
                                errs.Add(new ValidationError(errText, 101, false, "StopOnError"));
                            }
                        }
                    }

                    // No handler was found among the children.
                    if (!blnFoundFHA)
                    {
                        errs.Add(new ValidationError(errText, 101, false, "StopOnError"));
                    }
                }
            }
        }
        #region Misc Functions

        /// <summary>
        /// True for null or for an object whose text is empty; " " returns false.
        /// </summary>
        public static bool IsNullOrEmpty(object inputObject)
        {
            //helper function that makes code more readable:

            if (inputObject == null)
            {
                return true;
            }


            return string.IsNullOrEmpty(inputObject.ToString());
        }

        /// <summary>
        /// Looks up a CLR property with the same name as the dependency property on the activity's
        /// runtime type. It returns the first DisplayNameAttribute declared directly on that
        /// property, or the dependency property name otherwise. A missing property makes info null,
        /// which throws and is caught, so the name is still returned.
        /// </summary>
        public static string GetFriendlyName(System.Workflow.ComponentModel.Activity callingActivity, System.Workflow.ComponentModel.DependencyProperty dependencyValue)
        {
            //attempts to return the value assigned as the display name in the property name:
            //if not, returns the dependency property name                                                   
            try
            {
                Type mytype = callingActivity.GetType();
                System.Reflection.PropertyInfo info = mytype.GetProperty(dependencyValue.Name);
                // Passing false means attributes inherited from an overridden base property are
                // ignored.
                object[] attrs = info.GetCustomAttributes(typeof(DisplayNameAttribute), false);
                if (attrs.Length > 0)
                {
                    return ((DisplayNameAttribute)attrs[0]).DisplayName;
                }
                return dependencyValue.Name;
            }
            catch
            {
                return dependencyValue.Name;
            }
        }

        #endregion

    }
}
