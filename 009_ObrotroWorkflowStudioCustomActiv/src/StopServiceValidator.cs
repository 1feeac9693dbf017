/*
 * Design-time validator for the StopService activity; it returns a ValidationErrorCollection
 * rather than throwing. For an activity that has a parent, it requires a target from ServiceName,
 * DisplayName or a bound Input. It checks the Input binding and that Force reads as a boolean, and
 * rejects any ServiceName or DisplayName entry equal to EnglishOnly.ALLSERVICES. When StopOnError
 * is false, it requires a FaultHandlersActivity child holding at least one handler. Every error
 * uses number 101, is not a warning, and names the property it concerns.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.User;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;


    public class StopServiceValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {

            // Any other object type, or an activity with no parent, gets an empty collection back.
            StopService stopService = obj as StopService;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (stopService != null)
            {
                if (stopService.Parent != null)
                {
                    // Fires only when ServiceName and DisplayName both fail StringValidates and no
                    // binding is set on Input.
                    if (!stopService.StringValidates(stopService.ServiceName, StopService.ServiceNameProperty) &&
                        !stopService.StringValidates(stopService.DisplayName, StopService.DisplayNameProperty) &&
                           !stopService.IsBindingSet(StopService.InputProperty))
                    {
                        // The same message is added three times, with the display-name arguments
                        // rotated so the flagged property comes first. Each copy is tied to its
                        // own property, so all three fields show the error.
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopService_InputRequired,
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_ServiceName),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_DisplayName)),
                                101, false, EnglishOnly.ActivityProp_Input));
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopService_InputRequired,
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_ServiceName),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_DisplayName)),
                                101, false, EnglishOnly.ActivityProp_ServiceName));
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopService_InputRequired,
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_DisplayName),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_ServiceName)),
                                101, false, EnglishOnly.ActivityProp_DisplayName));


                    }
                    // The binding check runs regardless of the target check above, so a bad Input
                    // binding is reported even when a name is given.
                    if (!stopService.OptionalBindingValidates(StopService.InputProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_BadBinding,
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input)),
                                101, false, EnglishOnly.ActivityProp_Input));
                    }
                    // Force is tested only when it is non-null; its ToString() text must pass
                    // GlobalUtilities.BooleanValidates.
                    if (stopService.Force != null && !GlobalUtilities.BooleanValidates(stopService.Force.ToString()))
                    {
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_BAD_BOOL,
                                stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_Force)),
                                101, false, EnglishOnly.ActivityProp_Force));
                    }

                    // ServiceName entries are split on the characters of EnglishOnly.COMMA_CHAR,
                    // trimmed, and compared to ALLSERVICES ordinally, ignoring case. The break
                    // caps this at one error for the property.
                    string strProp = stopService.ServiceName;
                    if (strProp != null)
                    {
                        if (strProp.Trim().Length > 0)
                        {
                            string[] valueList = strProp.Split(EnglishOnly.COMMA_CHAR.ToCharArray());
                            foreach (string s in valueList)
                            {
                                if (string.Compare(s.Trim(), EnglishOnly.ALLSERVICES, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    validationErrors.Add(new ValidationError(Resources.ERR_StopService_NoStopAll, 101, false, EnglishOnly.ActivityProp_ServiceName));
                                    break;
                                }
                            }
                        }
                    }
                    // DisplayName gets the same ALLSERVICES test, but its error is attached to
                    // DisplayName, so each property reports its own match.
                    strProp = stopService.DisplayName;
                    if (strProp != null)
                    {
                        if (strProp.Trim().Length > 0)
                        {
                            string[] valueList = strProp.Split(EnglishOnly.COMMA_CHAR.ToCharArray());
                            foreach (string s in valueList)
                            {
                                if (string.Compare(s.Trim(), EnglishOnly.ALLSERVICES, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    validationErrors.Add(new ValidationError(Resources.ERR_StopService_NoStopAll, 101, false, EnglishOnly.ActivityProp_DisplayName));
                                    break;
                                }
                            }
                        }
                    }

                    // The loop stops at the first FaultHandlersActivity child, found by exact
                    // type. If that child has no handlers, it adds the StopOnError error.
                    if (!stopService.StopOnError)
                    {
                        bool hasFaultHandler = false;
                        if (stopService.Activities != null)
                        {
                            for (int iActivity = 0; (iActivity < stopService.Activities.Count) && (!hasFaultHandler); iActivity++)
                            {
                                if (stopService.Activities[iActivity].GetType() == typeof(FaultHandlersActivity))
                                {
                                    hasFaultHandler = true;
                                    CompositeActivity faultHandlerContainer = (CompositeActivity)stopService.Activities[iActivity];
                                    if ((faultHandlerContainer.Activities == null) || (faultHandlerContainer.Activities.Count == 0))
                                    {
                                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                            stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_StopOnError)),
                                            101, false, EnglishOnly.ActivityProp_StopOnError));

                                    }
                                }
                            }
                            // When no FaultHandlersActivity child exists, the same StopOnError
                            // error is added here instead; the two additions never both fire for
                            // one activity.
                            if (!hasFaultHandler)
                            {
                                validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                    stopService.GetPropertyDisplayName(EnglishOnly.ActivityProp_StopOnError)),
                                    101, false, EnglishOnly.ActivityProp_StopOnError));
                            }
                        }
                    }
                }
            }

            return validationErrors;

        } // Validate()

    } 
}
