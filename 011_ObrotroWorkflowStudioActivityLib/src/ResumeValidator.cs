/*
 * Checks a ResumeVM activity that sits in a workflow. The connection checks follow the same
 * sequence as GetVMValidator: a ConnectToServer activity must exist, more than one without an
 * explicit XenServerConnection binding gives a warning, and a stale optional binding is an error.
 * It then requires VMInput to be bound and ends with the StopOnError check; any other object, or
 * an activity with no parent, gets an empty collection.
 */
using System.Drawing.Design;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    public class ResumeValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            ResumeVM Activity = obj as ResumeVM;
            ValidationErrorCollection Errors = new ValidationErrorCollection();

            if ((Activity != null) && (Activity.Parent != null))
            {
                if (!GlobalUtilities.DependentActivityValidates(Activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    Errors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else
                {
                    // The true argument marks this entry as a warning; the other entries this
                    // method adds directly are errors, and all of them use number 101.
                    if ((!GlobalUtilities.BindingValidates(Activity, XenServerActivityBase.XenServerConnectionProperty)) && (!GlobalUtilities.OnlyOneDependentActivityValidates(Activity, "ConnectToServer", typeof(XenServerActivityBase))))
                    {
                        Errors.Add(new ValidationError(string.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.", GlobalUtilities.GetPropertyDisplayName(Activity, "XenServerConnection")), 101, true, "XenServerConnection"));
                    }
                }
                // Checked whatever the outcome of the connection checks above.
                if (!GlobalUtilities.OptionalBindingValidates(Activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    Errors.Add(new ValidationError(string.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(Activity, "XenServerConnection")), 101, false, "XenServerConnection"));
                }
                // IsBindingSet is true only when VMInput holds a binding, so a literal value
                // assigned to it still produces this error.
                if (!Activity.IsBindingSet(ResumeVM.VMInputProperty))
                {
                    Errors.Add(new ValidationError(string.Format("The property '{0}' must be set.", GlobalUtilities.GetPropertyDisplayName(Activity, "VMInput")), 101, false, "VMInput"));
                }
                LocalUtilities.ValidateStopOnError(Activity, ref Errors);
            }
            return Errors;
        }
    }
}
