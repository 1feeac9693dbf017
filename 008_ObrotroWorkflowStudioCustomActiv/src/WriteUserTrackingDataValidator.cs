/*
 * Checks a WriteMessage activity during workflow validation and returns the errors it finds. If
 * the Value property has a binding, that binding must pass GlobalUtilities.IsValidBinding. If it
 * has no binding, Value must be non-null and have a non-empty string form. When StopOnError is
 * false, a child FaultHandlersActivity with at least one activity is also required, and a missing
 * handler and an empty handler both report the same message.
 */
using System.ComponentModel.Design;
using System.Globalization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
  /// <summary>
  /// Validation for the Write User TrackingData activity
  /// </summary>
  public class WriteUserTrackingDataValidator : ActivityValidator
  {
    /// <summary>
    /// Validates the activity
    /// </summary>
    public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    {
      // Any object that is not a WriteMessage becomes null here and passes with an empty error
      // collection.
      WriteMessage activity = obj as WriteMessage;
      // The collection starts empty rather than from the base validator, so only the errors added
      // below are returned.
      ValidationErrorCollection validationErrors = new ValidationErrorCollection();

      // Activities without a parent, such as the root being designed, are skipped entirely.
      if (activity != null && activity.Parent != null)
      {
        // Output Message
        if (activity.IsBindingSet(WriteMessage.ValueProperty))
        {
          // When a binding is set, the literal Value is never examined; only the binding is
          // checked.
          if (!GlobalUtilities.IsValidBinding(activity, WriteMessage.ValueProperty))
          {
            // The error has number 101, is not a warning, and is tied to the Value property so it
            // can be shown against that property.
            validationErrors.Add(new ValidationError(
                               Properties.Resources.VALERR_OutputMessageInvalid, 101, false,
                               EnglishOnly.Activity_Prop_Value  ));
          }
        }
        else if (activity.Value == null || string.IsNullOrEmpty(activity.Value.ToString()))
        {
          // A Value of "" or null gives this error, while a Value of 0 has the string form "0" and
          // passes.
          validationErrors.Add(new ValidationError(
                               Properties.Resources.VALERR_OutputMessageEmpty, 101, false,
                               EnglishOnly.Activity_Prop_Value  ));
        }

        // StopOnError
        if (!activity.StopOnError)
        {
          // Check if the fault handler exists
          bool faultHandlerExists = false;
          // A null child list skips the handler search, so no missing-handler error appears even
          // though StopOnError is false.
          if (activity.Activities != null)
          {
            // The search stops at the first fault handler found, so any further handlers are not
            // checked for emptiness.
            for (int i = 0; i < activity.Activities.Count && !faultHandlerExists; i++)
            {
              CompositeActivity item = null;
              // This is an exact type test, so subclasses of FaultHandlersActivity do not count as
              // a handler.
              if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
              {
                faultHandlerExists = true;

                item = (CompositeActivity)activity.Activities[i];
                // Validate that the Fault Handler is not empty
                if (item.Activities == null || item.Activities.Count == 0)
                {
                  // The message is the same one used below when no handler exists, formatted with
                  // the StopOnError display name.
                  validationErrors.Add(new ValidationError(
                                       string.Format(CultureInfo.CurrentCulture,
                                       Properties.Resources.VALERR_StopOnError,
                                       GlobalUtilities.GetPropertyDisplayName(
                                       activity, EnglishOnly.ActivityProp_StopOnError)),
                                       101, false, EnglishOnly.ActivityProp_StopOnError  ));
                }
              }
            }

            // Fault Handler not found
            if (!faultHandlerExists)
            {
              // This is reached only when the child list exists but contains no
              // FaultHandlersActivity.
              validationErrors.Add(new ValidationError(
                                   string.Format(CultureInfo.CurrentCulture,
                                   Properties.Resources.VALERR_StopOnError,
                                   GlobalUtilities.GetPropertyDisplayName(
                                   activity, EnglishOnly.ActivityProp_StopOnError)),
                                   101, false, EnglishOnly.ActivityProp_StopOnError  ));
            }
          }

        }  // if (!activity.StopOnError)

      }  // end if( activity != null && ...

      return validationErrors;
    }


  }  // end class WriteUserTrackingDataValidator

}  // end namespace
