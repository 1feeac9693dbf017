/*
 * Wraps one SDK server object as a console object that sits in a server folder of a farm, and
 * decides which tasks, views and clipboard actions the user gets for it. Callers create it through
 * Create; the constructor stores the SDK server, and Initialize must follow because it reads that
 * server's Uid and records the parent folder. Permissions come from the parent folder and feed
 * almost every task decision in IncludeTask. Refresh and LoadBackgroundData re-derive the cached
 * OS type from the SDK data, and Refresh also updates tasks and asks the framework to redraw this
 * server's views and each zone's server view. Pasting published applications onto the server
 * publishes each one through the farm's COM factory.
 */
using System;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Text;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Core = Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Utils.PrefetchCmos;


namespace Obrotro.CMI.PSE.Cmo.Server
{
    using Server = Obrotro.CpsSdk.Server;

    #region ServerCmo class

    #region Class declaration

    [Serializable]
    public partial class ServerCmo : CmoBase, IFolderChild, ICmoInFarm, IBackgroundLoader, IRefreshable, IUseFarmSettings, ICmoClipboardSupporter, IComparable, ISupportEditionChecks
    {
        #region Instance constructors and initalizers

        #region Create(IFolderCmo, Server)
        /// <summary>
        /// Public entry point: it forwards to ServerDetailsCmo.Create, so callers receive whatever
        /// that method builds rather than an instance made by the constructors below.
        /// </summary>
        public static ServerCmo Create(IFolderCmo parentFolder, Server server)
        {
            return ServerDetailsCmo.Create(parentFolder, server);
        }
        #endregion

        #region ServerCmo(IFarmCmo, Server)
        /// <summary>
        /// Chains to the three-argument constructor with ServerCmoType.Instance, so instances built
        /// this way always carry the plain server type.
        /// </summary>
        [CLSCompliant(false)]
        protected ServerCmo(IFolderCmo parentFolder, Server server): 
            this(parentFolder, server, ServerCmoType.Instance)
        {
        }
        #endregion

        #region CreateInstance(Farm, Server)
        /// <summary>
        /// The constructor must run before Initialize, because Initialize reads CpsServer.Uid. A
        /// null folder passes the constructor, which hands a null farm to the base, and is only
        /// rejected when Initialize throws ArgumentNullException.
        /// </summary>
        [CLSCompliant(false)]
        protected static ServerCmo CreateInstance(IFolderCmo parentFolder, Server server)
        {
            ServerCmo instance = new ServerCmo(parentFolder, server);
            instance.Initialize(parentFolder);
            return instance;
        }

        #endregion

        #region ServerCmo(Ifolder, Server, ICboType)
        /// <summary>
        /// The base gets the parent folder's farm, or null if there is no folder. A null server
        /// throws ArgumentNullException before anything is stored, so CpsServer is never null on a
        /// constructed instance.
        /// </summary>
        [CLSCompliant(false)]
        protected ServerCmo(IFolderCmo parentFolder, Server server, ICboType type)
            : base(parentFolder == null ? null : parentFolder.Farm, type)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server");
            }

