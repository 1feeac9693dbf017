/*
 * Validates a GetPVSTargetDevices activity in the designer, but only when it has a parent. It
 * reads whether each of seven lookup properties is set and checks how they combine. The
 * device-side group is CollectionID, DeviceID, DeviceMAC and DeviceName; the site-side group is
 * CollectionName, SiteID and SiteName. At least one property must be set, the groups must not be
 * mixed, at most one device-side property may be set, and CollectionName pairs with exactly one of
 * SiteName or SiteID. Connection and StopOnError checks follow. Every rule adds to one collection
 * without stopping, so a single property can collect several errors.
 */
#region Using Directives
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
#endregion

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    public class GetPVSTargetDevicesValidator : ActivityValidator
    {
        #region Overriden Validator

        /// <summary>
        /// Returns a new collection each call; only the more-than-one-connection error is flagged
        /// as a warning.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetPVSTargetDevices thisActivity = obj as GetPVSTargetDevices;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // An activity of another type, or one with no parent, gets an empty collection.
            if ((thisActivity != null) && (thisActivity.Parent != null))
            {
                //validate provided conditions
                bool CollectionIDAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.CollectionID, GetPVSTargetDevices.CollectionIDProperty);
                bool DeviceIDAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.DeviceID, GetPVSTargetDevices.DeviceIDProperty);
                bool DeviceMACAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.DeviceMAC, GetPVSTargetDevices.DeviceMACProperty);
                bool DeviceNameAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.DeviceName, GetPVSTargetDevices.DeviceNameProperty);
                bool SiteNameAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.SiteName, GetPVSTargetDevices.SiteNameProperty);
                bool SiteIDAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.SiteID, GetPVSTargetDevices.SiteIDProperty);
                bool CollectionNameAssigned = GlobalUtilities.StringValidates(thisActivity, thisActivity.CollectionName, GetPVSTargetDevices.CollectionNameProperty);



                //at least ONE of these properties must be set. If not, mark all conditions as invalid:
                if ((!CollectionIDAssigned) && (!DeviceIDAssigned) && (!DeviceMACAssigned) && (!DeviceNameAssigned) && (!SiteNameAssigned) && (!SiteIDAssigned) && (!CollectionNameAssigned))
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "CollectionID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceMAC"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceName"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "SiteName"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "SiteID"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "CollectionName"));
                }

                //device properties and site/collection properties cannot be combined. If they are, mark all conditions as invalid:
                if (CollectionIDAssigned || DeviceIDAssigned || DeviceMACAssigned || DeviceNameAssigned)
                {
                    if (CollectionNameAssigned || SiteIDAssigned || SiteNameAssigned)
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "CollectionID"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceID"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceMAC"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "DeviceName"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "SiteName"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "SiteID"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Collection_Device_Both), 101, false, "CollectionName"));

                    }
                }


                // Only one property is allowed. Add errors if more than one is set
                int SelectedProperty = 0;
                if (CollectionIDAssigned) { SelectedProperty++; };
                if (DeviceIDAssigned) { SelectedProperty++; };
                if (DeviceMACAssigned) { SelectedProperty++; };
                if (DeviceNameAssigned) { SelectedProperty++; };
                if (SelectedProperty > 1)
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_GetPVS_OnePropertyMandatory), 101, false, "CollectionID"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_GetPVS_OnePropertyMandatory), 101, false, "DeviceID"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_GetPVS_OnePropertyMandatory), 101, false, "DeviceMAC"));
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_GetPVS_OnePropertyMandatory), 101, false, "DeviceName"));
                }



                // Site name or Site ID mandatory when Collection name is set
                if (CollectionNameAssigned  && ! SiteIDAssigned && ! SiteNameAssigned)
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_SiteNamePropertyMandatory), 101, false, "SiteName"));
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_SiteNamePropertyMandatory), 101, false, "SiteID"));
                }

                // Setting both site properties is reported only when CollectionName is set;
                // without CollectionName, the rule below reports instead.
                if (CollectionNameAssigned)
                {
                    if (SiteNameAssigned)
                    {
                        if (SiteIDAssigned)
                        {
                            errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_SITENAME_ID_BOTH), 101, false, "SiteName"));
                            errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_SITENAME_ID_BOTH), 101, false, "SiteID"));
                        }
                    }
                }

                // Site name and Id 
                if (SiteIDAssigned || SiteNameAssigned)
                {
                    if (!CollectionNameAssigned)
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_SITENAME_ID_BUT_NO_COLLECTION), 101, false, "CollectionName"));
                    }
                }

                // With no ConnectToPVS activity available, the connection is mandatory. If one is
                // available but the property is unbound and more than one candidate exists, a
                // warning is added instead.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToPVS", typeof(PVSActivityBase)))
                {
                    errors.Add(new ValidationError(Properties.Resources.ERR_MandatoryConnection, 101, false, "PVSConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(thisActivity, PVSActivityBase.PVSConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToPVS", typeof(PVSActivityBase)))
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(thisActivity, "PVSConnection")), 101, true, "PVSConnection"));
                }
                // Runs independently of the branch above, so an invalid binding string can be
                // reported alongside either of those messages.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, PVSActivityBase.PVSConnectionProperty))
                {
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(thisActivity, "PVSConnection")), 101, false, "PVSConnection"));
                }
                // Runs last and appends to the same collection through the ref parameter.
                LocalUtilities.ValidateStopOnError(thisActivity, ref errors);


            }

            return errors;
        }

        #endregion

    }
}
