/*
 * Validates a GetXAApplicationAccounts activity placed in a workflow. Its Input property, from
 * PSActivityBase, must be bound. When StopOnError is false, it must also hold a
 * FaultHandlersActivity with at least one child. Each finding is an error, not a warning, numbered
 * 101. Activities that are not this type or have no Parent get an empty collection.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    public class GetXAApplicationAccountsValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetXAApplicationAccounts validationActivity = obj as GetXAApplicationAccounts;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (validationActivity != null && validationActivity.Parent != null) // validate only if on workflow surface
            {
                //Validate GetXAApplicationAccounts activity
                if (!validationActivity.IsBindingSet(PSActivityBase.InputProperty))
                {
                    // An unbound Input is reported with the Applications display name in the
                    // message, but under the Input property name.
                    errors.Add(new ValidationError(String.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_PropertyMissing, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Applications), 101, false, PSActivityBase.InputProperty.Name));
                }

                #region ValidateOnError

                // Handler checks apply only when StopOnError is false.
                if (!validationActivity.StopOnError)
                {
                    bool hasFaultHandler = false;

                    if (validationActivity.Activities != null)
                    {
                        for (int i = 0; (i < validationActivity.Activities.Count) && (!hasFaultHandler); i++)
                        {
                            // Exact type comparison, so subclasses do not match. The first match
                            // ends the loop.
                            if (validationActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                hasFaultHandler = true;

                                CompositeActivity activity = (CompositeActivity)validationActivity.Activities[i];
                                if (activity.Activities == null || activity.Activities.Count == 0)
                                {
                                    // The handler exists but has no child activities.
                                    errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlerActivity has been manually deleted.", 101, false, "StopOnError"));
                                }
                            }
                        }

                        if (!hasFaultHandler)
                        {
                            // No handler was found among the children. This check is skipped when
                            // Activities is null.
                            errors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlersActivity has been manually deleted.", 101, false, "StopOnError"));
                        }
                    }
                }

                #endregion
            }

            return errors;
        }
    }
}
