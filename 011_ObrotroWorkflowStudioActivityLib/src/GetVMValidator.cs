/*
 * Checks a GetVM activity that sits in a workflow: it needs a ConnectToServer activity to take a
 * connection from, and when there is more than one it should bind XenServerConnection explicitly.
 * Problems are returned as ValidationError entries, all numbered 101, and any object that is not a
 * GetVM with a parent yields an empty collection.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    public class GetVMValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            GetVM Activity = obj as GetVM;
            ValidationErrorCollection Errors = new ValidationErrorCollection();

            if ((Activity != null) && (Activity.Parent != null))
            {
                if (!GlobalUtilities.DependentActivityValidates(Activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    Errors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else
                {
                    // Reached only when a connection activity exists; this ambiguity is added with
                    // isWarning true, so it is reported as a warning and not as an error like the
                    // other entries.
                    if ((!GlobalUtilities.BindingValidates(Activity, XenServerActivityBase.XenServerConnectionProperty)) && (!GlobalUtilities.OnlyOneDependentActivityValidates(Activity, "ConnectToServer", typeof(XenServerActivityBase))))
                    {
                        Errors.Add(new ValidationError(string.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.", GlobalUtilities.GetPropertyDisplayName(Activity, "XenServerConnection")), 101, true, "XenServerConnection"));
                    }
                }
                // Runs whether or not the checks above passed, so a stale binding is reported
                // alongside them.
                if (!GlobalUtilities.OptionalBindingValidates(Activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    Errors.Add(new ValidationError(string.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(Activity, "XenServerConnection")), 101, false, "XenServerConnection"));
                }
                // The StopOnError check runs last for every GetVM that has a parent.
                LocalUtilities.ValidateStopOnError(Activity, ref Errors);
            }
            return Errors;
        }
    }
}
