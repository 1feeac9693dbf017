/*
 * Reports design-time errors for a NewXAApplication activity; Validate collects one error for each
 * failed check, and the property name in each error ties it to the field it concerns.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Design-time checks for NewXAApplication: a display name and an application type are
    /// required (typed in or bound), and error handling must stay in place when StopOnError is off.
    /// </summary>
    public class NewXAApplicationValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            NewXAApplication myActivity = obj as NewXAApplication;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Any other object, and an activity not yet placed under a parent, gets an empty list.
            if (myActivity != null && myActivity.Parent != null)
            {
                if (!GlobalUtilities.StringValidates(myActivity, myActivity.DisplayName, NewXAApplication.DisplayNameProperty))
                {
                    // The false makes this an error rather than a warning; the property name lets
                    // the designer point at the field.
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplayName), 101, false, NewXAApplication.DisplayNameProperty.Name));
                }

                // Passes when the property is bound or its literal value is non-empty; a binding
                // is accepted without looking at what it points to.
                if (!myActivity.IsBindingSet(NewXAApplication.ApplicationTypeProperty) && LocalUtilities.IsNullOrEmpty(myActivity.ApplicationType))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplay_ApplicationType), 101, false, NewXAApplication.ApplicationTypeProperty.Name));
                }

                // Adds any StopOnError error to the same list, after the property checks.
                LocalUtilities.ValidateStopOnError(myActivity, ref errors);
            }

            return errors;
        }
    }
}
