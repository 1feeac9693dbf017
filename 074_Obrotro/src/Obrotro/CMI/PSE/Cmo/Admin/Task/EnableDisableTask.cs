/*
 * Enables or disables the selected administrators through two shared instances that differ only in
 * their name and the flag they apply. When disabling, ExecuteTask first refuses if the selection
 * holds every enabled full administrator of the farm, using a selection-versus-COM count
 * comparison; enabling skips this check. It then applies the flag to each admin and notifies the
 * console of property changes. Any exception triggers a refresh of the first admin's farm view
 * before it is rethrown.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;

using MetaFrameCOM;

namespace Obrotro.CMI.PSE.Cmo.Admin.Task
{
    public class EnableDisableTask : BasicTaskBase
    {
        #region Implementation
        private const int FullAdminPermissionType = 3;
        /// <summary>
        /// True for the enable instance and false for the disable instance; fixed at construction.
        /// </summary>
        private bool m_isEnable;
        private static EnableDisableTask s_instanceEnable;
        private static EnableDisableTask s_instanceDisable;
        /// <summary>
        /// Passes a null confirmation string to the base.
        /// </summary>
        private EnableDisableTask(string name, string description, bool isEnable) :
            base(IsMultiSelectable.Yes, IsACommonTask.Yes, PSESubsystem.ADMIN, 
                name, description, null)
        {
            m_isEnable = isEnable;

            LocalizerSubsystem = PSESubsystem.ADMIN; 
            FailureErrorText = "$FailedWriteAdminText";
            FailureErrorTitle = "$FailedWriteAdminTitle";
        }
        #endregion
        #region Properties
        public bool IsEnable
        {
            get { return m_isEnable; }
        }
        /// <summary>
        /// Created on first access and reused; its true flag makes ExecuteTask skip the
        /// last-full-admin check.
        /// </summary>
        public static EnableDisableTask InstanceEnable
        {
            get 
            {
                if (s_instanceEnable == null)
                {
                    s_instanceEnable = new EnableDisableTask("$EnableTaskName", "", true);
                }
                return s_instanceEnable;
            }
        }
        /// <summary>
        /// Its false flag makes ExecuteTask run the last-full-admin check before disabling.
        /// </summary>
        public static EnableDisableTask InstanceDisable
        {
            get 
            {
                if (s_instanceDisable == null)
                {
                    s_instanceDisable = new EnableDisableTask("$DisableTaskName", "", false);
                }
                return s_instanceDisable;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Counts enabled full admins in the farm's live COM collection using the integer type and
        /// enabled values.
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
            try
            {
                // if disabling must not disable last enabled full administrator
                if (m_isEnable == false)
                {
                    CollectionOfICmo selectedAdmins = context.Cmos;
                    // Disabled or non-full admins in the selection add nothing, so a selection
                    // with none skips the COM query entirely.
                    int numEnabledFullAdmins = GetNumberOfEnabledFullAdministrators(selectedAdmins);
                    if (numEnabledFullAdmins > 0)
                    {
                        AdminCmo firstCmo = (AdminCmo)selectedAdmins[0];
                        FarmCmo farm = firstCmo.Farm;
                        using (ComMgr comMgr = new ComMgr())
                        {
                            ComAdministratorCollection configuredAdmins = farm.ComFactory.GetAdminsForFarm(comMgr);
                            // Example: the farm has 3 enabled full admins; disabling all 3 throws,
                            // while disabling 2 proceeds.
                            if (GetNumberOfEnabledFullAdministrators(configuredAdmins) == numEnabledFullAdmins)
                            {
                                throw new PseException(ResString.GetGlobal("$Exception_LastFullAdmin"));
                            }
                        }
                    }
                }

                foreach (ICmo cmo in context.Cmos)
                {
                    AdminCmo admin = (AdminCmo)cmo;
                    base.CurrentCmo = admin;
                    // Flags are applied one by one, so an exception leaves the earlier admins
                    // already changed.
                    admin.SetAdminEnabled(m_isEnable);
                }

                // Reached only when every admin was updated, and the notification covers the whole
                // selection.
                context.CMIExtension.NoteCmosChanged(context.Cmos, NotificationFlags.PropertyChanged | NotificationFlags.DescendantProperties);
            }
            catch (Exception)
            {
                // Refreshes the view of the first selected admin's farm, then rethrows the
                // original exception unchanged; context.Cmos[0] must exist here too.
                context.Framework.RefreshView(((AdminCmo)context.Cmos[0]).Farm, this);
                throw;
            }
        }
        #endregion
    }
}
