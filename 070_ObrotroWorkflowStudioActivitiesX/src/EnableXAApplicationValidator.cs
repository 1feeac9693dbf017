/*
 * Checks an EnableXAApplication activity placed inside a workflow. Its Applications property must
 * be bound, and when StopOnError is off it must carry a FaultHandlersActivity child that holds at
 * least one activity. Each call to Validate builds a fresh collection and returns it; an empty
 * collection means the activity passed.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;


namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    #region EnableXAApplicationValidator
    public class EnableXAApplicationValidator : ActivityValidator
    {

        #region Validate Impelementation
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            EnableXAApplication MyActivity = obj as EnableXAApplication;
            ValidationErrorCollection Errors = new ValidationErrorCollection();

            // An object of another type, or an activity with no Parent, skips every check and gets
            // back an empty collection.
            if (MyActivity != null && MyActivity.Parent != null)
            {
                // IsBindingSet is true only for a bound value, so a plain literal assigned to
                // Applications still fails here. Every error in this method uses number 101, is
                // not a warning, and names the property it concerns.
                if (!MyActivity.IsBindingSet(EnableXAApplication.ApplicationsProperty))
                {
                        Errors.Add(new ValidationError(
                            string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplayName_Applications),
                            101,
                            false,
                            EnableXAApplication.ApplicationsProperty.Name));
                }

                // if not StopOnError, should check the fault handler activity if there is at least one child activity inside
                if (!MyActivity.StopOnError)
                {
                    bool IsFaultHandlerActivityFound = false;
                    // The Activities collection cannot be empty forever
                    if (MyActivity.Activities != null)
                    {
                        // The loop stops at the first FaultHandlersActivity. The type test is
                        // exact, so a subclass of FaultHandlersActivity is not counted.
                        for (int i = 0; i < MyActivity.Activities.Count && !IsFaultHandlerActivityFound; i++)
                        {
                            if (MyActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                IsFaultHandlerActivityFound = true;

                                FaultHandlersActivity FaultHandlerActivity = (FaultHandlersActivity)MyActivity.Activities[i];
                                // A fault handler container that exists but is empty gets the same
                                // error as a missing one.
                                if (FaultHandlerActivity.Activities == null || FaultHandlerActivity.Activities.Count == 0)
                                {
                                    Errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                                }
                            }
                        }

                        // This is reached only when Activities is non-null, so a null collection
                        // raises neither fault-handler error.
                        if (!IsFaultHandlerActivityFound)
                        {
                            Errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                        }
                    }
                }
            }


            return Errors;
        }
        #endregion
    }
    #endregion
}
