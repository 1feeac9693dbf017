using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// CommandScript Properties Validator
    /// </summary>
    public class CommandScriptValidator : ActivityValidator
    {
        /// <summary>
        /// This method validates the inputs entered by the user
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Activity Reference
            CommandScript activityReference = obj as CommandScript;

            // Neither BatchFile nor CommandCode is checked here. With both blank, Execute writes
            // an empty script, or throws on Trim when CommandCode is null.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Check If There Is an Activity Object And That Index[0](The first activity) on the design surface is not the activity object (Exclude Error on "Search" Activity
            if (activityReference != null && activityReference.Parent != null)
            {
                // Commonly Used Property From an ActivityUtilities Library
                LocalUtilities.ValidateStopOnError(activityReference, ref validationErrors);
            }

            // Return All Validation Errors Back to the Design Surface UI
            return validationErrors;
        }
    }
}
