using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// Validates the WindowsScript activity
    /// </summary>
    public class WindowsScriptValidator : ActivityValidator
    {
        /// <summary>
        /// Reports an error when neither or both of ScriptFile and EmbeddedScript are given. Each
        /// case is added to both properties so either field shows it.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Rule validation
            WindowsScript scriptActivity = obj as WindowsScript;
            // Always returns a collection; it stays empty when obj is not a WindowsScript or has
            // no parent.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Do not warn the user if we are work in the toolbox (for instance, we don't want a warning every time we drop 
            // a new activity onto the workflow designer)
            if (scriptActivity != null && scriptActivity.Parent != null)
            {
                // Validation to ensure that there is either a script file or embedded script
                if (GlobalUtilities.StringValidates(scriptActivity, scriptActivity.ScriptFile, WindowsScript.ScriptFileProperty) == false &&
                   GlobalUtilities.StringValidates(scriptActivity, scriptActivity.EmbeddedScript, WindowsScript.EmbeddedScriptProperty) == false)
                {
                    // Think it makes sense to put validation errors on both properties
                    validationErrors.Add(new ValidationError(Resources.VALERR_ScriptFileOrEmbeddedScript, 101, false, EnglishOnly.Activity_Prop_ScriptFile));
                    // The false argument marks this as an error rather than a warning; 101 is
                    // shared by every check in this file.
                    validationErrors.Add(new ValidationError(Resources.VALERR_ScriptFileOrEmbeddedScript, 101, false, EnglishOnly.Activity_Prop_EmbeddedScript));
                }
                else if (GlobalUtilities.StringValidates(scriptActivity, scriptActivity.ScriptFile, WindowsScript.ScriptFileProperty) == true &&
                    GlobalUtilities.StringValidates(scriptActivity, scriptActivity.EmbeddedScript, WindowsScript.EmbeddedScriptProperty) == true)
                {
                    // No need for both to be entered. Raise an error
                    validationErrors.Add(new ValidationError(Resources.VALERR_ScriptFileAndEmbeddedScript, 101, false, EnglishOnly.Activity_Prop_ScriptFile));
                    validationErrors.Add(new ValidationError(Resources.VALERR_ScriptFileAndEmbeddedScript, 101, false, EnglishOnly.Activity_Prop_EmbeddedScript));
                }

                // Validation on StopOnError property
                LocalUtilities.ValidateStopOnError(scriptActivity, ref validationErrors);
            }

            // Finally, return the error collection
            return validationErrors;
        }
    }

    /// <summary>
    /// Validates the PerformanceCounter activity
    /// </summary>
    public class PerformanceCounterValidator : ActivityValidator
    {
        /// <summary>
        /// The object and counter are required unless bound. The instance is required only when the
        /// chosen object reports at least one instance.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Rule validation
            PerformanceCounter counterActivity = obj as PerformanceCounter;
            // As above, activities without a parent get no errors.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Do not warn the user if we are work in the toolbox (for instance, we don't want a warning every time we drop 
            // a new activity onto the workflow designer)
            if (counterActivity != null && counterActivity.Parent != null)
            {
                // Validation checks for the CounterObject property
                if (!counterActivity.IsBindingSet(PerformanceCounter.CounterObjectProperty))
                {
                    // A bound property is skipped because its value is known only at run time.
                    if (counterActivity.CounterObject == null || counterActivity.CounterObject.Length == 0)
                    {
                        validationErrors.Add(new ValidationError(Resources.VALERR_CounterObject, 101, false, EnglishOnly.Activity_Prop_CounterObject));
                    }
                }

                // Validation checks for the CounterCounter property
                if (!counterActivity.IsBindingSet(PerformanceCounter.CounterCounterProperty))
                {
                    if (counterActivity.CounterCounter == null || counterActivity.CounterCounter.Length == 0)
                    {
                        validationErrors.Add(new ValidationError(Resources.VALERR_CounterCounter, 101, false, EnglishOnly.Activity_Prop_CounterCounter));
                    }
                }

                // Instance, while optional, if it exists in the drop-down list, we need an entry here
                if (counterActivity.CounterObject != null && counterActivity.CounterObject.Length > 0 && counterActivity.CountInstances(counterActivity.CounterObject.ToString()) > 0)
                {
                    // Validation checks for the CounterInstance property
                    if (!counterActivity.IsBindingSet(PerformanceCounter.CounterInstanceProperty))
                    {
                        // Reached only when CountInstances returned more than zero for the entered
                        // object. A bound instance is not checked.
                        if (counterActivity.CounterInstance == null || counterActivity.CounterInstance.Length == 0)
                        {
                            validationErrors.Add(new ValidationError(Resources.VALERR_CounterInstance, 101, false, EnglishOnly.Activity_Prop_CounterInstance));
                        }
                    }
                }

                // Common: validation on StopOnError property
                LocalUtilities.ValidateStopOnError(counterActivity, ref validationErrors);
            }

            // Finally, return the error collection
            return validationErrors;
        }
    }
}
