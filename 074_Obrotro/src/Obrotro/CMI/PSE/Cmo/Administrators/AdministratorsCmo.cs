/*
 * Represents the list of a farm's administrators as a CMO node: built from the farm with the
 * administrators icon and a localized description, identified by the farm name and shown under a
 * localized list name. IncludeTask decides which tasks the node offers.
 */
using System;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Farm.View;
using Obrotro.CMI.PSE.Cmo.Farm.Task;
using Obrotro.CMI.PSE.Cmo.Administrators.Task;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Administrators
{
    [Serializable]
    public class AdministratorsCmo : CmoBase
    {
        public AdministratorsCmo(
            FarmCmo farm)
            : base(farm, AdministratorsCmoType.Instance, IsTransientObject.No, IconId.Administrators,
                ResString.Get(PSESubsystem.FarmMgmt, "$ListAdminsDesc"))
        {
        }

        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier is built on each read from Farm.Name.
            get { return new AdministratorsCmoIdentifier(Farm.Name); }
        }

        [CmiDetailColumn(0, 120, "$AdminName")]
        public override string Name
        {
            get { return ResString.Get(PSESubsystem.FarmMgmt, "$ListAdmins"); }
        }

        /// <summary>
        /// A busy node offers no task at all, checked first. View is always offered; creating
        /// admins and editing permissions need the farm privilege
        /// CanObjectManageAndChangePermissions; any other task is offered.
        /// </summary>
        protected override bool IncludeTask(TaskBase task)
        {
            if (IsBusy)
            {
                return false;
            }
            if (task is AdminsViewTask)
            {
                //View is always enabled
                return true;
            }
            else if (task is NewAdminTask)
            {
                return Farm.CpsFarm.AdminPrivilege == PrivilegeType.CanObjectManageAndChangePermissions;
            }
            else if (task is PermissionsTask)
            {
                return Farm.CpsFarm.AdminPrivilege == PrivilegeType.CanObjectManageAndChangePermissions;
            }
            return true;
        }
    }
}
