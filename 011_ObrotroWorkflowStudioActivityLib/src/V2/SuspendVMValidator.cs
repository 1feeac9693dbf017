/*
 * Checks a SuspendVM activity at design time. It adds to the base XenServer errors only when the
 * object is a SuspendVM with a parent. Unlike delete and reboot, it checks no flag: the VM input
 * must be bound, else error 101, and then stop-on-error is validated.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.Common;

    public class SuspendVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            var suspendVm = obj as SuspendVM;

            var result = base.Validate(manager, obj);

            if (null != suspendVm && null != suspendVm.Parent)
            {

                // VM
                if (!suspendVm.IsBindingSet(SuspendVM.VMInputProperty))
                {
                    result.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(suspendVm, SuspendVM.VMInputProperty.Name)), 101, false, SuspendVM.VMInputProperty.Name));
                }

                // Stop On Error
                LocalUtilities.ValidateStopOnError(suspendVm, ref result);


            }

            // With no SuspendVM or no parent, this is just the base validator's collection.
            return result;

        }
    }
}
