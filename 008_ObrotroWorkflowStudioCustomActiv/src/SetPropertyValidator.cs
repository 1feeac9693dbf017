/*
 * Checks a SetProperty activity at design time and returns the list of problems found. Checks run
 * only when the object is a SetProperty that has a parent; any other object, or one without a
 * parent, yields an empty collection. Input Value is checked as a string or binding through
 * GlobalUtilities. Target Property is checked as a binding when it is null and as its text when it
 * is not. When StopOnError is false, the activity must still contain a FaultHandlersActivity child
 * with at least one activity inside it. Every error uses number 101, is reported as an error
 * rather than a warning, and names the property it concerns.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    public class SetPropertyValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Cast the object to a SetProperty activity
            SetProperty a = obj as SetProperty;
            // An empty collection means the activity passed all checks.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Check wether or not the object is in fact null
            if (a != null && a.Parent != null)
            {
                // InputValueProperty is passed so the helper can consider a binding as well as the
                // literal text.
                if (!GlobalUtilities.StringValidates(a, a.InputValue, SetProperty.InputValueProperty))
                {
                    errors.Add(new ValidationError("You must supply the \"Input Value\" property.", 101, false, "InputValue")); 
                }
                // A null TargetProperty passes only if its binding validates. A non-null value is
                // checked through its ToString text, together with the property's binding.
                if ((a.TargetProperty == null && !GlobalUtilities.BindingValidates(a, SetProperty.TargetPropertyProperty)) || (a.TargetProperty != null && !GlobalUtilities.StringValidates(a, a.TargetProperty.ToString(), SetProperty.TargetPropertyProperty)))
                {
                    errors.Add(new ValidationError("You must supply the \"Target Property\" property.", 101, false, "TargetProperty"));
                }

                // Make sure the Fault handler has NOT been deleted . 
                if (!a.StopOnError)
                {
                    bool isFoundHandlersActivity = false;
                    if (a.Activities != null)
                    {
                        // The type comparison is exact, so a subclass of FaultHandlersActivity is
                        // not recognized. The loop stops at the first match.
                        for (int i = 0; i < a.Activities.Count && !isFoundHandlersActivity; i++)
                        {
                            if (a.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                isFoundHandlersActivity = true;
                                CompositeActivity fh = (CompositeActivity)a.Activities[i];
                                // An existing handlers container with no child activities counts
                                // as a deleted fault handler.
                                if (fh.Activities == null || fh.Activities.Count == 0)
                                {
                                    // Fault handler was deleted
                                    errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlerActivity has been manually deleted.", 101, false, "StopOnError"));
                                }
                            }
                        }
                        // This is reached only when the activity has a non-null Activities
                        // collection and none of its children is a FaultHandlersActivity.
                        if (!isFoundHandlersActivity)
                        {
                            errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlersActivity has been manually deleted.", 101, false, "StopOnError"));
                        }
                    }
                } // if fault handler should exist
            }

            // Return the Compiled Error Collection
            return errors;
        } // Validate()
    } // class SetPropertyValidator : ActivityValidator
} // namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
