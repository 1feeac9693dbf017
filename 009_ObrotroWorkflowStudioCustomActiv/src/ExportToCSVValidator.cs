/*
 * Checks an ExportToCSV activity at design time and returns its problems as a
 * ValidationErrorCollection for the workflow validation framework. Validate runs a fixed series of
 * independent checks and adds one entry for each check that fails, so a single call can report
 * several problems. The checks are: a required folder, file name and input binding; a warning when
 * HTML is shown but not saved; a boolean-text check on each optional flag; and, when StopOnError
 * is false, a check that the activity holds a non-empty fault handler. GlobalUtilities decides
 * whether each value passes and supplies the property display names used in the messages.
 */
using System;
using System.Globalization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using WFSRsc = Obrotro.WorkflowStudio.WFSResources.Properties.Resources;
using Resx = Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    /// <summary>
    /// Does ExportToCSV-specific activity validation.
    /// </summary>
    public class ExportToCSVValidator : ActivityValidator
    {
        #region ActivityValidator Members

        /// <summary>
        /// Performs validation at the activity level
        /// </summary>
        /// <param name="manager">The manager with the multiple services available 
        /// (including the activity's activity execution context).</param>
        /// <param name="obj">The activity to validate.</param>
        /// <returns>A collection of validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as-cast gives null for any other object type, and the guard below then returns
            // an empty collection instead of throwing.
            ExportToCSV activity = obj as ExportToCSV;
            // Every check appends to this one collection, and nothing returns early once checking
            // starts, so all failures are reported together.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An activity with no Parent is not checked at all and always gets an empty collection
            // back.
            if (activity != null && activity.Parent != null)
            {
                // StringValidates receives the dependency property as well as the current value.
                // The error is tied to the property through its Name, so it points at the
                // FolderPath field.
                if (!GlobalUtilities.StringValidates(activity, activity.FolderPath, ExportToCSV.FolderPathProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToXML_FolderOrFileRequired,
                                      GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_FolderPath)),
                        101, false,
                        ExportToCSV.FolderPathProperty.Name
                    ));
                }

                // Uses the same rule and message format as FolderPath, applied to Filename. Both
                // can fail in one call, which gives two separate errors.
                if (!GlobalUtilities.StringValidates(activity, activity.Filename, ExportToCSV.FilenameProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToXML_FolderOrFileRequired,
                                      GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Filename)),
                        101, false,
                        ExportToCSV.FilenameProperty.Name
                    ));
                }

                // Input is checked as a binding on the base-class InputProperty, not as a literal
                // value.
                if (!GlobalUtilities.BindingValidates(activity, PSActivityBase.InputProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToCSV_InputRequired,
                                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input)),
                        101, false,
                        EnglishOnly.ActivityProp_Input
                        ));
                }

                // This adds a warning, not an error, and only when both values are literal rather
                // than bound. ShowAsHTML must equal the True dropdown text and SaveAsHTML the
                // False dropdown text, compared ordinally and ignoring case. For example, True in
                // any letter case together with False raises it, but binding either property skips
                // the check. The true argument to ValidationError marks the entry as a warning,
                // while the entries below pass false and count as errors.
                if (!activity.IsBindingSet(ExportToCSV.ShowAsHTMLProperty) && activity.ShowAsHTML != null
                    && string.Compare(activity.ShowAsHTML.ToString(), WFSRsc.BoolDropdown_True,
                        StringComparison.OrdinalIgnoreCase) == 0 &&
                    !activity.IsBindingSet(ExportToCSV.SaveAsHTMLProperty) && activity.SaveAsHTML != null
                    && string.Compare(activity.SaveAsHTML.ToString(), WFSRsc.BoolDropdown_False,
                    StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // warn only
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        Resx.VALERR_Export_ShowNoSave,
                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ShowHTML),
                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_SaveHTML),
                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ShowHTML)),
                        101, true, EnglishOnly.ActivityProp_ShowHTML));
                }

                // Each optional flag below is skipped when it is null. Otherwise its ToString text
                // must pass BooleanValidates, or an error naming that flag is added.
                if (activity.Force != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.Force.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                                                GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Force)),
                            101, false, EnglishOnly.ActivityProp_Force));
                    }
                }

                // Overwrite follows the same null-skip and boolean-text rule as Force.
                if (activity.Overwrite != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.Overwrite.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                                                GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Overwrite)),
                            101, false, EnglishOnly.ActivityProp_Overwrite));
                    }
                }

                // This check is separate from the warning above. That warning only matched two
                // specific texts and rejected nothing, whereas this one reports any text that is
                // not a valid boolean.
                if (activity.ShowAsHTML != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.ShowAsHTML.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                            GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ShowHTML)),
                            101, false, EnglishOnly.ActivityProp_ShowHTML));
                    }
                }

                // SaveAsHTML gets the same boolean-text rule, independent of the warning above.
                if (activity.SaveAsHTML != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.SaveAsHTML.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                                                GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_SaveHTML)),
                            101, false, EnglishOnly.ActivityProp_SaveHTML));
                    }
                }

                if (activity.ContinueIfInputObjectNull != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.ContinueIfInputObjectNull.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                                                GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_ContinueIfInputObjectNull)),
                            101, false, EnglishOnly.ActivityProp_ContinueIfInputObjectNull));
                    }
                }

                // NoTypeInformation is checked the same way. ExportToXMLValidator has no
                // counterpart to this check.
                if(activity.NoTypeInformation != null)
                {
                    if (!GlobalUtilities.BooleanValidates(activity.NoTypeInformation.ToString()))
                    {
                        // error
                        errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resx.VALERR_BAD_BOOL,
                            GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_NoTypeInfo)),
                            101, false, EnglishOnly.ActivityProp_NoTypeInfo));
                    }
                }

                // To make sure there exists 'System.Workflow.ComponentModel.FaultHandlersActivity',
                //      when StopOnError is false.
                if (!activity.StopOnError)
                {
                    // found records whether a FaultHandlersActivity child exists, and it also
                    // stops the loop at the first one.
                    bool found = false;
                    // When Activities is null, no StopOnError error is added, because the
                    // missing-handler check sits inside this block.
                    if (activity.Activities != null)
                    {
                        for (int i = 0; i < activity.Activities.Count && !found; i++)
                        {
                            // The exact-type comparison means only FaultHandlersActivity itself
                            // counts; a subclass would not match.
                            if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                found = true;

                                // to make sure there exists a TryCatch with FaultHandler,
                                //          when StopOnError is false.
                                CompositeActivity faultHandler =
                                    (CompositeActivity)(object)activity.Activities[i];
                                // A handler that exists but has no child activities gets the same
                                // StopOnError error as a missing handler. Because found then ends
                                // the loop and skips the check below, at most one StopOnError
                                // error is added.
                                if (faultHandler.Activities == null || faultHandler.Activities.Count == 0)
                                {
                                    errors.Add(new ValidationError(
                                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_StopOnError,
                                                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                        101, false, EnglishOnly.ActivityProp_StopOnError
                                    ));
                                }
                            }
                        }

                        // found is still false here when no child has exactly the
                        // FaultHandlersActivity type, including when Activities is empty.
                        if (!found)
                        {
                            errors.Add(new ValidationError(
                                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_StopOnError,
                                                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                        101, false, EnglishOnly.ActivityProp_StopOnError
                                    ));
                        }
                    }
                }

            }

            // An empty collection means the activity passed every check that applied to it.
            return errors;
        }

        #endregion
    }
}
