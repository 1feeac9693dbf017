using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.Common;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// Static helpers shared by the activities. The converters throw a plain Exception with a
    /// user-facing message. The validators add one ValidationError (code 101, not a warning) for
    /// the named property and return whether the value passed.
    /// </summary>
    internal class LocalUtilities
    {
        public static int ConvertObjectToInt32(object Input)
        {
            try
            {
                bool result;
                // Boolean text is tried first so "True" converts to 1 and "False" to 0 instead of
                // failing the numeric parse.
                if (bool.TryParse(Input.ToString(), out result) == true)
                {
                    return Convert.ToInt32(result);
                }

                decimal decvalue;
                if (decimal.TryParse(Input.ToString(), out decvalue) == true)
                {
                    // decimal.ToInt32 truncates toward zero, so "3.9" gives 3 and "-3.9" gives -3.
                    // Values outside the Int32 range throw OverflowException, which is rewrapped
                    // below.
                    return decimal.ToInt32(decvalue);
                }

                return Convert.ToInt32(Input.ToString());
            }
            catch
            {
                // Any failure is rethrown as a plain Exception carrying the input text, and the
                // original exception is not kept as the inner exception.
                throw new Exception(String.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
            }
        }

        /// <summary>
        /// Returns false only when a non-empty literal value without a binding string is present,
        /// the one case left for type or range checks. In every other case the value is not checked
        /// further here, and an error is added only when a binding is invalid or the value is
        /// missing.
        /// </summary>
        public static bool ValidateObjectBindings(System.Workflow.ComponentModel.Activity callingActivity,
                                                  DependencyProperty dependencyValue,
                                                  object inputValue,
                                                  ref ValidationErrorCollection errs)
        {
            string friendlyName = LocalUtilities.GetFriendlyName(callingActivity, dependencyValue);
            // The binding is checked before emptiness because a bound property's own value can be
            // empty, which would otherwise be reported as missing.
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

            // A literal that embeds a binding string is only resolved at run time, so it is not
            // checked as a literal.
            if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
            {
                return true;
            }
            return false;
        }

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
        /// Checks only when StopOnError is false. An error is added when no FaultHandlersActivity
        /// child exists or it has no children. Nothing is reported if Activities is null.
        /// </summary>
        public static void ValidateStopOnError(User.ActivityBase callingActivity, ref ValidationErrorCollection errs)
        {
            if (callingActivity.StopOnError == false)
            {
                string errorMsg = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
                bool faultHandlerFound = false;

                if (callingActivity.Activities != null)
                {
                    // The loop stops at the first fault handler found, so only that one is
                    // checked.
                    for (int i = 0; (i < callingActivity.Activities.Count) && (faultHandlerFound == false); i++)
                    {
                        // This is an exact type comparison, so a subclass of FaultHandlersActivity
                        // does not count.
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
                    
                    if (faultHandlerFound == false)
                    {
                        errs.Add(new ValidationError(errorMsg, 101, false, "StopOnError"));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the DisplayNameAttribute on the CLR property named like the dependency property. It
        /// falls back to the dependency property name when there is no attribute or no such
        /// property, because a null PropertyInfo throws and the exception is caught.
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
