/*
 * Describes the single-site node type: the constructor registers the tasks a site offers, and
 * IsCollection reports a leaf. Type maps to WISiteCmo, and LocalisedName loads the type name from
 * the CMO_ resources. The static field creates the only instance, which Instance exposes.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.WITasks;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    /// <summary>
    /// WI Site CMO Type defnition
    /// </summary>
    public class WISiteCmoType : SiteCmoType
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WISiteCmoType()
        {
            // Registers the same 16 task instances as WIGroupCmoType, but in a different order:
            // WIAGEURLTask comes after WIWorkspaceCtrlTask, and WIManageAuthTask comes before
            // WIManageFarmsTask.
            this.Tasks.Add(SecureAccessView.Instance);
            this.Tasks.Add(SecureAccessViewLauncher.Instance);
            this.Tasks.Add(WITasks.WIClientDeployView.Instance);
            this.Tasks.Add(WITasks.WIAppDeployLauncher.Instance);
            this.Tasks.Add(WITasks.WIClientDeployTask.Instance);
            this.Tasks.Add(WITasks.WIErrorLogTask.Instance);
            this.Tasks.Add(WIManageAuthTask.Instance);
            this.Tasks.Add(WITasks.WIManageFarmsTask.Instance);
            this.Tasks.Add(WITasks.WICustomAppearanceTask.Instance);
            this.Tasks.Add(WIWorkspaceCtrlTask.Instance);
            this.Tasks.Add(WITasks.WIAGEURLTask.Instance);
            this.Tasks.Add(WITasks.WIClientConnectionTask.Instance);
            this.Tasks.Add(ExportSiteConfTask.Instance);
            this.Tasks.Add(ImportSiteConfTask.InstanceOther);
            this.Tasks.Add(WITasks.WIAppTypeTask.Instance);
            this.Tasks.Add(SecureAccessEditPropertiesTask.Instance);
        }
        #endregion

        /// <summary>
        /// A site node is not a collection, in contrast to WIGroupCmoType, which returns true.
        /// </summary>
        public override bool IsCollection
        {
            get
            {
                return false;
            }
        }

        public override Type Type
        {
            get
            {
                return typeof(WISiteCmo);
            }
        }

        public override string LocalisedName
        {
            get
            {
                // Loaded on every read; this class caches nothing.
                return Localizer.Load("CMO_", "$WISite_TypeName");
            }
        }

        /// <summary>
        /// Static WISiteCmoType instance
        /// </summary>
        private static WISiteCmoType s_instance = new WISiteCmoType();

        internal static WISiteCmoType Instance
        {
            get
            {
                return (s_instance);
            }
        }
    }
}
