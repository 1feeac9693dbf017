/*
 * Checks a BindLorsaLinServiceGroupIp activity at design time and adds every problem it finds to
 * one collection. The activity needs a service group name, exactly one of Server and IPAddress,
 * and a ConnectToDevice activity for its connection. When Server is not given, it also needs a
 * well-formed address, and its port must fall inside a numeric range. Several of these rules
 * overlap, so one mistake can produce more than one entry. Every entry uses error number 101, and
 * only the several-connections entry has its warning flag set.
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
    public class BindLorsaLinServiceGroupIpValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Setup the validation status property
            BindLorsaLinServiceGroupIp BindLorsaLinServiceGroupIpInstance = obj as BindLorsaLinServiceGroupIp;
            ValidationErrorCollection ValidationErrors = new ValidationErrorCollection();
            // Objects that are not this activity, and activities with no Parent, get the empty
            // collection.
            if (BindLorsaLinServiceGroupIpInstance == null || BindLorsaLinServiceGroupIpInstance.Parent == null)
                return ValidationErrors;

            // Check if ServiceGroupName is null
            if (BindLorsaLinServiceGroupIpInstance.IsNullOrEmpty(BindLorsaLinServiceGroupIpInstance.ServiceGroupName, BindLorsaLinServiceGroupIp.ServiceGroupNameProperty))
            {
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_BindLorsaLinServiceGroupIp_ServiceGroupNameReqd), 101, false, BindLorsaLinServiceGroupIp.ServiceGroupNameProperty.Name));
            }

            // Ensure that only one out of Server and IPAddress is provided
            if ((!GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.Server, BindLorsaLinServiceGroupIp.ServerProperty) && !GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.IPAddress, BindLorsaLinServiceGroupIp.IPAddressProperty))
                || (GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.Server, BindLorsaLinServiceGroupIp.ServerProperty) && GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.IPAddress, BindLorsaLinServiceGroupIp.IPAddressProperty)))
            {
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_ServerIPBoth), 101, false, BindLorsaLinServiceGroupIp.ServerProperty.Name));
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_ServerIPBoth), 101, false, BindLorsaLinServiceGroupIp.IPAddressProperty.Name));
            }

            // If the dependent activities do not validate, add validation errors.
            if (!GlobalUtilities.DependentActivityValidates(BindLorsaLinServiceGroupIpInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
            {
                // The several-connections warning is considered only when a ConnectToDevice
                // activity exists and the connection binding fails BindingValidates.
                ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
            }
            else if (!GlobalUtilities.BindingValidates(BindLorsaLinServiceGroupIpInstance, LorsaLinActivityBase.LorsaLinConnectionProperty))
            {
                if (!GlobalUtilities.OnlyOneDependentActivityValidates(BindLorsaLinServiceGroupIpInstance, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    ValidationErrors.Add(new ValidationError(string.Format(Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(BindLorsaLinServiceGroupIpInstance, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
            }

            // Check IPAddress
            if (!GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.Server, BindLorsaLinServiceGroupIp.ServerProperty))
            {
                // Runs only when Server is rejected. If IPAddress is also rejected, a third entry
                // is added on top of the two exclusive-or entries. It uses hard-coded English text
                // and the literal property name "IPAddress" instead of a resource string.
                if (!GlobalUtilities.StringValidates(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIpInstance.IPAddress, BindLorsaLinServiceGroupIp.IPAddressProperty))
                {
                    ValidationErrors.Add(new ValidationError("You must specify a value for the 'IP address' property.", 101, false, "IPAddress"));
                }
                else if (BindLorsaLinServiceGroupIpInstance.IPAddress != null && !GlobalUtilities.StringContainsBindingString(BindLorsaLinServiceGroupIpInstance.IPAddress))
                {
                    string patternIP = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                    Regex regexIP = new Regex(patternIP);

                    if (!regexIP.IsMatch(BindLorsaLinServiceGroupIpInstance.IPAddress))
                    {
                        ValidationErrors.Add(new ValidationError("IP address given not valid.", 101, false, "IPAddress"));
                    }
                }
            }

            // Check Port
            if (!LocalUtilities.ValidateObjectBindings(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIp.PortProperty, BindLorsaLinServiceGroupIpInstance.Port, ref ValidationErrors))
            {
                // The range check runs only when ValidateObjectBindings returns false. Port is
                // converted with ToString() and checked as an Int32, with 1 and 65534 passed as
                // the bounds, so "8080" is in range and "70000" is not.
                LocalUtilities.ValidateStringAsInt32(BindLorsaLinServiceGroupIpInstance, BindLorsaLinServiceGroupIp.PortProperty, BindLorsaLinServiceGroupIpInstance.Port.ToString(), 1, 65534, ref ValidationErrors);
            }

            return ValidationErrors;
        }
    }
}
