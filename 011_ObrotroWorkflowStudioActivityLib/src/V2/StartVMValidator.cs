/*
 * Checks at design time that a StartVM activity placed in a workflow has its VM input bound, and
 * then applies the common stop-on-error checks.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using XenAPI;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    public class StartVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // If obj is not a StartVM, or it has no parent yet, only the base validation errors
            // are returned.
            StartVM startVMActivity = obj as StartVM;
        
            // The base validator runs first, so its errors appear ahead of the rules specific to
            // StartVM.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            //Dynamic Validation Rules
            if (startVMActivity != null && startVMActivity.Parent != null)
            {
                // VMInput cannot be empty.
                if (!startVMActivity.IsBindingSet(StartVM.VMInputProperty))
                {
                    // Error number 101 with isWarning false, tagged with the property name so the
                    // designer can point at VMInput.
                    errors.Add(new ValidationError(String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(startVMActivity, StartVM.VMInputProperty.Name)), 101, false, StartVM.VMInputProperty.Name));
                }
                // The common properties are checked for every StartVM that has a parent, even
                // after the VMInput error has been added.
                LocalUtilities.ValidateStopOnError(startVMActivity, ref errors); //Validate the common properties
            }

            return errors;
        }
    }
}
