/*
 * Reports design-time errors for a SendXASessionMessage activity. Title and body are tested as
 * strings, while Sessions counts as given only when it is bound, so a literal Sessions value is
 * reported as missing. Every failed check adds its own error, and the whole list is returned.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Design-time checks for SendXASessionMessage: the message title and body are required, the
    /// sessions must be bound, and error handling must stay in place when StopOnError is off.
    /// </summary>
    public class SendXASessionMessageValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            SendXASessionMessage myActivity = obj as SendXASessionMessage;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Any other object, and an activity with no parent yet, gets an empty list.
            if (myActivity != null && myActivity.Parent != null)
            {
                if (!GlobalUtilities.StringValidates(myActivity, myActivity.MessageTitle, SendXASessionMessage.MessageTitleProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropMessageTitle), 101, false, SendXASessionMessage.MessageTitleProperty.Name));
                }

                if (!GlobalUtilities.StringValidates(myActivity, myActivity.MessageBody, SendXASessionMessage.MessageBodyProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropMessageBody), 101, false, SendXASessionMessage.MessageBodyProperty.Name));
                }

                // Only a binding satisfies this check; the property's own value is never looked
                // at.
                if (!myActivity.IsBindingSet(SendXASessionMessage.SessionsProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyMissing, Resources.PropDisplayName_Sessions), 101, false, SendXASessionMessage.SessionsProperty.Name));
                }

                // The StopOnError check runs after the property checks and adds to the same list.
                LocalUtilities.ValidateStopOnError(myActivity, ref errors);
            }

            return errors;
        }
    }
}
