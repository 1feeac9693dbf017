/*
 * Design-time validator for CreateGroup. It reports a missing container, group name or pre-Windows
 * 2000 name, and a group name or pre-Windows 2000 name longer than 64 characters. The shared
 * stop-on-error check then runs on the same collection.
 */
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class CreateGroupValidator : ActivityValidator
    {
        /// <summary>
        /// Checks run only for a CreateGroup that has a parent. Anything else returns an empty
        /// collection. Each error uses number 101, is not a warning and is tied to its property
        /// name, so the designer marks that property.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateGroup activity = obj as CreateGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                if (!GlobalUtilities.StringValidates(activity, activity.TargetOU, CreateGroup.TargetOUProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_TargetADContainer), 101, false, EnglishOnly.Activity_Prop_TargetOU));
                }

                if (!GlobalUtilities.StringValidates(activity, activity.GroupName, CreateGroup.GroupNameProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_GroupName), 101, false, EnglishOnly.Activity_Prop_GroupName));
                }

                if (!GlobalUtilities.StringValidates(activity, activity.SAMName, CreateGroup.SAMNameProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_GroupNamepre_Windows2000), 101, false, EnglishOnly.Activity_Prop_SAMName));
                }

                // The length check is skipped when the property is bound or its text contains a
                // binding string, because the real length is known only at run time. Execute
                // checks it again then.
                if (!activity.IsBindingSet(CreateGroup.GroupNameProperty) &&
                    activity.GroupName != null &&
                    !GlobalUtilities.StringContainsBindingString(activity.GroupName) &&
                    (activity.GroupName.Length > 64))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyExceedsMaxLength,
                        Resources.PropName_GroupName, 64), 101, false, EnglishOnly.Activity_Prop_GroupName));
                }
                if (!activity.IsBindingSet(CreateGroup.SAMNameProperty) &&
                    activity.SAMName != null &&
                    !GlobalUtilities.StringContainsBindingString(activity.SAMName) &&
                    (activity.SAMName.Length > 64))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyExceedsMaxLength,
                        Resources.PropName_GroupNamepre_Windows2000, 64), 101, false, EnglishOnly.Activity_Prop_SAMName));
                }
                // The collection is passed by ref, so the shared helper can add to or replace it
                // after the checks above.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
