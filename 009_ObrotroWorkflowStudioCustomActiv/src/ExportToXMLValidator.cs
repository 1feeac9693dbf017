/*
 * Validates an ExportToXML activity at design time with the same checks that ExportToCSVValidator
 * uses, except that NoTypeInformation is not checked and the missing-input message comes from an
 * XML-specific resource. Validate collects every failure into one ValidationErrorCollection rather
 * than stopping at the first one. The checks cover folder, file name and input, a
 * show-without-save HTML warning, boolean text on the optional flags, and a non-empty fault
 * handler when StopOnError is false. Messages are formatted with the current culture and with
 * display names from GlobalUtilities.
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
    /// Does ExportToXML-specific activity validation.
    /// </summary>
    public class ExportToXMLValidator : ActivityValidator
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
            // Any object that is not an ExportToXML becomes null here, which leads to an empty
            // result instead of an exception.
            ExportToXML activity = obj as ExportToXML;
            // The returned collection gathers every finding from this call.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // With no Parent, every check is skipped and the empty collection is returned.
            if (activity != null && activity.Parent != null)
            {
                // The folder path must satisfy StringValidates for the FolderPathProperty. The
                // error carries that property's Name so it is attached to the FolderPath field.
                if (!GlobalUtilities.StringValidates(activity, activity.FolderPath, ExportToXML.FolderPathProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToXML_FolderOrFileRequired,
                                      GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_FolderPath)),
                        101, false,
                        ExportToXML.FolderPathProperty.Name
                    ));
                }

                // Filename is held to the same rule as the folder path and reported separately.
                if (!GlobalUtilities.StringValidates(activity, activity.Filename, ExportToXML.FilenameProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToXML_FolderOrFileRequired,
                                      GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Filename)),
                        101, false,
                        ExportToXML.FilenameProperty.Name
                    ));
                }

                // The input must be bound through the base-class InputProperty. A missing binding
                // uses the ExportToXML-specific input message.
                if (!GlobalUtilities.BindingValidates(activity, PSActivityBase.InputProperty))
                {
                    errors.Add(new ValidationError(
                        string.Format(CultureInfo.CurrentCulture, Resx.VALERR_ExportToXML_InputRequired,
                                        GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_Input)),
                        101, false,
                        EnglishOnly.ActivityProp_Input
                        ));
                }

                // Only literal values are compared, since either property being bound skips this
                // block. The warning fires when ShowAsHTML matches the True dropdown text and
                // SaveAsHTML matches the False text, ignoring case. Passing true as the isWarning
                // argument keeps it from counting as an error.
                if (!activity.IsBindingSet(ExportToXML.ShowAsHTMLProperty) && activity.ShowAsHTML != null
                    && string.Compare(activity.ShowAsHTML.ToString(), WFSRsc.BoolDropdown_True,
                        StringComparison.OrdinalIgnoreCase) == 0 &&
                    !activity.IsBindingSet(ExportToXML.SaveAsHTMLProperty) && activity.SaveAsHTML != null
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

                // Each nullable flag from here on is skipped when it is null and otherwise must
                // have boolean text, or an error naming it is added.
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

                // Overwrite is checked with the same boolean-text rule.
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

                // This is the general boolean check for ShowAsHTML. The warning above did not
                // reject any text.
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

                // SaveAsHTML is held to the same boolean-text rule.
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

                // ContinueIfInputObjectNull is the last flag checked here. Unlike the CSV
                // validator, there is no NoTypeInformation check after it.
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

                // To make sure there exists 'System.Workflow.ComponentModel.FaultHandlersActivity',
                //      when StopOnError is false.
                if (!activity.StopOnError)
                {
                    // Becomes true at the first child of exactly FaultHandlersActivity type, which
                    // also ends the loop.
                    bool found = false;
                    // A null Activities collection skips both StopOnError checks, so no error is
                    // added in that case.
                    if (activity.Activities != null)
                    {
                        for (int i = 0; i < activity.Activities.Count && !found; i++)
                        {
                            if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                found = true;

                                // to make sure there exists a TryCatch with FaultHandler,
                                //          when StopOnError is false.
                                CompositeActivity faultHandler =
                                    (CompositeActivity)(object)activity.Activities[i];
                                // An existing but empty handler is reported with the same message
                                // as a missing handler. Only one of the two errors can be added in
                                // a single call.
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

                        // No child of the exact FaultHandlersActivity type was found, including
                        // the case where the collection is empty.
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

            // An empty collection means the activity passed all checks that applied.
            return errors;
        }

        #endregion
    }
}
