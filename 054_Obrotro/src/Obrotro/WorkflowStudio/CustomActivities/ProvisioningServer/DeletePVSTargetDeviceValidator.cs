/*
 * Design-time validation for the delete-target-device activity: the device to delete must be
 * identified by exactly one of five inputs (CollectionID, DeviceID, DeviceMAC, DeviceName or
 * DeviceObject). After that, the PVSConnection and StopOnError settings are checked. DeviceObject
 * is judged first into a flag, and both the none-supplied test and the count of supplied inputs
 * reuse that flag. Failures are gathered into one collection rather than stopping at the first.
 */
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    public class DeletePVSTargetDeviceValidator : ActivityValidator
    {
        /// <summary> 
        /// Responsible for Validating parametrs of DeletePVSTargetDevice class
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Objects of another type become null here, and together with parentless activities
            // they skip every check and get an empty collection.
            DeletePVSTargetDevice activity = obj as DeletePVSTargetDevice;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                #region Validation of input properties
                // Set when DeviceObject counts as supplied: either its property binding validates,
                // or it holds a value whose ToString is non-empty.
                bool DeviceObjectBindValidated = false;

                if (GlobalUtilities.BindingValidates(activity, DeletePVSTargetDevice.DeviceObjectProperty))
                    DeviceObjectBindValidated = true;
                else if (activity.DeviceObject != null && !string.IsNullOrEmpty(activity.DeviceObject.ToString()))
                    DeviceObjectBindValidated = true;
                else if (activity.DeviceObject != null && GlobalUtilities.StringContainsBindingString(activity.DeviceObject.ToString()))
                    DeviceObjectBindValidated = true;

                // Taken only when none of the five identifiers is supplied. An error with the same
                // message is then tagged on each of the five properties, so every candidate is
                // marked in the designer.
                if (!(DeviceObjectBindValidated)
                    && !GlobalUtilities.StringValidates(activity, activity.CollectionID, DeletePVSTargetDevice.CollectionIDProperty)
                    && !GlobalUtilities.StringValidates(activity, activity.DeviceID, DeletePVSTargetDevice.DeviceIDProperty)
                    && !GlobalUtilities.StringValidates(activity, activity.DeviceMAC, DeletePVSTargetDevice.DeviceMACProperty)
                    && !GlobalUtilities.StringValidates(activity, activity.DeviceName, DeletePVSTargetDevice.DeviceNameProperty))
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "CollectionID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceMAC"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceName"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceObject"));
                }

                // Counts the identifiers supplied. For example, DeviceID and DeviceMAC both set
                // gives cnt 2, and the block below flags all five properties; exactly one gives
                // cnt 1, and neither block adds anything. A count of 0 matches the negated checks
                // of the block above, which has already reported it.
                int cnt = 0;

                if (GlobalUtilities.StringValidates(activity, activity.CollectionID, DeletePVSTargetDevice.CollectionIDProperty))
                    cnt++;
                if (GlobalUtilities.StringValidates(activity, activity.DeviceID, DeletePVSTargetDevice.DeviceIDProperty))
                    cnt++;
                if (GlobalUtilities.StringValidates(activity, activity.DeviceMAC, DeletePVSTargetDevice.DeviceMACProperty))
                    cnt++;
                if (GlobalUtilities.StringValidates(activity, activity.DeviceName, DeletePVSTargetDevice.DeviceNameProperty))
                    cnt++;
                if (DeviceObjectBindValidated)
                    cnt++;

                if (cnt > 1)
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceObject"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "CollectionID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceMAC"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_DeletePVS_OnePropertyMandatory), 101, false, "DeviceName"));
                }
                #endregion
                
                #region Code to validate for PVSConnection field
                // Check that we have a dependent "ConnectToPVS" activity
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                    errors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection, 101, false, "PVSConnection"));
                else if (!GlobalUtilities.BindingValidates(activity, PVSActivityBase.PVSConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")), 101, true, "PVSConnection"));

                // Runs regardless of the if/else-if above, which adds an error when no
                // ConnectToPVS activity is found and only a warning when several exist and the
                // connection is not bound.
                if (!GlobalUtilities.OptionalBindingValidates(activity, PVSActivityBase.PVSConnectionProperty))
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")), 101, false, "PVSConnection"));
                #endregion
			
				#region Code to validate StopOnError parameter
                // The shared helper appends its StopOnError errors to this same collection, after
                // the identifier and connection errors.
                LocalUtilities.ValidateStopOnError(activity, ref errors);
                #endregion
            }

            // One property can carry several entries, for instance a missing connection activity
            // and an invalid binding string both reported on PVSConnection.
            return errors;
        }
        
    }
}
