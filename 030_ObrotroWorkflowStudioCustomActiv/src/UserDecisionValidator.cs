/*
 * Validates a UserDecision activity's design-time settings, adding localized errors to whatever
 * the base ActivityValidator returns. It checks the message text, then the caption (bound or
 * literal), and, when StopOnError is off, requires a FaultHandlersActivity child that holds at
 * least one handler. All errors use number 0x65 and name the offending property.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;
    using Obrotro.WorkflowStudio.User;
    using System;
    using System.CodeDom;
    using System.Globalization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;

    public class UserDecisionValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            UserDecision decision = obj as UserDecision;
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // Objects that are not a UserDecision, and activities without a parent, get only the
            // base validator's results.
            if ((decision != null) && (decision.Parent != null))
            {
                if (!GlobalUtilities.StringValidates(decision, decision.MessageBoxText, UserDecision.MessageBoxTextProperty))
                {
                    // The third argument is the isWarning flag, so bad message text is a real
                    // error, while a bad caption is reported only as a warning.
                    errors.Add(new ValidationError(Resources.VALERR_MessageBoxText, 0x65, false, EnglishOnly.Activity_Prop_MessageBoxText));
                }
                // A caption fails if its optional binding is invalid, or if no binding is set and
                // the literal string does not validate; a set, valid binding skips the string
                // check.
                if (!GlobalUtilities.OptionalBindingValidates(decision, UserDecision.MessageBoxCaptionProperty) || (!decision.IsBindingSet(UserDecision.MessageBoxCaptionProperty) && !GlobalUtilities.StringValidates(decision, decision.MessageBoxCaption, UserDecision.MessageBoxCaptionProperty)))
                {
                    errors.Add(new ValidationError(Resources.VALERR_MessageBoxCaption, 0x65, true, EnglishOnly.Activity_Prop_MessageBoxCaption));
                }
                if (!decision.StopOnError)
                {
                    bool faultHandlersFound = false;
                    // If Activities is null, neither StopOnError error is added, because the check
                    // for a missing handler sits inside this block.
                    if (decision.Activities != null)
                    {
                        for (int i = 0; (i < decision.Activities.Count) && !faultHandlersFound; i++)
                        {
                            // The type must match exactly, so a subclass of FaultHandlersActivity
                            // is not counted, and the loop stops at the first match.
                            if (decision.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                faultHandlersFound = true;
                                CompositeActivity fa = (CompositeActivity)decision.Activities[i];
                                if ((fa.Activities == null) || (fa.Activities.Count == 0))
                                {
                                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new object[] { GlobalUtilities.GetPropertyDisplayName(decision, EnglishOnly.ActivityProp_StopOnError) }), 0x65, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        // A missing fault handlers child yields the same message as an empty one.
                        if (!faultHandlersFound)
                        {
                            errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new object[] { GlobalUtilities.GetPropertyDisplayName(decision, EnglishOnly.ActivityProp_StopOnError) }), 0x65, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }
            return errors;
        }
    }
}
