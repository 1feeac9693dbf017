/*
 * Deletes the administrators selected in the console, and refuses when the deletion would remove
 * every enabled full administrator of the farm. ExecuteTask counts enabled full admins in the
 * selection. Only when that count is non-zero does it query the farm's configured admins over COM
 * and compare the two counts. Each selected admin is then deleted in order, and a finally block
 * reports the admins actually deleted as descendant deletions.
 */
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;

using MetaFrameCOM;

namespace Obrotro.CMI.PSE.Cmo.Admin.Task
{
    public class DeleteTask : BasicTaskBase
    {
        #region Implementation
        /// <summary>
        /// Value that the COM admin type is compared against when counting farm-side full admins.
        /// </summary>
        private const int FullAdminPermissionType = 3;
        private static DeleteTask s_instance;
        private DeleteTask() :
            base(IsMultiSelectable.Yes, IsACommonTask.Yes, PSESubsystem.ADMIN, 
                "$DeleteTaskName", "$DeleteTaskDesc", "$ConfirmDelete")
        {
            LocalizerSubsystem = PSESubsystem.ADMIN;
            FailureErrorText = "$FailedRemoveAdminText";
            FailureErrorTitle = "$FailedRemoveAdminTitle";
        }
        #endregion
        #region Properties
        public static DeleteTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DeleteTask();
                }
                return s_instance;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Counts over the live COM collection, where both the type and the enabled flag are read
        /// as integers.
        /// </summary>
        private static int GetNumberOfEnabledFullAdministrators(ComAdministratorCollection administrators)
        {
            int numEnabledFullAdmins = 0;
            foreach (IMetaFrameAdministrator4 administrator in administrators)
            {
                if ((int)administrator.AdminType == FullAdminPermissionType && administrator.Enable == 1)
                    numEnabledFullAdmins += 1;
            }

            return numEnabledFullAdmins;
        }
        /// <summary>
        /// Counts over the selection using the typed AdminCmo properties; every item must be an
        /// AdminCmo or the cast throws.
        /// </summary>
        private static int GetNumberOfEnabledFullAdministrators(CollectionOfICmo administrators)
        {
            int numEnabledFullAdmins = 0;
            foreach (ICmo admin in administrators)
            {
                AdminCmo a = (AdminCmo)admin;
                if (a.PermissionType == Obrotro.CpsSdk.Common.PrivilegeType.FullAdministrator &&
                    a.Enabled == true)
                {
                    numEnabledFullAdmins += 1;
                }
            }
            return numEnabledFullAdmins;
        }
        protected override void ExecuteTask(ActivateContext context)
        {
            CollectionOfICmo deletedCmos = new CollectionOfICmo();
            try
            {
                CollectionOfICmo selectedAdmins = context.Cmos;
                int numEnabledFullAdmins = GetNumberOfEnabledFullAdministrators(selectedAdmins);
                if (numEnabledFullAdmins > 0)
                {
                    AdminCmo firstCmo = (AdminCmo)selectedAdmins[0];
                    FarmCmo farm = firstCmo.Farm;
                    using (ComMgr comMgr = new ComMgr())
                    {
                        ComAdministratorCollection configuredAdmins = farm.ComFactory.GetAdminsForFarm(comMgr);
                        // Equal counts mean the selection holds all enabled full admins. Example:
                        // the farm has 2 and both are selected, so it throws, while selecting 1 of
                        // the 2 proceeds. Only counts are compared, not identities.
                        if (GetNumberOfEnabledFullAdministrators(configuredAdmins) == numEnabledFullAdmins)
                        {
                            throw new PseException(ResString.GetGlobal("$Exception_LastFullAdmin"));
                        }
                    }
                }

                foreach (ICmo cmo in selectedAdmins)
                {
                    AdminCmo admin = (AdminCmo)cmo;
                    // Updated before Delete, so CurrentCmo holds the admin whose Delete was last
                    // attempted if that call throws.
                    base.CurrentCmo = admin;
                    admin.Delete();
                    deletedCmos.Add(admin);
                }
            }
            finally
            {
                // Runs even on failure and reports only admins deleted before the exception; if
                // the last-admin check throws, the reported collection is empty.
                context.CMIExtension.NoteCmosChanged(deletedCmos, NotificationFlags.DescendantDeleted);
            }
        }
        #endregion
    }
}
