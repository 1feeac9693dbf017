/*
 * Checks a SetLorsaLinLBVServerIP activity at design time. The binding helpers run first on
 * ServerName and IPAddress, then the connection checks, then the address rules and finally the
 * stop-on-error setting. Each step adds to the same collection. IPAddress is read through
 * ToString(), so the address rules apply to whatever text the stored value produces.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    public class SetLorsaLinLBVServerIPValidator : ActivityValidator
    {
        /// <summary>
        /// Uses the same connection rules as AddLorsaLinIPValidator. The only field-specific check
        /// is the address format.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Setup the validation status property
            ValidationErrorCollection ValidationErrors = new ValidationErrorCollection();
            SetLorsaLinLBVServerIP SetLorsaLinLBVServerInstance = obj as SetLorsaLinLBVServerIP;

            // Objects that are not this activity, and activities with no Parent, get the empty
            // collection.
            if (SetLorsaLinLBVServerInstance == null || SetLorsaLinLBVServerInstance.Parent == null)
                return ValidationErrors;
            // Validate whether the binding is valid or not
            LocalUtilities.ValidateObjectBindings(SetLorsaLinLBVServerInstance, SetLorsaLinLBVServerIP.ServerNameProperty, SetLorsaLinLBVServerInstance.ServerName, ref ValidationErrors);
            // ValidateObjectBindings adds its entries through the ref collection. Its return value
            // is not used here, so the checks below run whatever it reports.
            LocalUtilities.ValidateObjectBindings(SetLorsaLinLBVServerInstance, SetLorsaLinLBVServerIP.IPAddressProperty, SetLorsaLinLBVServerInstance.IPAddress, ref ValidationErrors);

            // If the dependent activities do not validate, add validation errors.
            if (!GlobalUtilities.DependentActivityValidates(SetLorsaLinLBVServerInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
            {

                // Added when DependentActivityValidates finds no usable ConnectToDevice step; the
                // warning branch below is taken only when this passes.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }
            else if (!GlobalUtilities.BindingValidates(SetLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                if (!GlobalUtilities.OnlyOneDependentActivityValidates(SetLorsaLinLBVServerInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Warning flag set: a ConnectToDevice activity exists, the connection binding
                    // fails BindingValidates and OnlyOneDependentActivityValidates returns false.
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(SetLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
            }


            // Check if the connection binding is valid
            if (!GlobalUtilities.OptionalBindingValidates(SetLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                // Independent of the branch above, so the connection property can receive two
                // entries from one call.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(SetLorsaLinLBVServerInstance, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }
            
          
            // Check if IPAddress is empty
            if (SetLorsaLinLBVServerInstance.IPAddress != null && !GlobalUtilities.StringValidates(SetLorsaLinLBVServerInstance, SetLorsaLinLBVServerInstance.IPAddress.ToString(), RemoveLorsaLinIP.IPAddressProperty))
            {
                // Both address branches require a non-null IPAddress, so a null address gets
                // neither the empty nor the invalid entry here. A non-null value that
                // StringValidates rejects gets the empty entry and skips the format check.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressEmpty), 101, false, SetLorsaLinLBVServerIP.IPAddressProperty.Name));

            }
            else if (SetLorsaLinLBVServerInstance.IPAddress != null && !GlobalUtilities.StringContainsBindingString(SetLorsaLinLBVServerInstance.IPAddress.ToString()))
            {
                string patternIP = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                Regex regexIP = new Regex(patternIP);


                if (!regexIP.IsMatch(SetLorsaLinLBVServerInstance.IPAddress.ToString()))
                {
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressInvalid), 101, false, SetLorsaLinLBVServerIP.IPAddressProperty.Name));
                }
            }
            
            // Add check as to whether the stop on error has a value and is a boolean or not
            LocalUtilities.ValidateStopOnError(SetLorsaLinLBVServerInstance, ref ValidationErrors);

            return ValidationErrors;
        }
    }
}
