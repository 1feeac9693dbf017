/*
 * Design-time validator for the RebootVM activity. A ConnectToServer must be available, and
 * several of them raise a warning unless the connection property is bound. A bound connection must
 * still resolve, Force must read as a boolean, and VMInput must be bound.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    /// <summary>
    /// Validates the soft reboot VM activity's properties.
    /// </summary>
    public class SoftRebootVMValidator : ActivityValidator
    {
        /// <summary>
        /// Errors carry number 101 and a property name, so each one points at XenServerConnection
        /// or VMInput.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            // Any object that is not a RebootVM, or one without a parent, yields an empty
            // collection.
            RebootVM rebootVM = obj as RebootVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ((null != rebootVM) && (null != rebootVM.Parent))
            {
                // Checked first; the multiple-connection warning is considered only when a
                // connection is found.
                if (false == GlobalUtilities.DependentActivityValidates(rebootVM, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow to obtain a connection.",
                        101, false, "XenServerConnection"));
                }
                else if (false == GlobalUtilities.BindingValidates(rebootVM, XenServerActivityBase.XenServerConnectionProperty) &&
                    false == GlobalUtilities.OnlyOneDependentActivityValidates(rebootVM, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // A warning, not an error, raised only when the connection property is not
                    // bound.
                    validationErrors.Add(new ValidationError(string.Format("You have more than one 'Connect To Server' activity in the workflow.  You should bind the \"{0}\" property to the output of the desired 'Connect To Server' actvity to obtain the proper connection.",
                        GlobalUtilities.GetPropertyDisplayName(rebootVM, "XenServerConnection")),
                        101, true, "XenServerConnection"));

                }

                // If optional "XenServerConnection" property is bound, then make sure the provided binding is still valid
                if (false == GlobalUtilities.OptionalBindingValidates(rebootVM, XenServerActivityBase.XenServerConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(rebootVM, "XenServerConnection")),
                        101, false, "XenServerConnection"));
                }

                // Validate the 'Force' parameter value
                // Check for 'Force' parameter to make sure it is of type 'Boolean' (Since it is a dependency property, it can hold anything)
                if (false == ActivityUtilities.LocalUtilities.ValidateObjectBindings(rebootVM, RebootVM.ForceProperty, rebootVM.Force, ref validationErrors))
                {
                    ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(rebootVM, RebootVM.ForceProperty, rebootVM.Force.ToString(), ref validationErrors);
                }

                // IsBindingSet is true only for an ActivityBind, so a literal VMInput also fails
                // this check.
                if (false == rebootVM.IsBindingSet(RebootVM.VMInputProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format("The property '{0}' must be set.",
                        GlobalUtilities.GetPropertyDisplayName(rebootVM, "VMInput")), 101, false, "VMInput"));
                }

                // The shared StopOnError checks append into the same collection.
                LocalUtilities.ValidateStopOnError(rebootVM, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
