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
  /// Validator for the IfElse activity.
  /// </summary>
  public class IfElseActivityValidator : ActivityValidator
  {
    /// <summary>
    /// Validates the IfElse activity.
    /// </summary>
    /// <param name="manager">The validation manager.</param>
    /// <param name="obj">The IfElse activity.</param>
    /// <returns>A collection of any errors encountered while validating the activity.</returns>
    public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    {
      IfElseActivity activity = obj as IfElseActivity;
      ValidationErrorCollection errors = base.Validate(manager, obj);

      // An activity with no parent gets only the base checks.
      if (activity != null && activity.Parent != null)
      {
          // Validate the condition.
          if (activity.Condition == null ||
              !GlobalUtilities.IsValidCondition(activity.Condition))
          {
              // A null condition and one GlobalUtilities rejects give the same error, reported as
              // an error rather than a warning.
              errors.Add(
                  new ValidationError(
                      Properties.Resources.VALERR_Condition,
                      101,
                      false,
                      EnglishOnly.Activity_Prop_Condition));
          }

          // StopOnError
          if (!activity.StopOnError)
          {
            // Check if the fault handler exists
            bool faultHandlerExists = false;
            if (activity.Activities != null)
            {
              for (int i = 0; i < activity.Activities.Count && !faultHandlerExists; i++)
              {
                CompositeActivity item = null;
                // Exact type match, so a class derived from FaultHandlersActivity does not count
                // as a handler. The loop stops at the first match, so only that handler's contents
                // are checked.
                if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                {
                  faultHandlerExists = true;

                  item = (CompositeActivity)activity.Activities[i];
                  // Validate that the Fault Handler is not empty
                  if (item.Activities == null || item.Activities.Count == 0)
                  {
                    // The message shows the localized display name of StopOnError, formatted with
                    // the current culture. The last argument keeps the property's own name.
                    errors.Add(new ValidationError(
                                 string.Format(CultureInfo.CurrentCulture,
                                 Properties.Resources.VALERR_StopOnError,
                                 GlobalUtilities.GetPropertyDisplayName(
                                 activity, EnglishOnly.ActivityProp_StopOnError)),
                                 101, false, EnglishOnly.ActivityProp_StopOnError  ));
                    }
                }  // if (activity.Activities[i].GetType() == ...
              }  // end for

              // Fault Handler not found
              if (!faultHandlerExists)
              {
                // Reached only when no child is a FaultHandlersActivity. It reuses the
                // empty-handler message.
                errors.Add(new ValidationError(
                             string.Format(CultureInfo.CurrentCulture,
                             Properties.Resources.VALERR_StopOnError,
                             GlobalUtilities.GetPropertyDisplayName(
                             activity, EnglishOnly.ActivityProp_StopOnError)),
                             101, false, EnglishOnly.ActivityProp_StopOnError  ));
              }

            }  // if (activity.Activities != null)

          }  // if (!activity.StopOnError)

      }  // end if( activity != null

      return errors;

    }  // end Validate()

  }  // end class IfElseActivityValidator

}  // end namespace
