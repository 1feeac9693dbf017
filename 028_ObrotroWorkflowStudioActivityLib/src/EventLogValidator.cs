using System;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// EventLog Properties Validator
    /// </summary>
    public class EventLogValidator : ActivityValidator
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
            EventLog activityReference = obj as EventLog;

            // Returned empty when obj is not an EventLog or has no Parent, so none of the checks
            // below run in that case.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            //Check If There Is an Activity Object And That Index[0](The first activity) on the design surface is not the activity object (Exclude Error on "Search" Activity
            if (activityReference != null && activityReference.Parent != null)
            {

                // Check For Null EventMessage Property
                if (!GlobalUtilities.StringValidates(activityReference, activityReference.EventMessage, EventLog.EventMessageProperty))
                {
                    // EventMessage is only checked for being filled. EventID is checked as a
                    // binding first. Failing that, its string must parse as Int32, with 0 and
                    // 65535 passed to ValidateStringAsInt32 as the bounds.
                    validationErrors.Add(new ValidationError(Resources.VALERR_EventMessage, 101, false, EnglishOnly.Activity_Prop_EventMessage));
                }

                //For Bindable objects validate from them in their entirety and make sure the go to the correct value typeconverters
                if (!LocalUtilities.ValidateObjectBindings(activityReference, EventLog.EventIDProperty, activityReference.EventID, ref validationErrors))
                {
                    //If bindings return false value don't worry it is probably just a static value in whcih we take from it's user entry (activity property as a string value
                    LocalUtilities.ValidateStringAsInt32(activityReference, EventLog.EventIDProperty, activityReference.EventID.ToString(), 0, 65535, ref validationErrors);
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
