using System;
using Obrotro.WorkflowStudio;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Checks an AddXAApplicationServer activity. The Applications binding and ServerName are
    /// checked independently, so both errors can appear together.
    /// </summary>
    public class AddXAApplicationServerValidator : ActivityValidator
    {
        /// <summary>
        /// This method implements Validation logic for the AddXAApplicationServer activity.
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
            AddXAApplicationServer validationActivity = obj as AddXAApplicationServer;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (validationActivity != null && validationActivity.Parent != null) // validate only if on workflow surface
            {
                //Validate AddXAapplicationServer activity property
                if (!validationActivity.IsBindingSet(AddXAApplicationServer.ApplicationsProperty))
                {
                    // A literal assigned to Applications is not a binding and still fails this
                    // check.
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_PropertyMissing, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Applications), 101, false, AddXAApplicationServer.ApplicationsProperty.Name));
                }

                //Validate ServerName Property
                if (validationActivity.IsNullOrEmpty(validationActivity.ServerName, AddXAApplicationServer.ServerNameProperty))
                {
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_PropertyMissing, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_ServerName), 101, false, AddXAApplicationServer.ServerNameProperty.Name));
                }
                #region ValidateOnError


                // If errors should not stop the workflow, a FaultHandlersActivity with at least
                // one handler must be present.
                if (!validationActivity.StopOnError)
                {
                    bool hasFaultHandler = false;

                    if (validationActivity.Activities != null)
                    {
                        for (int i = 0; (i < validationActivity.Activities.Count) && (!hasFaultHandler); i++)
                        {
                            if (validationActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                hasFaultHandler = true;

                                CompositeActivity activity = (CompositeActivity)validationActivity.Activities[i];
                                if (activity.Activities == null || activity.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                                }
                            }
                        }

                        // A null Activities collection skips this check, so no fault-handler error
                        // is reported then.
                        if (!hasFaultHandler)
                        {
                            errors.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                        }
                    }
                }

                #endregion
            }

            return errors;
        }
    }
}
