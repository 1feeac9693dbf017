/*
 * Checks a DeleteVM activity at design time and adds its errors to the ones the base XenServer
 * validator already reported. These extra checks run only when the object is a DeleteVM with a
 * parent. The VDI deletion flag must be bound or read as a boolean. The VM input must be bound,
 * and the stop-on-error setting is checked last.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.Common;

    public class DeleteVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as cast yields null for any other type, so the check below skips it instead of
            // throwing.
            var deleteVm = obj as DeleteVM;

            var result = base.Validate(manager, obj);

            if (null != deleteVm && null != deleteVm.Parent)
            {

                // Delete VDI
                if (!LocalUtilities.ValidateObjectBindings(deleteVm, DeleteVM.DeleteVDIProperty, deleteVm.DeleteVDI, ref result))
                {
                    // Runs only when ValidateObjectBindings returns false. The flag's ToString
                    // text is then tested as a boolean.
                    LocalUtilities.ValidateStringAsBoolean(deleteVm, DeleteVM.DeleteVDIProperty, deleteVm.DeleteVDI.ToString(), ref result);
                }

                // VM
                if (!deleteVm.IsBindingSet(DeleteVM.VMInputProperty))
                {
                    // Adds error 101 as an error, not a warning, tagged with the property name.
                    result.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(deleteVm, DeleteVM.VMInputProperty.Name)), 101, false, DeleteVM.VMInputProperty.Name));
                }

                // Stop On Error
                LocalUtilities.ValidateStopOnError(deleteVm, ref result);


            }

            return result;

        }
    }
}
