/*
 * Checks a RoundNumber activity at design time, reporting errors for inputs that are neither valid
 * bindings nor literals of the right numeric kind. Each input is first checked as a binding, and
 * only its text is tested as a decimal or an Int32. The stop-on-error setting is checked last.
 */
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions
{
    public class RoundNumberValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RoundNumber dTestActivity = obj as RoundNumber;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Checks run only for a RoundNumber that sits under a parent; otherwise an empty
            // collection is returned.
            if (dTestActivity != null && dTestActivity.Parent != null)
            {
                // The literal decimal check runs only when ValidateObjectBindings returns false
                // for this property.
                if (!LocalUtilities.ValidateObjectBindings(dTestActivity, RoundNumber.InputNumberProperty, dTestActivity.InputNumber, ref validationErrors))
                    LocalUtilities.ValidateStringAsDecimal(dTestActivity, RoundNumber.InputNumberProperty, dTestActivity.InputNumber.ToString(), ref validationErrors);

                // The same pattern applies to the decimal-places input, whose text must parse as
                // an Int32 to match the conversion in Execute.
                if (!LocalUtilities.ValidateObjectBindings(dTestActivity, RoundNumber.NumberofDecimalPlacesProperty, dTestActivity.NumberofDecimalPlaces, ref validationErrors))
                    LocalUtilities.ValidateStringAsInt32(dTestActivity, RoundNumber.NumberofDecimalPlacesProperty, dTestActivity.NumberofDecimalPlaces.ToString(), ref validationErrors);

                LocalUtilities.ValidateStopOnError(dTestActivity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
