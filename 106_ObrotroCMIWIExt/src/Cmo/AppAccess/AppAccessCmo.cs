/*
 * Represents the application-access node in the console tree and answers its detail columns,
 * alerts and context tasks from a shared DiscoveryController and WIExtension. Construction stores
 * both, then builds a base task list once and three discovery alerts. Raise and clear calls change
 * an alert's state under a lock and notify the framework through the extension. Each read of Tasks
 * rebuilds the task list: it adds group-creation tasks for site types that have ungrouped remote
 * sites, and delete or upgrade tasks from the remote configurables under the web interface tree
 * node. AppAccessCmoType is the singleton type object that lists every task this node can offer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.AppAccess.Task;
using Obrotro.CMI.WIExt.Cmo.LocalSiteTasks;
using Obrotro.CMI.WIExt.Cmo.MCMTasks;
using Obrotro.CMI.WIExt.Cmo.PNATasks;
using Obrotro.CMI.WIExt.Cmo.WITasks;
using Obrotro.CMI.WIExt.Discovery;
using Obrotro.CMI.WIExt.Resources;

using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo.Alert;


namespace Obrotro.CMI.WIExt.Cmo.AppAccess
{
    public class AppAccessCmo : ICmo2
    {
        /// <summary>
        /// Used for framework change notifications and for the tree lookup in Tasks, so Tasks needs
        /// it to be set before it is read.
        /// </summary>
        private WIExtension m_Extension = null;
        /// <summary>
        /// Only read and written through the AlarmState property; raising or clearing a discovery
        /// alert changes the alert's state, not this field.
        /// </summary>
        private AlarmState m_alarmState = AlarmState.None;

        /// <summary>
        /// Null means the base task list has not been built yet; once built it is the starting
        /// point of every Tasks result.
        /// </summary>
        private CollectionOfICmiTask m_LocalSiteTasks = null;
        private object m_frameworkObject = null;
        DiscoveryController m_DiscoveryController = null;

        /// <summary>
        /// Each alert is built with this node as two of its constructor arguments, and all three
        /// are replaced whenever the Extension property is set.
        /// </summary>
        private DiscoveryMiscAlert m_DiscoveryMiscAlert = null;
        private DiscoveryNotAdminAlert m_DiscoveryNotAdminAlert = null;
        private DiscoveryNotRegisteredAlert m_DiscoveryNotRegisteredAlert = null;

        /// <summary>
        /// The fields are assigned before CreateTasks and CreateAlerts run, because the alerts are
        /// constructed with m_Extension.
        /// </summary>
        internal AppAccessCmo(WIExtension wiExtension, DiscoveryController controller)
        {
            m_DiscoveryController = controller;
            m_Extension = wiExtension;
            
            CreateTasks();
            CreateAlerts();
        }

        /// <summary>
        /// Creates new alert objects each time, so an alarm state raised on the previous alerts is
        /// not carried over to the new ones.
        /// </summary>
        private void CreateAlerts()
        {
            m_DiscoveryMiscAlert = new DiscoveryMiscAlert(m_Extension, this, null, this);
            m_DiscoveryNotAdminAlert = new DiscoveryNotAdminAlert(m_Extension, this, null, this);
            m_DiscoveryNotRegisteredAlert = new DiscoveryNotRegisteredAlert(m_Extension, this, null, this);
        }

        private void CreateTasks()
        {
            // This guard makes repeat calls, such as the one from the Extension setter, keep the
            // existing list, so whether the new-site task is offered is decided only once.
            if (m_LocalSiteTasks == null)
            {
                m_LocalSiteTasks = new CollectionOfICmiTask();

                // Any exception from the management lookup is swallowed, which leaves the list
                // empty so the node still loads without the new-site task.
                try
                {
                    // New Site Task
                    if (WIManagement.GetInstance().DeploymentManager.LatestVersion != null)
                    {
                        m_LocalSiteTasks.Add(NewSiteTask.Instance);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Every raise method in this class uses SevereError; only the alert object differs.
        /// </summary>
        internal void RaiseDiscoveryMiscAlert()
        {
            RaiseAlert(m_DiscoveryMiscAlert, AlarmState.SevereError);
        }

        internal void ClearDiscoveryMiscAlert()
        {
            ClearAlert(m_DiscoveryMiscAlert);
        }

        internal void RaiseDiscoveryNotRegisteredAlert()
        {
            RaiseAlert(m_DiscoveryNotRegisteredAlert, AlarmState.SevereError);
        }

        internal void ClearDiscoveryNotRegisteredAlert()
        {
            ClearAlert(m_DiscoveryNotRegisteredAlert);
        }

        internal void RaiseDiscoveryNotAdminAlert()
        {
            RaiseAlert(m_DiscoveryNotAdminAlert, AlarmState.SevereError);
        }

        internal void ClearDiscoveryNotAdminAlert()
        {
            ClearAlert(m_DiscoveryNotAdminAlert);
        }

        /// <summary>
        /// The lock orders the state change and its notification against ClearAlert on the same
        /// node, so a raise and a clear cannot interleave between setting the state and notifying.
        /// </summary>
        private void RaiseAlert(Alert.AlertBaseCmo alert, AlarmState state)
        {
            lock (this)
            {
                // Set the alert.
                alert.AlarmState = state;

                // Without an extension the alert's state still changes, but the framework is not
                // told to refresh it.
                if (m_Extension != null)
                {
                    // Inform MMC that the state of the object changed.
                    m_Extension.Framework.NoteCmoChanged(alert, NotificationFlags.CmoObjectState);
                }
            }
        }

        /// <summary>
        /// Clears the three alerts one after another, and each clear sends its own change
        /// notification.
        /// </summary>
        internal void ClearDiscoveryAlerts()
        {
            ClearDiscoveryMiscAlert();
            ClearDiscoveryNotAdminAlert();
            ClearDiscoveryNotRegisteredAlert();
        }

        /// <summary>
        /// A null alert is ignored; otherwise it is reset to AlarmState.None under the same lock as
        /// RaiseAlert.
        /// </summary>
        private void ClearAlert(Alert.AlertBaseCmo alert)
        {
            if (alert != null)
            {
                lock (this)
                {
                    alert.AlarmState = AlarmState.None;

                    if (m_Extension != null)
                    {
                        // Inform MMC that the state of the object changed.
                        m_Extension.Framework.NoteCmoChanged(alert, NotificationFlags.CmoObjectState);
                    }
                }
            }
        }

        #region ICmo2 Members

        /// <summary>
        /// A plain stored value that does not reflect the state of the three discovery alerts.
        /// </summary>
        public AlarmState AlarmState
        {
            get
            {
                return this.m_alarmState;
            }
            set
            {
                this.m_alarmState = value;
            }
        }

        /// <summary>
        /// A constant, so every instance of this node reports the same identifier.
        /// </summary>
        public string GlobalObjectIdentifier
        {
            get { return "AppAccess:1"; }
        }

        public bool HasActiveContentControl
        {
            get { return false; }
        }

        public bool IsTransient
        {
            get { return false; }
        }

        public bool CanBeRenamed
        {
            get { return false; }
        }

        public CollectionOfIRollOverControl RollOverControls
        {
            // No roll-over controls, which matches HasRollOverControl returning false.
            get { return null; } 
        }

        public bool ShowLocalDiscoveryTask
        {
            get { return true; }
        }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return null;
        }

        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }

        /// <summary>
        /// Accepts any name without storing it; the name always comes from the localized resource.
        /// </summary>
        public bool OnRename(string newName)
        {
            // Never called because the WI extension CBO's are non-modifiable.
            return true;
        }

        public void OnRenameRollback()
        {
        }

        #endregion

        #region ICbo Members

        public ICboType CboType
        {
            get { return AppAccessCmoType.Instance; }
        }

        [CmiDetailColumn(1, 170, "$Column_AppAccessName")]
        public string Name
        {
            get { return Localizer.Load("CMO_", "$AppAccess_Name"); }
        }

        [CmiDetailColumn(2, 170, "$Column_WISites")]
        public string WISitesInfo
        {
            // Shows "0" when no controller is set; otherwise the controller's independent WI site
            // count, so 3 sites gives "3".
            get 
            {
                int siteCt = 0;
                if (m_DiscoveryController != null)
                {
                    siteCt = m_DiscoveryController.CountIndependentSites(SiteType.WI);
                }

                return siteCt.ToString(); 
            }
        }

        [CmiDetailColumn(4, 170, "$Column_PNASites")]
        public string PNASitesInfo
        {
            get 
            {
                int siteCt = 0;
                if (m_DiscoveryController != null)
                {
                    siteCt = m_DiscoveryController.CountIndependentSites(SiteType.PNAgent);
                }

                return siteCt.ToString(); 
            }
        }

        [CmiDetailColumn(6, 170, "$Column_MCMSites",
            false // Detail panel column is deactivated => Not displayed in detail panel anymore
            )]
        public string MCMSitesInfo
        {
            get
            {
                int siteCt = 0;
                if (m_DiscoveryController != null)
                {
                    siteCt = m_DiscoveryController.CountIndependentSites(SiteType.MCM);
                }

                return siteCt.ToString();
            }
        }

        [CmiDetailColumn(3, 170, "$Column_WIGroups",
            false // Detail panel column is deactivated => Not displayed in detail panel anymore
            )]
        public string WIGroupsInfo
        {
            get 
            {
                return GroupCountToLocalizedString(SiteType.WI);
            }
        }

        [CmiDetailColumn(5, 170, "$Column_PNAGroups",
            false // Detail panel column is deactivated => Not displayed in detail panel anymore
            )]
        public string PNAGroupsInfo
        {
            get 
            {
                return GroupCountToLocalizedString(SiteType.PNAgent);
            }
        }

        [CmiDetailColumn(7, 170, "$Column_MCMGroups",
            false // Detail panel column is deactivated => Not displayed in detail panel anymore
            )]
        public string MCMGroupsInfo
        {
            get
            {
                return GroupCountToLocalizedString(SiteType.MCM);
            }
        }

        /// <summary>
        /// Returns "0" when there are no groups and ignores the site count; otherwise it formats
        /// the localized template with both counts, so 2 groups holding 5 sites gives that template
        /// filled with 2 and 5.
        /// </summary>
        private string GroupCountToLocalizedString(SiteType type)
        {
            int groupCt = 0;
            int siteCt = 0;
            if (m_DiscoveryController != null)
            {
                // CountGroups returns the group count and fills siteCt through the out parameter.
                groupCt = m_DiscoveryController.CountGroups(type, out siteCt);
            }

            string val;
            if (groupCt == 0)
            {
                val = groupCt.ToString();
            }
            else
            {
                val = Localizer.Load("SnapinGlobal_", "$ColumnValue_SitesInGroup", groupCt, siteCt);
            }

            return val;
        }

        public string LocalisedDescription
        {
            get { return Localizer.Load("CMO_", "$AppAccess_Desc"); }
        }

        public object FrameworkObject
        {
            get
            {
                return m_frameworkObject;
            }
            set
            {
                this.m_frameworkObject = value;
            }
        }

        /// <summary>
        /// Replacing the controller changes the counts and group tasks on their next read; no
        /// change notification is sent.
        /// </summary>
        internal DiscoveryController DiscoveryController
        {
            get
            {
                return m_DiscoveryController;
            }
            set
            {
                m_DiscoveryController = value;
            }
        }

        internal WIExtension Extension
        {
            get
            {
                return m_Extension;
            }
            set
            {
                // Setting the extension rebuilds the alerts, while CreateTasks keeps an existing
                // task list because of its null guard.
                m_Extension = value;

                CreateTasks();
                CreateAlerts();
            }
        }

        public Image SmallIcon
        {
            get
            {
                // The false flag selects the full-color image; the 16-color properties below pass
                // true.
                return IconLibrary.GetSmallImage(IconLibrary.ImageID.Extension, false);
            }
        }

        public Image LargeIcon
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.ImageID.Extension, false);
            }
        }

        public Image SmallIcon16Colors
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.ImageID.Extension, true);
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.ImageID.Extension, true);
            }
        }

        public CollectionOfICmiTask Tasks
        {
            get
            {
                // Built on every read, starting from the base local-site tasks.
                CollectionOfICmiTask tasks = new CollectionOfICmiTask(m_LocalSiteTasks);

                // The group tasks are added in the order WI, PNAgent, MCM, each only when that
                // site type has at least one ungrouped remote site.
                if (m_DiscoveryController != null)
                {
                    // Groups
                    if (m_DiscoveryController.GetUngroupedRemoteSites(SiteType.WI).Count > 0)
                    {
                        tasks.Add(Cmo.AppAccess.Task.CreateNewWIGroupTask.Instance);
                    }

                    if (m_DiscoveryController.GetUngroupedRemoteSites(SiteType.PNAgent).Count > 0)
                    {
                        tasks.Add(Cmo.AppAccess.Task.CreateNewPNAGroupTask.Instance);
                    }

                    if (m_DiscoveryController.GetUngroupedRemoteSites(SiteType.MCM).Count > 0)
                    {
                        tasks.Add(Cmo.AppAccess.Task.CreateNewMCMGroupTask.Instance);
                    }
                }

                // Delete Site Conf
                // Upgrade
                bool showDeleteTask = false;
                bool showUpgradeTask = false;
                // Uses the extension without a null check, so the extension must be set before
                // tasks are requested.
                CmoTreeNode root = m_Extension.WIDiscoveryController.GetWebInterfaceTreeNodeFromFramework();
                foreach (CmoTreeNode cmoTreeNode in root.Children)
                {
                    // The cast throws if a child's Cmo is not an IConfigurableCmo, so every child
                    // of the web interface node must be one.
                    IConfigurableCmo cmo = (IConfigurableCmo)cmoTreeNode.Cmo;

                    IConfigurable configurable = cmo.Configurable;

                    // Only remote configurables count; local ones or ones with no configuration
                    // source are skipped.
                    if (configurable != null && configurable.ConfigurationSource != null && !configurable.ConfigurationSource.Local)
                    {
                        // An accepted remote configurable turns on both tasks, so the loop stops
                        // because neither flag can change any further.
                        if (configurable.State == State.Accepted)
                        {
                            // Displays both tasks.
                            showUpgradeTask = true;
                            showDeleteTask = true;
                            break;
                        }
                        else
                        {
                            // Without the Accepted state, a remote group always offers delete,
                            // while a remote site offers it only when it has at least one
                            // provider. For example, a remote site with no providers plus a remote
                            // group gives delete but not upgrade.
                            if (configurable is IConfigurableGroup)
                            {
                                showDeleteTask = true;
                            }
                            else
                            {
                                // Any configurable that is not a group is cast to a site, and the
                                // cast throws if it is neither.
                                IConfigurableSite site = (IConfigurableSite)configurable;
                                if (site.AllProviders.Count > 0)
                                {
                                    showDeleteTask = true;
                                }
                            }
                        }
                    }
                }

                // Site Upgrade Conf
                if (showUpgradeTask)
                {
                    // Upgrade is added before delete, so it comes first in the returned
                    // collection.
                    tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.UpgradeConfTask.Instance);
                }

                if (showDeleteTask)
                {
                    tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.DeleteSiteConfTask.InstanceOtherSingleSelect);
                }

                return tasks;
            }
        }

        #endregion
    }

    #region CBO Type

    /// <summary>
    /// Singleton type object whose task list holds every task an AppAccessCmo may show, while
    /// AppAccessCmo.Tasks picks a subset on each read.
    /// </summary>
    public class AppAccessCmoType : ICboType
    {
        private static AppAccessCmoType s_instance = new AppAccessCmoType();
        /// <summary>
        /// Filled once by the constructor and returned as the same collection on every read of
        /// Tasks.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        /// <summary>
        /// The protected constructor leaves the static s_instance as the only instance created
        /// here.
        /// </summary>
        protected AppAccessCmoType()
        {
            // New Site Task
            m_tasks.Add(NewSiteTask.Instance);

            // Group Tasks
            m_tasks.Add(Cmo.AppAccess.Task.CreateNewWIGroupTask.Instance);
            m_tasks.Add(Cmo.AppAccess.Task.CreateNewPNAGroupTask.Instance);
            m_tasks.Add(Cmo.AppAccess.Task.CreateNewMCMGroupTask.Instance);

            // Deployment additional tasks
            m_tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.DeleteSiteConfTask.InstanceOtherSingleSelect);
            m_tasks.Add(Obrotro.CMI.WIExt.Cmo.GeneralTasks.UpgradeConfTask.Instance);
        }

        #region ICboType Members

        public static AppAccessCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }

        public string Name
        {
            get { return "AppAccess"; }
        }

        public string LocalisedName
        {
            get { return Localizer.Load("CMO_", "$AppAccess_TypeName"); }
        }

        /// <summary>
        /// Marks this type as a collection node.
        /// </summary>
        public bool IsCollection
        {
            get { return true; }
        }

        public CollectionOfICmiTask Tasks
        {
            get { return m_tasks; }
        }

        /// <summary>
        /// Links the type object back to the node class it describes.
        /// </summary>
        public Type Type
        {
            get 
            { 
                return typeof(Obrotro.CMI.WIExt.Cmo.AppAccess.AppAccessCmo); 
            }
        }
        #endregion
    }

    #endregion
}
