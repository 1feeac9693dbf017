/*
 * Checks an UnbindLorsaLinLBMonitorFromService activity once it sits inside a workflow, and
 * collects every problem found rather than stopping at the first. LocalUtilities checks the
 * monitor and service name bindings. These are followed by the connect-activity checks, an
 * optional-binding check on the connection property and the stop-on-error check.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    public class UnbindLorsaLinLBMonitorFromServiceValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // The as cast gives null for any other type; with the Parent test below, such objects
            // and activities without a parent get an empty collection.
            UnbindLorsaLinLBMonitorFromService unbindMonFromService = obj as UnbindLorsaLinLBMonitorFromService;
            if (unbindMonFromService != null && unbindMonFromService.Parent != null)
            {
                // errors is passed by ref so the helper can add its findings to the same
                // collection that is finally returned.
                LocalUtilities.ValidateObjectBindings(unbindMonFromService, UnbindLorsaLinLBMonitorFromService.LBMonitorNameProperty, unbindMonFromService.LBMonitorName, ref errors);
                LocalUtilities.ValidateObjectBindings(unbindMonFromService, UnbindLorsaLinLBMonitorFromService.ServiceNameProperty, unbindMonFromService.ServiceName, ref errors);

                // Validate that there is at least one connect to device activity
                if (!GlobalUtilities.DependentActivityValidates(unbindMonFromService, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), ErrorNumbers.Error_Missing_Required_Parameter, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Validate the connection parameter if we are unable to validate connection using the OnlyOneDependentActivityValidates util
                // Basically we need to give the ERR_MultipleConnectToDeviceActivity error only if there is no binding
                // on the lorsaLinConnection parameter, but multiple connectToDevice activities exist in the workflow
                else if (!GlobalUtilities.BindingValidates(unbindMonFromService, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(unbindMonFromService, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(unbindMonFromService, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), ErrorNumbers.Error_Missing_Required_Parameter, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Not part of the else-if chain above, so an invalid connection binding is
                // reported even when a connect-activity error has already been added.
                if (!GlobalUtilities.OptionalBindingValidates(unbindMonFromService, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(unbindMonFromService, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), ErrorNumbers.Error_Missing_Required_Parameter, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Last check; anything it adds through the ref parameter is included in the
                // returned collection.
                LocalUtilities.ValidateStopOnError(unbindMonFromService, ref errors);
            }
            return errors;
        }
    }
}
