using System;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    #region Validator

    /// <summary>
    /// The validator class for RemoveLorsaLinServiceGroup activity
    /// </summary>
    /// <remarks>
    /// This validator validates that:
    /// * a service group name was entered
    /// * exactly one connection activity is available, or the connection is bound
    /// * the connection binding, if set, is valid
    /// * the auto-generated fault handlers were not deleted when StopOnError is false
    /// </remarks>
    public class RemoveLorsaLinServiceGroupValidator : ActivityValidator
    {
        #region ActivityValidator implementation

        /// <summary>
        /// This function validates that the activity has been propertly configured; required properties are provided and valid values are used.
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">activity to be verified</param>
        /// <returns></returns>
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            //Cast the object into the correct type so that wel can extract the parameter values
            RemoveLorsaLinServiceGroup rslTypedObj = obj as RemoveLorsaLinServiceGroup;
            // Errors accumulate in one collection so every problem is reported in a single pass.
            // An empty collection means the activity passed.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An object of another type, or an activity with no parent, gets no checks at all and
            // an empty collection is returned.
            if ((rslTypedObj != null) && (rslTypedObj.Parent != null))
            {
                // Validate the ServiceGroupName property
                if (!GlobalUtilities.StringValidates(rslTypedObj, rslTypedObj.ServiceGroupName, RemoveLorsaLinServiceGroup.ServiceGroupNameProperty))
                {
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_RemoveLorsaLinServiceGroup_ServiceGroupReqd), 101, false, RemoveLorsaLinServiceGroup.ServiceGroupNameProperty.Name));
                    errors.Add(new ValidationError("You must supply the \"Service Group Name\" property.", 101, false, "ServiceGroupName"));
                }

                //Validate Connection Business rules
                if (!GlobalUtilities.DependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // With no ConnectToDevice activity available, the count check in the else
                    // branch is skipped, so only this error comes from the connection block.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    (!GlobalUtilities.OnlyOneDependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // The third argument is true, so several connection activities raise a
                    // warning, not an error. This happens only when the connection property is not
                    // also validly bound.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                //*** end connection rules block

                if (!GlobalUtilities.OptionalBindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This check is independent of the block above, so an invalid binding can be
                    // reported alongside a missing or duplicate connection activity.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // the following block validates that if the StopOnError flag is set to false, the faultHandlersActivity was not manually deleted
                // by the user (as it should only be deleted automatically by the designer during the set/unset operation)
                if (rslTypedObj.StopOnError == false)
                {

                    bool foundFaultHanlder = false;
                    if (rslTypedObj.Activities != null)
                    {
                        // The loop stops at the first child whose exact type is
                        // FaultHandlersActivity. A subclass of it would not be recognised.
                        for (int i = 0; i < rslTypedObj.Activities.Count && foundFaultHanlder == false; i++)
                        {
                            if (rslTypedObj.Activities[i].GetType() == typeof(System.Workflow.ComponentModel.FaultHandlersActivity))
                            {
                                foundFaultHanlder = true;
                                FaultHandlersActivity fhActivity = (FaultHandlersActivity)(rslTypedObj.Activities[i]);
                                // A fault handlers container that is present but has no children
                                // is treated the same as a deleted one.
                                if ((fhActivity.Activities == null) || (fhActivity.Activities.Count == 0))
                                {
                                    // there are no child activities so flag the error
                                    errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlerActivity has been manually deleted.",
                                        101, false, "StopOnError"));
                                }
                            }
                        } // end of looping through the child activities to find the fhActivity

                        // This is reached when no FaultHandlersActivity child exists at all. If
                        // Activities is null, neither message is added.
                        if (foundFaultHanlder == false)
                        {
                            // the auto-generated faultHandlersActivity has been deleted, so set the child activity error
                            errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlersActivity has been manually deleted.",
                                101, false, "StopOnError"));
                        }
                    }
                }

            }

            return errors;
        }

        #endregion

    }

    #endregion

}
