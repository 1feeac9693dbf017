/*
 * Describes the group node type: the constructor registers the tasks a group offers, IsCollection
 * marks a group as a container, and Type maps the type to WIGroupCmo. The static field initializer
 * builds the only instance and fills Tasks at that point. Every later use of Instance therefore
 * sees the same 16 task singletons.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Group;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    /// <summary>
    /// WI Group CMO Type defnition
    /// </summary>
    public class WIGroupCmoType : GroupCmoType
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIGroupCmoType()
        {
            // WISiteCmoType adds the same 16 task singletons in a different order. A group and a
            // single site therefore share these task objects, including any state a task keeps
            // between activations.
            this.Tasks.Add(SecureAccessView.Instance);
            this.Tasks.Add(SecureAccessViewLauncher.Instance);
            this.Tasks.Add(WITasks.WIClientDeployView.Instance);
            this.Tasks.Add(WITasks.WIAppDeployLauncher.Instance);
            this.Tasks.Add(WITasks.WIAGEURLTask.Instance);
            this.Tasks.Add(WITasks.WIClientDeployTask.Instance);
            this.Tasks.Add(WITasks.WIErrorLogTask.Instance);
            this.Tasks.Add(WITasks.WIManageFarmsTask.Instance);
            this.Tasks.Add(WIManageAuthTask.Instance);
            this.Tasks.Add(WITasks.WICustomAppearanceTask.Instance);
            this.Tasks.Add(WIWorkspaceCtrlTask.Instance);
            this.Tasks.Add(WITasks.WIClientConnectionTask.Instance);
            this.Tasks.Add(ExportSiteConfTask.Instance);
            this.Tasks.Add(ImportSiteConfTask.InstanceOther);
            this.Tasks.Add(WITasks.WIAppTypeTask.Instance);
            this.Tasks.Add(SecureAccessEditPropertiesTask.Instance);
        }
        #endregion

        #region Overrides of GroupCmoType
        /// <summary>
        /// True here and false in WISiteCmoType; this is the one behavioural difference between the
        /// two type classes shown.
        /// </summary>
        public override bool IsCollection
        {
            get
            {
                return true;
            }
        }

        public override Type Type
        {
            get
            {
                return typeof(WIGroupCmo);
            }
        }

        #endregion

        #region Static members ...
        /// <summary>
        /// Static WIGroupCmoType instance
        /// </summary>
        private static WIGroupCmoType s_instance = new WIGroupCmoType();

        internal static WIGroupCmoType Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
