/*
 * Checks the design-time settings of a ConnectToServer activity, and returns an empty collection
 * for any other object or for an activity with no parent.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    public class ConnectToHostValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ConnectToServer Activity = obj as ConnectToServer;
            ValidationErrorCollection Errors = new ValidationErrorCollection();

            if ((Activity != null) && (Activity.Parent != null))
            {
                // When the binding check returns false, the string form of the port must parse as
                // an Int32 from 1 to 65500; for example "80" passes and "70000" is reported.
                if (!LocalUtilities.ValidateObjectBindings(Activity, ConnectToServer.PortProperty, Activity.Port, ref Errors))
                {
                    LocalUtilities.ValidateStringAsInt32(Activity, ConnectToServer.PortProperty, Activity.Port.ToString(), 1, 65500, ref Errors);
                }
                // Host name and user name get only the binding check; the password is not
                // validated here.
                LocalUtilities.ValidateObjectBindings(Activity, ConnectToServer.HostNameProperty, Activity.HostName, ref Errors);
                LocalUtilities.ValidateObjectBindings(Activity, ConnectToServer.UserNameProperty, Activity.UserName, ref Errors);
                LocalUtilities.ValidateStopOnError(Activity, ref Errors);
            }
            return Errors;
        }
    }
}
