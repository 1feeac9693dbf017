/*
 * Design-time checks for a SortObject. Input must be bound, and the binding must be valid.
 * SortProperty must be set whenever the bound data's type exposes properties. Unique and
 * CaseSensitive, when present, must read as booleans. With StopOnError off, a fault handler child
 * holding activities is required. Property names come from PSHelper.GetPropertiesOfList, which
 * follows Input back through other SortObject and WhereObject activities to the data source.
 * Parentless activities and objects of other types yield an empty collection.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    #region

    using System.Collections.Generic;
    using System.Globalization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.User;

    #endregion

    /// <summary>
    ///     Activity Validator
    /// </summary>
    public class SortObjectValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            SortObject vActivity = obj as SortObject;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            if (vActivity != null && vActivity.Parent != null)
            {
                // An unbound Input is reported on its own; the validity test below runs only when
                // a binding exists.
                if (!vActivity.IsBindingSet(PSActivityBase.InputProperty))
                {
                    valErrors.Add(
                        new ValidationError(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.VALERR_SortObject_InputRequired,
                                GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_Input)),
                                        101,
                                        false,
                                        EnglishOnly.ActivityProp_Input));
                }
                else if (!vActivity.IsValidBinding(PSActivityBase.InputProperty))
                {
                    // Reached when a binding is set but IsValidBinding rejects it.
                    valErrors.Add(
                        new ValidationError(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.VALERR_BadBinding,
                                GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_Input)),
                            101,
                            false,
                            EnglishOnly.ActivityProp_Input));
                }

                // validate the sortproperty name. Since this is a string but must be one of the variable names given
                // by the input property, a special binding must be made
                vActivity.validating = true;
                // validating stays true while the names are gathered and SortProperty is checked,
                // and it is cleared straight after, so both calls see it set.
                List<string> fullList = new List<string>();
                // Only the filled list is used here; the returned type is discarded. The list
                // comes back empty when Input is unbound or its source cannot be resolved.
                PSHelper.GetPropertiesOfList(vActivity, PSActivityBase.InputProperty, ref fullList);
                // With no known property names, for example an unbound Input or a type with no
                // public properties, SortProperty is not required.
                if (fullList.Count > 0)
                {
                    // SortProperty must pass StringValidates, which accepts a literal value or a
                    // binding on SortPropertyProperty.
                    if (!vActivity.StringValidates(vActivity.SortProperty, SortObject.SortPropertyProperty))
                    {
                        valErrors.Add(
                            new ValidationError(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    Resources.VALERR_SortObject_SortPropRequired,
                                    GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_SortProperty)),
                                101,
                                false,
                                EnglishOnly.ActivityProp_SortProperty));
                    }
                }

                vActivity.validating = false;
                // Null means unset and is skipped. Any other value is judged by its string form,
                // so a value whose ToString is not boolean text fails.
                if (vActivity.Unique != null)
                {
                    if (!GlobalUtilities.BooleanValidates(vActivity.Unique.ToString()))
                    {
                        valErrors.Add(
                            new ValidationError(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    Resources.VALERR_BAD_BOOL,
                                    GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_Unique)),
                                101,
                                false,
                                EnglishOnly.ActivityProp_Unique));
                    }
                }

                // Follows the same rule as Unique: skipped when null, otherwise judged by its
                // string form.
                if (vActivity.CaseSensitive != null)
                {
                    if (!GlobalUtilities.BooleanValidates(vActivity.CaseSensitive.ToString()))
                    {
                        valErrors.Add(
                            new ValidationError(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    Resources.VALERR_BAD_BOOL,
                                    GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_CaseSensitive)),
                                101,
                                false,
                                EnglishOnly.ActivityProp_CaseSensitive));
                    }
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

            // May hold several errors for different properties; it is empty when every check
            // passes.
            return valErrors;
        }
    }
}
