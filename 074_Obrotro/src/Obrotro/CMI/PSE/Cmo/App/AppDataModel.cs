using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using System.Threading;
using MetaFrameCOM;
using NetRadePkg;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.MfcomClient;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Icon = Obrotro.CMI.PSE.Utils.CtxIcon;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// Data model behind the application publishing wizard and the application property pages.
    /// </summary>
    public sealed class AppDataModel : PropertyModelBase, INotifyPropertyChanged, IValidateServersForApp
    {
        /// <summary>
        /// The bare placeholder is used only for lookup, so both the quoted and the unquoted forms
        /// count as present.
        /// </summary>
        private const string s_ftaArgLookup = "%*";
        private const string s_ftaArgSet = "\"%*\"";
        private const string s_ftaArgAppend = " \"%*\"";
        private const string s_ftaArgSetRade = "%*";
        private const string s_ftaArgAppendRade = " %*";

        private AppDataModelMode mode;
        private bool showAdvanced;
        private bool showAllAvailableFta;
        private ReadOnlyCollection<FtaData> ftaDatas;
        private UserVerifier m_userVerifier;
        private List<AppProtocolTypes> m_originalType;
        private bool m_gettingIcon;
        private Exception m_iconError;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler PageSequenceChange;

        /// <summary>
        /// Constructor to edit a particular published app.
        /// </summary>
        public static AppDataModel CreateInstance(AppCmo cmo, AppDataModelMode modelMode)
        {
            var model = new AppDataModel(new CollectionOfICmo { cmo }, modelMode);
            model.Initialize();
            return model;
        }

        /// <summary>
        /// Create an instance that supports editing/viewing multiple apps, typically only
        /// for properties.
        /// </summary>
        public static AppDataModel CreateInstance(CollectionOfICmo cmos, AppDataModelMode modelMode)
        {
            using (Profiler.Section("AppDataModel.CreateInstance"))
            {
                var model = new AppDataModel(cmos, modelMode);
                model.Initialize();
                return model;
            }
        }

        private readonly Collection<PackagedApp> packageApps = new Collection<PackagedApp>();
        private string m_iconErrorMsg = string.Empty;
        private string m_originalCmdExe = string.Empty;
        private string m_originalAppName = string.Empty;
        private string m_originalBrowserName = string.Empty;
        private string m_originalPkgAddr = string.Empty;
        private string m_originalPkgApp = string.Empty;

        private AppDataModel(CollectionOfICmo cmos, AppDataModelMode modelMode)
            : base(cmos)
        {
            mode = modelMode;
            // Properties mode starts with the advanced settings visible, and publishing mode
            // starts by listing every available file type.
            showAdvanced = (modelMode == AppDataModelMode.Properties);
            showAllAvailableFta = (modelMode == AppDataModelMode.Publishing);

            // Unsubscribed in Dispose. Without that, the AppCmo would keep this model alive and
            // keep raising page-sequence events.
            TheApp.ServersChanged += ServerBindings_CollectionChanged;
        }

        /// <summary>
        /// Populate data from the AppCmo.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_userVerifier = new UserVerifier(Farm);
            m_originalType = new List<AppProtocolTypes>(TheApp.AppTypes);
            m_originalAppName = TheApp.AppName;
            m_originalBrowserName = TheApp.BrowserName;

            // Only existing apps are read from the farm. A new app is marked as already loaded so
            // nothing tries to fetch data that does not exist yet.
            if (mode != AppDataModelMode.Publishing)
            {
                TheApp.FillOutAllData();
            }
            else
            {
                // New app, so just fake the results of reading the COM.
                TheApp.HasMFComData = true;
                TheApp.HasServerData = true;
                TheApp.HasUserData = true;
            }

            // Taken last, so the FTA snapshot reflects the command line or package loaded above.
            SetLastValidFtaLocation();
        }

        private void ServerBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only server desktop apps change the page sequence when their servers change.
            if (AppTypes.Contains(AppProtocolTypes.ServerDesktop))
            {
                OnPageSequenceChange();
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    TheApp.ServersChanged -= ServerBindings_CollectionChanged;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Every member works on the first cmo only, so an instance built from several apps reads
        /// and writes the first one.
        /// </summary>
        private AppCmo TheApp { get { return (AppCmo) Cmos[0]; } }

        public ICmiFramework3 Framework
        {
            get
            {
                return TheApp.Extension.Framework;
            }
        }

        public FarmCmo Farm
        {
            get
            {
                return TheApp.Farm;
            }
        }

        public Flags<ProductTypes> FarmType
        {
            get
            {
                return Farm.FarmType;
            }
        }

        public override bool SupportsEdition(EditionVersion edition)
        {
            return TheApp.SupportsEdition(edition);
        }

        public bool AppRequiresEnterpriseEdition
        {
            get
            {
                return AppTypes.Contains(AppProtocolTypes.ServerDesktop);
            }
        }

        public bool IsStreamed
        {
            get
            {
                return TheApp.IsStreamed;
            }
        }

        public long AppUid
        {
            get
            {
                return TheApp.UID;
            }
        }

        public AppDataModelMode Mode
        {
            get
            {
                return mode;
            }
        }

        public bool ForceDisabled
        {
            get
            {
                // An app is forced disabled when it is not anonymous and has no users, or when its
                // type needs servers or bindings and has none.
                if (!TheApp.Anonymous && TheApp.UsersCount < 1)
                {
                    return true;
                }

                if (TheApp.ServerBindings.Count < 1 && TheApp.AppTypeSupportsServersOrBindings)
                {
                    return true;
                }

                return false;
            }
        }

        public bool HasServersPage
        {
            get
            {
                return TheApp.AppTypeSupportsServers;
            }
        }

        public bool HasServerBindingPage
        {
            get
            {
                return TheApp.AppTypeSupportsServerBindings;
            }
        }

        public bool HasContentRedirectionPage
        {
            get
            {
                return TheApp.AppTypeSupportsContentRedirection;
            }
        }

        public bool IsIca
        {
            get 
            { 
                return TheApp.IsIca; 
            }
        }

        public bool HasTypeChanged
        {
            get
            {
                // The comparison depends on order. The same types in a different order count as a
                // change.
                if (m_originalType.Count == AppTypes.Count)
                {
                    for (int i = 0; i < m_originalType.Count; ++i)
                    {
                        if (m_originalType[i] != AppTypes[i])
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Validate that all FTA information fits if the command line/location that defines the app.
        /// This does not actually check that the location is loadable, just that the FTA info
        /// matches up exactly.
        /// This should be used in acecpt prior to progressing off a page that validates the location.
        /// </summary>
        /// <param name="parent">Parent window for popup messages</param>
        public bool CheckLocationFta(Control parent, IPopupHandler handler)
        {
            if (IsLastValidFtaLocation)
            {
                return true;
            }

            // Force the FTA's to be reloaded, since the Location/Arguments changed.
            FtaDatas = null;
            PopulateFtaDatas(handler);

            // Only the names need to match up for the indexing to fit. Other data is merely helpful.
            List<FtaData> invalidFtas = GetInvalidFtas();

            if (invalidFtas.Count == 0)
            {
                // No change required! Match up mods and checks. 
                SetLastValidFtaLocation();
                return true;
            }

            // At this point, there are FTA's that are selected that don't appear to exist.
            StringBuilder sb = new StringBuilder();
            sb.Append(Services.ResString.Get(PSESubsystem.PSE, "$ChangedLocationRemovesFtaDetails"));

            foreach (FtaData fta in invalidFtas)
            {
                // It's possible that a user hasn't selected any of the subtypes listed inside the FTA
                // Only individual formats show up as needing to go away
                foreach (string format in fta.Extensions)
                {
                    sb.Append("\n   ");
                    sb.Append(format);
                    sb.Append("\t");
                    sb.Append(fta.Description);
                }
            }

            if (!Services.Message.ShowConfirmWithDetails(parent, PSESubsystem.PSE, "$ChangedLocationRemovesFtaText", 
                sb.ToString(), "$ChangedLocationRemovesFtaTitle", CtxButton.OKCancel))
            {
                return false;
            }

            // Remove the inactive FTA's since we were just told to do so.
            List<FtaData> configuredFtas = new List<FtaData>(ConfiguredFtas);
            foreach (FtaData fta in invalidFtas)
            {
                configuredFtas.Remove(fta);
            }
            // The collection is replaced rather than changed in place, so the new instance carries
            // the change.
            ConfiguredFtas = new ReadOnlyCollection<FtaData>(configuredFtas);

            OnPropertyChanged(new PropertyChangedEventArgs("ConfiguredFtas"));
            SetLastValidFtaLocation();
            // After unregistered FTAs are removed, any that remain still need the "%*"
            // placeholder, so it is added without prompting.
            return ValidateFtaArgs(parent, true);
        }

        /// <summary>
        /// Returns the FTA's that are selected that no longer have a command to register them.
        /// </summary>
        private List<FtaData> GetInvalidFtas()
        {
            // Only the first app type decides whether the app counts as server-installed here, the
            // same as in SetLastValidFtaLocation and IsLastValidFtaLocation.
            if (AppTypes.Count > 0 && AppTypes[0] == AppProtocolTypes.ServerInstalled)
            {
                if (string.IsNullOrEmpty(CommandLine))
                {
                    return new List<FtaData>();
                }
                // Continue down to scan for changed FTA.

            }
            else if (IsStreamed)
            {
                if (StreamedPackageApplication == null)
                {
                    return new List<FtaData>();
                }

                if (StreamedPackageApplication.FtaDatas == null)
                {
                    return new List<FtaData>();
                }

                // Continue down to scan for changed FTA.
            }
            else
            {
                // For any type that is neither server-installed nor streamed, every configured FTA
                // counts as invalid, because nothing can register them.
                return new List<FtaData>(ConfiguredFtas);
            }

            if (FtaDatas == null)
            {
                return new List<FtaData>();
            }

            List<FtaData> invalidFtas = new List<FtaData>(ConfiguredFtas);

            foreach (FtaData fta in ConfiguredFtas)
            {
                foreach (FtaData registered in FtaDatas)
                {
                    // Only the names are compared, case-insensitively in the current culture. A
                    // configured FTA survives if any registered type has the same name.
                    if (fta.Name.Equals(registered.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        invalidFtas.Remove(fta);
                        break;
                    }
                }
            }

            return invalidFtas;
        }

        /// <summary>
        /// Check if command line is modified to support FTA, or add it automatically for streamed apps
        /// </summary>
        /// <param name="parent">Parent window for popup messages</param>
        /// <param name="addIfMissing">If true, add if missing, if false, prompt inquiring about removing</param>
        /// <returns>False if we prompted user and they cancelled</returns>
        public bool ValidateFtaArgs(Control parent, bool addIfMissing)
        {
            // Not having any FTA's makes this a moot point.
            if (ConfiguredFtas.Count == 0)
            {
                return true;
            }

            // These flags are computed before anything is appended. They are true only when the
            // "%*" placeholder appears nowhere in the command line or package arguments. Because
            // the lookup is the bare "%*", a quoted "\"%*\"" also counts as present.
            bool ica = AppTypes.Contains(AppProtocolTypes.ServerInstalled) 
                && !CommandLine.Contains(s_ftaArgLookup);
            bool streamed = IsStreamed && !StreamedPackageArguments.Contains(s_ftaArgLookup);

            if (addIfMissing)
            {
                if (ica)
                {
                    // Installed apps get the quoted placeholder appended with a leading space. For
                    // example, app.exe becomes app.exe "%*".
                    CommandLine += s_ftaArgAppend;
                }

                if (streamed)
                {
                    // Streamed arguments get the unquoted form. An empty argument string becomes
                    // just %* with no leading space, and otherwise " %*" is appended.
                    if (StreamedPackageArguments.Length > 0)
                        StreamedPackageArguments += s_ftaArgAppendRade;
                    else
                        StreamedPackageArguments = s_ftaArgSetRade;
                }

                // Also update any per-server bindings.
                if (HasServerBindingPage)
                {
                    foreach (AppServerBinding binding in ServerBindings)
                    {
                        // Bindings with an empty command line are skipped, because elsewhere in
                        // this class an empty binding command line falls back to the app's own
                        // command line.
                        if (!string.IsNullOrEmpty(binding.CommandLine)
                            && !binding.CommandLine.Contains(s_ftaArgLookup))
                        {
                            binding.CommandLine += s_ftaArgAppend;
                        }
                    }
                }
            }
            else if (ica || streamed)
            {
                // When addIfMissing is false and a placeholder is missing, the only choices are to
                // clear every configured FTA or to cancel. Nothing is appended on this path.
                if (!Services.Message.ShowConfirm(parent, PSESubsystem.PSE, 
                    "$WarningRemovingFtaText", "$WarningRemovingFtaTitle", CtxButton.OKCancel))
                {
                    return false;
                }

                ConfiguredFtas = new ReadOnlyCollection<FtaData>(new FtaData[] { });
                OnPropertyChanged(new PropertyChangedEventArgs("ConfiguredFtas"));
            }
            return true;
        }

        /// <summary>
        /// Reads the current location information and notes its current state.
        /// Used by IsLastValidFtaLocation.
        /// </summary>
        private void SetLastValidFtaLocation()
        {
            if (IsStreamed)
            {
                m_originalCmdExe = string.Empty;
                m_originalPkgAddr = TheApp.StreamedPackageAddress;
                if (TheApp.StreamedPackageApplication == null)
                    m_originalPkgApp = string.Empty;
                else
                    m_originalPkgApp = TheApp.StreamedPackageApplication.Name;
            }
            else if (AppTypes.Count > 0 && AppTypes[0] == AppProtocolTypes.ServerInstalled)
            {
                if (!string.IsNullOrEmpty(TheApp.CommandLine))
                    m_originalCmdExe = Services.File.GetExeFromCmdLine(TheApp.CommandLine);
                else
                    m_originalCmdExe = string.Empty;

                m_originalPkgAddr = string.Empty;
                m_originalPkgApp = string.Empty;
            }
            else
            {
                m_originalCmdExe = string.Empty;
                m_originalPkgAddr = string.Empty;
                m_originalPkgApp = string.Empty;
            }
        }

        private bool IsLastValidFtaLocation
        {
            get
            {
                if (IsStreamed)
                {
                    string pkgApp;
                    if (TheApp.StreamedPackageApplication == null)
                        pkgApp = string.Empty;
                    else
                        pkgApp = TheApp.StreamedPackageApplication.Name;

                    return TheApp.StreamedPackageAddress.Equals(m_originalPkgAddr, StringComparison.CurrentCultureIgnoreCase)
                        && pkgApp.Equals(m_originalPkgApp, StringComparison.CurrentCultureIgnoreCase);
                }

                // Only the executable part of the command line is compared. Changing the arguments
                // alone keeps the FTAs valid, while a different exe forces a reload. An empty
                // command line never counts as valid, so each check reloads.
                if (AppTypes.Count > 0 && AppTypes[0] == AppProtocolTypes.ServerInstalled)
                {
                    if (string.IsNullOrEmpty(TheApp.CommandLine))
                        return false;

                    return Services.File.GetExeFromCmdLine(TheApp.CommandLine).Equals(m_originalCmdExe, StringComparison.CurrentCultureIgnoreCase);
                }

                // For other app types the location counts as unchanged only if the last snapshot
                // was also taken for an app that was neither streamed nor server-installed.
                return string.IsNullOrEmpty(m_originalCmdExe) && string.IsNullOrEmpty(m_originalPkgAddr);
            }
        }

        public void UpdateIcon()
        {
            if (AppTypes.Count == 0)
                return;

            // In any mode other than publishing, an icon that is already present is kept. Only the
            // publishing wizard refetches the icon.
            if (mode != AppDataModelMode.Publishing
                && (Icon != null || CtxIcon != null))
                return;

            WaitCallback iconfetch;

            switch (AppTypes[0])
            {
                case AppProtocolTypes.Content:
                    iconfetch = GetInitialContentIcon;
                    break;

                case AppProtocolTypes.ServerInstalled:
                    iconfetch = GetInitialInstalledIcon;
                    break;

                default:
                    iconfetch = null;
                    break;
            }

            if (iconfetch != null)
            {
                // The busy flag is set and announced before the work item is queued, so the UI
                // shows the loading state at once. SetIcon clears it on every exit path of both
                // fetch callbacks.
                m_gettingIcon = true;
                OnPropertyChanged(new PropertyChangedEventArgs("Icon"));

                // The fetch runs on a thread-pool thread, so the PropertyChanged for "Icon" that
                // SetIcon raises at the end comes off the UI thread.
                ThreadPool.QueueUserWorkItem(iconfetch);
            }
            else
            {
                // Streamed types have no fetch callback. They copy the package's icon
                // synchronously, and only when a package application is chosen.
                if (AppTypes.Contains(AppProtocolTypes.StreamedApp)
                    || AppTypes.Contains(AppProtocolTypes.StreamedToClient))
                {
                    if (StreamedPackageApplication != null)
                        CtxIcon = StreamedPackageApplication.CtxIcon;
                }
            }
        }

        private void GetInitialInstalledIcon(object o)
        {
            if (string.IsNullOrEmpty(CommandLine))
            {
                SetIcon(null);
                return;
            }

            ImaFileSystem fs = new ImaFileSystem(Farm);

            #region Check Core Server Location First

            // Check Core Server Location First
            string localfile = GetExecutable(CommandLine);

            // Zones already searched and servers known to be online.
            List<string> zonessearched = new List<string>();
            List<string> ualcheck = new List<string>();

            Exception lastex = null;

            // The core server is tried first, using its own binding's command line if it has one.
            // If that binding's command line is empty, the app-level executable is used.
            string path = localfile;
            foreach (AppServerBinding binding in ServerBindings)
            {
                if (binding.ServerName == Farm.ComServerName)
                {
                    if (string.IsNullOrEmpty(binding.CommandLine))
                        break;
                    path = GetExecutable(binding.CommandLine);
                    break;
                }
            }

            try
            {
                if (LookupIcon(fs, Farm.ComServerName, path))
                    return;
            }
            catch (Exception serverException)
            {
                Services.Exception.DumpException(serverException);
                lastex = serverException;
            }

            #endregion

            // Other servers are tried in binding order. The first LookupIcon that returns true
            // ends the search.
            foreach (AppServerBinding binding in ServerBindings)
            {
                if (binding.ServerName == Farm.ComServerName)
                {
                    continue;
                }

                try
                {
                    // A server found in an earlier zone's online list is tried directly. Otherwise
                    // its zone's online list is fetched once and remembered, and servers in an
                    // already-searched zone that were not in that list are skipped.
                    if (!ualcheck.Contains(binding.ServerName))
                    {
                        // If it's not in a UAL, you can't get it.
                        string zonename = binding.CpsServer.Zone.Name;
                        if (zonessearched.Contains(zonename))
                        {
                            // We know this zone doesn't have a matching, online UAL member. SKIP!
                            continue;
                        }
                        zonessearched.Add(zonename);

                        ReadOnlyCollection<string> ualmembers = Farm.ComFactory.GetOnlineServers(zonename);
                        ualcheck.AddRange(ualmembers);

                        if (!ualmembers.Contains(binding.ServerName))
                            continue;
                    }
                }
                catch (Exception merror)
                {
                    // A failure to get the online list is only logged. The server is then still
                    // tried for its icon below.
                    Services.Exception.DumpException(merror);
                    // This shouldn't die if we can't get a UA list or something
                }

                try
                {
                    string file = string.IsNullOrEmpty(binding.CommandLine)
                        ? localfile : GetExecutable(binding.CommandLine);

                    if (LookupIcon(fs, binding.ServerName, file))
                        return;
                }
                catch (Exception clerror)
                {
                    Services.Exception.DumpException(clerror);

                    // Don't overwrite it if it has a more useful cause.
                    if (lastex == null)
                        lastex = clerror;
                    // Continue to try another server
                }
            }

            // If we couldn't find it and a relevant error cropped up... ERR!
            if (lastex != null)
            {
                m_iconError = lastex;
                m_iconErrorMsg = Services.ResString.Get(PSESubsystem.PSE, 
                    "$FailedReadIconsText", localfile.Substring(1));
            }

            SetIcon(null);
        }

        private static string GetExecutable(string commandline)
        {
            // The result always starts with a backslash so it can be joined directly after the
            // server name in the IMA path. For example, notepad becomes \notepad.exe, and app.exe
            // stays \app.exe.
            string localfile = @"\" + Services.File.GetExecutable(commandline);
            if (!Services.File.HasExeExtension(localfile))
            {
                localfile += ".exe";
            }
            return localfile;
        }

        /// <summary>
        /// True means the search is over, whether an icon was set or the server answered that no
        /// icon is available. False means another server should be tried. Any other failure is
        /// rethrown to the caller.
        /// </summary>
        private bool LookupIcon(ImaFileSystem fs, string server, string file)
        {
            try
            {
                IconList localicons = fs.GetIcons(fs.Root + server + file);
                if (localicons != null && localicons.Count > 0)
                {
                    SetIcon(localicons[0]);
                }
                else
                {
                    // The file was found, but it just doesn't have icons.
                    SetIcon(null);
                }

                return true;
            }
            catch (Exception exception)
            {
                ServerException serverException = exception as ServerException;
                if (serverException != null)
                {
                    Obrotro.CpsSdk.Exceptions.ImaException imaException =
                        serverException.InnerException as Obrotro.CpsSdk.Exceptions.ImaException;
                    if (imaException != null)
                    {
                        // Only these IMA error codes are handled. The first ends the search with
                        // no icon, and the other three move on to the next server. Every other
                        // code falls through to the rethrow.
                        switch ((uint) imaException.ErrorCode)
                        {
                            case 2147483649u:
                                // It seems to have no file at all.
                                SetIcon(null);
                                return true;

                            case 2150039553u:
                            case 2150039554u:
                            case 2150039582u:
                                // Try another server.
                                return false;
                        }
                    }
                }
                else
                {
                    COMException comException = exception as COMException;
                    if (comException != null)
                    {
                        // This COM error code sends the search on to the next server instead of
                        // failing the whole lookup.
                        if (comException.ErrorCode == unchecked((int)0x80040267))
                        {
                            // We can't access the folder, but other servers may still be checked.
                            return false;
                        }
                    }
                }
                throw;
            }
        }

        private void GetInitialContentIcon(object o)
        {
            if (string.IsNullOrEmpty(ContentLocation))
            {
                SetIcon(null);
                return;
            }

            try
            {
                using (ComMgr comMgr = new ComMgr())
                {
                    byte[] iconData = Farm.ComFactory.GetContentIcon(comMgr, Farm.ComServerName, ContentLocation);
                    // A null or empty byte array is not treated as an error. The icon simply falls
                    // back to null.
                    if (iconData != null && iconData.Length != 0)
                    {
                        SetIcon(new Icon(iconData));
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                m_iconError = ex;
                m_iconErrorMsg = Services.ResString.Get(PSESubsystem.PSE,"$FailedReadContentIconText", ContentLocation);
            }

            SetIcon(null);
        }

        /// <summary>
        /// Attempts to set the icon display icon. If null is passed, it will use the one from memory
        /// or fallback on a generic one.
        /// </summary>
        private void SetIcon(Icon icon)
        {
            // A null icon leaves the current icon and any recorded error untouched. Only a real
            // icon replaces them and clears the error.
            if (icon != null)
            {
                TheApp.CtxIcon = icon;
                m_iconError = null;
            }

            m_gettingIcon = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Icon"));
        }

        /// <summary>
        /// Raise the PropertyChanged event
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, args);
        }

        public bool GettingIcon
        {
            get
            {
                return m_gettingIcon;
            }
        }

        /// <summary>
        /// Display an error (if one exists) when we're trying to load the application's 
        /// icon from the server.
        /// </summary>
        public bool ShowIconError(Control parent)
        {
            if (m_iconError == null)
            {
                return false;
            }
            else
            {
                Services.Exception.DisplayExceptionError(parent, m_iconError, m_iconErrorMsg,
                                  Services.ResString.Get(PSESubsystem.PSE, "$FailedReadIconsTitle"));
                // The error is cleared after it is shown, so each failure is reported at most
                // once.
                m_iconError = null;
                return true;
            }
        }

        /// <summary>
        /// Part of the memento commit/rollback system
        /// </summary>
        protected override void CommitMemento(bool rollingBack)
        {
            if (rollingBack)
            {
                // A rollback in publishing mode deletes the new app. In properties mode it saves
                // the app again in its current state.
                if (mode == AppDataModelMode.Publishing)
                {
                    // Get rid of the tree node no matter what happens now.
                    TheApp.Delete();
                }
                else if (mode == AppDataModelMode.Properties)
                {
                    // All error checking should have been sent through before this was called. 
                    // We just need to put back the (possible) edited cmo as it was
                    TheApp.Save(mode);                    
                }
            }
            else
            {
                try
                {
                    TheApp.Save(mode);
                }
                catch (Exception exception)
                {
                    // If we failed to publish, we want a specific wrapper exception. 

                    if (Mode != AppDataModelMode.Properties)
                    {
                        throw new TaskFailureException(Services.ResString.Get(PSESubsystem.PSE, 
                            "$ErrorPublishFailedText", TheApp.ParentFolder.Name), TheApp, exception);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        protected override void CommitedSuccessfully()
        {
        }

        protected override IMemento Memento
        {
            get
            {
                return TheApp.SaveState();
            }

            set
            {
                if (value != null)
                {
                    TheApp.RestoreState(value);
                }
            }
        }

        /// <summary>
        /// Callback when the cancel button is pressed
        /// </summary>
        public override void UserCanceled(bool rollback)
        {
            base.UserCanceled(true);
        }

        /// <summary>
        /// Raise the PageSequenceChange event
        /// </summary>
        private void OnPageSequenceChange()
        {
            EventHandler seq = PageSequenceChange;
            if (seq != null)
            {
                seq(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// if it's true, doesn't remove/clear advanced info from the model
        /// and display advanced info in publish properties. default to false.
        /// </summary>
        public bool ShowAdvanced
        {
            get
            {
                return showAdvanced;
            }

            set
            {
                showAdvanced = value;
                // Any change, even to the same value, raises PageSequenceChange, because advanced
                // pages depend on this flag.
                OnPageSequenceChange();
            }
        }

        /// <summary>
        /// App name from command line or program neighborhoood
        /// </summary>
        public string AppName
        {
            get
            {
                return TheApp.AppName;
            }

            set
            {
                // Trimmed before storing, and null is passed through unchanged. The other string
                // setters follow the same rule, except StreamedPackageArguments, which is stored
                // as given.
                TheApp.AppName = value == null ? null : value.Trim();
                OnPropertyChanged(new PropertyChangedEventArgs("AppName"));
            }
        }

        /// <summary>
        /// App browser name from command line or program neighborhoood
        /// </summary>
        public string BrowserName
        {
            get
            {
                return TheApp.BrowserName;
            }

            set
            {
                TheApp.BrowserName = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Enabled or not
        /// </summary>
        public bool Enabled
        {
            get
            {
                return TheApp.Enabled;
            }

            set
            {
                TheApp.Enabled = value;
            }
        }

        /// <summary>
        /// Hide when disabled or not
        /// </summary>
        public bool HideWhenDisabled
        {
            get
            {
                return TheApp.HideWhenDisabled;
            }

            set
            {
                TheApp.HideWhenDisabled = value;
            }
        }

        /// <summary>
        /// App description
        /// map to editbox in Advanced page
        /// </summary>
        public string Description
        {
            get
            {
                return TheApp.Description;
            }

            set
            {
                TheApp.Description = value;
            }
        }

        /// <summary>
        /// Whether the welcome step of the publishing wizard is skipped.
        /// </summary>
        public bool SkipWelcomePage
        {
            get
            {
                return TheApp.Extension.SkipAppPublishingWelcomeStep;
            }
          
            set
            {
                TheApp.Extension.SkipAppPublishingWelcomeStep = value;
            }
        }

        public bool SkipChangeTypeWelcomePage
        {
            get
            {
                return TheApp.Extension.SkipAppChangeTypeWelcomeStep;
            }

            set
            {
                TheApp.Extension.SkipAppChangeTypeWelcomeStep = value;
            }
        }
        
        public bool SkipXmlTrustWarningDialog
        {
            get
            {
                return TheApp.Extension.SkipXmlTrustWarningDialog;
            }
            set
            {
                TheApp.Extension.SkipXmlTrustWarningDialog = value;
            }
        }

        /// <summary>
        /// Set for anonymous app or not
        /// </summary>
        public bool Anonymous
        {
            get
            {
                return TheApp.Anonymous;
            }

            set
            {
                TheApp.Anonymous = value;
            }
        }

        /// <summary>
        /// Command line in General page
        /// </summary>
        public string CommandLine
        {
            get
            {
                return TheApp.CommandLine;
            }

            set
            {
                TheApp.CommandLine = value == null ? null : value.Trim();
                OnPropertyChanged(new PropertyChangedEventArgs("CommandLine"));
            }
        }

        /// <summary>
        /// Working folder in General page
        /// </summary>
        public string WorkingDirectory
        {
            get
            {
                return TheApp.WorkingDirectory;
            }

            set
            {
                TheApp.WorkingDirectory = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// AppServerBinding objects
        /// </summary>
        public ReadOnlyCollection<AppServerBinding> ServerBindings
        {
            get
            {
                return TheApp.ServerBindings;
            }

            set
            {
                TheApp.ServerBindings = value;
            }
        }

        public DirtyableState ServerBindingsDirtyState
        {
            get
            {
                return TheApp.ServerBindingsDirtyState;
            }
        }

        /// <summary>
        /// Gets or sets the CollectionOfIIdentity of users from TheApp.SimpleUsers
        /// for the use of the IIdentity picker dialog
        /// </summary>
        public CollectionOfIIdentity Users
        {
            get
            {
                CollectionOfIIdentity ids = new CollectionOfIIdentity();
                foreach (SimpleUser user in TheApp.SimpleUsers)
                {
                    UserAccount ua = new UserAccount(user);
                    ua.UseFullName();
                    ids.Add(ua);
                }
                return ids;
            }

            set
            {
                ReadOnlyCollection<SimpleUser> aliveUsers = TheApp.SimpleUsers;
                List<SimpleUser> users = new List<SimpleUser>();
                
                if (value != null)
                {
                    SimpleUser newUser;
                    int index;
                    foreach (IIdentity id in value)
                    {
                        newUser = new SimpleUser(id);
                        // Identities that match a current user reuse that existing SimpleUser
                        // instance, so whatever it already holds is kept. Only new identities get
                        // fresh objects. A null value clears every user, and the order of the
                        // input is kept.
                        index = aliveUsers.IndexOf(newUser);
                        if (index != -1)
                            newUser = aliveUsers[index];
                        
                        users.Add(newUser);
                    }
                }
                
                TheApp.SimpleUsers = new ReadOnlyCollection<SimpleUser>(users);

                OnPropertyChanged(new PropertyChangedEventArgs("Users"));
            }
        }

        #region StreamedApp Setting

        /// <summary>
        /// The UNC path the app is running from
        /// </summary>
        public string StreamedPackageAddress
        {
            get
            {
                return TheApp.StreamedPackageAddress;
            }

            set
            {
                TheApp.StreamedPackageAddress = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// The object that will be executed when this app is run
        /// </summary>
        public PackagedApp StreamedPackageApplication
        {
            get
            {
                return TheApp.StreamedPackageApplication;
            }

            set
            {
                TheApp.StreamedPackageApplication = value;
            }
        }

        /// <summary>
        /// Command-line arguments that the executable will receive
        /// </summary>
        public string StreamedPackageArguments
        {
            get
            {
                return TheApp.StreamedPackageArguments;
            }

            set
            {
                TheApp.StreamedPackageArguments = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StreamedPackageArguments"));
            }
        }

        #endregion

        #region ShortcutOptions Property

        /// <summary>
        /// Program Neighborhood Folder in ShortcutOptions page
        /// </summary>
        public string PNFolder
        {
            get
            {
                return TheApp.PNFolder;
            }
            
            set
            {
                TheApp.PNFolder = value == null ? null : value.Trim();
            }
        }
        
        /// <summary>
        /// "Add shortcut to the users' Start menu" box in ShortcutOptions page
        /// </summary>
        public bool AddToStartMenu
        {
            get
            {
                return TheApp.AddToStartMenu;
            }

            set
            {
                TheApp.AddToStartMenu = value;
            }
        }
        
        /// <summary>
        /// "Add shortcut to the Obrotro Program folder in the users' Start menu" radio button.
        /// If off, "Add shortcut to the root of the users' Start menu" is switched on.
        /// </summary>
        public bool PlaceUnderProgramsFolder
        {
            get
            {
                return TheApp.PlaceUnderProgramsFolder;
            }

            set
            {
                TheApp.PlaceUnderProgramsFolder = value;
            }
        }

        /// <summary>
        /// The Start Menu folder address specified.
        /// </summary>
        public string StartMenuFolder
        {
            get
            {
                return TheApp.StartMenuFolder;
            }

            set
            {
                TheApp.StartMenuFolder = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// If true, add shortcuts to client's desktop for this application
        /// </summary>
        public bool AddToClientDesktop
        {
            get
            {
                return TheApp.AddToClientDesktop;
            }

            set
            {
                TheApp.AddToClientDesktop = value;
            }
        }
       
        #endregion

        /// <summary>
        /// The application icon, or a generic one if it isn't available
        /// </summary>
        public Image Icon
        {
            get
            {
                return TheApp.Icon;
            }
        }

        public Icon CtxIcon
        {
            get
            {
                return TheApp.CtxIcon;
            }

            set
            {
                TheApp.CtxIcon = value;
            }
        }

        /// <summary>
        /// True if any icon at all was found and loaded from user input or server
        /// </summary>
        public bool HasIconData
        {
            get
            {
                return TheApp.HasIconData;
            }
        }

        /// <summary>
        /// Returns an image of size 48 x 48. If actual icon is smaller, it will be stretched
        /// </summary>
        public Image LargeIcon
        {
            get
            {
                return TheApp.LargeIcon;
            }            
        }

        /// <summary>
        /// ICA or StreamedToClient or StreamedApp(installed in Application Center)
        /// </summary>
        public ReadOnlyCollection<AppProtocolTypes> AppTypes
        {
            get
            {
                return TheApp.AppTypes;
            }
        }

        public void SetAppType(ReadOnlyCollection<AppProtocolTypes> appTypes)
        {
            // At least one type is required, because several members read AppTypes[0].
            if (appTypes == null || appTypes.Count < 1)
            {
                throw new ArgumentException("AppTypes unset", "appTypes");
            }

            TheApp.SetAppTypes(appTypes);
            // Changing the type can add or remove wizard pages.
            OnPageSequenceChange();
        }

        /// <summary>
        /// Packages to be loaded/published
        /// </summary>
        public Collection<PackagedApp> PackageApps
        {
            get
            {
                return packageApps;
            }            
        }

        /// <summary>
        /// Allow MSAM or not. In MSAM page.
        /// </summary>
        public bool AllowMsamConnections
        {
            get
            {
                return TheApp.AllowMsamConnections;
            }

            set
            {
                TheApp.AllowMsamConnections = value;
            }
        }

        /// <summary>
        /// Filter or allow some of the MSAM client names
        /// </summary>
        public bool FilterMsamConnections
        {
            get
            {
                return TheApp.FilterMsamConnections;
            }

            set
            {
                TheApp.FilterMsamConnections = value;
            }
        }

        /// <summary>
        /// Visible to non-MSAM clients or not
        /// </summary>
        public bool AllowNonMsamConnections
        {
            get
            {
                return TheApp.AllowNonMsamConnections;
            }

            set
            {
                TheApp.AllowNonMsamConnections = value;
            }
        }

        /// <summary>
        /// The MSAM filter string collection
        /// </summary>
        public ReadOnlyCollection<string> MsamFilters
        {
            get
            {
                return TheApp.MsamFilters;
            }

            set
            {
                TheApp.MsamFilters = value;
            }
        }

        /// <summary>
        /// Alternate Packages for the Package to be loaded/published
        /// </summary>
        public ReadOnlyCollection<AlternatePackage> AlternatePackages
        {
            get
            {
                return TheApp.AlternatePackages;
            }

            set
            {
                TheApp.AlternatePackages = value;
            }
        }

        /// <summary>
        /// Returns or sets the flag for showing all available file types for desktop apps.
        /// </summary>
        public bool ShowAllAvailableFta
        {
            get
            {
                return showAllAvailableFta;
            }

            set
            {
                showAllAvailableFta = value;
            }
        }

        public ReadOnlyCollection<FtaData> ConfiguredFtas
        {
            get
            {
                return TheApp.ConfiguredFtas;
            }

            set
            {
                TheApp.ConfiguredFtas = value;
            }
        }

        public bool IsIsolated
        {
            get
            {
                return TheApp.IsIsolated;
            }
        }

        /// <summary>
        /// Backward Compatibility Audio in Hosting Option page
        /// </summary>
        public bool EnableLegacyAudio
        {
            get
            {
                return TheApp.EnableLegacyAudio;
            }

            set
            {
                TheApp.EnableLegacyAudio = value;
            }
        }
        
        /// <summary>
        /// Minimum client requirement for Legacy Audio.
        /// </summary>
        public bool LegacyAudioMinimumRequirement
        {
            get
            {
                return TheApp.LegacyAudioMinimumRequirement;
            }

            set
            {
                TheApp.LegacyAudioMinimumRequirement = value;
            }
        }

        /// <summary>
        /// Enable SSL and TLS encryption for this Client application
        /// </summary>
        public bool EnableSslAndTls
        {
            get
            {
                return TheApp.EnableSslAndTls;
            }
            set
            {
                TheApp.EnableSslAndTls = value;
            }
        }

        /// <summary>
        /// encryption options
        /// </summary>
        public EncryptionLevel EncryptionLevel
        {
            get
            {
                return TheApp.EncryptionLevel;
            }
            
            set
            {
                TheApp.EncryptionLevel = value;
            }
        }

        /// <summary>
        /// "Clients must match encryption level" checkbox
        /// </summary>
        public bool EncryptionMinimumRequirement
        {
            get
            {
                return TheApp.EncryptionMinimumRequirement;
            }
            
            set
            {
                TheApp.EncryptionMinimumRequirement = value;
            }
        }

        /// <summary>
        /// Start without any network printers radio button
        /// </summary>
        public bool StartWithoutPrinters
        {
            get
            {
                return TheApp.StartWithoutPrinters;
            }

            set
            {
                TheApp.StartWithoutPrinters = value;
            }
        }

        /// <summary>
        /// terminal instances limits are enabled
        /// </summary>
        public bool LimitMaxInstances
        {
            get
            {
                return TheApp.LimitMaxInstances;
            }

            set
            {
                TheApp.LimitMaxInstances = value;
            }
        }

        /// <summary>
        /// max terminal instances
        /// </summary>
        public int MaxInstances
        {
            get
            {
                return TheApp.MaxInstances;
            }
            
            set
            {
                TheApp.MaxInstances = value;
            }
        }
        /// <summary>
        /// only one terminal instance per each user
        /// </summary>
        public bool OneInstancePerUser
        {
            get
            {
                return TheApp.OneInstancePerUser;
            }
            
            set
            {
                TheApp.OneInstancePerUser = value;
            }
        }
        
        /// <summary>
        /// Process priority in Hosting Options page
        /// </summary>
        public CpuPriority CpuPriority
        {
            get
            {
                return TheApp.CpuPriority;
            }

            set
            {
                TheApp.CpuPriority = value;
            }
        }

        /// <summary>
        /// Window Size combo box value
        /// </summary>
        public WindowSize WindowSize
        {
            get
            {
                return TheApp.WindowSize;
            }
            
            set
            {
                TheApp.WindowSize = value;
            }
        }

        /// <summary>
        /// Custom window size width edit box
        /// </summary>
        public int CustomWindowWidth
        {
            get
            {
                return TheApp.CustomWindowWidth;
            }

            set
            {
                TheApp.CustomWindowWidth = value;
            }
        }

        /// <summary>
        /// Custom window size height edit box
        /// </summary>
        public int CustomWindowHeight
        {
            get
            {
                return TheApp.CustomWindowHeight;
            }
            
            set
            {
                TheApp.CustomWindowHeight = value;
            }
        }

        /// <summary>
        /// Percent window size edit box
        /// </summary>
        public int PercentWindowSize
        {
            get
            {
                return TheApp.PercentWindowSize;
            }

            set
            {
                TheApp.PercentWindowSize = value;
            }
        }
        
        /// <summary>
        /// Colors combo box value. 
        /// The Auto color depth is not offered; index 0-3 maps to 16, 256, High and True color.
        /// </summary>
        public int ColorDepthsIdx
        {
            get
            {
                // A depth not found among the offered values, such as Auto, maps to index 0, the
                // same as 16 colors.
                int depth = (int)TheApp.ColorDepths;
                int result = 0;
                // Each value once: the enum's other names for a value are left out.
                Array values = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<ColorDepths>(Enum.GetValues(typeof(ColorDepths)))));
                // i = 1 skips the first value (Auto), which is not offered
                for (int i = 1; i < values.Length; ++i)
                {
                    if ((int)values.GetValue(i) == depth)
                    {
                        // result = i-1 because ColorDepthsIdx values 0-3 for 16,256,High,True
                        result = i-1;
                        break;
                    }
                }

                return result;
            }

            set
            {
                // Values outside 0 to 3 are ignored and leave the color depth unchanged.
                switch (value)
                {
                    case 0:
                        TheApp.ColorDepths = ColorDepths.Color16;
                        break;
                    case 1:
                        TheApp.ColorDepths = ColorDepths.Color256;
                        break;
                    case 2:
                        TheApp.ColorDepths = ColorDepths.HighColor;
                        break;
                    case 3:
                        TheApp.ColorDepths = ColorDepths.TrueColor;
                        break;
                }
            }                    
        }

        /// <summary>
        /// Application title in Hosting options page
        /// </summary>
        public bool HideTitleBar
        {
            get
            {
                return TheApp.HideTitleBar;
            }

            set
            {
                TheApp.HideTitleBar = value;
            }
        }

        public bool MaximizeAtStartup
        {
            get
            {
                return TheApp.MaximizeAtStartup;
            }

            set
            {
                TheApp.MaximizeAtStartup = value;
            }
        }

        /// <summary>
        /// Not actually tied to a visible AppCmo property. List of server names to choose from
        /// </summary>
        public Collection<string> PastContentAddresses
        {
            get
            {
                return TheApp.Extension.PastContentAddresses;
            }
        }

        /// <summary>
        /// Not actually tied to a visible AppCmo property. List of farm names to choose from
        /// </summary>
        public Collection<string> PastAccessGatewayFarms
        {
            get
            {
                return TheApp.Extension.PastAccessGatewayFarms;
            }
        }

        /// <summary>
        /// Not actually tied to a visible AppCmo property. List of filter ids to choose from
        /// </summary>
        public Collection<string> PastAccessGatewayFilters
        {
            get
            {
                return TheApp.Extension.PastAccessGatewayFilters;
            }
        }

        /// <summary>
        /// Content redirection location
        /// </summary>
        public string ContentLocation
        {
            get
            {
                return TheApp.ContentLocation;
            }

            set
            {
                TheApp.ContentLocation = value == null ? null : value.Trim();
            }
        }

        public bool IsOffline
        {
            get
            {
                return TheApp.IsOffline;
            }

            set
            {
                TheApp.IsOffline = value;
            }
        }

        public bool PreCacheStreamedApp
        {
            get
            {
                return TheApp.PreCacheStreamedApp;
            }

            set
            {
                TheApp.PreCacheStreamedApp = value;
            }
        }

        public bool LUA
        {
            get
            {
                return TheApp.LUA;
            }

            set
            {
                TheApp.LUA = value;
            }
        }

        public bool IsAppNameValid
        {
            get
            {
                return TheApp.ValidateAppName(AppName);
            }
        }

        /// <summary>
        /// Returns true if the AppName is unique.
        /// </summary>
        public bool IsAppNameUnique
        {
            get
            {
                // An unchanged name (ordinal, case-sensitive) counts as unique, so an existing app
                // does not clash with itself. An empty original name always goes to the farm
                // check.
                if (!string.IsNullOrEmpty(m_originalAppName) && m_originalAppName.Equals(AppName))
                {
                    // Same as original app name.
                    return true;
                }

                return TheApp.IsAppNameUnique(AppName);
            }
        }

        public bool IsBrowserNameValid
        {
            get
            {
                return TheApp.ValidateBrowserName(BrowserName);
            }
        }

        /// <summary>
        /// Returns true if the BrowserName is unique.
        /// </summary>
        public bool IsBrowserNameUnique
        {
            get
            {
                // The same rule as for the app name: an unchanged browser name is accepted without
                // asking the farm.
                if (!string.IsNullOrEmpty(m_originalBrowserName) && m_originalBrowserName.Equals(BrowserName))
                {
                    // Same as original browser name.
                    return true;
                }

                return TheApp.IsBrowserNameUnique(BrowserName);
            }
        }

        #region PropertyPages

        #region General Property

        public long IMAppId
        {
            get
            {
                return TheApp.IMAppId;
            }
            
            set
            {
                TheApp.IMAppId = value;
            }
        }
        
        public long IMPackageId
        {
            get
            {
                return TheApp.IMPackageId;
            }

            set
            {
                TheApp.IMPackageId = value;
            }
        }

        /// <summary>
        /// The applications the farm's installation manager knows, each linked to its packages and
        /// package groups. Read from the farm on first use, together with IMPackages and
        /// IMPackageGroups.
        /// </summary>
        public IMAppCollection IMApps
        {
            get
            {
                LoadIMConfiguration();
                return m_imApps;
            }
        }

        /// <summary>The installation manager's packages, each with the applications it installs.</summary>
        public IMPackageCollection IMPackages
        {
            get
            {
                LoadIMConfiguration();
                return m_imPackages;
            }
        }

        /// <summary>
        /// The installation manager's package groups. Packages in no group form one more group
        /// without a name (found by indexing with null), listed last.
        /// </summary>
        public IMPackageGroupCollection IMPackageGroups
        {
            get
            {
                LoadIMConfiguration();
                return m_imPackageGroups;
            }
        }

        private IMAppCollection m_imApps;
        private IMPackageCollection m_imPackages;
        private IMPackageGroupCollection m_imPackageGroups;

        /// <summary>
        /// Reads applications, packages and groups once. Apps come first: building a package links
        /// it to its apps, and building a group links its packages and apps to the group.
        /// </summary>
        private void LoadIMConfiguration()
        {
            if (m_imApps != null)
                return;

            IComFactory comFactory = Farm.ComFactory;
            List<IMApp> apps = new List<IMApp>();
            List<IMPackage> packages = new List<IMPackage>();
            List<IMPackageGroup> groups = new List<IMPackageGroup>();
            using (ComMgr mgr = new ComMgr())
            {
                IMetaFrameIMConfig config = comFactory.GetIMConfig(mgr);
                foreach (IMetaFrameIMApp imApp in comFactory.GetIMApps(mgr, config))
                    apps.Add(new IMApp(comFactory, (MetaFrameIMApp)imApp));

                foreach (IMetaFrameIMPackage imPackage in comFactory.GetIMPackages(mgr, config))
                {
                    long packageId = ((IMetaFrameID)imPackage.PackageID).ID64;
                    List<IMApp> appsInPackage = apps.FindAll(delegate(IMApp app) { return app.PackageIds.Contains(packageId); });
                    packages.Add(new IMPackage((MetaFrameIMPackage)imPackage, new IMAppCollection(appsInPackage)));
                }

                List<IMPackage> ungrouped = new List<IMPackage>(packages);
                foreach (IMetaFrameIMPackages imGroup in comFactory.GetIMPackageGroups(mgr, config))
                {
                    List<IMPackage> inGroup = new List<IMPackage>();
                    foreach (IMetaFrameIMPackage member in imGroup)
                    {
                        long memberId = ((IMetaFrameID)member.PackageID).ID64;
                        IMPackage package = packages.Find(delegate(IMPackage p) { return p.Id == memberId; });
                        if (package != null && !inGroup.Contains(package))
                        {
                            inGroup.Add(package);
                            ungrouped.Remove(package);
                        }
                    }
                    groups.Add(new IMPackageGroup((MetaFrameIMPackages)imGroup, new IMPackageCollection(inGroup)));
                }
                groups.Add(new IMPackageGroup(null, new IMPackageCollection(ungrouped)));
            }

            m_imPackages = new IMPackageCollection(packages);
            m_imPackageGroups = new IMPackageGroupCollection(groups);
            m_imApps = new IMAppCollection(apps);
        }

        /// <summary>The farm folder holding the isolation environments and their containers.</summary>
        internal const string IsolationEnvironmentsFolderDN = "Isolation Environments";

        /// <summary>The image of a container node in the isolation environment tree; environments use 1.</summary>
        internal const int IsolationContainerImageIndex = 0;
        internal const int IsolationEnvironmentImageIndex = 1;

        private readonly Dictionary<long, IMetaFrameAIE2> m_isolationEnvironments = new Dictionary<long, IMetaFrameAIE2>();

        /// <summary>
        /// The farm's isolation environments, read afresh each time: the root node is the top
        /// folder, containers (image 0, no tag) hold sub-containers and environments (image 1, the
        /// environment's uid as a long in the tag).
        /// </summary>
        public TreeNode IsolationEnvironmentTree
        {
            get
            {
                lock (m_isolationEnvironments)
                {
                    m_isolationEnvironments.Clear();
                }
                using (ComMgr mgr = new ComMgr())
                {
                    IMetaFrameFolder6 root = Farm.ComFactory.GetFolderCom(mgr, IsolationEnvironmentsFolderDN, MetaFrameObjectType.FolderAll);
                    return BuildIsolationContainerNode(mgr, root, root.FolderName);
                }
            }
        }

        private TreeNode BuildIsolationContainerNode(ComMgr mgr, IMetaFrameFolder6 folder, string text)
        {
            TreeNode node = new TreeNode(text, IsolationContainerImageIndex, IsolationContainerImageIndex);
            foreach (IMetaFrameFolder6 subFolder in folder.SubFolders)
            {
                node.Nodes.Add(BuildIsolationContainerNode(mgr, subFolder, subFolder.FolderName));
            }
            foreach (IMetaFrameAIE2 aie in Farm.ComFactory.GetIsolationEnvironments(mgr, folder))
            {
                long uid = Farm.ComFactory.GetIsolationEnvironmentUid(mgr, aie).ID64;
                TreeNode aieNode = new TreeNode(aie.AIEName, IsolationEnvironmentImageIndex, IsolationEnvironmentImageIndex);
                aieNode.Tag = uid;
                node.Nodes.Add(aieNode);
                lock (m_isolationEnvironments)
                {
                    m_isolationEnvironments[uid] = aie;
                }
            }
            return node;
        }

        /// <summary>
        /// The applications installed into the isolation environment with the given uid, as the
        /// last IsolationEnvironmentTree read found them. An unknown uid has none.
        /// </summary>
        public IEnumerable<IsolatedApp> AppsForAie(long aieUid)
        {
            IMetaFrameAIE2 aie;
            lock (m_isolationEnvironments)
            {
                if (!m_isolationEnvironments.TryGetValue(aieUid, out aie))
                    return new IsolatedApp[0];
            }
            List<IsolatedApp> apps = new List<IsolatedApp>();
            using (ComMgr mgr = new ComMgr())
            {
                foreach (IMetaFrameAIEApp app in Farm.ComFactory.GetIsolationEnvironmentApps(mgr, aie))
                {
                    apps.Add(new IsolatedApp(app, app.IconObject));
                }
            }
            return apps;
        }

        /// <summary>The name of the job that installs the application's package on its servers.</summary>
        public string IMScheduledJobName
        {
            get { return TheApp.IMScheduledJobName; }
            set { TheApp.IMScheduledJobName = value; }
        }
        
        public bool IsAdf
        {
            get
            {
                return TheApp.IsAdf;
            }

            private set
            {
                TheApp.IsAdf = value;
            }
        }

        #endregion

        #region Reboot Property

        private DateTime IMFixedScheduleTime
        {
            get
            {
                DateTime lowest = TheApp.IMScheduleLaterTime;
                DateTime offset = DateTime.Now.AddMinutes(5);
                // The scheduled time is never earlier than five minutes from now. For example, if
                // the stored time is 10:00 and it is now 10:03, both getters return 10:08.
                if (lowest < offset)
                    return offset;
                return lowest;
            }
        }

        public DateTime IMScheduleLaterDateOnly
        {
            get
            {
                return IMFixedScheduleTime;
            }
            
            set
            {
                // Only the date is replaced, and the stored time of day is kept. The stored value
                // is used, not the clamped one, so picking a date can still give a time in the
                // past until the getter clamps it.
                TheApp.IMScheduleLaterTime = new DateTime(value.Year, value.Month, value.Day,
                    TheApp.IMScheduleLaterTime.Hour, TheApp.IMScheduleLaterTime.Minute, TheApp.IMScheduleLaterTime.Second);
            }
        }

        public DateTime IMScheduleLaterTimeOnly
        {
            get
            {
                return IMFixedScheduleTime;
            }

            set
            {
                // Only the time of day is replaced, and the stored date is kept.
                TheApp.IMScheduleLaterTime = new DateTime(TheApp.IMScheduleLaterTime.Year, TheApp.IMScheduleLaterTime.Month, TheApp.IMScheduleLaterTime.Day,
                    value.Hour, value.Minute, value.Second);
            }
        }

        public bool IMDelayRebootUntilEnd
        {
            get
            {
                return TheApp.IMDelayRebootUntilEnd;
            }

            set
            {
                TheApp.IMDelayRebootUntilEnd = value;
            }
        }

        public bool IMForceRebootAtEnd
        {
            get
            {
                return TheApp.IMForceRebootAtEnd;
            }
            
            set
            {
                TheApp.IMForceRebootAtEnd = value;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// FTA information gleaned about the current application.
        /// Needs to be manually updated via PopulateFtaDatas.
        /// </summary>
        public ReadOnlyCollection<FtaData> FtaDatas
        {
            get
            {
                return ftaDatas;
            }

            private set
            {
                ftaDatas = value;
                OnPropertyChanged(new PropertyChangedEventArgs("FtaDatas"));
            }
        }

        public void PopulateFtaDatas(IPopupHandler popupHandler)
        {
            // The list is cached. It is built only when the field is null, and callers force a
            // rebuild by assigning null to FtaDatas. The paths that return early leave the field
            // null, so the next call tries again.
            if (ftaDatas != null)
                return;

            try
            {
                if (TheApp.IsStreamed)
                {
                    if (StreamedPackageApplication == null)
                    {
                        return;
                    }

                    StreamedPackageApplication.ReadFtaDatas(popupHandler);
                    FtaDatas = new ReadOnlyCollection<FtaData>(StreamedPackageApplication.FtaDatas);
                    return;
                }
                else if (AppTypes.Contains(AppProtocolTypes.ServerInstalled))
                {
                    if (string.IsNullOrEmpty(CommandLine))
                    {
                        // Without a command line there is nothing to look up yet;
                        // it's reason enough to try again later.
                        return;
                    }
                    UpdateIcaAppFileTypes();
                    return;
                }
            }
            catch (Exception error)
            {
                // Errors are shown to the user and not rethrown, and FtaDatas stays as it was.
                Services.Exception.DisplayExceptionError(TheApp.Extension, error, Services.ResString.Get(
                    PSESubsystem.PSE, "$FailedGetFileTypesText", AppName),
                    Services.ResString.Get(PSESubsystem.PSE, "$FailedGetFileTypesTitle"));
            }
        }
        
        private void UpdateIcaAppFileTypes()
        {
            List<FtaData> selectedTypes = new List<FtaData>();
            using (ComMgr comMgr = new ComMgr())
            {
                string localfile = Services.File.GetExecutable(CommandLine);
                if (!Services.File.HasExeExtension(localfile))
                {
                    localfile += ".exe";
                }

                ReadOnlyCollection<IMetaFrameFileType3> comtypesregistered = 
                    Farm.ComFactory.GetFileTypesForExecutable(comMgr, 
                    Services.File.GetShortFileName(localfile));

                // A null result leaves FtaDatas null rather than empty, so a later
                // PopulateFtaDatas call asks the farm again.
                if (comtypesregistered == null)
                    return;
                
                foreach (IMetaFrameFileType3 comtype in 
                    comtypesregistered)
                {
                    selectedTypes.Add(new FtaData(comtype));
                }
            }
            
            FtaDatas = new ReadOnlyCollection<FtaData>(selectedTypes);
        }

        public bool VerifyUsers(Control parent, CollectionOfIIdentity usersToVerify)
        {
            bool bRet;

            ReadOnlyCollection<AppServerBinding> bindings = ServerBindings;
            // Users are checked against the bound servers only when the app type uses servers and
            // at least one is bound. Otherwise the check ignores servers.
            if (TheApp.AppTypeSupportsServersOrBindings
                && bindings.Count > 0)
            {
                string[] serversToVerify = new string[bindings.Count];
                for (int i = 0; i < bindings.Count; ++i)
                {
                    serversToVerify[i] = bindings[i].ServerName;
                }

                bRet = m_userVerifier.VerifyUsers(serversToVerify, usersToVerify);
                m_userVerifier.ErrorText = Services.ResString.Get(PSESubsystem.PSE, "$Error_SomeUsersInvalid_ServerText");
            }
            else
            {
                bRet = m_userVerifier.VerifyUsers(usersToVerify);
                m_userVerifier.ErrorText = null;
            }

            // A null parent suppresses the error popup, so only the result is returned.
            if (!bRet && parent != null)
            {
                m_userVerifier.ShowError(parent, CtxButton.OK);
            }

            return bRet;
        }

        /// <summary>
        /// Overwrites the error text with anything we want.
        /// </summary>
        /// <returns>True on YES</returns>
        public bool ShowUserVerifyQuestion(Control parent, string text)
        {
            m_userVerifier.ErrorText = text;
            return m_userVerifier.ShowError(parent, CtxButton.YESNO) == CtxButton.YES;
        }   

        /// <summary>
        /// Verify the command line under the required conditions (include exe)
        /// </summary>
        /// <param name="parent">Parent window/button for popups</param>
        /// <param name="commandLine">Command line</param>
        /// <returns>True on OK</returns>
        public static bool VerifyCommandLine(Control parent, string commandLine)
        {
            // An empty command line passes with no prompt.
            if (string.IsNullOrEmpty(commandLine))
            {
                // If the command line is empty, the app ends up being a static server-content publish 
                return true;
            }

            string exe = Services.File.GetExecutable(commandLine);

            // A space in an unquoted command line needs quoting if it comes before ".exe". If
            // there is no ".exe", any space needs quoting. For example, C:\Program
            // Files\App\app.exe -x triggers the prompt, while app.exe -x does not.
            if (!commandLine.Contains("\""))
            {
                // Check to see that there is a space in the command line
                int spaceIdx = commandLine.IndexOf(' ');
                if (spaceIdx != -1)
                {
                    // We have a space, now see if .exe if found after the space if any
                    int exeIdx = commandLine.IndexOf(".exe", StringComparison.CurrentCultureIgnoreCase);
                    if (exeIdx < 0)
                        exeIdx = commandLine.Length;  //.exe not found so point to end of command line

                    if (exeIdx > spaceIdx)
                    {
                        if (!exe.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                            exe += ".exe";
                        string message = Services.ResString.Get(PSESubsystem.PSE,
                            "$WarningQuoteCommandLineText", exe);

                        if (!Services.Message.ShowConfirm(parent, PSESubsystem.PSE, message,
                            "$WarningQuoteCommandLineTitle", CtxButton.OKCancel))
                        {
                            return false;
                        }
                    }
                }
            }
            
            // An empty executable passes without the path character check.
            if (string.IsNullOrEmpty(exe))
            {
                // Command line doesn't contain executable name
                return true;
            }

            // Commas are removed and each pair of double quotes is stripped before the path check.
            // An unmatched quote is left in place. For example, "C:\a b\x.exe" is checked as C:\a
            // b\x.exe.
            string modified = exe.Replace(",", "");
            int idx = modified.IndexOf('"');
            // The loop stops when the first remaining quote is the last character or has no
            // partner. Each pass removes the later quote first so the index of the earlier one
            // stays valid.
            while (idx >= 0 && idx < modified.Length - 1)
            {
                int next = modified.IndexOf('"',idx+1);
                if (next < 0)
                {
                    break;
                }
                modified = modified.Remove(next, 1).Remove(idx, 1);
                idx = modified.IndexOf('"');
            }

            if (!Services.File.IsValidPathName(modified))
            {
                Services.Message.ShowError(parent,
                    Services.ResString.Get(PSESubsystem.PSE, "$ErrorCmdLineBadChars",
                    Services.File.InvalidPathNameChars));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verify the working directory. Change '.' and '..' to full working directory
        /// </summary>
        /// <param name="parent">Parent window/button for popups</param>
        /// <param name="workingDir">Working directory</param>
        /// <returns>True on OK, change workingDir as necessary</returns>
        public static bool VerifyWorkingDirectory(Control parent, ref string workingDir)
        {
            if (string.IsNullOrEmpty(workingDir))
            {
                return true;
            }
            
            string modified = workingDir.Replace(",", "");
            if (!Services.File.IsValidPathName(modified))
            {
                Services.Message.ShowError(parent, 
                    Services.ResString.Get(PSESubsystem.PSE, "$ErrorWorkingDirBadChars",
                    Services.File.InvalidPathNameChars));
                return false;
            }
            
            try
            {
                // The ref argument is replaced only when minimizing succeeds. An ArgumentException
                // is reported as the path not being absolute, and workingDir is left as it was.
                workingDir = Services.File.MinimizePath(workingDir);
            }
            catch (System.ArgumentException)
            {
                Services.Message.ShowError(parent, PSESubsystem.PSE, "$ErrorWorkingDirMustBeAbsolutePath");
                return false;
            }
       
            return true;
        }

        /// <summary>
        /// Return true if this application has a server of some version higher than or equal
        /// to minimum version. 
        /// </summary>
        /// <param name="cutoff">The minimum version to meet</param>
        /// <returns></returns>
        public bool HasServerWithOSVersion(Version cutoff)
        {
            foreach (AppServerBinding binding in ServerBindings)
            {
                Obrotro.CpsSdk.Server server = binding.CpsServer;
                // Only the major and minor OS versions are compared. For example, a cutoff of 6.1
                // fails on a 6.0 server and passes on 6.1 or 6.2. With no bindings the result is
                // false.
                if (cutoff <= new Version(server.OperatingSystem.VersionMajor, server.OperatingSystem.VersionMinor))
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanAcceptServer(Obrotro.CpsSdk.Server server)
        {
            return TheApp.CanAcceptServer(server);
        }

        public bool CanPublishOn(ServerCmo server)
        {
            return TheApp.CanPublishOn(server);
        }
    }
}
