/*
 * Checks an AddLorsaLinIP activity at design time and collects every problem it finds, instead of
 * stopping at the first one. The checks run in a fixed order: bindings for both address fields,
 * the netmask format, the ConnectToDevice dependency, the connection binding, the address itself
 * and finally the stop-on-error setting. The LocalUtilities helpers take the collection by ref and
 * add their own entries, so the returned collection mixes their entries with the ones built here.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    public class AddLorsaLinIPValidator : ActivityValidator
    {
        /// <summary>
        /// Collects design-time errors for AddLorsaLinIP. Every entry uses number 101. The third
        /// ValidationError argument marks a warning, and it is true only for the
        /// several-connections case.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            // Setup the validation status property
            ValidationErrorCollection ValidationErrors = new ValidationErrorCollection();
            AddLorsaLinIP AddLorsaLinIPInstance = obj as AddLorsaLinIP;
            // An object that is not an AddLorsaLinIP, or an activity with no Parent, gets an empty
            // collection and none of the checks below run.
            if (AddLorsaLinIPInstance == null || AddLorsaLinIPInstance.Parent == null)
                return ValidationErrors;
            

            // Validate whether the binding is valid or not
            LocalUtilities.ValidateObjectBindings(AddLorsaLinIPInstance, AddLorsaLinIP.IPAddressProperty, AddLorsaLinIPInstance.IPAddress, ref ValidationErrors);
            LocalUtilities.ValidateObjectBindings(AddLorsaLinIPInstance, AddLorsaLinIP.NetMaskProperty, AddLorsaLinIPInstance.NetMask, ref ValidationErrors);

            // Check if NetMask is of the right format
            if (AddLorsaLinIPInstance.NetMask != null && !GlobalUtilities.StringContainsBindingString(AddLorsaLinIPInstance.NetMask))
            {
                string patternIP = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                Regex regexIP = new Regex(patternIP);


                if (!regexIP.IsMatch(AddLorsaLinIPInstance.NetMask))
                {
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_NetMaskInvalid), 101, false, AddLorsaLinIP.NetMaskProperty.Name));
                }
            }

            // If the dependent activities do not validate, add validation errors.
            if (!GlobalUtilities.DependentActivityValidates(AddLorsaLinIPInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
            {

                // Added when DependentActivityValidates finds no usable ConnectToDevice step. The
                // several-connections case below is considered only when this passes and the
                // connection binding fails BindingValidates.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }
            else if (!GlobalUtilities.BindingValidates(AddLorsaLinIPInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                if (!GlobalUtilities.OnlyOneDependentActivityValidates(AddLorsaLinIPInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Reached only when a ConnectToDevice activity exists, the connection binding
                    // fails BindingValidates and OnlyOneDependentActivityValidates returns false.
                    // The message is formatted with the connection property's display name.
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(AddLorsaLinIPInstance,LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
            }

            // Check if the connection binding is valid
            if (!GlobalUtilities.OptionalBindingValidates(AddLorsaLinIPInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                // Independent of the branch above, so one call can report both a
                // missing-connection entry and an invalid-binding entry on the same property.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(AddLorsaLinIPInstance, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }

            // Check if IPAddress is null
            if (!GlobalUtilities.StringValidates(AddLorsaLinIPInstance, AddLorsaLinIPInstance.IPAddress, AddLorsaLinIP.IPAddressProperty))
            {
                // When StringValidates rejects IPAddress, the format check in the else branch is
                // skipped, so an address is never reported as both empty and invalid.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressEmpty), 101, false, AddLorsaLinIP.IPAddressProperty.Name));

            }
            else if (AddLorsaLinIPInstance.IPAddress != null && !GlobalUtilities.StringContainsBindingString(AddLorsaLinIPInstance.IPAddress))
            {
                string patternIP = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                Regex regexIP = new Regex(patternIP);


                if (!regexIP.IsMatch(AddLorsaLinIPInstance.IPAddress))
                {
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressInvalid), 101, false, AddLorsaLinIP.IPAddressProperty.Name));
                }
            }
            
            // Add check as to whether the stop on error has a value and is a boolean or not
            LocalUtilities.ValidateStopOnError(AddLorsaLinIPInstance, ref ValidationErrors);

            return ValidationErrors;
        }
    }
}
