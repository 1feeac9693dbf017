/*
 * Checks a NewUser activity at design time and gathers problems into a collection instead of
 * throwing, leaving the runtime checks in ExtraParameterValidation as a second line of defence. It
 * requires either UserName or Sid, then checks the AdminAddress binding, the XenDesktopConnection
 * property and its ConnectToFarm dependency, and finally the stop-on-error setting through a
 * shared helper. Every error uses number 101 and names the property it belongs to.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    using System;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using Props = Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources;
    using Common = Obrotro.WorkflowStudio.Common;
    using LocalUtilities = Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities;

    public class NewUserValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Any object that is not a NewUser becomes null here, so it gets an empty collection
            // back.
            NewUser activity = obj as NewUser;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An activity with no parent is skipped entirely and reported as valid.
            if ((activity != null) && (activity.Parent != null))
            {
                // Validate UserName and Sid parameters
                if (!Common.GlobalUtilities.StringValidates(activity, activity.UserName, NewUser.UserNameProperty) &&
                    (!activity.IsBindingSet(NewUser.SidProperty)))
                {
                    // Reached only when UserName fails its string check and Sid has no binding; an
                    // empty list counts as missing, just as the Sid setter stores an empty list as
                    // null.
                    if ((activity.Sid == null) || (activity.Sid.Count == 0))
                    {
                        // Two errors are added with the display names swapped, so the message is
                        // attached to both UserName and Sid.
                        validationErrors.Add(new ValidationError(String.Format(Props.ERR_OneorTwoPropertiesMandatory,
                                                                                Common.GlobalUtilities.GetPropertyDisplayName(activity, "UserName"),
                                                                                Common.GlobalUtilities.GetPropertyDisplayName(activity, "Sid")),
                                                                  101,
                                                                  false, "UserName"));

                        validationErrors.Add(new ValidationError(String.Format(Props.ERR_OneorTwoPropertiesMandatory, 
                                                                                Common.GlobalUtilities.GetPropertyDisplayName(activity, "Sid"), 
                                                                                Common.GlobalUtilities.GetPropertyDisplayName(activity, "UserName")),
                                                                101,
                                                                false, "Sid"));
                    }
                }

                // Validate AdminAddress parameter
                if (!Common.GlobalUtilities.OptionalStringValidates(activity, NewUser.AdminAddressProperty))
                {
                    // A failed check here means an AdminAddress binding that does not validate; a
                    // blank value is not an error because the property is optional.
                    validationErrors.Add(new ValidationError(String.Format(Props.ERR_InvalidBindingString, Common.GlobalUtilities.GetPropertyDisplayName(activity, "AdminAddress")),
                                                             101, false,
                                                             "AdminAddress"));
                }

                // Validate XenDesktopConnection parameter
                if (!Common.GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // No usable ConnectToFarm activity is a hard error; the else branch runs only
                    // when at least one exists.
                    validationErrors.Add(new ValidationError(Props.ERR_MandatoryConnection, 101, false,
                                                             "XenDesktopConnection"));                                                            

                }
                else if ((!Common.GlobalUtilities.BindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty)) &&
                        (!Common.GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase))))
                {
                    // Passing true makes this a warning, raised only when the connection is not
                    // bound and more than one ConnectToFarm activity qualifies.
                    validationErrors.Add(new ValidationError(String.Format(Props.ERR_MoreThanOneConnection, Common.GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")),
                                                             101, true, "XenDesktopConnection"));                                                            

                }
                // Runs regardless of the checks above, so one activity can carry two
                // XenDesktopConnection errors.
                if (!Common.GlobalUtilities.OptionalBindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Props.ERR_InvalidBindingString, Common.GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")),
                                                             101, false,
                                                             "XenDesktopConnection"));
                }

                // Validate SetStopOnError
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            // An empty collection means the activity passed validation.
            return validationErrors;
        }
    }
}
