/*
 * Validates a GetVMFromIP activity at design time. The IP property must pass the common string
 * check, and a literal value (one with no binding string) must also look like a dotted IPv4
 * address.
 */
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{    
    public class GetVMFromIPValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetVMFromIP activity = obj as GetVMFromIP;
            ValidationErrorCollection errors = base.Validate(manager, obj);
                        
            // The checks run only when the activity sits inside a parent; otherwise only the base
            // errors are returned.
            if (activity != null && activity.Parent != null)
            {
                if (!GlobalUtilities.StringValidates(activity, activity.IP, GetVMFromIP.IPProperty))
                {
                    errors.Add(new ValidationError(Resources.ERR_NeedVMIPValue, UtilityErrorNumber.ActivityMissingInput_ERRORNUM, false, GetVMFromIP.IPProperty.Name));
                }
                else if (!GlobalUtilities.StringContainsBindingString(activity.IP))
                {                    
                    string regexPattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                    Regex regex = new Regex(regexPattern);
                    //Check if IP address is valid
                    if (!regex.IsMatch(activity.IP))
                    {
                        errors.Add(new ValidationError(Resources.ERR_InvalidIP, UtilityErrorNumber.ActivityMissingInput_ERRORNUM, false, GetVMFromIP.IPProperty.Name));
                    }
                }
                               
               // The stop-on-error check runs whatever the result of the IP check was.
               LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            
            return errors;
        }
    }
}
