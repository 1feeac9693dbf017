/*
 * Checks a ForEach activity during workflow validation and returns the errors it finds. An error
 * is added when GlobalUtilities.BindingValidates rejects the InputCollection property. When
 * StopOnError is false, the activity must also hold a child FaultHandlersActivity that contains at
 * least one activity of its own.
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
  /// Validation for the ForEach activity
  /// </summary>
  public class ForEachValidator : ActivityValidator
  {
    /// <summary>
    /// Validates the activity
    /// </summary>
    public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    {
      // The as-cast gives null for any object that is not a ForEach, and the guard below then
      // returns an empty collection.
      ForEach activity = obj as ForEach;
      // The collection starts empty rather than from the base validator, so the result holds only
      // the errors added in this method.
      ValidationErrorCollection validationErrors = new ValidationErrorCollection();

      // An activity with no parent, such as the root of the workflow being designed, gets no
      // checks at all.
      if (activity != null && activity.Parent != null)
      {
        // InputCollection
        if (!GlobalUtilities.BindingValidates(activity, ForEach.InputCollectionProperty))
        {
          // The error has number 101, the false flag marks it as an error rather than a warning,
          // and it is tied to the InputCollection property name.
          validationErrors.Add(new ValidationError(
                               Properties.Resources.VALERR_InputCollection, 101, false,
                               EnglishOnly.Activity_Prop_InputCollection  ));
        }

        // StopOnError
        if (!activity.StopOnError)
        {
          // Check if the fault handler exists
          bool faultHandlerExists = false;
          // With a null child list no search is made, so no missing-handler error is raised even
          // though StopOnError is false.
          if (activity.Activities != null)
          {
            // The loop ends at the first fault handler found, so later children are never
            // examined.
            for (int i = 0; i < activity.Activities.Count && !faultHandlerExists; i++)
            {
              CompositeActivity item = null;
              // This is an exact type comparison, so a class derived from FaultHandlersActivity is
              // not counted as a fault handler.
              if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
              {
                faultHandlerExists = true;

                item = (CompositeActivity)activity.Activities[i];
                // Validate that the Fault Handler is not empty
                if (item.Activities == null || item.Activities.Count == 0)
                {
                  // An empty handler and a missing handler report the same StopOnError message,
                  // filled in with the property's display name for this activity.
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
              validationErrors.Add(new ValidationError(
                                   string.Format(CultureInfo.CurrentCulture,
                                   Properties.Resources.VALERR_StopOnError,
                                   GlobalUtilities.GetPropertyDisplayName(
                                   activity, EnglishOnly.ActivityProp_StopOnError)),
                                   101, false, EnglishOnly.ActivityProp_StopOnError  ));
            }
          }
        }
      }  // end if( activity != null && ...

      return validationErrors;
    }  // end Validate()


  }  // end class ForEachValidator

}  // end namespace
