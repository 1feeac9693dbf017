/*
 * Design-time validators for three workflow activities (GetProcess, StartService and GetService),
 * each returning a ValidationErrorCollection that the workflow validation framework reports
 * against named properties. Each Validate checks only an activity of its own type that already has
 * a parent. For that activity it applies up to three rules in a fixed order. First, where
 * applicable, at least one input source must be supplied. Second, an optional binding must be well
 * formed. Third, when StopOnError is false, the activity must contain a fault handler that has
 * children. All errors use number 101 with isWarning false, so none are mere warnings.
 */
using System.Management.Automation;
using System.Globalization;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using Win = System.Windows;
using System.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    /// <summary>
    /// Validator class for the GetProcess activity.
    /// </summary>
    public class GetProcessValidator : ActivityValidator
    {
        /// <summary>
        /// Overridden validation method inherited from ActivityValidator.
        /// </summary>
        /// <param name="manager">The parent ValidationManager.</param>
        /// <param name="obj">The object being validated.</param>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as-cast yields null for any object that is not a GetProcess, and the guard below
            // then returns the empty collection unchanged.
            GetProcess activity = obj as GetProcess;

            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An activity with no Parent, such as one not yet placed in a workflow, gets no errors
            // at all.
            if (activity != null && activity.Parent != null)
            {
                // Input rule: at least one of ProcName, PID or a binding on InputProcs must be
                // present. For example, ProcName set and the other two empty makes the first test
                // false, so the whole condition is false and no input errors are added. Only when
                // all three are missing are errors raised.
                if (!GlobalUtilities.StringValidates(activity, activity.ProcName, GetProcess.ProcNameProperty) && !GlobalUtilities.StringValidates(activity, activity.PID, GetProcess.PIDProperty) && !activity.IsBindingSet(GetProcess.InputProcsProperty))
                {
                    // Three errors are added, one for each candidate property, and the last
                    // argument ties each to that property. Each message names its own property
                    // first and the other two after it, so the same complaint shows up whichever
                    // of the three properties is inspected.
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_GetProcess_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_InputProcs), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ProcName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_PID)), 101, false, EnglishOnly.ActivityProp_InputProcs));
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_GetProcess_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ProcName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_InputProcs), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_PID)), 101, false, EnglishOnly.ActivityProp_ProcName));
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_GetProcess_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_PID), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ProcName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_InputProcs)), 101, false, EnglishOnly.ActivityProp_PID));
                }

                // The binding check on InputProcs is independent of the input rule, so a malformed
                // binding is reported even when ProcName or PID already satisfies that rule.
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetProcess.InputProcsProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_BadOptionalBinding, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_InputProcs)), 101, false, EnglishOnly.ActivityProp_InputProcs));
                }

                // The cast requires GetProcess to derive from ActivityBase, and the casts below
                // require it to be a CompositeActivity. Otherwise an InvalidCastException is
                // thrown rather than an error being returned. Setting StopOnError to true skips
                // the fault-handler rule entirely.
                if (!((ActivityBase)activity).StopOnError)
                {
                    bool foundFaultHandler = false;
                    if (((CompositeActivity)activity).Activities != null)
                    {
                        // The loop ends at the first FaultHandlersActivity child, so only that one
                        // is checked for contents.
                        for (int i = 0; i < ((CompositeActivity)activity).Activities.Count && !foundFaultHandler; i++)
                        {
                            // An exact type comparison means a child whose type derives from
                            // FaultHandlersActivity does not count as a fault handler here.
                            if (((CompositeActivity)activity).Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                foundFaultHandler = true;

                                CompositeActivity faultHandlerActivity = ((CompositeActivity)activity).Activities[i] as CompositeActivity;
                                // A fault handler with no children counts the same as having none.
                                // Either way exactly one StopOnError error results, never two.
                                if (faultHandlerActivity.Activities == null || faultHandlerActivity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        // This is reached only after every child has been scanned without finding
                        // a FaultHandlersActivity.
                        if (!foundFaultHandler)
                        {
                            errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }

            // The collection is empty when the activity passes every rule, or was skipped by the
            // type and parent guard.
            return errors;
        }
    }

    /// <summary>
    /// Validator for StartService, with the same three-rule structure as GetProcessValidator. Its
    /// input sources are ServiceName, DisplayName or a binding on the shared
    /// PSActivityBase.InputProperty. The same ActivityBase and CompositeActivity casts apply.
    /// </summary>
    public class StartServiceValidator : ActivityValidator
    {
        /// <summary>
        /// Overridden validation method inherited from ActivityValidator.
        /// </summary>
        /// <param name="manager">The parent ValidationManager.</param>
        /// <param name="obj">The object being validated.</param>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            StartService activity = obj as StartService;

            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                // For example, DisplayName set and ServiceName empty with no Input binding passes
                // the rule. All three missing yields three errors, one attached to each of Input,
                // ServiceName and DisplayName.
                if (!GlobalUtilities.StringValidates(activity, activity.ServiceName, StartService.ServiceNameProperty) && !GlobalUtilities.StringValidates(activity, activity.DisplayName, StartService.DisplayNameProperty) && !activity.IsBindingSet(PSActivityBase.InputProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StartService_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ServiceName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_DisplayName)), 101, false, EnglishOnly.ActivityProp_Input));
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StartService_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ServiceName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_DisplayName)), 101, false, EnglishOnly.ActivityProp_ServiceName));
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StartService_InputRequired, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_DisplayName), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input), GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ServiceName)), 101, false, EnglishOnly.ActivityProp_DisplayName));
                }

                // The error message for a malformed Input binding comes from
                // Resources.VALERR_BadBinding, and the error is attached to the Input property.
                if (!GlobalUtilities.OptionalBindingValidates(activity, PSActivityBase.InputProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_BadBinding, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input)), 101, false, EnglishOnly.ActivityProp_Input));
                }

                // As above, the check requires a FaultHandlersActivity child that itself has
                // children whenever StopOnError is false.
                if (!((ActivityBase)activity).StopOnError)
                {
                    bool foundFaultHandler = false;
                    if (((CompositeActivity)activity).Activities != null)
                    {
                        // The scan stops at the first child whose exact type is
                        // FaultHandlersActivity.
                        for (int i = 0; i < ((CompositeActivity)activity).Activities.Count && !foundFaultHandler; i++)
                        {
                            if (((CompositeActivity)activity).Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                foundFaultHandler = true;

                                CompositeActivity faultHandlerActivity = ((CompositeActivity)activity).Activities[i] as CompositeActivity;
                                // An empty handler and a missing handler both produce the same
                                // single StopOnError error.
                                if (faultHandlerActivity.Activities == null || faultHandlerActivity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        if (!foundFaultHandler)
                        {
                            errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }

            // The result is empty for a valid activity, for a non-StartService object, or for an
            // activity without a parent.
            return errors;
        }
    }

    /// <summary>
    /// Validator for GetService. Unlike the other two validators it has no rule requiring an input
    /// source, so an activity with nothing set can pass. Only the InputServs binding and the
    /// fault-handler rule are checked.
    /// </summary>
    public class GetServiceValidator : ActivityValidator
    {
        /// <summary>
        /// Overridden validation method inherited from ActivityValidator.
        /// </summary>
        /// <param name="manager">The parent ValidationManager.</param>
        /// <param name="obj">The object being validated.</param>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetService activity = obj as GetService;

            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                // InputServs is optional, so only a binding that is present but malformed adds an
                // error.
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetService.InputServsProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_BadBinding, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_InputServs)), 101, false, EnglishOnly.ActivityProp_InputServs));
                }

                // When StopOnError is false, the activity must hold a FaultHandlersActivity with
                // at least one child activity.
                if (!((ActivityBase)activity).StopOnError)
                {
                    bool foundFaultHandler = false;
                    if (((CompositeActivity)activity).Activities != null)
                    {
                        // Children are scanned in order until the first exact
                        // FaultHandlersActivity is found.
                        for (int i = 0; i < ((CompositeActivity)activity).Activities.Count && !foundFaultHandler; i++)
                        {
                            if (((CompositeActivity)activity).Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                foundFaultHandler = true;

                                CompositeActivity faultHandlerActivity = ((CompositeActivity)activity).Activities[i] as CompositeActivity;
                                // A found but empty handler adds the StopOnError error, as a
                                // missing handler does below.
                                if (faultHandlerActivity.Activities == null || faultHandlerActivity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        if (!foundFaultHandler)
                        {
                            errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }

            // The result is empty when both checks pass, or when the object is not an attached
            // GetService.
            return errors;
        }
    }
}
