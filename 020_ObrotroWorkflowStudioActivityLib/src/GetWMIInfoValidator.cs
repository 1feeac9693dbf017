namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.WMI.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using System.Workflow.ComponentModel.Compiler;

    /// <summary>
    /// Design-time check for a GetWMIInfo: the WMI namespace and class it queries must be given,
    /// as text or as a binding, and a step that does not stop on error must keep its fault handler.
    /// </summary>
    public class GetWMIInfoValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);
            GetWMIInfo activity = obj as GetWMIInfo;
            // Activities without a parent (the toolbox copy) are not checked.
            if ((activity != null) && (activity.Parent != null))
            {
                if (!GlobalUtilities.StringValidates(activity, activity.WMINamespace, WMIActivityBase.WMINamespaceProperty))
                {
                    errors.Add(new ValidationError(Resources.VALERR_WMINamespace, 0x65, false, EnglishOnly.Activity_Prop_WMINamespace));
                }
                if (!GlobalUtilities.StringValidates(activity, activity.WMIClass, WMIActivityBase.WMIClassProperty))
                {
                    errors.Add(new ValidationError(Resources.VALERR_WMIClass, 0x65, false, EnglishOnly.Activity_Prop_WMIClass));
                }
                LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }
}
