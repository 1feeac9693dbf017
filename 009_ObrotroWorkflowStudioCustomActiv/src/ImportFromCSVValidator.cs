/*
 * Checks an ImportFromCSV activity at design time and returns its problems as a
 * ValidationErrorCollection. An activity with no parent, or an object of another type, gets an
 * empty collection. For a parented activity, InputFile must have a value, and a literal (unbound)
 * value must end in the CSV extension constant. When StopOnError is off, the activity also needs a
 * fault handler child that holds at least one activity. Every error uses number 101, is an error
 * rather than a warning, and names the property it concerns.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    #region

    using System;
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
    public class ImportFromCSVValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // obj arrives untyped, so the as-cast gives null for any other activity type, and the
            // next test treats that the same as a parentless activity.
            ImportFromCSV vActivity = obj as ImportFromCSV;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            if (vActivity != null && vActivity.Parent != null)
            {

                // StringValidates receives both the value and its dependency property, so a
                // binding can count as well as a literal. The extension test below runs only when
                // this check passes.
                if (!vActivity.StringValidates(vActivity.InputFile, ImportFromCSV.InputFileProperty))
                {
                    valErrors.Add(
                        new ValidationError(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.VALERR_ImportFromCSV_InputFileRequired,
                                GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_InputFile)),
                            101,
                            false,
                            EnglishOnly.ActivityProp_InputFile));
                }
                else if (!vActivity.IsBindingSet(ImportFromCSV.InputFileProperty) && (0 != string.Compare(Path.GetExtension(vActivity.InputFile), EnglishOnly.CSV_FILE_EXTENSION, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // Reached when InputFile is present, not bound, and its extension differs from
                    // the CSV constant under a case-insensitive current-culture comparison. For
                    // example, "input.txt" gives ".txt", and a name with no extension gives an
                    // empty string; both fail here.
                    valErrors.Add(
                        new ValidationError(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.VALERR_ImportFromCSV_InputFileWrongExtension,
                                GlobalUtilities.GetPropertyDisplayName(vActivity, EnglishOnly.ActivityProp_InputFile)),
                            101,
                            false,
                            EnglishOnly.ActivityProp_InputFile));
                }

                // validates StopOnError.
                if (!vActivity.StopOnError)
                {
                    // When StopOnError is false, a FaultHandlersActivity child that contains
                    // activities is required. If Activities is null, no StopOnError error is added
                    // at all.
                    bool bFoundFaultHandlersActivity = false;
                    if (null != vActivity.Activities)
                    {
                        for (int i = 0; (i < vActivity.Activities.Count) && (!bFoundFaultHandlersActivity); i++)
                        {
                            // if not yet found a FaultHandlersActivity then check to see if this child is one
                            if (vActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                // The type test is exact, so a subclass of FaultHandlersActivity
                                // does not count. Setting the flag also ends the loop, so only the
                                // first match is examined.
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

                        // Having no fault handler child at all produces the same message as having
                        // an empty one.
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
