using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// ReadRegistry Properties Validator
    /// </summary>
    public class ReadRegistryValidator : ActivityValidator
    {
        #region Methods
        /// <summary>
        /// This method validates the inputs entered by the user
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Activity Reference
            ReadRegistry activityReference = obj as ReadRegistry;

            // Returned empty when obj is not a ReadRegistry or has no Parent, so none of the
            // checks below run in that case.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Check If There Is an Activity Object And That Index[0](The first activity) on the design surface is not the activity object (Exclude Error on "Search" Activity
            if (activityReference != null && activityReference.Parent != null)
            {
                // Check For Null RegistryKey Property
                if (!GlobalUtilities.StringValidates(activityReference, activityReference.RegistryKey, ReadRegistry.RegistryKeyProperty))
                {
                    // Error number 101 with false marks this as an error, not a warning. The last
                    // argument names the property.
                    validationErrors.Add(new ValidationError(Resources.VALERR_RegKey, 101, false, EnglishOnly.Activity_Prop_RegistryKey));
                }

                // Check For Null RegistryValue Property
                if (!GlobalUtilities.StringValidates(activityReference, activityReference.RegistryValue, ReadRegistry.RegistryValueProperty))
                {
                    // This runs independently of the RegistryKey check, so both errors can be
                    // reported at once.
                    validationErrors.Add(new ValidationError(Resources.VALERR_RegValue, 101, false, EnglishOnly.Activity_Prop_RegistryValue));
                }

                // Commonly Used Property From an ActivityUtilities Library
                LocalUtilities.ValidateStopOnError(activityReference, ref validationErrors);
            }

            // Return All Validation Errors Back to the Design Surface UI
            return validationErrors;
        }
        #endregion
    }
}
