/*
 * Design-time validators for the GetGPO and BackupGPO activities that apply the same set of checks
 * to each activity's own dependency properties. Each validates only when the object is the
 * expected type and already has a parent; otherwise it returns an empty collection. The checks are
 * that GPMC is installed, the domain bindings, the format of a literal GUID, that GUID and name
 * bindings are still supported, and the stop-on-error setting. Every helper appends to one error
 * collection passed by ref.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    using System;
    using Obrotro.WorkflowStudio.Common;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    using Obrotro.WorkflowStudio;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

    /// <summary>
    /// Validates GetGPO; its property-by-property checks match BackupGPOValidator, but against
    /// GetGPO's properties.
    /// </summary>
    public class GetGPOValidator : ActivityValidator
    {
        /// <summary>
        /// Validate the activity
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetGPO activity = obj as GetGPO;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An activity with no parent, for example one not yet placed in a workflow, is not
            // validated and yields no errors.
            if (activity != null && activity.Parent != null)
            {
                GPOHelper.ValidateGPMCInstalled(ref errors);
                LocalUtilities.ValidateObjectBindings(activity, GetGPO.GPODomainProperty, activity.GPODomain, ref errors);

                // Ensure the GUID is valid
                String guid = activity.GPOGuid;
                // Only a non-empty literal GUID is format-checked; a value containing a binding
                // string is resolved later, so its format cannot be judged here.
                if ((null != guid) && (guid.Length > 0) && (!GlobalUtilities.StringContainsBindingString(guid)))
                {
                    LocalUtilities.ValidateStringAsGuid(activity, GetGPO.GPOGuidProperty, guid, ref errors);
                }

                // Ensure obsolete or missing bindings don't validate, as they'll fail at runtime
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetGPO.GPOGuidProperty))
                {
                    // Error number 101 is added as an error rather than a warning, and is tied to
                    // the property name so the designer can point at it.
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_BindingNoLongerSupported, ActivityUtilities.LocalUtilities.GetFriendlyName(activity, GetGPO.GPOGuidProperty)), 101, false, GetGPO.GPOGuidProperty.Name));
                }
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetGPO.GPONameProperty))
                {
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_BindingNoLongerSupported, ActivityUtilities.LocalUtilities.GetFriendlyName(activity, GetGPO.GPONameProperty)), 101, false, GetGPO.GPONameProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(activity, ref errors);

            }
            return errors;
        }
    }


    /// <summary>
    /// Validates BackupGPO; DestinationFolder, InputGPO and CreateDestinationFolder are not checked
    /// here, so their rules are enforced only when Execute runs.
    /// </summary>
    public class BackupGPOValidator : ActivityValidator
    {
        /// <summary>
        /// Validate the activity
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            BackupGPO activity = obj as BackupGPO;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                GPOHelper.ValidateGPMCInstalled(ref errors);
                LocalUtilities.ValidateObjectBindings(activity, BackupGPO.GPODomainProperty, activity.GPODomain, ref errors);

                // Ensure the GUID is valid
                String guid = activity.GPOGuid;
                // Same literal-only GUID format check as in GetGPOValidator, applied to
                // BackupGPO.GPOGuid.
                if ((null != guid) && (guid.Length > 0) && (!GlobalUtilities.StringContainsBindingString(guid)))
                {
                    LocalUtilities.ValidateStringAsGuid(activity, BackupGPO.GPOGuidProperty, guid, ref errors);
                }

                // Ensure obsolete or missing bindings don't validate, as they'll fail at runtime
                if (!GlobalUtilities.OptionalBindingValidates(activity, BackupGPO.GPOGuidProperty))
                {
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_BindingNoLongerSupported, ActivityUtilities.LocalUtilities.GetFriendlyName(activity, BackupGPO.GPOGuidProperty)), 101, false, BackupGPO.GPOGuidProperty.Name));
                }
                if (!GlobalUtilities.OptionalBindingValidates(activity, BackupGPO.GPONameProperty))
                {
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_BindingNoLongerSupported, ActivityUtilities.LocalUtilities.GetFriendlyName(activity, BackupGPO.GPONameProperty)), 101, false, BackupGPO.GPONameProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(activity, ref errors);

            }
            return errors;
        }
    }
}