            CpsServer = server;
        }
        #endregion

        #region Initialize(ParentFolder)
        /// <summary>
        /// Writes m_parentFolder directly instead of going through the ParentFolder setter, so no
        /// folder's Servers collection is touched and no tasks are updated during initialisation.
        /// </summary>
        protected virtual void Initialize(IFolderCmo parentFolder)
        {
            if (parentFolder == null)
            {
                throw new ArgumentNullException("parentFolder");
            }

            UID = CpsServer.Uid;
            m_parentFolder = parentFolder;
        }
        #endregion 

        #endregion

        #region Instance properties

        #region Name
        /// <summary>
        /// Read from CpsServer on every access, so the displayed name and the sort order in
        /// CompareTo follow the current SDK data.
        /// </summary>
        [CmiDetailColumn(0, 120, "$ServerName"), DelegatingProperty(typeof(Server), "Name")]
        public override string Name
        {
            get { return CpsServer.Name; }
        }
        #endregion

        #region CpsServer
        private Server m_server = null;
        public Server CpsServer
        {
            get { return m_server; }
            private set { m_server = value; }
        }
        #endregion

        #region CmoIdentifier
        /// <summary>
        /// A new identifier object is built on every read.
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            get { return new ServerCmoIdentifier(this); }
        }
        #endregion CmoIdentifier

        #region SupportsEdition
        /// <summary>
        /// Does this server support the given edition
        /// </summary>
        /// <param name="edition"></param>
        /// <returns>True if the server supports the edition, false otherwise</returns>
        public bool SupportsEdition(EditionVersion edition)
        {
            // Passes the farm's product type and the SDK server to
            // LicensableFeature.ServerSupports, which gives the answer.
            return LicensableFeature.ServerSupports(Farm.FarmType, CpsServer, edition);
        }
        #endregion

        #region ParentFolderType
        public CmoTypeBase ParentFolderType
        {
            get { return ServerFolderCmoType.Instance; }
        }
        #endregion

        #region ParentFolder
        private IFolderCmo m_parentFolder = null;
        public IFolderCmo ParentFolder
        {
            get { return m_parentFolder; }
            // UpdateParent runs before the field is replaced, because it needs the old folder to
            // remove this server from.
            set
            {
                UpdateParent(m_parentFolder, value);
                m_parentFolder = value;
            }
        }

        /// <summary>
        /// Both folders are cast to ServerFolderCmo, so passing any other folder type throws
        /// InvalidCastException. Moving back into the same folder removes the server first, so the
        /// Contains check then fails and the server is added again, with tasks updated on both
        /// calls.
        /// </summary>
        private void UpdateParent(IFolderCmo currentParentFolder, IFolderCmo newParenFolder)
        {
            // get the current and new parents as IServersFolder
            ServerFolderCmo folderCurrent = (ServerFolderCmo)currentParentFolder;
            ServerFolderCmo folderNew = (ServerFolderCmo)newParenFolder;

            // if we have a current parent, remove this server from the folder
            // collection and update the tasks
            if (folderCurrent != null)
            {
                folderCurrent.Servers.Remove(this);
                folderCurrent.UpdateTasks();
            }

            // if we have a new parent, add the server to the servers collection and update
            // the tasks
            if (folderNew != null && (!folderNew.Servers.Contains(UID)))
            {
                folderNew.Servers.Add(this);
                folderNew.UpdateTasks();
            }
        }
        #endregion

        #region Permissions
        /// <summary>
        /// Comes from the parent folder, so HasPermission, CanBeCut and IncludeTask all need
        /// ParentFolder to be set.
        /// </summary>
        internal AdminPermissions Permissions
        {
            get { return ParentFolder.Permissions; }
        }
        #endregion Permissions

        #region HasPresmission
        [CLSCompliant(false)]
        public bool HasPermission(AdminTask permission)
        {
            return Permissions.HasPermission(permission);
        }
        #endregion

        #region RemoteConsoleEnabled
        internal bool RemoteConsoleEnabled
        {
            get
            {
                try
                {
                    // If the server follows farm settings for remote console, the farm's switch
                    // decides; otherwise the server's own switch decides.
                    return CpsServer.Cps.UseFarmSettings.RemoteConsole ? Farm.RemoteConsoleConnectionsEnabled : CpsServer.Cps.RemoteConsoleEnabled;
                }
                catch (InvalidOperationException)
                {
                    // no license available enable the remote console in this case.
                    return true;
                }
            }
        }
        #endregion

        #region OSType
        /// <summary>
        /// Stays Windows_Unknown until UpdateOsType runs from LoadBackgroundData or
        /// UpdateDetailsColumns.
        /// </summary>
        private OsType m_OsType = OsType.Windows_Unknown;
        public OsType OSType
        {
            get
            {
                return m_OsType;
            }
        }
        #endregion OSType

        #endregion

        #region Instance methods

        #region Background loading support

        #region LoadBackgroundData(recursively)
        /// <summary>
        /// Updates the background data of this object, synchrnously. Returns true
        /// if the download/update has completed
        /// </summary>
        /// <param name="recursively"></param>
        /// <returns>True if background load was successful, otherwise false</returns>
        public bool LoadBackgroundData(bool recursively)
        {
            // The recursively flag is ignored. The method does not fetch anything; it only
            // re-derives the OS type from data already in CpsServer and always reports success.
            UpdateOsType();
            return true;
        }
        #endregion

        #endregion

        #region Refresh
        public virtual bool Refresh()
        {
            return Refresh(true);
        }

        /// <summary>
        /// With refreshCpsSdk true the SDK server is re-read first. Any exception is dumped and
        /// makes the result false, but the finally block still updates tasks and redraws the
        /// read-only properties view and every zone's servers view, so the display is refreshed
        /// even after a failure.
        /// </summary>
        public bool Refresh(bool refreshCpsSdk)
        {
            bool success = false;
            try
            {
                UpdateDetailsColumns(refreshCpsSdk);
                success = true;
            }
            catch (Exception e)
            {
                Core.ServiceManager.Services.Exception.DumpException(e);
            }
            finally
            {
                UpdateTasks();

                // refresh details column information
                Extension.Framework.RefreshView(this, Task.Properties.ReadOnlyPropertiesTask.Instance);
                
                // refresh the server views of the zones too
                foreach (ZoneCmo zone in Farm.Zones)
                {
                    Extension.Framework.RefreshView(zone, ZoneServersViewTask.Instance);
                }
            }
            return success;
        }
        #endregion

        #region Save
        virtual public void Save()
        {
            CpsServer.Save();
        }
        #endregion

        #endregion

        #region CpsSdk stuff

        #region UpdateTasks
        /// <summary>
        /// Tasks are hidden while the object is busy. SetVersionTask and SetEditionTask are decided
        /// before the minimum-edition gate, so they ignore it. Every later task, including any not
        /// listed here, is hidden on servers below the minimum supported edition. A task that
        /// passes that gate and matches no branch is shown.
        /// </summary>
        protected override bool IncludeTask(TaskBase task)
        {
            // Block all tasks while background update is running
            if (IsBusy)
            {
                return false;
            }

            if (task == Task.SetVersionTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                if (!productType[ProductTypes.MpsEnterprise])
                {
                    return false;
                }
                if (!HasPermission(AdminTask.ModifyServerProperties))
                {
                    return false;
                }
                // The version task needs an enterprise farm, ModifyServerProperties, and a service
                // pack string exactly equal to this literal; any other value, including null,
                // hides it.
                if (CpsServer.ServerInfo.ServicePack != "2005.04")
                {
                    return false;
                }

                return true;
            }
            else if (task == Task.SetEditionTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                // The edition task needs the same farm type and permission, plus any non-empty
                // service pack string.
                return productType[ProductTypes.MpsEnterprise]
                    && HasPermission(AdminTask.ModifyServerProperties)
                    && !string.IsNullOrEmpty(CpsServer.ServerInfo.ServicePack);
            }

            if (!LicensableFeature.MinimumSupportedEditions.IsSupportedOn(this))
            {
                return false;
            }
            if (task == View.EnableLogonTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                if (!productType[ProductTypes.MpsEnterprise] || !HasPermission(AdminTask.ModifyServerProperties))
                {
                    return false;
                }

                // Enable and Disable logon check opposite values of LogonsEnabled, so a user with
                // the right permission sees exactly one of the two.
                return !CpsServer.Cps.LogonsEnabled;
            }
            else if (task == View.DisableLogonTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                if (!productType[ProductTypes.MpsEnterprise] || !HasPermission(AdminTask.ModifyServerProperties))
                {
                    return false;
                }

                return CpsServer.Cps.LogonsEnabled;
            }
            else if (task == View.UsersViewTask.Instance)
            {
                return HasPermission(AdminTask.QuerySessions);
            }
            else if (task == View.SessionsViewTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                if (!productType[ProductTypes.MpsEnterprise])
                {
                    return false;
                }
                else
                {
                    return HasPermission(AdminTask.QuerySessions);
                }
            }
            else if (task == Obrotro.CMI.PSE.Cmo.Session.Task.AutoRefreshTask.Instance(ServerCmoType.Instance, IsACommonTask.No))
            {
                return HasPermission(AdminTask.QuerySessions);
            }
            else if (task == View.ProcessesViewTask.Instance)
            {
                return HasPermission(AdminTask.QuerySessions);
            }
            else if (task == View.ApplicationsViewTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                if (!productType[ProductTypes.MpsEnterprise])
                {
                    return false;
                }
                // This needs both the server-level read permission and the farm-level permission
                // to view published applications.
                return HasPermission(AdminTask.FarmConfigRead) && Farm.HasPermission(AdminTask.ViewPublishedApplications);
            }
            else if (task == Task.SelectLoadEvaluatorTask.Instance)
            {
                return LicensableFeature.LoadManagement.IsSupportedOn(this) && Farm.HasPermission(AdminTask.ServerLoadManagementWrite);
            }
            else if (task == Task.Properties.AllPropertiesTask.Instance)
            {
                // if you don't have a permission to any property then we shouldn't show properties task
                return (HasPermission(AdminTask.ModifyConfigurationLoggingOnObject) || HasPermission(AdminTask.ModifyServerProperties) || CanEditRebootSettings);
            }
            else if (task == Task.Properties.SpeedScreenTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                // SpeedScreen needs an enterprise farm and at least one of the three acceleration
                // features licensed on this server, then ModifyServerProperties.
                bool enabledState = productType[ProductTypes.MpsEnterprise] && 
                                    (LicensableFeature.RaveVideoRemoting.IsSupportedOn(this) ||
                                    LicensableFeature.SpeedbrowseSmartCompression.IsSupportedOn(this) ||
                                    LicensableFeature.SpeedflashAdvancedSettings.IsSupportedOn(this));
                return enabledState && HasPermission(AdminTask.ModifyServerProperties);
            }
            else if (task == Task.Properties.MemoryAndCPUTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                return productType[ProductTypes.MpsEnterprise] && LicensableFeature.CpuDllOptimisation.IsSupportedOn(this) &&
                    HasPermission(AdminTask.ModifyServerProperties);
            }
            else if (task == Task.Properties.LicenseServerTask.Instance)
            {
                return HasPermission(AdminTask.EditLicenseSources);
            }
            else if (task == Task.PublishAppOnServersTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                return productType[ProductTypes.MpsEnterprise] && HasPermission(AdminTask.FarmConfigEdit) && Farm.HasPermission(AdminTask.PublishNewApplication);
            }
            else if (task == Task.UpdateFileTypesTask.Instance)
            {
                return LicensableFeature.FileTypeAssociation.IsSupportedOn(this) && HasPermission(AdminTask.ModifyServerProperties);
            }
            else if (task == CommonUI.Tasks.Folders.MoveTask.Instance(ServerCmoType.Instance))
            {
                // Moving follows CanBeCut, so it needs the same Deleteserver permission as
                // removal.
                return CanBeCut;
            }
            else if (task == Obrotro.CMI.PSE.Cmo.Server.Task.RemoveServerTask.Instance)
            {
                return HasPermission(AdminTask.Deleteserver);
            }
            else if (task == Task.LaunchPublishedDesktopTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                // Both ICA desktop launch tasks need an enterprise farm and a non-empty ICA client
                // path on the local machine.
                return productType[ProductTypes.MpsEnterprise] && !string.IsNullOrEmpty(LocalServerInfo.Instance.IcaClientPath);
            }
            else if (task == Task.LaunchIcaDesktopTask.Instance)
            {
                Flags<ProductTypes> productType = Farm.FarmType;
                return productType[ProductTypes.MpsEnterprise] && !string.IsNullOrEmpty(LocalServerInfo.Instance.IcaClientPath);
            }
            else if (task == Task.LaunchIcaRemoteConsoleTask.Instance)
            {
                // Besides the ICA client path, this needs OS major version 5 or higher and
                // RemoteConsoleEnabled, which reports true when the license check throws
                // InvalidOperationException.
                return Farm.FarmType[ProductTypes.MpsEnterprise] && !string.IsNullOrEmpty(LocalServerInfo.Instance.IcaClientPath) && CpsServer.OperatingSystem.VersionMajor >= 5 && RemoteConsoleEnabled;
            }
            else if (task == Task.Properties.ReadOnlyPropertiesTask.Instance)
            {
                return HasPermission(AdminTask.FarmConfigRead);
            }
            else if (task == Task.SetRebootTask.Instance)
            {
                // if computer allows us to modify the reboot settings
                return CanEditRebootSettings;
            }
            else if (task == View.EnableRebootTask.Instance)
            {
                // Enable and Disable reboot test opposite values of RebootsEnabled, and both
                // depend on the cached CanEditRebootSettings.
                return CanEditRebootSettings && !CpsServer.Reboot.RebootsEnabled;
            }
            else if (task == View.DisableRebootTask.Instance)
            {
                return CanEditRebootSettings && CpsServer.Reboot.RebootsEnabled;
            }
            
            return true;
        }
        #endregion

        #region UpdateDetailsColumns
        /// <summary>
        /// This method assumes that the CpsServer has already been populated with data
        /// </summary>
        public virtual void UpdateDetailsColumns(bool refresh)
        {
            if (refresh)
            {
                CpsServer.Refresh();
            }
            UpdateOsType();
        }

        /// <summary>
        /// Maps the SDK OS version to an OsType. Major 6 picks the 64- or 32-bit default by
        /// Is64Bit; 5.0 gives Windows_2000; any other 5.x gives the XP/2003 value by bitness; 4
        /// gives NT4; anything else gives Windows_Unknown. For example, 5.2 on a 64-bit OS gives
        /// Windows_XP_2003_64.
        /// </summary>
        private void UpdateOsType()
        {
            int majorVersion = CpsServer.OperatingSystem.VersionMajor;
            int minorVersion = CpsServer.OperatingSystem.VersionMinor;

            switch (majorVersion)
            {
                case 6:
                    m_OsType = (CpsServer.OperatingSystem.Is64Bit) ? OsType.OBROTRO_DEFAULT_64 : OsType.OBROTRO_DEFAULT_32;
                    break;
                case 5:
                    if (minorVersion == 0)
                    {
                        m_OsType = OsType.Windows_2000;
                    }
                    else
                    {
                        m_OsType = (CpsServer.OperatingSystem.Is64Bit) ? OsType.Windows_XP_2003_64 : OsType.Windows_XP_2003_32;
                    }
                    break;

                case 4:
                    m_OsType = OsType.Windows_NT4;
                    break;

                default:
                    m_OsType = OsType.Windows_Unknown;
                    break;
            }
        }

        #endregion UpdateDetailsColumns

        public void RefreshHmrDataOnly()
        {
            // Loads SDK property group 256 only when the health-check agent feature is licensed on
            // this server and the user has ModifyServerProperties; otherwise nothing happens.
            if (LicensableFeature.HealthCheckAgent.IsSupportedOn(this) && this.CanEditSettings)
            {
                CpsServer.LoadPropertyGroups(256, true);
            }
        }

        #endregion

        #region IMemento related methods
        public override IMemento SaveState()
        {
            // The snapshot pairs the base class's memento with a ServerCmoState, whose constructor
            // keeps the result of CpsServer.Clone().
            return new ServerCmoState(CpsServer, base.SaveState());
        }

        public override bool RestoreState(IMemento stateObject)
        {
            // The cast throws InvalidCastException for a memento of any other type. The base state
            // is restored first, and if that fails CpsServer is left unchanged.
            ServerCmoState state = (ServerCmoState)stateObject;
            if (!base.RestoreState(state.BaseMemento))
            {
                return false;
            }

            CpsServer = state.Server;
            return true;
        }
        #endregion

        #region ES.Clipboard support

        /// <summary>
        /// Each item must be accepted: applications decide for themselves, and other objects go to
        /// CanAcceptPasteUnknownObject. The first refusal rejects the whole paste, and an empty
        /// collection is accepted.
        /// </summary>
        public bool CanAcceptPaste(CollectionOfICmo cmos, ref bool defaultToCopy)
        {
            if (cmos == null) throw new ArgumentNullException("cmos");

            foreach (ICmo cmo in cmos)
            {
                AppCmo app = cmo as AppCmo;
                if (app != null)
                {
                    if (!app.CanAcceptPaste(this)) return false;
                }
                else
                {
                    if (!CanAcceptPasteUnknownObject(cmo, cmos)) return false;
                }
            }

            return true;
        }

        public bool CanBeCut
        {
            // Cut needs the same Deleteserver permission as removing the server.
            get { return HasPermission(AdminTask.Deleteserver); }
        }

        /// <summary>
        /// Unknown objects are stripped first, and each remaining item is then treated as an
        /// application. Applications reported as unsuited to this server are listed, and if the
        /// user declines the warning nothing is published. Otherwise each application is published
        /// in turn; an exception stops the loop, so later applications stay unpublished, and the
        /// error names the application that was being published when it happened.
        /// </summary>
        public void OnPasteComplete(StringCollection sourcePath, StringCollection targetPath, ref bool discoverSourcePath, ref bool discoverTargetPath, CollectionOfICmo cmos, bool isCut)
        {
            if (cmos == null) throw new ArgumentNullException("cmos");
            cmos = StripUnknownCmos(cmos);

            #region Check CMOs to be pasted are not to new for server

            StringBuilder builder = new StringBuilder();
            foreach (ICmo cmo in cmos)
            {
                // The cast throws InvalidCastException for any object that is not an AppCmo.
                AppCmo app = (AppCmo)cmo;
                if (app.ServerIsTooNew(this))
                {
                    builder.AppendLine(app.Name);
                }
            }

            if (builder.Length > 0)
            {
                string question = "$Warning_SomeAppsInvalid_QuestionText";
                string msg = Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.AppClipboard, "$Warning_SomeAppsInvalid_DetailsText");
                string content = msg + "\n\n" + builder.ToString();
                string title = Core.ServiceManager.Services.ResString.GetGlobal("$ProductSuiteName");

                // Returning here leaves both discover flags as the caller passed them, because
                // they are only cleared further down.
                if (!Core.ServiceManager.Services.Message.ShowConfirmWithDetails(Extension, Core.ServiceManager.Resources.PSESubsystem.AppClipboard, question, content, title, Obrotro.WinFormsControls.Forms.CtxButton.Yes))
                {
                    return;
                }
            }
            #endregion Check CMOs to be pasted are not to new for server

            // note that the AppCmo class does not require us to discover
            // it's paste paths because we use the ServerName constraint rules 
            // as our paths; hence we don't need to preform any 
            // discovery/reorganizing
            discoverSourcePath = discoverTargetPath = false;
            ICmo cmoInError = null;
            try
            {
                // Account authorities are fetched once for this server's name and shared by every
                // publish call below; if this call throws, cmoInError is still null and the error
                // message gets an empty name.
                ImaComAccountAuthorityCollection authorities = Farm.ComFactory.GetAccountAuthorities(new string[] { Name });

                // save the paste changes
                foreach (ICmo cmo in cmos)
                {
                    AppCmo app = (AppCmo)cmo;
                    // Set before publishing so the catch block can name the application that
                    // failed.
                    cmoInError = app;
                    app.PublishOnServer(this, authorities);
                }
            }
            catch (Exception ex)
            {
                string failedName = cmoInError != null ? cmoInError.Name : string.Empty;
                Core.ServiceManager.Services.Exception.DisplayExceptionError(Extension, ex, 
                    Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.AppClipboard, "$FailedPublishText", failedName), 
                    Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.AppClipboard, "$FailedPublishTitle"));
            }
        }

        /// <summary>
        /// Accepts every paste attempt; the real checks are in CanAcceptPaste and OnPasteComplete.
        /// </summary>
        public bool OnPaste(StringCollection sourcePath, StringCollection targetPath, CollectionOfICmo cmos, bool isCut)
        {
            // we always allow a paste attempt. What we really needed to prevent 
            // was invalid drops which we can't do as our paste model doesn't work 
            // like this.
            return true;
        }

        public void OnPasteRollback(StringCollection sourcePath, StringCollection targetPath, CollectionOfICmo cmos, bool isCut)
        {
            // we don't need to do anything here.
        }
        #endregion ES.Clipboard support

        #endregion

        #region ServerCmoState class
        /// <summary>
        /// Holds the base memento and the result of cloning the SDK server at save time;
        /// RestoreState puts that server object back into CpsServer.
        /// </summary>
        private class ServerCmoState : IMemento
        {
            public IMemento BaseMemento;
            public Server Server;

            private ServerCmoState() { }

            public ServerCmoState(Server server, IMemento baseMemento)
            {
                BaseMemento = baseMemento;
                Server = server.Clone();
            }
        }
        #endregion ServerCmoState class

        #region EnabledState enum
        /// <summary>
        /// Unknown is 0, so it is the value of a field of this type that has not been assigned.
        /// </summary>
        public enum EnabledState
        {
            Unknown = 0,
            Enabled = 1,
            Disabled = 2,
        }
        #endregion EnabledState enum

        #region IComparable Members

        /// <summary>
        /// Any object that is not a ServerCmo, including null, makes this instance sort after it;
        /// otherwise servers are ordered by the culture-sensitive string comparison of their names.
        /// </summary>
        public int CompareTo(object obj)
        {
            ServerCmo serv = obj as ServerCmo;
            if (serv == null)
                return 1;

            return Name.CompareTo(serv.Name);
        }

        #endregion
    }
        #endregion
}
