/*
 * Validates an EnableXAServerLogOn placed in a workflow. The target server must come from exactly
 * one source: the bound Server property or the ServerName text. When StopOnError is false, the
 * activity must also contain a FaultHandlersActivity that has at least one child. Each finding is
 * added as an error, not a warning, with number 101 and the name of the property it concerns. The
 * collection is returned even when it is empty.
 */
using System;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Linked to EnableXAServerLogOn by the ActivityValidator attribute on that class, so the
    /// workflow framework calls Validate for it.
    /// </summary>
    public class EnableXAServerLogOnValidator : ActivityValidator
    {
        /// <summary>
        /// This method implements Validation logic for the EnableXAServerLogOn activity.
        ///
        /// 1. Check for bound properties.
        /// 2. Check if both string/pipeline properties are set and in each case the corresponding proeperty check.
        /// 3. Scans through the child activities to find if there is a 'FaultHandlerActivity' when stopOnError is set to false.
        /// 4. Displays the appropriate warning if the FaultHandlerActivity is not found.
        /// </summary>
        /// <param name="manager">The ValidationManager providing context for the validation.</param>
        /// <param name="obj">The object (activity) being validated</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // obj is untyped. If it is not an EnableXAServerLogOn, the cast gives null, no checks
            // run, and an empty collection is returned.
            EnableXAServerLogOn validationActivity = obj as EnableXAServerLogOn;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // A root activity, or one not placed inside a composite, has no Parent and receives no
            // checks.
            if (validationActivity != null && validationActivity.Parent != null) // validate only if on workflow surface
            {
                //Validate EnableXAServerLogOn activity property
                if ((!validationActivity.IsBindingSet(EnableXAServerLogOn.ServerProperty)) && (!GlobalUtilities.StringValidates(validationActivity, validationActivity.ServerName, EnableXAServerLogOn.ServerNameProperty)))
                {

                    // Neither source is given: Server is unbound and ServerName fails
                    // StringValidates. The same message, formatted with both display names, is
                    // added twice, once under each property name, so both properties carry the
                    // error.
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_DisableServerLogOn1, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Server, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_ServerName), 101, false, EnableXAServerLogOn.ServerProperty.Name));
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_DisableServerLogOn1, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Server, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_ServerName), 101, false, EnableXAServerLogOn.ServerNameProperty.Name));
                }
                else if ((validationActivity.IsBindingSet(EnableXAServerLogOn.ServerProperty)) && (GlobalUtilities.StringValidates(validationActivity, validationActivity.ServerName, EnableXAServerLogOn.ServerNameProperty)))
                {
                    // Both sources are given: Server is bound and ServerName also passes
                    // StringValidates. Again one error is added per property, this time using the
                    // second message. When only one is set, neither branch runs; for example, a
                    // bound Server with a ServerName that fails StringValidates yields no error
                    // here.
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_DisableServerLogOn2, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Server, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_ServerName), 101, false, EnableXAServerLogOn.ServerProperty.Name));
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_DisableServerLogOn2, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Server, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_ServerName), 101, false, EnableXAServerLogOn.ServerNameProperty.Name));
                }

                #region ValidateOnError


                // The fault handler check runs only when StopOnError is false. When it is true, no
                // handler is required.
                if (!validationActivity.StopOnError)
                {
                    bool hasFaultHandler = false;

                    if (validationActivity.Activities != null)
                    {
                        // Scans the children in order and stops at the first
                        // FaultHandlersActivity. The match uses GetType() equality, so a subclass
                        // of FaultHandlersActivity is not counted.
                        for (int i = 0; (i < validationActivity.Activities.Count) && (!hasFaultHandler); i++)
                        {
                            if (validationActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                hasFaultHandler = true;

                                CompositeActivity activity = (CompositeActivity)validationActivity.Activities[i];
                                // A handler that is present but has no child activities is
                                // reported with the same message as a missing one.
                                if (activity.Activities == null || activity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                                }
                            }
                        }

                        // No handler among the children gives one error. When Activities is null,
                        // both the scan and this check are skipped.
                        if (!hasFaultHandler)
                        {
                            errors.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                        }
                    }
                }

                #endregion
            }

            // Empty when every check passes.
            return errors;
        }
    }
}
