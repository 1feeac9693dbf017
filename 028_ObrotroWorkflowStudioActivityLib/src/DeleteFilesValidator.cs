using System;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// DeleteFiles Properties Validator
    /// </summary>
    public class DeleteFilesValidator : ActivityValidator
    {
        /// <summary>
        /// This method validates the inputs entered by the user
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Activity reference
            DeleteFiles activityReference = obj as DeleteFiles;

            // Returned empty when obj is not a DeleteFiles or has no Parent. In that case none of
            // the checks below run, including ValidateStopOnError.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Check If There Is an Activity Object And That Index[0](The first activity) on the design surface is not the activity object (Exclude Error on "Search" Activity
            if (activityReference != null && activityReference.Parent != null)
            {
                // Check For Null Sorce Directory Property
                if (!GlobalUtilities.StringValidates(activityReference, activityReference.SourceDirectory, DeleteFiles.SourceDirectoryProperty))
                {
                    // Every check here uses error number 101. Passing false makes it an error
                    // rather than a warning, and the last argument names the property the designer
                    // points at.
                    validationErrors.Add(new ValidationError(Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceDirectory));
                }

                //For Bindable objects validate from them in their entirety and make sure the go to the correct value typeconverters
                if (!LocalUtilities.ValidateObjectBindings(activityReference, DeleteFiles.IncludeSubDirectoriesProperty, activityReference.IncludeSubDirectories, ref validationErrors))
                {
                    //If bindings return false value don't worry it is probably just a static value in whcih we take from it's user entry (activity property as a string value
                    LocalUtilities.ValidateStringAsBoolean(activityReference, DeleteFiles.IncludeSubDirectoriesProperty, activityReference.IncludeSubDirectories.ToString(), ref validationErrors);
                }

                // Check For Null FileName Property
                if (!GlobalUtilities.StringValidates(activityReference, activityReference.FileName, CopyFiles.FileNameProperty))
                {
                    // FileName is checked only as a whole; the ':'-separated masks are not checked
                    // one by one. Each flag is checked as a binding first, and only when that
                    // returns false as a string that must parse as a boolean.
                    validationErrors.Add(new ValidationError(Resources.VALERR_FileName, 101, false, EnglishOnly.Activity_Prop_FileName));
                }

                //For Bindable objects validate from them in their entirety and make sure the go to the correct value typeconverters
                if (!LocalUtilities.ValidateObjectBindings(activityReference, DeleteFiles.StopDeleteOnExceptionProperty, activityReference.StopDeleteOnException, ref validationErrors))
                {
                    //If bindings return false value don't worry it is probably just a static value in whcih we take from it's user entry (activity property as a string value
                    LocalUtilities.ValidateStringAsBoolean(activityReference, DeleteFiles.StopDeleteOnExceptionProperty, activityReference.StopDeleteOnException.ToString(), ref validationErrors);
                }

                //For Bindable objects validate from them in their entirety and make sure the go to the correct value typeconverters
                if (!LocalUtilities.ValidateObjectBindings(activityReference, DeleteFiles.DeleteReadOnlyFilesProperty, activityReference.DeleteReadOnlyFiles, ref validationErrors))
                {
                    //If bindings return false value don't worry it is probably just a static value in whcih we take from it's user entry (activity property as a string value
                    LocalUtilities.ValidateStringAsBoolean(activityReference, DeleteFiles.DeleteReadOnlyFilesProperty, activityReference.DeleteReadOnlyFiles.ToString(), ref validationErrors);
                }

                // Commonly Used Property From an ActivityUtilities Library
                LocalUtilities.ValidateStopOnError(activityReference, ref validationErrors);
            }

            // Return All Validation Errors Back to the Design Surface UI
            return validationErrors;
        }
    }
}
