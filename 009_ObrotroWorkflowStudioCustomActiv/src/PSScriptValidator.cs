/*
 * Checks a PSScript at design time. A literal script file must use the PS1 extension, and at least
 * one of script file or inline code must be given. Giving both produces a warning. With
 * StopOnError off, a fault handler child holding activities is required. Parentless activities and
 * objects of other types get an empty collection.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    #region

    using System.Globalization;
    using System.IO;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.User;

    #endregion

    /// <summary>
    ///     Activity Validator
    /// </summary>
    public class PSScriptValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            PSScript vActivity = obj as PSScript;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            if (vActivity != null && vActivity.Parent != null)
            {
                // Only a literal, non-empty, unbound path is checked. The true argument makes
                // string.Compare ignore case, so an extension differing from the PS1 constant only
                // in letter case passes.
                if (!vActivity.IsBindingSet(PSScript.ScriptFileProperty) && vActivity.ScriptFile != null && vActivity.ScriptFile.Length > 0 && 0 != string.Compare(Path.GetExtension(vActivity.ScriptFile), EnglishOnly.PS1_FILE_EXTENSION, true))
                {
                    valErrors.Add(new ValidationError(Resources.VALERR_ExternalScriptFileMustBePS1, 101, false, EnglishOnly.Activity_Prop_ScriptFile));
                }

                // When neither property validates, the failure is reported against both
                // properties, so each one shows an error in the designer.
                if (!vActivity.StringValidates(vActivity.ScriptFile, PSScript.ScriptFileProperty)
                    && !vActivity.StringValidates(vActivity.ScriptCode, PSScript.ScriptCodeProperty))
                {
                    valErrors.Add(new ValidationError(Resources.VALERR_SCorESF_Required, 101, false, EnglishOnly.Activity_Prop_ScriptFile));
                    valErrors.Add(new ValidationError(Resources.VALERR_ESForSC_Required, 101, false, EnglishOnly.Activity_Prop_ScriptCode));
                }

                // The third argument true makes this a warning, because Execute runs the file and
                // ignores ScriptCode when both are given.
                if (!string.IsNullOrEmpty(vActivity.ScriptFile) && vActivity.ScriptCode.Length > 0)
                {
                    valErrors.Add(new ValidationError(Resources.VALERR_SCandESF_SCIgnored, 101, true, EnglishOnly.Activity_Prop_ScriptFile));
                }

                // validates StopOnError.
                if (!vActivity.StopOnError)
                {
                    // When StopOnError is false, the first child of exactly the
                    // FaultHandlersActivity type must contain activities. A missing or empty
                    // handler gives the same error, and a null Activities collection gives none.
                    bool bFoundFaultHandlersActivity = false;
                    if (null != vActivity.Activities)
                    {
                        for (int i = 0; (i < vActivity.Activities.Count) && (!bFoundFaultHandlersActivity); i++)
                        {
                            // if not yet found a FaultHandlersActivity then check to see if this child is one
                            if (vActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                bFoundFaultHandlersActivity = true;

                                CompositeActivity fhActivity = vActivity.Activities[i] as FaultHandlersActivity;

                                // check to make sure it has child activities
                                if (null == fhActivity.Activities || 0 == fhActivity.Activities.Count)
                                {
                                    valErrors.Add(
                                        new ValidationError(
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                Resources.VALERR_StopOnError,
                                                GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_StopOnError)),
                                            101,
                                            false,
                                            EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }

                        // Reached when the loop found no FaultHandlersActivity child at all.
                        if (!bFoundFaultHandlersActivity)
                        {
                            valErrors.Add(
                                new ValidationError(
                                    string.Format(
                                        CultureInfo.CurrentCulture,
                                        Resources.VALERR_StopOnError,
                                        GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_StopOnError)),
                                    101,
                                    false,
                                    EnglishOnly.ActivityProp_StopOnError));
                        }

                    }
                }
            }
            return valErrors;
        }
    }
}
