/*
 * Checks a GetLorsaLinLBVServer activity at design time. Its one field-specific rule is that
 * ServerName must pass OptionalBindingValidates. The other checks cover the ConnectToDevice
 * dependency, the connection binding and the stop-on-error setting. All findings go into one
 * collection, each with error number 101.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    public class GetLorsaLinLBVServerValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Setup the validation status property
            GetLorsaLinLBVServer getLorsaLinLBVServerInstance = obj as GetLorsaLinLBVServer;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            // Objects that are not this activity, and activities with no Parent, get the empty
            // collection.
            if (getLorsaLinLBVServerInstance == null || getLorsaLinLBVServerInstance.Parent == null)
                return validationErrors;
            

            if (!GlobalUtilities.OptionalBindingValidates(getLorsaLinLBVServerInstance, GetLorsaLinLBVServer.ServerNameProperty))
            {
                // string.Format with an empty argument array inserts nothing, so the resource text
                // must contain no placeholders or the call throws FormatException.
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_GetLorsaLinLBVServer_InvalidServerNameBinding, new object[0]), 101, false, GetLorsaLinLBVServer.ServerNameProperty.Name));
            }

            // If the dependent activities do not validate, add validation errors.
            if (!GlobalUtilities.DependentActivityValidates(getLorsaLinLBVServerInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
            {

                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity, new object[0]), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }
            else if (!GlobalUtilities.BindingValidates(getLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                if (!GlobalUtilities.OnlyOneDependentActivityValidates(getLorsaLinLBVServerInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Created with the warning flag set, unlike the other entries. It is reached
                    // only when a ConnectToDevice activity exists, the connection binding fails
                    // BindingValidates and OnlyOneDependentActivityValidates returns false.
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(getLorsaLinLBVServerInstance,LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
            }


            // Check if the connection binding is valid
            if (!GlobalUtilities.OptionalBindingValidates(getLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                // Independent of the branch above, so one call can add two entries on the
                // connection property.
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(getLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }

            // Add check as to whether the stop on error has a value and is a boolean or not
            LocalUtilities.ValidateStopOnError(getLorsaLinLBVServerInstance, ref validationErrors);

            return validationErrors;
        }
    }
}
