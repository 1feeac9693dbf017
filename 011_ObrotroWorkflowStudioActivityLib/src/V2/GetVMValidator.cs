/*
 * Design-time validator for GetVM. It runs the base XenServer checks and, only when the activity
 * has a parent, adds the stop-on-error check; no GetVM property is checked here.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using System.Workflow.ComponentModel.Compiler;

    public class GetVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetVM activity = obj as GetVM;
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            if ((activity != null) && (activity.Parent != null))
            {
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
