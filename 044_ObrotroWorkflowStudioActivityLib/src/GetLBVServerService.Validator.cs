/*
 * Checks a GetLBVServerService activity once it has a parent and gathers all problems into one
 * collection. The LB vserver name is required, and the activity must have a ConnectToDevice
 * activity to depend on. A warning is added when there is no connection binding and the
 * single-dependency check fails. The connection binding itself is validated separately, and the
 * stop-on-error setting is checked last. Every entry uses number 101 and names the property the
 * designer should flag.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;    
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// A custom validator to validate the activity input parameters
    /// </summary>
    public class GetLBVServerServiceValidator : ActivityValidator
    {  
        /// <summary>
        /// Validate GetLBVServerService inputs
        /// </summary>
        /// <param name="manager">The ValidationManager</param>
        /// <param name="obj">The GetLBVServerService Activity object</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetLBVServerService activity = obj as GetLBVServerService;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {             
                if (!GlobalUtilities.StringValidates(activity, activity.LBVserverName, GetLBVServerService.LBVserverNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_GetLBVServerService_LBVServerNameReqd), 101, false, GetLBVServerService.LBVserverNameProperty.Name));
                }

                // The else-if below is reached only when a ConnectToDevice activity exists. So a
                // workflow with none gets the missing-activity error and never the
                // multiple-activity warning.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if(!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // This check does not depend on the two above, so a bad connection binding is
                // reported even when the dependency checks found nothing.
                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }               
                                                                                   
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);                                               
            }

            return validationErrors;
        }
    }
}
