/*
 * Validates a SetXAApplicationAccount activity placed in a workflow, adding its own errors to
 * those from the base validator. It requires the Input property to be bound. It also requires
 * either an Accounts binding or a non-empty AccountNames value. When StopOnError is false, it
 * requires a fault handlers child that still holds activities.
 */
namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.ActivityLibrary;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;

    public class SetXAApplicationAccountValidator : ActivityValidator {
        /// <summary>
        /// Overrides the validate function of this activity.
        /// </summary>
        /// <param name="manager">The current validation manager.</param>
        /// <param name="obj">The root activity.</param>
        /// <returns>A validation error collection that contains the errors for this activity and all child activities in the tree.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            // Other types, and activities with no parent, return only the base validation errors.
            SetXAApplicationAccount myActivity = obj as SetXAApplicationAccount;
            // Starts from the base validator's errors, so these checks add to them rather than
            // replace them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (myActivity != null && myActivity.Parent != null)
            {
                // Input comes from PSActivityBase and must be a binding. Its error reuses the
                // Applications display name in the missing-property message.
                if (!myActivity.IsBindingSet(PSActivityBase.InputProperty)) {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyMissing, Properties.Resources.PropDisplayName_Applications), 101, false, PSActivityBase.InputProperty.Name));
                }

                // At least one of two must be provided: an Accounts binding, or AccountNames that
                // IsNullOrEmpty does not report as empty. When neither holds, the message lists
                // both property labels and is added once for each property so both are marked.
                if (!myActivity.IsBindingSet(SetXAApplicationAccount.AccountsProperty) && myActivity.IsNullOrEmpty(myActivity.AccountNames, SetXAApplicationAccount.AccountNamesProperty))
                {
                    // string.Format is called with no arguments, so the resource text is used as
                    // is before the labels are appended.
                    string tmp = string.Format(Properties.Resources.VALERR_OnePropertyShouldBeSetAtLeast);
                    tmp += Properties.Resources.PropAccounts;
                    tmp += ", " + Properties.Resources.PropAccountsCollection;
                    validationErrors.Add(new ValidationError(tmp, 101, false, SetXAApplicationAccount.AccountsProperty.Name));
                    validationErrors.Add(new ValidationError(tmp, 101, false, SetXAApplicationAccount.AccountNamesProperty.Name));

                }

                // The fault handler rule matches the other validators, but its two messages are
                // literal English strings rather than resources. A missing handler and an empty
                // one each add a single StopOnError error.
                if (!myActivity.StopOnError) {
                    bool handlerFound = false;
                    if (myActivity.Activities != null) {
                        for (int i = 0; i < myActivity.Activities.Count && !handlerFound; i++) {
                            if (myActivity.Activities[i].GetType() == typeof (FaultHandlersActivity)) {
                                handlerFound = true;
                                CompositeActivity faultHandlerActivity = (CompositeActivity) myActivity.Activities[i];
                                if (faultHandlerActivity.Activities == null ||
                                    faultHandlerActivity.Activities.Count == 0) {
                                    validationErrors.Add(
                                        new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlerActivity has been manually deleted.", 
                                        101, false, "StopOnError"));
                                }
                            }
                        }

                        if (!handlerFound) {
                            validationErrors.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlersActivity has been manually deleted."
                                                                     ,101,
                                                                     false,
                                                                     "StopOnError"));
                        }
                    }
                }
            }
            return validationErrors;
        }            
    }
}
