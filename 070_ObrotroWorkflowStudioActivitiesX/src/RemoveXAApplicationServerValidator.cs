/*
 * Checks a RemoveXAApplicationServer activity placed in a workflow and collects one error per
 * problem it finds. It reports a missing binding for Applications and a missing ServerName. When
 * StopOnError is false, it also requires a FaultHandlersActivity child that holds at least one
 * activity.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Validator class for RemoveXAApplicationServerActivity
    /// </summary>
    public class RemoveXAApplicationServerValidator : ActivityValidator
    {
        /// <summary>
        /// Validate RemoveXAApplicationServer activity
        /// </summary>
        /// <param name="manager">The ValidationManager that provides a container for the execution context.</param>        
        /// <param name="obj">The activity that is being validated.</param>
        /// <returns>Returns a collection of validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RemoveXAApplicationServer activity = obj as RemoveXAApplicationServer;
            ValidationErrorCollection errors = new ValidationErrorCollection();            
            // A failed cast or an activity with no parent skips every check, so an empty
            // collection comes back.
            if (activity != null && activity.Parent != null)
            {
                // IsBindingSet is true only for an ActivityBind, so a literal value assigned to
                // Applications still raises this error.
                if (!activity.IsBindingSet(RemoveXAApplicationServer.ApplicationsProperty))
                {
                    // Code 101 with isWarning false makes this a blocking error, and the property
                    // name ties it to that property in the designer.
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplayName_Applications),
                        101, false, RemoveXAApplicationServer.ApplicationsProperty.Name));
                }
                if (activity.IsNullOrEmpty(activity.ServerName, RemoveXAApplicationServer.ServerNameProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplayName_ServerName), 
                        101, false, RemoveXAApplicationServer.ServerNameProperty.Name));
                }
                // With StopOnError off, faults are expected to go to a handler child, so that
                // handler must exist.
                if (!activity.StopOnError)
                {
                    bool handlerActivityFound = false;
                    if (activity.Activities != null)
                    {                        
                        for (int i = 0; i < activity.Activities.Count && !handlerActivityFound; i++)
                        {
                            // The exact type comparison ignores subclasses of
                            // FaultHandlersActivity, and the loop stops at the first match.
                            if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                handlerActivityFound = true;
                                CompositeActivity faultActivity = (CompositeActivity)activity.Activities[i];
                                // A handler container with no activities reports the same error as
                                // a missing one.
                                if (faultActivity.Activities == null || faultActivity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted,
                                        101, false, "StopOnError"));
                                }
                            }
                        }

                        // This sits inside the null guard, so a null Activities collection adds no
                        // error.
                        if (!handlerActivityFound)
                        {
                            errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted,
                                101, false, "StopOnError"));
                        }
                    }
                }
            }            
            return errors;
        }
    }
}
