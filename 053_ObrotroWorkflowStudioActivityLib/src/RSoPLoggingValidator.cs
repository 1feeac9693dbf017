/*
 * Validates an RSoPLogging activity at design time, collecting every problem into one
 * ValidationErrorCollection instead of stopping at the first. It requires GPMC and at least one of
 * computer or user settings in the report options, plus a non-empty Computer or User value for
 * each kind chosen. It also checks the destination folder binding and checks the create-folder
 * setting either as a binding or as a boolean, then checks the stop-on-error setting.
 */
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using WSActivity = System.Workflow.ComponentModel.Activity;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Resources;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using GPMGMTLib;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    public class RSoPLoggingValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RSoPLogging currentActivity = obj as RSoPLogging;
            ValidationErrorCollection results = new ValidationErrorCollection();
            if (currentActivity != null)
            {
                // An activity with no parent yields no errors at all, not even the GPMC check.
                if (currentActivity.Parent == null)
                {
                    return results;
                }

                GPOHelper.ValidateGPMCInstalled(ref results);

                // Example: with both flags false, only this error is added, because neither of the
                // two blocks below runs. Every ValidationError here uses error number 101, false
                // for isWarning (so it is an error), and the name of the offending property.
                if (!currentActivity.RSoPReportOptions.ComputerSettings && !currentActivity.RSoPReportOptions.UserSettings)
                {
                    results.Add(new ValidationError(string.Format(Resources.VALERR_RSoPReportOptions_1, Resources.ComputerSettings, Resources.UserSettings, Resources.PropName_ReportOptions),
                        101, false, EnglishOnly.Activity_Prop_RSoPReportOptions));
                }
                if (currentActivity.RSoPReportOptions.ComputerSettings)
                {
                    // A null value and a value whose ToString is empty both count as missing. This
                    // is tested only when computer settings are requested.
                    if (currentActivity.Computer == null || currentActivity.Computer.ToString().Length == 0)
                    {
                        results.Add(new ValidationError(string.Format(Resources.VALERR_ValProp1RequiresProp2, Resources.ComputerSettings, Resources.PropName_ReportOptions, Resources.PropName_Computer),
                            101, false, EnglishOnly.Activity_Prop_Computer));
                    }
                }
                if (currentActivity.RSoPReportOptions.UserSettings)
                {
                    // Independent of the computer check, so requesting both kinds with neither
                    // value set adds two errors.
                    if (currentActivity.User == null || currentActivity.User.ToString().Length == 0)
                    {
                        results.Add(new ValidationError(string.Format(Resources.VALERR_ValProp1RequiresProp2, Resources.UserSettings, Resources.PropName_ReportOptions, Resources.PropName_User),
                            101, false, EnglishOnly.Activity_Prop_User));
                    }
                }
                LocalUtilities.ValidateObjectBindings(
                    currentActivity, RSoPLogging.DestinationFolderProperty, currentActivity.DestinationFolder, ref results);

                // The boolean check is reached only when ValidateObjectBindings returns false. The
                // value is first turned into a string by ConvertObjectToString so it can be tested
                // as a boolean.
                if (!LocalUtilities.ValidateObjectBindings(
                    currentActivity, RSoPLogging.CreateDestinationFolderProperty, currentActivity.CreateDestinationFolder, ref results))
                {
                    LocalUtilities.ValidateStringAsBoolean(
                    currentActivity, RSoPLogging.CreateDestinationFolderProperty, LocalUtilities.ConvertObjectToString(currentActivity.CreateDestinationFolder), ref results);
                }

                // Runs last, after every property check, so its error follows the others in the
                // collection.
                LocalUtilities.ValidateStopOnError(currentActivity, ref results);
            }

            return results;
        }
    }
}
