/*
 * Checks a StartWorkflowActivity at design time and returns every problem found as one validation
 * error collection. It checks three things in turn: the workflow name, the parameter list and,
 * when StopOnError is off, the fault handlers. Each error carries number 0x65, is not a warning,
 * and names the property it belongs to, so the designer can attach it to that field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2
{
    /// <summary>
    /// Design-time check for a StartWorkflowActivity: a workflow to start, parameters that each
    /// have a name used once (they become the keys of the parameter table), and a fault handler
    /// when the step does not stop on error.
    /// </summary>
    public class StartWorkflowActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            StartWorkflowActivity activity = obj as StartWorkflowActivity;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // Objects that are not a StartWorkflowActivity, and activities without a parent, get
            // an empty collection.
            if ((activity != null) && (activity.Parent != null))
            {
                // StringValidates is given the activity and the dependency property as well as the
                // text. The helper therefore decides what counts as a usable workflow name, and
                // can take the property's binding into account.
                if (!GlobalUtilities.StringValidates(activity, activity.WorkflowName, StartWorkflowActivity.WorkflowNameProperty))
                {
                    errors.Add(new ValidationError(Resources.VALERR_WorkflowName, 0x65, false, EnglishOnly.Activity_Prop_WorkflowName));
                }
                if (activity.WorkflowParameters != null)
                {
                    // This list holds the names seen so far. List.Contains uses the default string
                    // comparison, which is ordinal and case-sensitive, so "Id" and "id" count as
                    // two different names.
                    List<string> names = new List<string>();
                    foreach (BindObjectWithConstructor parameter in activity.WorkflowParameters)
                    {
                        // The null check comes first, so reading parameter.Name never runs on a
                        // null entry.
                        if (parameter == null || string.IsNullOrEmpty(parameter.Name) || names.Contains(parameter.Name))
                        {
                            errors.Add(new ValidationError(Resources.VALERR_WorkflowParameters, 0x65, false, EnglishOnly.Activity_Prop_WorkflowParameters));
                            // Only the first bad parameter is reported. For the names a, b, a the
                            // loop stops at the second a and adds a single error, whatever follows
                            // it.
                            break;
                        }
                        names.Add(parameter.Name);
                    }
                }
                // With StopOnError true, the fault handler check is skipped entirely.
                if (!activity.StopOnError)
                {
                    bool faultHandlersFound = false;
                    foreach (Activity child in activity.Activities)
                    {
                        // The exact runtime type is compared, so a subclass of
                        // FaultHandlersActivity is not recognised here.
                        if (child.GetType() == typeof(FaultHandlersActivity))
                        {
                            // Only the first FaultHandlersActivity child is looked at. It
                            // satisfies the rule only if it holds at least one handler, so an
                            // empty fault handlers block still produces the error.
                            faultHandlersFound = ((CompositeActivity)child).Activities.Count > 0;
                            break;
                        }
                    }
                    if (!faultHandlersFound)
                    {
                        // The message is formatted with the property's display name for the user,
                        // while the last argument passes the English property name as the property
                        // the error refers to.
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 0x65, false, EnglishOnly.ActivityProp_StopOnError));
                    }
                }
            }
            return errors;
        }
    }
}
