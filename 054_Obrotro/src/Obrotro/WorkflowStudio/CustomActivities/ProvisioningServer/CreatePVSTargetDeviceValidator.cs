/*
 * Design-time validation for the create-target-device activity: once the activity sits inside a
 * parent, it checks six text properties, then the PVSConnection property, then the StopOnError
 * setting. Every failure is added to one collection instead of stopping at the first, and each
 * error carries the name of the property it belongs to, so the designer can mark that property.
 */
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    public class CreatePVSTargetDeviceValidator : ActivityValidator
    {
        /// <summary> 
        /// Responsible for Validating parametrs of CreatePVSTargetDevice class.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as-cast gives null for any other object type, and the check below turns that
            // into an empty result.
            CreatePVSTargetDevice activity = obj as CreatePVSTargetDevice;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An activity with no parent gets no checks at all, so an empty collection is
            // returned.
            if (activity != null && activity.Parent != null)
            {
                // Validate the input text strings
                if (!GlobalUtilities.StringValidates(activity, activity.CollectionName, CreatePVSTargetDevice.CollectionNameProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.CollectionNameProperty.Name)), 101, false, CreatePVSTargetDevice.CollectionNameProperty.Name));

                // Each mandatory check is independent, so an activity missing both MAC and name
                // gets two errors, each formatted with that property's display name, all with
                // error number 101 and isWarning false.
                if (!GlobalUtilities.StringValidates(activity, activity.DeviceMAC, CreatePVSTargetDevice.DeviceMACProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.DeviceMACProperty.Name)), 101, false, CreatePVSTargetDevice.DeviceMACProperty.Name));

                if (!GlobalUtilities.StringValidates(activity, activity.DeviceName, CreatePVSTargetDevice.DeviceNameProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.DeviceNameProperty.Name)), 101, false, CreatePVSTargetDevice.DeviceNameProperty.Name));

                if (!GlobalUtilities.StringValidates(activity, activity.SiteName, CreatePVSTargetDevice.SiteNameProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.SiteNameProperty.Name)), 101, false, CreatePVSTargetDevice.SiteNameProperty.Name));

                if (!GlobalUtilities.StringValidates(activity, activity.StoreName, CreatePVSTargetDevice.StoreNameProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.StoreNameProperty.Name)), 101, false, CreatePVSTargetDevice.StoreNameProperty.Name));

                // VDiskName is the last of the six mandatory strings; a new mandatory property
                // would follow the same pattern with its own dependency property.
                if (!GlobalUtilities.StringValidates(activity, activity.VDiskName, CreatePVSTargetDevice.VDiskNameProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, CreatePVSTargetDevice.VDiskNameProperty.Name)), 101, false, CreatePVSTargetDevice.VDiskNameProperty.Name));	
				
                #region Code to validate for PVSConnection field
                // Check that we have a dependent "ConnectToPVS" activity
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                    errors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection, 101, false, "PVSConnection"));
                else if (!GlobalUtilities.BindingValidates(activity, PVSActivityBase.PVSConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")), 101, true, "PVSConnection"));

                // This runs whatever the if/else-if above decided, where a missing ConnectToPVS
                // activity is an error but several of them with an unbound connection is only a
                // warning (isWarning true); so a missing connection activity and an invalid
                // binding string can both be reported.
                if (!GlobalUtilities.OptionalBindingValidates(activity, PVSActivityBase.PVSConnectionProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")), 101, false, "PVSConnection"));
                #endregion

                #region Code to validate StopOnError parameter
                // The collection is passed by ref so the shared helper adds its StopOnError errors
                // to this same result.
                LocalUtilities.ValidateStopOnError(activity, ref errors);
                #endregion
            }

            return errors;
        }
    }
}
