namespace Obrotro.CMI.PSE.Cmo.App {
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Drawing;

  using Obrotro.CMI.CmiInterface;
  using Obrotro.CMI.PSE.Cmo.AppFolder;
  using Obrotro.CMI.PSE.Cmo.Farm;
  using Obrotro.CMI.PSE.Interfaces;
  using Obrotro.CpsSdk;
  using Obrotro.CpsSdk.Base;
  using Obrotro.CpsSdk.Exceptions;
  using Obrotro.CMI.PSE.BaseClasses;
  using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
  using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
  using Obrotro.CMI.PSE.Core;
  using Obrotro.CMI.PSE.Core.Classes;
  using Obrotro.CMI.PSE.Core.Extension;
  using Obrotro.CMI.PSE.Core.ServiceManager;
  using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
  using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
  using Obrotro.CMI.PSE.Utils;
  using NetRadePkg;
  using Obrotro.CpsSdk.Common;
  
  /// <summary>
  ///  This is it - the core CmoBase for an application.
  /// </summary>
  public partial class AppCmo :
    CmoBase,
    IFolderChild,
    ICmoInFarm,
    IValidateServersForApp,
    ICloneable {

    #region Dirty handling

    /// <summary>
    /// If a Server gets removed from the farm we must also remove it from the bindings of
    /// the application.
    /// </summary>
    /// <param name="serverUid">Uid of the server being removed</param>
    public void ServerWasRemovedFromFarm(long serverUid) {
      // App types without servers or bindings keep no server list, so there is nothing to remove.
      if (!AppTypeSupportsServersOrBindings) return;

      // The return right after Remove is required, because changing ServerBindings while the
      // foreach is still enumerating it would invalidate the enumerator. Only the first binding
      // with a matching ServerUid is removed, and the view refreshes only when one was.
      lock(m_state)
      foreach(Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding sbind in m_state.ServerBindings) {
        if (sbind.ServerUid == serverUid) {
          m_state.ServerBindings.Remove(sbind);
          Extension.Framework.RefreshView(this, ServerViewTask.Instance);
          return;
        }
      }
    }
    #endregion
    #region Non-Xml Data and Functions

    public bool AppTypeSupportsServersOrBindings {
      get {
        return AppTypeSupportsServers || AppTypeSupportsServerBindings;
      }
    }

    /// <summary>
    ///   Specifies whether the current application type supports content redirection
    /// </summary>
    public bool AppTypeSupportsContentRedirection {
      get {
        // With no protocol type set, content redirection is never reported as supported.
        if (InternalAppTypes.Count < 1) return false;

        // Only the first protocol type decides content redirection; any types after it are
        // ignored.
        switch (InternalAppTypes[0]) {
          case AppProtocolTypes.Ica:
          case AppProtocolTypes.Rtc:
            return false;
          case AppProtocolTypes.Cdm:
          case AppProtocolTypes.StreamFile:
          case AppProtocolTypes.Offline:
            return true;
        }
        return false;
      }
    }

    public bool IsIca {
      get {
        if (InternalAppTypes.Count < 1) return false;
        // With more than one protocol type the app always counts as ICA, whatever the first type
        // is.
        if (InternalAppTypes.Count > 1) return true;

        switch (InternalAppTypes[0]) {
          case AppProtocolTypes.Ica:
          case AppProtocolTypes.Cdm:
          case AppProtocolTypes.Rtc:
          case AppProtocolTypes.StreamFile:
            return true;
          case AppProtocolTypes.Stream:
          case AppProtocolTypes.Offline:
            return false;
        }

        return false;
      }
    }

    public bool WasServerAdded {
      get {
        // Returns true if any Add appears in the change log, even if that server was later removed
        // again.
        foreach (CollectionChangeEventArgs e in m_state.ServerBindings.ChangeLog)
          if (e.Action == CollectionChangeAction.Add)
            return true;

        return false;
      }
    }

    public bool IsAnonymous {
      get {
        return m_state.AppConnectionVal.Value == AppConnection.Anonymous;
      }
    }

    public int UsersCount {
      get {
        // Setting the UsersCount to anything other than its current value means to discard any
        // modifications made to the Users collection.  If however Users contains valid data, return its count instead
        if (m_state.Users.Count > 0)
          return m_state.Users.Count;
        else
          return m_state.UsersCount;
      }
      // Setting a different count discards any Users edits and marks the collection clean, but
      // only when a non-zero count was already stored. For example, stored 5 and set 7 clears
      // Users, while stored 0 and set 7 keeps Users and just stores 7.
      set {
        if (m_state.UsersCount != 0)
          if (m_state.UsersCount != value) {
            m_state.Users.Clear();
            m_state.Users.DirtyState = DirtyableState.Clean;
          }
        m_state.UsersCount = value;
      }
    }

    public ReadOnlyCollection<SimpleUser> SimpleUsers {
      get {
        // Users are filled out before the lock is taken. The caller gets a snapshot copy, so
        // editing it never touches m_state.Users.
        FillOutUsers();
        lock (m_state)
          return new ReadOnlyCollection<SimpleUser>(new List<SimpleUser>(m_state.Users));
      }
      set {
        lock (m_state) {
          // A null value empties the users instead of being passed to MakeEquivalent.
          if (value == null)
            m_state.Users.Clear();
          else
            m_state.Users.MakeEquivalent(value);
        }
      }
    }

    public bool IsIsolated {
      get {
        FillOutMFComData();
        return m_state.IsIsolated;
      }
      internal set {
        m_state.IsIsolated = value;
      }
    }

    // These methods don't do what you expect.  They are set to dirty when everything is fine, and dirty when we are setting data
    internal bool HasMFComData {
      get {
        // An app whose UID is still uninitialized reports its data as present, so nothing is
        // fetched for it.
        return UID == FarmCmo.UnitializedUID ? true : m_state.HasMFComData;
      }
      set {
        m_state.HasMFComData = value;
      }
    }
    internal bool HasServerData {
      get {
        // Any state other than Clean, not only Dirty, counts as having server data.
        return m_state.ServerBindings.DirtyState != DirtyableState.Clean;
      }
      set {
        m_state.ServerBindings.DirtyState = (value ? DirtyableState.Dirty : DirtyableState.Clean);
      }
    }
    internal bool HasUserData {
      get {
        return m_state.Users.DirtyState != DirtyableState.Clean;
      }
      set {
        m_state.Users.DirtyState = (value ? DirtyableState.Dirty : DirtyableState.Clean);
      }
    }
    internal bool HasLoadEvaluatorData {
      get {
        // Also reports true when load management is not supported for this app, so no evaluator
        // data is expected in that case.
        if (UID == FarmCmo.UnitializedUID || !LicensableFeature.LoadManagement.IsSupportedOn(this))
          return true;
        return m_state.HasLoadEvaluatorData;
      }
      set {
        m_state.HasLoadEvaluatorData = value;
      }
    }
    internal bool HasIconData {
      get {
        return m_state.CtxIcon != null;
      }
    }

    public string StreamedPackageAddress {
      get {
        FillOutMFComData();
        return m_state.StreamedPackageAddress;
      }
      set {
        // Null is stored as an empty string; the other string setters here do the same.
        m_state.StreamedPackageAddress = value ?? string.Empty;
      }
    }

    public PackagedApp StreamedPackageApplication {
      get {
        FillOutMFComData();
        return m_state.StreamedPackageApplication;
      }
      set {
        // The Modified state is set explicitly here, so even assigning the same value marks it
        // changed.
        m_state.StreamedPackageApplication = value;
        m_state.StreamedPackageApplicationDirtyState = DirtyableState.Modified;
      }
    }

    public string StreamedPackageArguments {
      get {
        FillOutMFComData();
        return m_state.StreamedPackageArguments;
      }
      set {
        m_state.StreamedPackageArguments = value ?? string.Empty;
      }
    }

    public string PNFolder {
      get {
        FillOutMFComData();
        return m_state.PnFolder;
      }
      set {
        m_state.PnFolder = value ?? string.Empty;
      }
    }

    public bool AddToStartMenu {
      get {
        FillOutMFComData();
        return m_state.AddToStartMenu;
      }
      set {
        m_state.AddToStartMenu = value;
      }
    }

    public bool PlaceUnderProgramsFolder {
      get {
        FillOutMFComData();
        return m_state.PlaceUnderProgramsFolder;
      }
      set {
        m_state.PlaceUnderProgramsFolder = value;
      }
    }

    public string StartMenuFolder {
      get {
        FillOutMFComData();
        return m_state.StartMenuFolder;
      }
      set {
        m_state.StartMenuFolder = value ?? string.Empty;
      }
    }

    public bool AddToClientDesktop {
      get {
        FillOutMFComData();
        return m_state.AddToClientDesktop;
      }
      set {
        m_state.AddToClientDesktop = value;
      }
    }

    public Image Icon {
      get {
        // Unlike most getters, this one does not fill out data first. It returns whatever large
        // image is already held.
        return m_state.LargeIconImage;
      }
      set {
        // A null image clears both sizes together, so the large and small icons never get out of
        // step.
        if (value == null) {
          LargeIcon = null;
          SmallIcon = null;
        }
        else {
          // Both sizes are derived from the same source image.
          LargeIcon = Services.ResIcon.ResizeToLargeImage(value);
          SmallIcon = Services.ResIcon.ResizeToSmallImage(value);
        }
      }
    }

    public CtxIcon CtxIcon {
      get {
        FillOutIcon();
        return m_state.CtxIcon;
      }
      set {
        // The state is marked Modified before Icon is set, and setting Icon in turn rebuilds
        // LargeIcon and SmallIcon from this icon.
        m_state.CtxIcon = value;
        m_state.CtxIconDirtyState = DirtyableState.Modified;
        Icon = (value == null) ? null : Services.ResIcon.GetUncachedImage(value);
      }
    }

    public bool AllowMsamConnections {
      get {
        FillOutMFComData();
        return m_state.AllowMSAMConnections;
      }
      set {
        m_state.AllowMSAMConnections = value;
      }
    }

    public bool FilterMsamConnections {
      get {
        FillOutMFComData();
        return m_state.FilterMSAMConnections;
      }
      set {
        m_state.FilterMSAMConnections = value;
      }
    }

    public ReadOnlyCollection<string> MsamFilters {
      get {
        FillOutMFComData();
        // Like the other collection getters, this returns a copy taken under the lock.
        lock (m_state)
          return new ReadOnlyCollection<string>(new List<string>(m_state.MSAMFilters));
      }
      set {
        lock (m_state)
          m_state.MSAMFilters.MakeEquivalent(value);
      }
    }

    public bool AllowNonMsamConnections {
      get {
        FillOutMFComData();
        return m_state.AllowNonMSAMConnections;
      }
      set {
        m_state.AllowNonMSAMConnections = value;
      }
    }

    public ReadOnlyCollection<AlternatePackage> AlternatePackages {
      get {
        FillOutMFComData();
        lock (m_state)
          return new ReadOnlyCollection<AlternatePackage>(new List<AlternatePackage>(m_state.AlternatePackages));
      }
      set {
        lock (m_state)
          m_state.AlternatePackages.MakeEquivalent(value);
      }
    }

    public ReadOnlyCollection<FtaData> ConfiguredFtas {
      get {
        FillOutMFComData();
        lock (m_state)
          return new ReadOnlyCollection<FtaData>(new List<FtaData>(m_state.ConfiguredFTA));
      }
      set {
        lock (m_state)
          m_state.ConfiguredFTA.MakeEquivalent(value);
      }
    }

    public bool EnableLegacyAudio {
      get {
        FillOutMFComData();
        return m_state.EnableLegacyAudio;
      }

      set {
        m_state.EnableLegacyAudio = value;
      }
    }

    public bool LegacyAudioMinimumRequirement {
      get {
        FillOutMFComData();
        return m_state.LegacyAudioMinimumRequirement;
      }
      set {
        m_state.LegacyAudioMinimumRequirement = value;
      }
    }

    public bool EnableSslAndTls {
      get {
        FillOutMFComData();
        return m_state.EnableSSLandTLS;
      }
      set {
        m_state.EnableSSLandTLS = value;
      }
    }

    public EncryptionLevel EncryptionLevel {
      get {
        FillOutCpsSdkData();
        // This value comes from FillOutCpsSdkData, unlike the neighbouring settings, which use
        // FillOutMFComData.
        return (EncryptionLevel)m_state.EncryptionLevelVal;
      }
      set {
        m_state.EncryptionLevelVal = value;
      }
    }

    public bool EncryptionMinimumRequirement {
      get {
        FillOutMFComData();
        return m_state.EncryptionMinimumRequirement;
      }
      set {
        m_state.EncryptionMinimumRequirement = value;
      }
    }

    public bool StartWithoutPrinters {
      get {
        FillOutMFComData();
        return m_state.StartWithoutPrinters;
      }
      set {
        m_state.StartWithoutPrinters = value;
      }
    }

    public bool LimitMaxInstances {
      get {
        FillOutMFComData();
        return m_state.LimitMaxInstances;
      }
      set {
        m_state.LimitMaxInstances = value;
      }
    }

    public int MaxInstances {
      get {
        FillOutMFComData();
        return m_state.MaxInstances;
      }
      set {
        m_state.MaxInstances = value;
      }
    }

    public bool OneInstancePerUser {
      get {
        FillOutMFComData();
        return m_state.OneInstancePerUser;
      }
      set {
        m_state.OneInstancePerUser = value;
      }
    }

    public CpuPriority CpuPriority {
      get {
        FillOutMFComData();
        return (CpuPriority)m_state.CpuPriorityVal;
      }
      set {
        m_state.CpuPriorityVal = value;
      }
    }

    public WindowSize WindowSize {
      get {
        FillOutMFComData();
        return (WindowSize)m_state.WindowSizeVal;
      }
      set {
        m_state.WindowSizeVal = value;
      }
    }

    public int CustomWindowWidth {
      get {
        FillOutMFComData();
        return m_state.CustomWindowWidth;
      }
      set {
        m_state.CustomWindowWidth = value;
      }
    }

    public int CustomWindowHeight {
      get {
        FillOutMFComData();
        return m_state.CustomWindowHeight;
      }
      set {
        m_state.CustomWindowHeight = value;
      }
    }

    public int PercentWindowSize {
      get {
        FillOutMFComData();
        return m_state.PercentWindowSize;
      }
      set {
        m_state.PercentWindowSize = value;
      }
    }

    public ColorDepths ColorDepths {
      get {
        FillOutMFComData();
        return (ColorDepths)m_state.ColorDepthsVal;
      }
      set {
        m_state.ColorDepthsVal = value;
      }
    }

    public bool HideTitleBar {
      get {
        FillOutMFComData();
        return m_state.HideTitleBar;
      }
      set {
        m_state.HideTitleBar = value;
      }
    }

    public bool MaximizeAtStartup {
      get {
        FillOutMFComData();
        return m_state.MaximizeAtStartup;
      }
      set {
        m_state.MaximizeAtStartup = value;
      }
    }

    public string ContentLocation {
      get {
        FillOutMFComData();
        return m_state.ContentLocation;
      }

      set {
        m_state.ContentLocation = value ?? string.Empty;
      }
    }

    public bool IsAdf {
      get { return m_state.IsAdf; }
      set { m_state.IsAdf = value; }
    }

    public long IMAppId {
      get { return m_state.IMAppId; }
      set { m_state.IMAppId = value; }
    }

    public long IMPackageId {
      get { return m_state.IMPackageId; }
      set { m_state.IMPackageId = value; }
    }

    public string IMScheduledJobName {
      get { return m_state.IMScheduledJobName; }
      set { m_state.IMScheduledJobName = value ?? string.Empty; }
    }

    public bool IMScheduleNow {
      get { return m_state.IMScheduleNow; }
      set { m_state.IMScheduleNow = value; }
    }

    public DateTime IMScheduleLaterTime {
      get { return m_state.IMScheduleLaterTime; }
      set { m_state.IMScheduleLaterTime = value; }
    }
    public bool IMDelayRebootUntilEnd {
      get { return m_state.IMDelayRebootUntilEnd; }
      set { m_state.IMDelayRebootUntilEnd = value; }
    }

    public bool IMForceRebootAtEnd {
      get { return m_state.IMForceRebootAtEnd; }
      set { m_state.IMForceRebootAtEnd = value; }
    }

    public bool IsOffline {
      get {
        // Returns false without loading data unless the first protocol type is Offline.
        if (InternalAppTypes.Count < 1 || InternalAppTypes[0] != AppProtocolTypes.Offline)
          return false;

        FillOutMFComData();
        return m_state.IsOffline;
      }
      set {
        m_state.IsOffline = value;
      }
    }

    public bool PreCacheStreamedApp {
      get {
        FillOutMFComData();
        return m_state.PreCacheStreamedApp;
      }
      set {
        m_state.PreCacheStreamedApp = value;
      }
    }

    public bool LUA {
      get {
        FillOutMFComData();
        return m_state.LUA;
      }
      set {
        m_state.LUA = value;
      }
    }

    /// <summary>
    ///   This property is now private, since no client should care about this.  It is still being set, though, so
    ///   that it gets passed into the Xml data.
    /// </summary>
    private AppStatus Status {
      get {
        // The setter still stores a value so that it is carried in the Xml data.
        return (AppStatus)m_state.Status;
      }
      set {
        m_state.Status = value;
      }
    }


    #endregion Non-Xml Data and Functions
    #region Xml data and logic

    /// <summary>
    /// The getter returns the live state object, not a copy. The setter replaces the object that
    /// the other members lock on.
    /// </summary>
    public AppCmoBaseState XmlData {
      get {
        return m_state;
      }
      set {
        m_state = value;
      }
    }

    #endregion

    /// <summary>
    ///   Validates the app name.
    /// </summary>
    /// <param name="appName">The app name.</param>
    /// <returns>
    ///   Returns a boolean value indicating whether the app name is valid.
    /// </returns>
    public bool ValidateAppName(string appName) {
      // Surrounding whitespace is trimmed first, so a name of only spaces is rejected as empty.
      // The trimmed value is used only for the checks and is not handed back to the caller.
      if (appName != null)
        appName = appName.Trim();

      if (string.IsNullOrEmpty(appName)) {
        // Each failed check shows an error to the user before returning false.
        Services.Message.ShowError(Extension, PSESubsystem.Application, "$ErrorNameEmpty");
        return false;
      }

      else if (appName.IndexOfAny(badAppNameChars.ToCharArray()) >= 0) {
        Services.Message.ShowError(Extension, Services.ResString.Get(PSESubsystem.Application, "$ErrorNameBadChars", badAppNameChars));
        return false;
      }

      return true;
    } // ValidateAppName

    /// <summary>
    ///   Determines whether the app name is unique in the current folder.
    /// </summary>
    /// <param name="appName">The app name.</param>
    /// <returns>
    ///   Returns a boolean value indicating whether the app name is unique.
    /// </returns>
    public bool IsAppNameUnique(string appName) {

      var folder = ParentFolder as AppFolderCmo;

      // Refresh the cps folder object so we get the latest app and subfolder list
      folder.CpsFolder.Refresh();

      // See if the supplied app name is unique in the current folder
      var apps = Farm.CpsConnection.GetObjects<App>(folder.CpsFolder.AppTypedKeys);
      foreach (var app in apps) {
        // A new app with an uninitialized UID is compared against every app. An existing app skips
        // only itself.
        if (UID == FarmCmo.UnitializedUID || app.Uid != UID) // exclude the current app
          if (app.Name.Equals(appName, StringComparison.CurrentCultureIgnoreCase))
            return false;
      }

      // See if the supplied app name is unique in the subfolders of the current folder
      foreach (IBaseFolderCmo curSubFolder in folder.SubFolders) {
        // An app may not share its name with a direct subfolder of the same folder either.
        if (curSubFolder.FolderName.Equals(appName, StringComparison.CurrentCultureIgnoreCase))
          return false;
      }

      return true;
    } // IsAppNameUnique

    /// <summary>
    ///   Validates the name of the browser name.
    /// </summary>
    /// <param name="browserName">The browser name.</param>
    /// <returns>
    ///   Returns a boolean value indicating whether the browser name is valid.
    /// </returns>
    public bool ValidateBrowserName(string browserName) {
      if (browserName != null)
        browserName = browserName.Trim();

      // As with app names, whitespace is trimmed first, so a name of only spaces is rejected as
      // empty.
      if (string.IsNullOrEmpty(browserName)) {
        Services.Message.ShowError(Extension, PSESubsystem.Application, "$ErrorBrowserNameEmpty");
        return false;
      }

      else if (browserName.IndexOfAny(badBrowserNameChars.ToCharArray()) >= 0) {
        Services.Message.ShowError(Extension, Services.ResString.Get(PSESubsystem.Application, "$ErrorBrowserNameBadChars", badBrowserNameChars));
        return false;
      }

      return true;
    } //ValidateBrowserName

    /// <summary>
    /// Determines whether [is browser name unique] [the specified browser name].
    /// </summary>
    /// <param name="browserName">Name of the browser.</param>
    /// <returns>
    /// 	<c>true</c> if [is browser name unique] [the specified browser name]; otherwise, <c>false</c>.
    /// </returns>
    public bool IsBrowserNameUnique(string browserName) {
      // A null or empty browser name is treated as unique; rejecting it is left to
      // ValidateBrowserName.
      if (string.IsNullOrEmpty(browserName))
        return true;

      try {
        // The search starts at the farm's root folder, so browser names must be unique across the
        // whole farm, not just within one folder.
        return IsBrowserNameUniqueInFolderTree(browserName, Farm.RootAppFolder.CpsFolder);
      } catch (ServerException ex) {
        // Flag it, but don't consider it extraordinary, as a result of possibly unauthorized user,
        // which would throw when trying to enumerate all the subfolders down the tree
        Services.Tracer.Main.Info("Caught exception trying to determine whether browser name is unique, assuming it is.");
        // Only ServerException is caught here, and in that case the name is assumed unique; other
        // exceptions still propagate.
        Services.Exception.DumpException(ex);
        return true;
      }
    } //IsBrowserNameUnique


    /// <summary>
    /// Walks down in all folders of the folder (after checking the supplied one)
    /// to ensure that the browsername is unique through the entire tree.
    /// </summary>
    /// <param name="browserName">browser name to check</param>
    /// <param name="appFolder">appfolder in the tree to check, and traverse look for app folders into</param>
    /// <returns></returns>
    private bool IsBrowserNameUniqueInFolderTree(string browserName, AppFolder appFolder) {
      // Can't fathom why that would be the case, but IMA can't enumerate further - 
      // thus, being defensive, at least use what is possible....
      if (appFolder == null) {
        // A null folder counts as unique, so it never blocks the search higher up the tree.
        Services.Tracer.Main.Info("AppFolder passed in IsBrowserNameUniqueInFolderTree() for checking uniqueness of app BrowserName: " + browserName + " is NULL!!!!!!");
        Services.Tracer.Main.Info("For the time being rturning true - that it is unique....");
        return true;
      }

      // Don't continue searching if current folder didn't technically resolve
      if (!IsBrowserNameUniqueInFolder(browserName, appFolder))
        return false;

      // Each subfolder is searched recursively, depth first, so the recursion goes as deep as the
      // folder tree does.
      var foldersInFolder = Farm.CpsConnection.GetObjects<AppFolder>(appFolder.SubFolderTypedKeys);
      foreach (var curAppFolder in foldersInFolder)
        if (!IsBrowserNameUniqueInFolderTree(browserName, curAppFolder))
          return false;

      return true;
    } //IsBrowserNameUniqueInFolderTree
  }
}
