#region Namespace References
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
#endregion

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities
{
    /// <summary>
    /// Shared conversion and design-time validation helpers for activities. The validation helpers
    /// add ValidationError entries (number 101, not warnings) tagged with the property name, and a
    /// failed check never throws.
    /// </summary>
    internal class LocalUtilities
    {
    	/// <summary>
    /// Used to pull a value out of a dependency property and trim the spaces surrounding it.
    /// </summary>
    /// <param name="inputObject">inputObject contains the string value</param>
    /// <returns>string that is in the dependency property</returns>
    public static string ConvertObjectToString(object inputObject)
    {
      // A null input throws inside the try and yields string.Empty, as does any ToString failure.
      // Surrounding whitespace is removed, so "  42 " becomes "42".
      try
      {
        //Note: When a string dependency property is bound, the value is strongly typed as
        //a WorkflowCodeDomSerializer.BindWritableTag object. Need to convert that to a
        //a string, and then perform an operation on it.
        return inputObject.ToString().Trim();
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Converts a user supplied string to an integer.
    /// </summary>
    /// <param name="Input">object to convert</param>
    /// <returns>integer value</returns>
    public static int ConvertObjectToInt32(object Input)
    {
      try
      {
        //The following cases could occur:
        //1. Value could be a string representation of an integer.
        //2. Value could be boolean, in which case the bound property value would be
        //   either 1 or 0.
        //3. Value could be a string representation of a boolean, in which case the bound
        //   property value would be True or False.
        //4. Value could be decimal - i.e. 1.0
        bool bResult;
        bool boolValue;

        // Booleans are tried first so "True" or "false" (any case) become 1 or 0 instead of
        // failing the number parse.
        bResult = Boolean.TryParse(Input.ToString(), out boolValue);
        if (bResult)
        {
          return Convert.ToInt32(boolValue);
        }

        decimal decimalResult;
        // Decimal parsing uses the current culture and accepts fractions. Decimal.ToInt32
        // truncates toward zero, so "2.7" gives 2 and "-1.5" gives -1. A value outside the Int32
        // range throws and is reported by the catch below.
        bResult = Decimal.TryParse(Input.ToString(), out decimalResult);
        if (bResult)
        {
          return Decimal.ToInt32(decimalResult);
        }

        // Reached only when neither parse succeeded.
        return Convert.ToInt32(Input.ToString());
      }
      catch
      {
        // Every conversion failure, overflow included, gets this same message, and the original
        // exception is not kept.
        throw new System.Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to an integer data type.", Input.ToString()));
      }
    }

    /// <summary>
    /// Converts a user supplied string to an integer.
    /// </summary>
    /// <param name="Input">object to convert</param>
    /// <param name="min">min value that the integer can be</param>
    /// <param name="max">max value that the integer can be</param>
    /// <returns>integer value</returns>
    public static int ConvertObjectToInt32(object Input, int min, int max)
    {
      // Bounds are inclusive: with min 1 and max 10, both 1 and 10 pass. Conversion errors from
      // the overload above pass through unchanged.
      int result = ConvertObjectToInt32(Input);

      if (result < min || result > max)
      {
        throw new System.Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
      }

      return result;
    }

    /// <summary>
    /// Converts a user supplied string to a Decimal
    /// </summary>
    /// <param name="Input">object to convert</param>
    /// <returns>decimal value</returns>
    public static decimal ConvertObjectToDecimal(object Input)
    {
      try
      {
        //The following cases could occur:
        //1. Value could be a string representation of a Decimal.
        //2. Value could be boolean, in which case the bound property value would be
        //   either 1 or 0.
        //3. Value could be a string representation of a boolean, in which case the bound
        //   property value would be True or False.
        //4. Value could be decimal - i.e. 1.0
        bool bResult;
        bool boolValue;

        // Same order as ConvertObjectToInt32 but without truncation, so "2.7" stays 2.7.
        bResult = Boolean.TryParse(Input.ToString(), out boolValue);
        if (bResult)
        {
          return Convert.ToDecimal(boolValue);
        }

        decimal decimalResult;
        bResult = Decimal.TryParse(Input.ToString(), out decimalResult);
        if (bResult)
        {
          return decimalResult;
        }

        return Convert.ToDecimal(Input.ToString());
      }
      catch
      {
        throw new System.Exception(string.Format("The provided value '{0}' was expected to be a number, but could not be converted to a Decimal data type.", Input.ToString()));
      }
    }

    /// <summary>
    /// Converts a user supplied string to a Decimal
    /// </summary>
    /// <param name="Input">object to convert</param>
    /// <param name="min">min value that the Decimal can be</param>
    /// <param name="max">max value that the Decimal can be</param>
    /// <returns>decimal value</returns>
    public static decimal ConvertObjectToDecimal(object Input, decimal min, decimal max)
    {
      // Input.ToString() runs outside any try, so a null Input throws NullReferenceException here.
      // Bounds are inclusive.
      decimal result = LocalUtilities.ConvertObjectToDecimal(Input.ToString());

      if ((result < min) || (result > max))
      {
        throw new System.Exception(string.Format("You must specify a valid integer value between {0} and {1}.", min, max));
      }

      return result;
    }

    /// <summary>
    /// Validates the correct bindings are set.
    /// Will return true if binding is set, otherwise will return false and lists any errors
    /// in the provided ValidationErrorCollection.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateObjectBindings(System.Workflow.ComponentModel.Activity callingActivity,
                                              System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                              object inputValue,
                                              ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
    {
      // The name is resolved first so every message uses the display name when one exists.
      string friendlyName = GetFriendlyName(callingActivity, dependencyValue);

      // A bound property only needs a binding that still resolves, and an unbound one must be
      // non-empty. The result is false only for an unbound, non-empty literal without a binding
      // string. Bound, empty or binding-string values return true, whether or not an error was
      // added.
      if (callingActivity.IsBindingSet(dependencyValue))
      {
        if (!GlobalUtilities.IsValidBinding(callingActivity, dependencyValue))
        {
          errs.Add(new ValidationError(string.Format("The '{0}' property is bound, but the provided binding string is no longer valid.", friendlyName), 101, false, dependencyValue.Name));
        }

        return true;
      }
      else
      {
        //Null checks are necessary here.
        if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
        {
          errs.Add(new ValidationError(string.Format("You must specify a value for '{0}'.", friendlyName), 101, false, dependencyValue.Name));
          return true;
        }
        else
        {
          // A binding string inside the literal is resolved later, so it is accepted as it is.
          if (GlobalUtilities.StringContainsBindingString(inputValue.ToString()))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Compares the length of the provided string to the provided lower and upper bounds.
    /// Errors will be added to the provided ValidationErrorCollection and the function will
    /// return false, otherwise the function will return true.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <param name="min">Minimum length of the string.</param>
    /// <param name="max">Maximum length of the string.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringLength(System.Workflow.ComponentModel.Activity callingActivity,
                                            System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                            string inputValue,
                                            int min, int max, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
    {
      // Bounds are inclusive: with min 3 and max 8, lengths 3 to 8 pass. inputValue must not be
      // null. At most one error is added per call.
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

    /// <summary>
    /// Validates the string to determine if it contains a valid GUID.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsGuid(System.Workflow.ComponentModel.Activity callingActivity,
                                            System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                            string inputValue, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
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

    /// <summary>
    /// Validates the string to determine if it contains a valid Int32.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsInt32(System.Workflow.ComponentModel.Activity callingActivity,
                                            System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                            string inputValue, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
    {
      // The accepted format is decided by GlobalUtilities.Int32Validates. This method only turns a
      // failure into a validation error.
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
    /// Validates the string to determine if it contains a valid Int32.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <param name="min">minimum value that can be contained in the int32</param>
    /// <param name="max">maximum value that can be contained in the int32</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsInt32(System.Workflow.ComponentModel.Activity callingActivity,
                                            System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                            string inputValue, int min, int max,
                                            ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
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

    /// <summary>
    /// Validates the string to determine if it contains a valid Decimal.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsDecimal(System.Workflow.ComponentModel.Activity callingActivity,
                                              System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                              string inputValue, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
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
    /// Validates the string to determine if it contains a valid Decimal.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <param name="min">minimum value that can be contained in the decimal</param>
    /// <param name="max">maximum value that can be contained in the decimal</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsDecimal(System.Workflow.ComponentModel.Activity callingActivity,
                                              System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                              string inputValue, decimal min, decimal max,
                                              ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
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

    /// <summary>
    /// Validates the string to determine if it contains a valid Boolean.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="inputValue">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsBoolean(System.Workflow.ComponentModel.Activity callingActivity,
                                              System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                              string inputValue, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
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
    /// Validates the string to determine if it contains a valid MAC Address.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to validate.</param>
    /// <param name="address">object value of dependency property.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    /// <returns>true if binding returns true, false if not.</returns>
    public static bool ValidateStringAsMACAddress(System.Workflow.ComponentModel.Activity callingActivity,
                                                  System.Workflow.ComponentModel.DependencyProperty dependencyValue,
                                                  string address, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
    {
      // Six pairs of hex digits, each separator optional and either ':' or '-'.
      // "00:1A:2B:3C:4D:5E", "00-1a-2b-3c-4d-5e" and "001A2B3C4D5E" all pass, and so does a mix
      // such as "00:1A-2B3C:4D5E". address must not be null.
      Regex macValidation = new Regex("^[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}[:-]?[0-9a-fA-F]{2}$");
      if (macValidation.IsMatch(address))
      {
        return true;
      }

      errs.Add(new ValidationError(string.Format("You must specify a valid MAC address for the '{0}' property.", LocalUtilities.GetFriendlyName(callingActivity, dependencyValue)), 101, false, dependencyValue.Name));
      return false;
    }

    /// <summary>
    /// When 'Stop On Error' is False, checks that the activity still holds a FaultHandlersActivity with child activities.
    /// </summary>
    /// <param name="callingActivity">Activity that has child activities attached.</param>
    /// <param name="errs">ValidationErrorCollection object.</param>
    public static void ValidateStopOnError(Obrotro.WorkflowStudio.User.ActivityBase callingActivity, ref System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs)
    {
      // Runs only when StopOnError is false. An activity whose Activities collection is null gets
      // no error.
      if (callingActivity.StopOnError == false)
      {
        string errorMessage = "The 'Stop On Error' property is set to 'False' but the auto-generated FaultHandlerActivity has been manually deleted.";
        bool bFound = false;

        if (callingActivity.Activities != null)
        {
          // The loop stops at the first child whose exact type is FaultHandlersActivity. The
          // GetType() comparison does not match a subclass.
          for (int i = 0; i < callingActivity.Activities.Count && bFound == false; i++)
          {

            if (callingActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
            {
              bFound = true;
              CompositeActivity fha = (CompositeActivity)callingActivity.Activities[i];
              // A handler that is found but empty counts the same as one that was deleted, with
              // one error either way.
              if (fha.Activities == null || fha.Activities.Count == 0)
              {
                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(errorMessage, 101, false, "StopOnError"));
              }
            }
          }

          if (bFound == false)
          {
            errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(errorMessage, 101, false, "StopOnError"));
          }
        }
      }
    }

    /// <summary>
    /// Tests to see if a string or an object is empty or null.
    /// </summary>
    /// <param name="inputObject">inputObject that is typically a string to be tested for isNullOrEmpty().</param>
    /// <returns>true if object is empty or null, false otherwise.</returns>
    public static bool IsNullOrEmpty(object inputObject)
    {
      // Only null and "" count as empty. Whitespace such as " " does not.
      if (inputObject == null)
      {
        return true;
      }

      return string.IsNullOrEmpty(inputObject.ToString());
    }

    /// <summary>
    /// Get's the friendly name of the supplied DependencyProperty using attributes on the property.  If the friendly name is not
    /// available, the name of the dependency property will be returned.
    /// </summary>
    /// <param name="callingActivity">DependecyObject that represents the calling activity.  Usually "this" of the activity.</param>
    /// <param name="dependencyValue">DependencyProperty that contains the property to retrieve the friendly name for.</param>
    /// <returns>friendly name of the dependency property's property or the name of the dependency property itself if friendly name cannot be retrieved.</returns>
    public static string GetFriendlyName(System.Workflow.ComponentModel.Activity callingActivity,
                                       System.Workflow.ComponentModel.DependencyProperty dependencyValue)
    {
      try
      {
        System.Type activityTypeInfo = callingActivity.GetType();
        // Looks up a public property with the same name as the dependency property. If there is
        // none, GetProperty returns null, the exception that follows lands in the catch, and the
        // raw name is returned.
        PropertyInfo displayNameAttribute = activityTypeInfo.GetProperty(dependencyValue.Name);
        // Only DisplayNameAttribute or a type derived from it is read. Without one, the dependency
        // property name is used.
        object[] dn = displayNameAttribute.GetCustomAttributes(typeof(DisplayNameAttribute), false);

        if (dn.Length > 0)
        {
          DisplayNameAttribute dna = (DisplayNameAttribute)dn[0];
          return dna.DisplayName;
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
