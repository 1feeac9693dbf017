/*
 * Checks a WhereObject activity at design time and returns each problem found as a non-warning
 * error with code 101, tied to the name of the offending property. Input must be bound and the
 * binding valid, and FilterScript must pass the shared string check. When StopOnError is off, the
 * activity must also contain a fault handler that itself holds at least one activity.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Serialization;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using System.Globalization;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using System.Management.Automation.Runspaces;
    using System.Workflow.Activities;

    public class WhereObjectValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            WhereObject activity = obj as WhereObject;
            ValidationErrorCollection results = new ValidationErrorCollection();

            // An activity with no parent, or an object that is not a WhereObject, yields an empty
            // collection, so nothing is reported until the activity sits inside a workflow.
            if ((activity != null) && (activity.Parent != null))
            {

                // check if Input is bound and the binding is valid
                if (!activity.IsBindingSet(WhereObject.InputProperty))
                {
                    results.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resources.VALERR_WhereObject_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input)),
                        101, false, EnglishOnly.ActivityProp_Input));
                }
                else if (!GlobalUtilities.IsValidBinding(activity, WhereObject.InputProperty))
                {
                    // Reached only when a binding exists, so an unbound Input produces a single
                    // error rather than two.
                    results.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resources.VALERR_BadBinding_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input)),
                        101, false, EnglishOnly.ActivityProp_Input));
                }

                // validate FilterScript
                if (!GlobalUtilities.StringValidates(activity, activity.FilterScript, WhereObject.FilterScriptProperty))
                {
                    results.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resources.VALERR_WhereObject_FilterRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_FilterScript)),
                        101, false, EnglishOnly.ActivityProp_FilterScript));
                }

                // check if StopOnError setting and Catch handler ok
                if (!activity.StopOnError)
                {
                    // The loop stops at the first FaultHandlersActivity; its type is compared
                    // exactly, so a subclass of FaultHandlersActivity would not count.
                    bool foundCatch = false;
                    if (activity.Activities != null)
                    {
                        for (int n = 0; n < activity.Activities.Count && !foundCatch; n++)
                        {
                            if (activity.Activities[n].GetType() == typeof(FaultHandlersActivity))
                            {
                                foundCatch = true;
                                CompositeActivity caHandlerActivity = (CompositeActivity)activity.Activities[n];
                                // An empty fault handler section draws the same StopOnError error
                                // as a missing one.
                                if (caHandlerActivity.Activities == null || caHandlerActivity.Activities.Count == 0)
                                {
                                    results.Add(new ValidationError(
                                        string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                        101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        // Runs only when the child list exists; with StopOnError off and no
                        // FaultHandlersActivity among the children, one error is added.
                        if (!foundCatch)
                        {
                            results.Add(new ValidationError(
                                string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }
            // Each failed rule adds its own entry, so for example an unbound Input together with
            // StopOnError off and no fault handler returns two errors.
            return results;
        }
    }
}
