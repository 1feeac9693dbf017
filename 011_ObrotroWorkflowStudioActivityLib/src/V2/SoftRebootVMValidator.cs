/*
 * Checks a RebootVM activity at design time on top of the base XenServer checks, but only when it
 * has a parent. Force must be bound or read as a boolean. The VM input must be bound, and
 * stop-on-error is checked last.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.Common;

    public class SoftRebootVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            var rebootVm = obj as RebootVM;

            var result = base.Validate(manager, obj);

            if (null != rebootVm && null != rebootVm.Parent)
            {

                // Force
                if (!LocalUtilities.ValidateObjectBindings(rebootVm, RebootVM.ForceProperty, rebootVm.Force, ref result))
                {
                    // Reached only when ValidateObjectBindings returns false. Force's ToString
                    // text must then parse as a boolean.
                    LocalUtilities.ValidateStringAsBoolean(rebootVm, RebootVM.ForceProperty, rebootVm.Force.ToString(), ref result);
                }

                // VM
                if (!rebootVm.IsBindingSet(RebootVM.VMInputProperty))
                {
                    // A missing VM binding gives error 101, which is not a warning.
                    result.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(rebootVm, RebootVM.VMInputProperty.Name)), 101, false, RebootVM.VMInputProperty.Name));
                }

                // Stop On Error
                LocalUtilities.ValidateStopOnError(rebootVm, ref result);


            }

            return result;

        }
    }
}
