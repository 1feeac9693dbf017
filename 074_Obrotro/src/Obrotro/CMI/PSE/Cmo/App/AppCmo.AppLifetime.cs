namespace Obrotro.CMI.PSE.Cmo.App
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using MetaFrameCOM;
    using System.Text;
    using System.Collections.ObjectModel;
    using System.Security.Principal;
    using System.Runtime.InteropServices;
    
    using Obrotro.MfcomClient;
    using Obrotro.MfcomClient.WrapperTypes;
    
    using Obrotro.WinFormsControls.Forms;
    
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.Classes.Binding;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Cmo.Alert;
    using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
    using Obrotro.CMI.PSE.Cmo.App.Task;
    using Obrotro.CMI.PSE.Cmo.App.Task.Properties;
    using Obrotro.CMI.PSE.Cmo.AppFolder;
    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.Cmo.Farm.View;

    using Obrotro.CMI.PSE.Cmo.Server;
    using Obrotro.CMI.PSE.Cmo.Server.View;
    using Obrotro.CMI.PSE.Cmo.Session.Task;
    using Obrotro.CMI.PSE.Utils;
    
    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Common;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CpsSdk.Exceptions;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;



    /// <summary>
    /// MetaFrame Application CMO.
    /// </summary>
    public partial class AppCmo 
        : CmoBase
        , IFolderChild
        , ICmoInFarm
        , Core.Interfaces.IBackgroundLoader
        , Core.Interfaces.IRefreshable
        , ICloneable
        , ICmoClipboardSupporter
        , ISupportEditionChecks
        , CustomTypes.IValidateServersForApp
    {
        /// <summary>Checks whether the given browser name is unique in the given folder.</summary>
        /// <param name="browserName">The browser name to check.</param>
        /// <param name="appFolder">The folder where the app lives.</param>
        /// <returns>
        ///   <b>true</b> if the name is unique; otherwise, <b>false</b>.
        /// </returns>
        private bool IsBrowserNameUniqueInFolder(string browserName, Obrotro.CpsSdk.AppFolder appFolder)
        {
            KeyedObjectCollection<Obrotro.CpsSdk.App> apps;
            try
            {
                apps = Farm.CpsConnection.GetObjects<Obrotro.CpsSdk.App>(appFolder.AppTypedKeys);
                foreach (Obrotro.CpsSdk.App app in apps)
                {
                    // An unsaved app (uninitialized UID) is compared against every app in the
                    // folder. A saved app skips its own record so its current name does not count
                    // as a duplicate.
                    if (UID == Obrotro.CMI.PSE.Cmo.Farm.FarmCmo.UnitializedUID || app.Uid != UID)
                    {
                        // Names differing only in case under the current culture count as
                        // duplicates.
                        if (app.BrowserName.Equals(browserName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return false;
                        }
                    }
                }
            }
            catch (ServerException sx)
            {
                ServiceManager.Services.Tracer.Main.Info("Exception caught in IsBrowserNameUnique check for app with browser name: " + browserName + " in app folder: " + appFolder.DN);
                ServiceManager.Services.Exception.DumpException(sx);
            }

            // A ServerException is logged and then falls through here, so a failed lookup reports
            // the name as unique.
            return true;
        }

        /// <summary>
        /// Validates a streamed application.
        /// </summary>
        /// <param name="sender">The validation object.</param>
        /// <param name="args">The <see cref="Obrotro.CMI.PSE.Core.Classes.Binding.ValidateEventArgs"/> instance containing the event data.</param>
        /// <exception cref="ArgumentNullException">If <param name="args">args</param> is null.</exception>
        public static void ValidateStreamedPackageApplication(object sender, ValidateEventArgs args)
        {
            // A null args is a caller error. A null package is a validation failure reported
            // through args.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Value must be a PackagedApp or null, otherwise the cast throws InvalidCastException.
            PackagedApp app = (PackagedApp)args.Value;
            if (app == null)
            {
                args.IsValid = false;
                args.ErrorMessage = Services.ResString.Get(PSESubsystem.AppFolder, "$ErrorStreamedPackageApplicationEmpty");
                return;
            }

            args.IsValid = true;
        }

        #region BackgroundLoader Members

        /// <summary>
        /// Discovers the app, triggering checks for application state changes.
        /// </summary>
        /// <param name="recursively">Indifferent for this implementation.</param>
        /// <returns><c>true</c>: everything went fine; <c>false</c>: an error ocurred.</returns>
        public bool LoadBackgroundData(bool recursively)
        {
            try
            {
                // Errors are logged and reported as false, never rethrown to the loader.
                AppAlert.AppDiscovered(this);
            }
            catch (Exception exc)
            {
                ServiceManager.Services.Exception.DumpException(exc);
                return false;
            }

            return true;
        }
        #endregion

        #region IRefreshable Members

        /// <summary>
        /// Refreshes the data stored in this cmo.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the refresh succeeded, <c>false</c> otherwise.
        /// </returns>
        public bool Refresh()
        {
            // By default the data is re-read from CPS before the columns are rebuilt.
            return Refresh(true);
        }

        /// <summary>
        /// Refreshes the data stored in this cmo.
        /// </summary>
        /// <param name="refreshCpsSdk">
        /// A boolean indicating whether or not to get a fresh copy of the data from CPS
        /// </param> 
        /// <returns>
        /// <c>True</c> if the refresh succeeded, <c>false</c> otherwise.
        /// </returns>
        public bool Refresh(bool refreshCpsSdk)
        {
            try
            {
                if (refreshCpsSdk)
                {
                    // Without this, the columns are rebuilt from the CPS data already cached.
                    CpsApp.Refresh();
                }

                if (!UpdateDetailsColumns())
                {
                    return false;
                }
                
                return true;
            }
            catch (Exception x)
            {
                ServiceManager.Services.Exception.DisplayExceptionError(
                    Extension,
                    x,
                    Services.ResString.Get(PSESubsystem.Application, "$FailedReadAppPropertiesText", Name),
                    Services.ResString.Get(PSESubsystem.Application, "$FailedReadAppPropertiesTitle"));
                
                return false;
            }
            finally
            {
                // The finally block refreshes the views even when reading failed, so they never
                // show stale task lists.
                UpdateTasks();
                Extension.Framework.RefreshView(this, ReadOnlyPropertiesTask.Instance);
                Extension.Framework.RefreshView(this, UserViewTask.Instance);
                if (AppTypeSupportsContentRedirection)
                {
                    Extension.Framework.RefreshView(this.Farm, FtaViewTask.Instance);
                }
                if (AppTypeSupportsServersOrBindings)
                {
                    Extension.Framework.RefreshView(this, ServerViewTask.Instance);
                    
                    // Each server's application list includes this app, so every server view in
                    // the farm is refreshed too.
                    foreach (ServerCmo o in Farm.Servers)
                    {
                        Extension.Framework.RefreshView(o, ApplicationsViewTask.Instance);
                    }                   
                }
            }
        }

        #endregion

        #region Application lifetime management
        /// <summary>Saves changes made to the application.</summary>
        /// <param name="mode">Application data mode.</param>
        /// <param name="bCheckForAlerts">Should we check the application for alert conditions?</param>
        public void Save(AppDataModelMode mode, bool bCheckForAlerts)
        {
            long appUid;
            using (ComMgr comMgr = new ComMgr())
            {
                if (mode == AppDataModelMode.CreateNew)
                {
                    AppCmo.ComConverter converter = AppCmo.ComConverter.CreateInstance(this, null, comMgr);
                    // Marked dirty before publishing so the converter writes every non-default
                    // value for the new application.
                    MarkNonDefaultDirty();
                    IMetaFrameApplication6 ima = converter.PublishNew();
                    appUid = Farm.ComFactory.GetAppId(comMgr, ima).ID64;
                }
                else if (mode == AppDataModelMode.ChangeType)
                {
                    // Changing the type publishes a clone as a new application and then deletes
                    // the original. Publishing comes first, so if it fails the original is left in
                    // place. The clone's UID is reset so the converter creates a new record rather
                    // than updating this one.
                    AppCmo clonedApp = (AppCmo)Clone();
                    clonedApp.SetUID(FarmCmo.UnitializedUID);
                    // Marking every non-default value dirty makes the converter write the full
                    // configuration into the new application, not just the fields edited so far.
                    clonedApp.MarkNonDefaultDirty();

                    IMetaFrameApplication6 imaAppToRemove = Farm.ComFactory.GetAppComByUidNoLoadData(comMgr, UID);

                    // The original still exists at this point, so the clone gets a temporary
                    // unique name (limit 256) and no browser name to avoid clashing with it.
                    clonedApp.AppName = ParentFolder.CreateUniqueName(AppName, MaxFriendlyNameLength);
                    clonedApp.BrowserName = null;
                    AppCmo.ComConverter clonedAppConverter = AppCmo.ComConverter.CreateInstance(clonedApp, null, comMgr);
                    IMetaFrameApplication6 clonedIma = clonedAppConverter.PublishNew();

                    // The real name and browser name go back onto the clone only after the
                    // original is gone, because both would clash while it exists.
                    imaAppToRemove.Delete();

                    clonedIma.AppName = this.AppName;
                    clonedIma.BrowserName2 = this.BrowserName;
                    clonedIma.SaveData2();

                    // The saved UID is the clone's, so the alert check below runs against the new
                    // application, not the deleted one.
                    appUid = Farm.ComFactory.GetAppId(comMgr, clonedIma).ID64;
                }
                else
                {
                    appUid = UID;
                    IMetaFrameApplication6 ima = Farm.ComFactory.GetAppComByUid(comMgr, UID);

                    // The rename is detected by comparing against the stored COM name before
                    // CopyToCom overwrites it.
                    if (ima.AppName != AppName)
                    {
                        RenameRequested = true;
                    }

                    AppCmo.ComConverter converter = AppCmo.ComConverter.CreateInstance(this, ima, comMgr);
                    converter.CopyToCom();
                    // After the copy succeeds, local state matches the farm, so nothing remains
                    // dirty.
                    m_state.MarkEverythingClean();
                }
            }

            // Alerts are checked on a cmo built from the saved UID, on a thread-pool thread, so
            // the caller is not blocked.
            if (bCheckForAlerts && appUid != FarmCmo.UnitializedUID)
            {
                AppCmo newlySavedApp = Create(ParentFolder, appUid);
                
                // start a thread to check for alerts (don't block main thread)
                ThreadPool.QueueUserWorkItem(new WaitCallback(LaunchChangedAlerts), newlySavedApp);
            }
        }

        /// <summary>Saves changes made to the application.</summary>
        /// <param name="mode">Application data mode.</param>
        public void Save(AppDataModelMode mode)
        {
            Save(mode, true);
        }

        /// <summary>Thread invocation method.</summary>
        /// <param name="state">The Application we are to check for alerts.</param>
        private static void LaunchChangedAlerts(object state)
        {
            try {
                // Any exception is caught here. An unhandled exception on a thread-pool thread
                // would end the process.
                AppAlert.AppChanged((AppCmo)state);
            }
            catch (Exception exc)
            {
                ServiceManager.Services.Exception.DumpException(exc);
            }
        }

        /// <summary>
        /// Deletes this application.
        /// </summary>
        /// <exception cref="COMException">If an error occurs while deleting the app from the farm.</exception> 
        public void Delete()
        {
            // don't need to delete a new app
            if (UID == 0 || UID == FarmCmo.UnitializedUID)
            {
                // UID 0 or uninitialized means the app was never published, so there is no farm
                // record to delete.
                return;
            }
            
            using (ComMgr comMgr = new ComMgr())
            {
                IMetaFrameApplication6 ima = Farm.ComFactory.GetAppComByUid(comMgr, UID);
                ima.Delete();
            }
        }

        /// <summary>
        /// Publish this app on a particular server.
        /// </summary>
        /// <param name="server">The server to publish this app on.</param>
        /// <param name="aas">The account authorities of the supplied users.</param>
        public void PublishOnServer(ServerCmo server, ImaComAccountAuthorityCollection aas)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server");
            }

            // A single server is wrapped in a collection. Passing aas lets the later step skip
            // fetching authorities from COM.
            PublishOnServer(new CollectionOfICmo(new ICmo[] { server }), aas);
        }

        /// <summary>
        /// Publish this app on a list of servers.
        /// </summary>
        /// <param name="servers">The list of servers to publish this app on.</param>
        public void PublishOnServer(CollectionOfICmo servers)
        {
            PublishOnServer(servers, null);
        }

        /// <summary>
        /// Publish this app on a list of servers.
        /// </summary>
        /// <param name="serverList">The list of servers to publish this app on.</param>
        /// <param name="aas">The account authorities of the supplied users.</param>
        private void PublishOnServer(CollectionOfICmo serverList, ImaComAccountAuthorityCollection aas)
        {
            if (serverList == null)
            {
                throw new ArgumentNullException("servers");
            }

            // Must run before ServerBindings and SimpleUsers are read below.
            FillOutMFComData();

            // collect the busy and invalid servers
            StringBuilder invalidServers = new StringBuilder();
            List<AppServerBinding> newBindings = new List<AppServerBinding>();

            foreach (ICmo cmo in serverList)
            {
                // Every item must be a ServerCmo, otherwise the cast throws InvalidCastException.
                ServerCmo server = (ServerCmo)cmo;

                // Servers that are too new are only listed for the warning. They are never bound.
                if (ServerIsTooNew(server))
                {
                    invalidServers.AppendLine(server.Name);
                }
                else
                {
                    AppServerBinding binding = new AppServerBinding(Farm, this.UID, server.UID, false);
                    // Servers the app is already bound to are skipped, so repeats in the list are
                    // harmless.
                    if (!ServerBindings.Contains(binding))
                    {
                        newBindings.Add(binding);
                    }
                }
            }

            // if some servers are invalid
            if (invalidServers.Length > 0)
            {
                // A resource key is passed here, while the detail text is resolved before the
                // call.
                string text = "$Warning_SomeServersInvalid_QuestionText";
                string warningDetail = Services.ResString.Get(PSESubsystem.AppFolder, "$Warning_SomeServersInvalid_DetailsText") +
                    "\n\n" + invalidServers.ToString();
                string warningCaption = Services.ResString.GetGlobal("$ProductSuiteName");
                // check if user still wants to go ahead and publish on valid servers
                if (!ServiceManager.Services.Message.ShowConfirmWithDetails(
                    Extension, 
                    PSESubsystem.AppFolder, 
                    text, 
                    warningDetail, 
                    warningCaption, 
                    CtxButton.OK | CtxButton.Cancel))
                {
                    // Cancelling abandons the whole publish, including the valid servers.
                    return;
                }
            }

            // if no valid server, do not need to take any action
            if (newBindings.Count == 0)
            {
                // With nothing new to bind, no COM work is done, even after the user confirmed the
                // warning.
                return;
            }

            // start publishing on the valid servers
            using(ComMgr comMgr = new ComMgr())
            {
                IMetaFrameApplication6 app = Farm.ComFactory.GetAppComByUid(comMgr, UID);

                // Anonymous apps have no user list, so user verification is skipped.
                if (!IsAnonymous)
                {
                    // if no aas are passed in get them from com
                    if (aas == null)
                    {
                        List<string> serverNames = new List<string>();
                        foreach (AppServerBinding binding in newBindings)
                        {
                            serverNames.Add(binding.ServerName);
                        }

                        // Account authorities are fetched only for the servers being added.
                        aas = Farm.ComFactory.GetAccountAuthorities(serverNames.ToArray());
                    }

                    UserVerifier userVerifier = new UserVerifier(Farm);
                    Collection<SimpleUser> userData = new Collection<SimpleUser>(new List<SimpleUser>(SimpleUsers));

                    // if all new servers do not know about all users
                    if (!userVerifier.VerifyUsers(aas, userData))
                    {
                        userVerifier.ErrorText = Services.ResString.Get(PSESubsystem.AppFolder, "$Error_SomeUsersInvalid_Server_QuestionText", Name);
                        // Only Yes continues. Any other button leaves the app unchanged.
                        if (userVerifier.ShowError(this.Extension, CtxButton.Yes | CtxButton.Cancel) != CtxButton.Yes)
                        {
                            return;
                        }

                        // publish anyway but the new servers wil not get the user list
                        IMetaFrameMyAccounts imaAccounts = Farm.ComFactory.CreateMyAccounts(comMgr);
                        // Rejected users are removed from the whole application's account list,
                        // not just from the new servers.
                        foreach (UserAccount user in userVerifier.RejectedUsers)
                        {
                            IMetaFrameMyAccount2 imaAccount = Farm.ComFactory.CreateMyAccount(comMgr);
                            imaAccount.AAName = user.AAName;
                            imaAccount.AAType = user.MfAAType;
                            imaAccount.AccountName = user.UnlocalizedAccountName;
                            imaAccount.AccountType = user.MfAcctType;
                            imaAccounts.Add(imaAccount);
                        }

                        app.RemoveAccounts(imaAccounts);
                    }
                }

                // add all new servers to this app
                foreach (AppServerBinding binding in newBindings)
                {
                    IMetaFrameAppSrvBinding2 bindingImaCom = Farm.ComFactory.GetServerBindingForApp(
                        comMgr,
                        UID,
                        binding.ServerUid);
                        
                    app.AddServer(bindingImaCom);
                }

                // save all modified information to the database
                app.SaveData2();
            }
        }

        #endregion Application lifetime management

        #region CMO property management

        /// <summary>
        /// Updates the properties and config columns for this cmo.
        /// </summary>
        /// <returns><c>True</c> if all of the config data was captured, otherwise <c>false</c>.</returns>
        private bool UpdateDetailsColumns()
        {
            // Users and bindings are cleared and marked clean, so reloading them does not look
            // like an unsaved user edit.
            HasMFComData = false;

            // reset the users
            m_state.Users.Clear();
            m_state.Users.DirtyState = DirtyableState.Clean;

            // reset the app server bindings
            m_state.ServerBindings.Clear();
            m_state.ServerBindings.DirtyState = DirtyableState.Clean;

            // verify the props are loaded and if they are, repurpose them
            if (CpsApp != null)
            {
                m_state.LoadFromCpsSdk(CpsApp);
            }

            // This always reports success. Load failures surface as exceptions to Refresh instead.
            return true;
        }

        /// <summary>Determines whether this type of application supports servers.</summary>
        /// <value>
        ///     <c>true</c> if [application type supports servers]; otherwise, <c>false</c>.
        /// </value>
        public bool AppTypeSupportsServers
        {
            get
            {
                // Only server VM, server OS and anonymous desktop types take servers. Content is
                // the only type that takes bindings.
                return InternalAppTypes.Contains(CpsSdk.Common.AppProtocolTypes.AppProtocolServerVM) || 
                       InternalAppTypes.Contains(CpsSdk.Common.AppProtocolTypes.AppProtocolServerOS) ||
                       InternalAppTypes.Contains(CpsSdk.Common.AppProtocolTypes.AppProtocolDesktopAnon);
            }
        }

        /// <summary>Determines whether [is application type supports server bindings]</summary>
        /// <value>
        ///     <c>true</c> if [is application type supports server bindings]; otherwise, <c>false</c>.
        /// </value>
        public bool AppTypeSupportsServerBindings
        {
            get
            {
                return InternalAppTypes.Contains(CpsSdk.Common.AppProtocolTypes.AppProtocolContent);
            }
        }

        #region Overrides of CmoBase

        /// <summary>Returns if this cmo wants the given task included in its Tasks of Type list.</summary>
        /// <param name="task">The task to evaluate for inclusion.</param>
        /// <returns><c>True</c> if this cmo wants one of it's Tasks included in its Tasks of Type list, <c>false</c> otherwise.</returns>
        protected override bool IncludeTask(TaskBase task)
        {
            return ShouldIncludeTask(task);
        }

        /// <summary>Should this task be included in the cmo ready to go list?</summary>
        /// <param name="task">The task to check.</param>
        /// <returns><c>True</c> if it should be included, <c>false</c> otherwise.</returns>
        internal bool ShouldIncludeTask(TaskBase task)
        {
            // A busy app offers no tasks at all, whatever its type or permissions.
            if (IsBusy)
            {
                return false;
            }

            if (task == SessionViewTask.Instance)
            {
                return IncludeSessionTask();
            }

            if (task == ServerViewTask.Instance)
            {
                return AppTypeSupportsServersOrBindings;
            }

            if (task == Task.EnableTask.Instance)
            {
                return IncludeEnableAppTask();
            }

            if (task == Task.DisableTask.Instance)
            {
                return IncludeDisableTask();
            }

            if (task == UserViewTask.Instance)
            {
                return true;
            }

            if (task == Task.DeleteTask.Instance)
            {
                return IncludeDeleteAppTask();
            }

            if (task == Task.PublishInSameFolderTask.Instance)
            {
                return IncludePublishInSameFolderAppTask();
            }

            if (task == Obrotro.CMI.PSE.CommonUI.Tasks.Folders.MoveTask.Instance(AppCmoType.Instance))
            {
                return IncludeMoveAppTask();
            }

            if (task == AccessControlPropertiesTask.Instance)
            {
                return IncludeAccessControlPropertiesTask();
            }

            if (task == AllPropertiesTask.Instance)
            {
                return IncludeAllPropertiesTask();
            }

            if (task == ContentRedirectionPropertiesTask.Instance)
            {
                return IncludeContentRedirectionTask();
            }

            if (task == ServersPropertiesTask.Instance)
            {
                return IncludeServersPropertiesTask();
            }

            if (task == ServerBindingsPropertiesTask.Instance)
            {
                return IncludeServerBindingsPropertiesTask();
            }

            if (task == UsersPropertiesTask.Instance)
            {
                return IncludeUsersPropertiesTask();
            }

            if (task == LoadEvaluatorTask.Instance)
            {
                return IncludeLoadEvaluatorTask();
            }

            if (task == ExportAppServerSettingsTask.Instance)
            {
                // Export is offered only when there is at least one server binding to export.
                return ServerBindings.Count  > 0;
            }

            if (task == ExportAppUsersTask.Instance)
            {
                return UsersCount > 0;
            }

            if (task == XmlImportSettingsTask.Instance)
            {
                return IncludeUsersPropertiesTask() || IncludeServersPropertiesTask();
            }

            if (task == ReadOnlyPropertiesTask.Instance)
            {
                return true;
            }

            if (task == ChangeTypeTask.Instance)
            {
                // Changing type is offered only on IMA farms, and only with app modify permission
                // on the folder.
                return Farm.FarmType[ProductTypes.IMA] && AppParentFolder.HasPermission(AdminTask.FarmAppModify);
            }

            if (task == DuplicateTask.Instance)
            {
                return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
            }
            
            if (task == ExportAllAppSettingsTask.Instance)
            {
                // this is the apps export, show it always, when apps selected
                return true;
            }

            if (task == Obrotro.CMI.PSE.Cmo.Session.Task.AutoRefreshTask.Instance(AppCmoType.Instance, IsACommonTask.No))
            {
                return AppParentFolder.HasPermission(AdminTask.FarmViewMMC);
            }

            // Tasks not matched above are always included.
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the load performance evaluator task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if should include load performance evaluator task; otherwise, <c>false</c>.</value>
        private bool IncludeLoadEvaluatorTask()
        {
            // The checks go permission first, then at least one binding, then the license check.
            if (!Farm.HasPermission(AdminTask.FarmServerLoadManagementModify))
            {
                return false;
            }

            if (ServerBindings.Count <= 0)
            {
                return false;
            }

            return LicensableFeature.LoadManagement.IsSupportedOn(this);
        }

        /// <summary>
        /// Gets a value indicating whether the users properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeUsersPropertiesTask()
        {
            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the servers properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeServersPropertiesTask()
        {
            return AppTypeSupportsServers &&
                   AppParentFolder.HasPermission(AdminTask.FarmAppModify) &&
                   Farm.HasPermission(AdminTask.FarmServerModify);
        }

        /// <summary>
        /// Gets a value indicating whether the server binding properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeServerBindingsPropertiesTask()
        {
            return AppTypeSupportsServerBindings &&
                   AppParentFolder.HasPermission(AdminTask.FarmAppModify) &&
                   Farm.HasPermission(AdminTask.FarmServerModify);
        }

        /// <summary>
        /// Gets a value indicating whether content redirection properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeContentRedirectionTask()
        {
            return AppTypeSupportsContentRedirection && 
                   AppParentFolder.HasPermission(AdminTask.FarmAppModify) &&
                   LicensableFeature.FileTypeAssociation.IsSupportedOn(this);
        }

        /// <summary>
        /// Gets a value indicating whether all properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeAllPropertiesTask()
        {
            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the access control properties task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeAccessControlPropertiesTask()
        {
            return LicensableFeature.ConnectionAccessControl.IsSupportedOn(this)
                      && AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the move app task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeMoveAppTask()
        {
            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the publish app task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludePublishInSameFolderAppTask()
        {
            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the delete app task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeDeleteAppTask()
        {
            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the session view task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeSessionTask()
        {
            // Only the first protocol type is checked. An empty type list or a server-role app has
            // no sessions to view.
            if (InternalAppTypes.Count < 1 || InternalAppTypes[0] == AppProtocolTypes.AppProtocolServerRole)
            {
                return false; 
            }

            return AppParentFolder.HasPermission(AdminTask.FarmViewMMC);
        }

        /// <summary>
        /// Gets a value indicating whether the enable app task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeEnableAppTask()
        {
            if (Status == AppStatus.Enabled)
            {
                return false;
            }

            // Enabling needs at least one user unless the app is anonymous, and at least one
            // binding when the type uses servers or bindings.
            if (!IsAnonymous && UsersCount < 1)
            {
                return false;
            }

            if (AppTypeSupportsServersOrBindings && ServerBindings.Count < 1)
            {
                return false;
            }

            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the disable app task should be included in current app context menu.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
        private bool IncludeDisableTask()
        {
            if (Status == AppStatus.Disabled)
            {
               return false;
            }

            return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
        }

        /// <summary>
        /// Gets a value indicating whether the application can be renamed.
        /// </summary>
        /// <value><c>true</c> if this instance can be renamed; otherwise, <c>false</c>.</value>
        public override bool CanBeRenamed
        {
            get
            {
                return AppParentFolder.HasPermission(AdminTask.FarmAppModify);
            }
        }

        /// <summary>
        /// Called when the application is changing names. This is a good place to change the app name in the database.
        /// </summary>
        /// <param name="newName">The new name of the app object.</param>
        /// <returns><c>true</c> if the name change was successful; otherwise <c>false</c>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool OnRename(string newName)
        {
            // Renaming to the current name succeeds without touching the farm.
            if (m_state.AppName == newName)
            {
                return true;
            }

            // Names with leading or trailing whitespace are rejected.
            if (newName != newName.Trim())
            {
                ServiceManager.Services.Message.ShowError(Extension, Services.ResString.Get(PSESubsystem.AppFolder, "$ErrorNameBadChars", badAppNameChars));
                return false;
            }

            if (!ValidateAppName(newName))
            {
                return false;
            }

            // The new name must differ, by exact case-sensitive comparison, from every sibling
            // folder and every child of the parent folder.
            foreach (IFolderCmo folder in ParentFolder.SubFolders)
            {
                if (folder.FolderName == newName)
                {
                    ServiceManager.Services.Message.ShowError(this.Farm.Extension, 
                        PSESubsystem.AppFolder, 
                        "$AppNameMustBeUniqueText",
                        "$AppNameMustBeUniqueTitle");

                    return false;
                }
            }

            foreach (ICmo childCmo in ParentFolder.Children)
            {
                if (childCmo.Name == newName)
                {
                    ServiceManager.Services.Message.ShowError(this.Farm.Extension, 
                        PSESubsystem.AppFolder, 
                        "$AppNameMustBeUniqueText",
                        "$AppNameMustBeUniqueTitle");

                    return false;
                }
            }

            try
            {
                
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += RenameWorker;
                    // The rename runs on a background worker behind a progress dialog, and newName
                    // is passed as the worker argument.
                    LaunchProgressResult result = ProgressWorkerLauncher.LaunchProgressWorker(
                        worker,
                        newName,
                        Services.ResString.GetGlobal("$RenamingObjectText"),
                        Services.ResString.GetGlobal("$RenamingObjectTitle"),
                        PopupHandlerFactory.CreateInstance(Extension));

                    // A missing result counts as a failed rename.
                    if (result == null || result.Result == null)
                    {
                        return false;
                    }

                    return (bool)result.Result;
                }
            }
            catch (Exception x)
            {
                ServiceManager.Services.Exception.DisplayExceptionError(Extension, x, Services.ResString.Get(PSESubsystem.Application, "$FailedRenameText", Name), Services.ResString.Get(PSESubsystem.Application, "$FailedRenameTitle"));
                return false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RenameWorker(object sender, DoWorkEventArgs args)
        {
            string value = (string)args.Argument;
            using (ComMgr comMgr = new ComMgr())
            {
                IMetaFrameApplication6 ima = Farm.ComFactory.GetAppComByUid(comMgr, UID);
                // If the farm already holds the requested name, only the local name and browser
                // name are synced and nothing is written. PreviousName is set to the same value,
                // so a later rollback writes that name back unchanged.
                if (ima.AppName.Equals(value))
                {
                    AppName = value;
                    BrowserName = ima.BrowserName2;
                    m_state.PreviousName = value;
                    args.Result = true;
                    return;
                }

                // Store the previous name just in case we have to do a rollback
                m_state.PreviousName = Name;
                m_state.PreviousBrowserName = BrowserName;

                // it will throw if the change cannot be made
                try
                {
                    ima.AppName = value;
                    // The browser name is cleared and then read back after the save, so the local
                    // BrowserName matches whatever the farm stored.
                    ima.BrowserName2 = null;

                    // Save it in the database
                    ima.SaveData2();

                    AppName = value;
                    BrowserName = ima.BrowserName2;
                    args.Result = true;
                }
                // catch the invalid filename error
                catch (COMException x)
                {
                    // Bad filename error
                    if (x.ErrorCode == unchecked((int)0x820D0002))
                    {
                        m_state.PreviousName = null;
                        m_state.PreviousBrowserName = null;
                        args.Result = false;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>Rolls back renaming of the application in the case of error.</summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void OnRenameRollback()
        {
            // Nothing is stored after a handled rename error or a completed rollback, so there is
            // nothing to put back.
            if (m_state.PreviousName == null)
            {
                return;
            }

            using (ComMgr comMgr = new ComMgr())
            {
                // Put back the name in case it failed
                try
                {
                    IMetaFrameApplication6 ima = Farm.ComFactory.GetAppComByUid(comMgr, UID);
                    ima.AppName = m_state.PreviousName;
                    ima.BrowserName2 = m_state.PreviousBrowserName;
                    ima.SaveData2();
                    AppName = m_state.PreviousName;
                    BrowserName = m_state.PreviousBrowserName;
                    m_state.PreviousName = null;
                    m_state.PreviousBrowserName = null;
                }
                catch (Exception x)
                {
                    // A failed rollback is only logged. PreviousName and PreviousBrowserName are
                    // cleared only after a successful save, so they survive a failure.
                    ServiceManager.Services.Exception.DumpException(x);
                }
            }
        }
        #endregion

        #endregion

        #region Export/Import support

        /// <summary>
        /// Sets the unique id.
        /// </summary>
        /// <param name="newUid">The new uid.</param>
        internal void SetUID(long newUid)
        {
            // Save uses this to mark a clone as unpublished, using the uninitialized UID.
            UID = newUid;
        }

        #endregion Export/import support

        #region Cloning Support

        /// <summary>Creates a copy of this CMO.</summary>
        /// <returns>The Application Clone.</returns>
        public virtual object Clone()
        {
            AppCmo clonedInstance = new AppCmo();
            CopyTo(clonedInstance);
            return clonedInstance;
        }

        /// <summary>Copies all data from this cmo to the given app cmo.</summary>
        /// <param name="cmo">The instance where we should copy the data to.</param>
        public virtual void CopyTo(AppCmo cmo)
        {
            CopyTo(cmo, true);
        }

        /// <summary>
        /// Copies all data from this cmo to the given app cmo.
        /// </summary>
        /// <param name="cmo">The instance where we should copy the data to.</param>
        /// <param name="copyParentFolder">Whether or not to copy the parent folder.</param>
        public virtual void CopyTo(AppCmo cmo, bool copyParentFolder)
        {
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }

            // The target's parent folder is captured before its state is replaced, so it can be
            // put back when copyParentFolder is false.
            AppFolderCmo parentBackup = (cmo.m_state != null) ? cmo.m_state.ParentFolder : null;
            
            base.CopyTo(cmo);
            // This replaces the target's whole state, including ParentFolder.
            cmo.m_state = AppCmoBaseState.CreateInstance(m_state);

            if (!copyParentFolder && parentBackup != null)
            {
                cmo.m_state.ParentFolder = parentBackup;
            }
        }

        /// <summary>Marks the application dirty by some value other than the default one</summary>
        public void MarkNonDefaultDirty()
        {
            m_state.MarkNonDefaultDirty();
        }

        #endregion

        #region Persistable Support

        /// <summary>Saves the current state of this <see cref="AppCmo"/>.</summary>
        /// <returns>The <see cref="IMemento"/> to save.</returns>
        public override IMemento SaveState()
        {
            // lock on this so the object is not modified as it is saved
            lock (this)
            {
                // Other code that changes this object must lock on the same instance for this lock
                // to protect it.
                return AppCmoMemento.CreateInstance(m_state, base.SaveState());
            }
        }

        /// <summary>Restores the state of this <see cref="AppCmo"/> to the state given.</summary>
        /// <param name="stateObject">The state to restore.</param>
        /// <returns><c>True</c> if the state was restored, <c>false</c> otherwise.</returns>
        public override bool RestoreState(IMemento stateObject)
        {
            // lock on this so the object is not modified as it is restored
            lock (this)
            {
                // Any memento that is not an AppCmoMemento throws InvalidCastException.
                AppCmoMemento appMemento = (AppCmoMemento)stateObject;

                if (base.RestoreState(appMemento.BaseMemento))
                {
                    // App state is replaced only after the base state restored successfully. On
                    // failure it is left as it was.
                    m_state = AppCmoBaseState.CreateInstance(appMemento.State);
                    return true;
                }

                return false;
            }
        }

        #endregion
    }
}
