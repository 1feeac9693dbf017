/*
 * Wraps one farm server object from the console: the constructor copies its name, identifier and a
 * UID read by reflection, and the SdkObject setter links it to the SDK server and works out
 * whether it runs resource monitoring. The detail-column values (alert state, associated
 * monitoring profile, RM status) and the product version are worked out lazily, cached in fields,
 * and recomputed by ReloadServerData, BasicDataUpdated or the static UpdateCmos. UpdateCmos
 * applies batched property-group change hints and then refreshes each affected view once. The
 * nested MonitoringControl forwards alert queries and actions to the SDK and refreshes the cached
 * alert text. Task filtering, active-content and roll-over controls, and removal from the farm's
 * lookup tables all read this same cached state.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Server {
  using System;
  using StringCollection = System.Collections.Specialized.StringCollection;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Drawing;
  using System.Reflection;
  using System.Runtime.Serialization;
  using System.Windows.Forms;

  using Obrotro.CMI.CmiInterface;
  using Obrotro.CMI.DWExtension.BaseTypes;
  using Obrotro.CMI.DWExtension.Controls;
  using Obrotro.CMI.DWExtension.Interfaces;
  using Obrotro.CMI.DWExtension.Localisation;
  using Obrotro.CMI.DWExtension.Permissions;
  using Obrotro.CMI.DWExtension.Tasks;
  using Obrotro.CMI.DWExtension.Tasks.Server;
  using Obrotro.CMI.DWExtension.Types;
  using Obrotro.CMI.DWExtension.WMI;
  using Obrotro.CpsSdk;
  using Obrotro.CpsSdk.Monitoring;
  using Obrotro.CMI.DWExtension.CmoTypes.Config;
  using Obrotro.CMI.DWExtension.COM;
  using FarmCmo = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

  //---------------------------------------------------------------------------
  /// <summary>
  /// Represents a <b>DesktopWindow</b> CBO object, specifically those of
  /// type 'SERVER'.
  /// </summary>
  [Serializable]
  public class Cmo : CmoBase, ISerializable, IKeyHolder, IComparable, IDiscoveryDelete {
    //-------------------------------------------------------------------------
    public delegate void AlarmChangedEventHandler(object sender, AlarmStateChangedEventArgs e);

    #region Private Fields

    /// <summary>
    /// Bit masks for SDK property groups. They are passed to LoadPropertyGroups and tested against
    /// the update hints in UpdateCmos, so a hint such as 0xC0 carries both the basic and the alert
    /// bits.
    /// </summary>
    private const int ProfileIdsAssignedPropertyGroup = 0x20;
    private const int BasicPropertyGroup = 0x40;
    private const int AlertPropertyGroup = 0x80;
    private const int LicensePropertyGroup = 0x200;

    /// <summary>
    /// Guards the cached alert and profile display strings. Monitor locks are re-entrant, so the
    /// getters can call the Update methods, which take this lock again on the same thread.
    /// </summary>
    private object m_updateLock = new object();

    private string m_Name;
    private String m_PseGoid;
    private MonitoringControl m_monitoring;
    private MonitoringProfileCmoBase m_associatedProfileCmo;
    private long m_ImaHostID;
    private long m_Uid;
    private TypedKeyBase m_key;
    private Server m_sdkObject;
    private FarmCmo m_farmCmo;
    private bool m_RMServer;
    private bool m_PostDeserialisationFMSCandidate;
    private ServerManager m_WmiManager;
    private bool m_activeState;

    /// <summary>
    /// Shared by every instance and filled from the runtime type of the first console object seen.
    /// Later objects are read through that same PropertyInfo.
    /// </summary>
    private static PropertyInfo s_serverUidPropertyInfo = null;

    #region Cache Fields for display in CMI Detail View
    /// <summary>
    /// A null value means not yet computed. The matching getter fills it on first read.
    /// </summary>
    private string m_alertsStateText = null;
    /// <summary>
    /// Becomes true only once UpdateAssociatedProfileCmo gets past its early returns, so until then
    /// every read of AssociatedProfileCmo tries the lookup again.
    /// </summary>
    private bool m_associatedProfileCmoLoaded = false;
    private string m_AssociatedProfileString = null;
    /// <summary>
    /// Stays null until UpdateServerStatus reaches one of the branches that set it.
    /// </summary>
    private string m_RmStatusString;
    private CpsVersion m_CpsVersion;
    /// <summary>
    /// Set before the lookup runs, so a failed or early-returning lookup still counts as loaded and
    /// is not retried by CpsServerVersion.
    /// </summary>
    private bool m_CpsVersionLoaded = false;
    #endregion Cache Fields

    #endregion

    #region Ctor

    //-------------------------------------------------------------------------
    public Cmo(ICmo cmo, FarmCmo farmCmo) : base(farmCmo.Extension) {
      InitCmoBase(CmoType.Instance);

      m_farmCmo = farmCmo;

      try {
        // The UID property is found by reflection because it is read from the runtime type of the
        // ICmo rather than through the interface.
        if (s_serverUidPropertyInfo == null) {
          s_serverUidPropertyInfo = cmo.GetType().GetProperty("UID");
        }

        // If reflection fails here, the catch logs the error and both the UID and the host ID stay
        // 0.
        m_ImaHostID = ((long)s_serverUidPropertyInfo.GetValue(cmo, null));
      } catch (Exception e) {
        DwTrace.WriteLine("Error initialising the server cmo, unable to get, unable to get UID via reflection : {0}", 
          cmo.Name);
        DwTrace.Exception(e);
      }

      // The full 64-bit UID is kept, and the host ID is its top 16 bits. For example,
      // 0x0003000000000001 gives 3. The shift is arithmetic, so a negative UID gives a negative
      // host ID.
      m_Uid = m_ImaHostID;
      m_ImaHostID >>= 48;

      m_PseGoid = cmo.GlobalObjectIdentifier;

      m_Name = cmo.Name;

      SetLocalisedDescription(cmo.LocalisedDescription);

      // Created eagerly here. The WMI getter also recreates it if it has been set to null.
      m_WmiManager = new ServerManager(cmo.Name);
    }
    
    /// <summary>
    /// Returns the names from the extension-root node down to this server, or null when the object
    /// has no tree node, none belongs to this extension, or no ancestor has CBO type "CMIEXT".
    /// </summary>
    internal StringCollection ConstructServerPath() {
      CollectionOfCmoTreeNode appsNodes = Extension.Framework.GetCmoTreeNodesForObject(this);

      if (appsNodes != null && appsNodes.Count > 0) {
        // Find the relevant apps extension appsNodes for this CMO
        CmoTreeNode currentAppsNode = null;
        // The same object can appear under several extensions' trees, so only the node whose
        // extension GUID matches this product is used.
        foreach (CmoTreeNode node in appsNodes) {
          ICmiExtension extension = Extension.Framework.GetExtensionInfoForCmo(node.Cmo);
          if (extension.Guid == Extension.ProductGuid) {
            currentAppsNode = node;
            break;
          }
        }

        if (currentAppsNode != null) {
          StringCollection pathNodes = new StringCollection();

          pathNodes.Add(currentAppsNode.Cmo.Name);

          // Walks upward, inserting each parent's name at the front. The walk stops at the first
          // "CMIEXT" ancestor, which is included, so root > farm > server yields [root, farm,
          // server].
          while (currentAppsNode.Parent != null) {
            currentAppsNode = currentAppsNode.Parent;
            pathNodes.Insert(0, currentAppsNode.Cmo.Name);
            if (currentAppsNode.Cmo.CboType.Name == "CMIEXT") {
              return pathNodes;
            }
          }
        } else {
          DwTrace.WriteLine("ServerCmo -> ConstructServerPath Failed for {0}, this could be a problem!", this.Name);
        }
      }
      return null;
    }

    internal void StateIsNowActive() {
      m_activeState = true;
    }

    #endregion

    #region CMI Detail Display
    internal void UpdateCmiDetailColumns() {
      UpdateAlertsStateText();
      UpdateAssociatedProfileString();
    }

    /// <summary>
    /// Status and version are refreshed before the detail columns because UpdateAlertsStateText and
    /// UpdateAssociatedProfileCmo both branch on the version.
    /// </summary>
    internal void ReloadServerData() {
      UpdateServerStatus();
      UpdateCpsServerVersion();
      UpdateCmiDetailColumns();

      // The profile's server list is refreshed with the task that matches its kind. A
      // default-monitoring config uses a different servers task than a named profile.
      if (AssociatedProfileCmo != null) {
        if (AssociatedProfileCmo is ServerDefaultMonitoringConfigCmo) {
          Extension.Framework.RefreshView(AssociatedProfileCmo, Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring.ServersTask.Instance);
        } else {
          Extension.Framework.RefreshView(AssociatedProfileCmo, Obrotro.CMI.DWExtension.Tasks.MonitoringProfile.ServersTask.Instance);
        }
      }
    }

    private void UpdateAlertsStateText() {
      lock (m_updateLock) {
        // A server whose version ranks as NoRM shows "-" whatever the SDK reports.
        if (CpsServerVersion == CpsVersion.NoRM) {
          m_alertsStateText = "-";
        } else {
          switch (Monitoring.AlertState) {
            case AlertsState.Snoozed:
              // The snoozed text includes the wake-up time, converted to local time in the full
              // date/time ("F") pattern.
              m_alertsStateText = LocalisedString.Load("$AlertsState_Snoozed",
                Monitoring.EndOfSnoozeTime.ToLocalTime().ToString("F"));
              break;
            case AlertsState.Disabled:
              m_alertsStateText = LocalisedString.Load("$AlertsState_Off");
              break;
            case AlertsState.Unknown:
              m_alertsStateText = LocalisedString.Load("$AlertsState_Unknown");
              break;
            default:
              m_alertsStateText = LocalisedString.Load("$AlertsState_On");
              break;
          }
        }
      }
    }

    [CmiDetailColumn(200, 120, "ServerAlertsColumn", false, DefaultColumnSortOrder.Ascending)]
    public string AlertsStateText {
      get {
        lock (m_updateLock) {
          // The field is read again after the lock is released. Later updates replace it only with
          // another string, never with null.
          if (m_alertsStateText == null) {
            UpdateAlertsStateText();
          }
        }

        return m_alertsStateText;
      }
    }

    /// <summary>
    /// Resets the profile to null first, then loads it only for an RM server whose version ranks at
    /// or above NoRM. Both early returns leave the loaded flag false.
    /// </summary>
    private void UpdateAssociatedProfileCmo() {
      m_associatedProfileCmo = null;

      if (!IsRMServer || CpsServerVersion < CpsVersion.NoRM) {
        return;
      }

      TypedKey<MonitoringProfile> assProfTk;
      try {
        // If the SDK throws while reading the key, the profile stays null and the next read of
        // AssociatedProfileCmo tries again.
        assProfTk = m_sdkObject.Monitoring.AssociatedMonitoringProfileTypedKey;
      } catch (Exception) {
        return;
      }

      ICmo assProfCmo = m_farmCmo.DiscoveredObjectsLookup.GetCmo(assProfTk);

      // A lookup result that is not a MonitoringProfileCmoBase, or a missing one, leaves the
      // profile null.
      m_associatedProfileCmo = assProfCmo as MonitoringProfileCmoBase;
      // The flag is set before UpdateAssociatedProfileString runs. That call reads
      // AssociatedProfileCmo again, and the flag stops it from re-entering this method.
      m_associatedProfileCmoLoaded = true;

      UpdateAssociatedProfileString();
    }
    
    internal MonitoringProfileCmoBase AssociatedProfileCmo {
      get {
        if (!m_associatedProfileCmoLoaded) {
          UpdateAssociatedProfileCmo();
        }

        return m_associatedProfileCmo;
      }
    }

    private void UpdateAssociatedProfileString() {
      lock (m_updateLock) {
        // "-" is shown when there is no associated profile.
        m_AssociatedProfileString = "-";

        ICmo assProfCmo = AssociatedProfileCmo;

        if (assProfCmo != null) {
          m_AssociatedProfileString = assProfCmo.Name;
        }
      }
    }

    [CmiDetailColumn(200, 120, "MonitoringProfileColumn", false, DefaultColumnSortOrder.Ascending)]
    public string AssociatedProfileString {
      get {
        lock (m_updateLock) {
          if (m_AssociatedProfileString == null) {
            UpdateAssociatedProfileString();
          }
        }

        return m_AssociatedProfileString;
      }
    }

    [CmiDetailColumn(200, 120, "RMStatusColumn", false, DefaultColumnSortOrder.Ascending)]
    public string RMStatusString {
      get {
        return m_RmStatusString;
      }
    }
    #endregion CMI Detail Display

    /// <summary>
    /// Gets the <b>ServerManager</b> object for this server.
    /// </summary>
    internal ServerManager WMI {
      get {
        // Created lazily from the current Name if the manager has been set to null.
        if (m_WmiManager == null) {
          m_WmiManager = new ServerManager(Name);
        }

        return m_WmiManager;
      }

      set { m_WmiManager = value; }
    }

    public bool IsRMServer {
      get { return m_RMServer; }

      // Setting the flag also marks the server as a connection candidate. FMSConnectionCandidate
      // reports that second flag.
      set {
        m_RMServer = value;
        m_PostDeserialisationFMSCandidate = value;
      }
    }

    /// <summary>
    /// Invoke this method to determine whether the server is
    /// currently licensed for monitoring.
    /// </summary>
    /// <returns>if true, it is licensed otherwise it is not.</returns>
    public bool QueryIsLicensed() {
      // Defaults to licensed. If loading the license group or reading the flag throws, the error
      // is traced and true is returned.
      bool bIsLicensed = true;

      try {
        m_sdkObject.LoadPropertyGroups(LicensePropertyGroup, true);

        bIsLicensed = m_sdkObject.Monitoring.IsLicensed;
      } catch (Exception e) {
        DwTrace.WriteLine("Error QueryIsLicensed");
        DwTrace.Exception(e);
      }

      return bIsLicensed;
    }

    public bool FMSConnectionCandidate {
      get { return m_PostDeserialisationFMSCandidate; }
    }

    public Int64 ImaHostID {
      get { return m_ImaHostID; }
    }

    public Int64 ImaUID {
      get { return m_Uid; }
    }

    public override string Name { get { return m_Name; } }

    internal override string CreateGlobalObjectIdentifier() {
      return m_PseGoid;
    }

    public MonitoringControl Monitoring {
      get {
        if(m_monitoring == null) {
          m_monitoring = new MonitoringControl(this);
        }
        return m_monitoring;
      }
    }

    /// <summary>
    /// Start and Stop alert tasks are pruned by the current alert state. Set-monitoring-config is
    /// hidden until the farm's profiles are loaded. Only monitored servers go on to the base
    /// filter.
    /// </summary>
    protected override CollectionOfICmiTask FilterTasks(CollectionOfICmiTask allTasks) {

      // Cull the Tasks that do not apply to the present state.
      // Some tasks are to modify the alarm, so these are culled when the server has
      // no alarm.
      bool monitored = IsRMServer && AlarmState != CmiInterface.AlarmState.ApplicationNotLicensed;
      // Work on a copy so the caller's task collection is not modified. A non-RM or unlicensed server (on a farm
      // without one, the permission filter leaves it none) starts from its type's tasks, which the console would
      // offer it in place of none, both alert tasks among them.
      CollectionOfICmiTask tasksToDisplay = new CollectionOfICmiTask(monitored ? allTasks : CboType.Tasks);

      // Pruning applies only at versions ranking NoRM or above. Below that, AlertState is always
      // Unknown, so both alert tasks would otherwise be removed.
      if (CpsServerVersion >= CpsVersion.NoRM) {
        // When the state is Unknown, both this test and the next one match, so neither the start
        // task nor the stop task is offered.
        if (Monitoring.AlertState == AlertsState.Enabled || Monitoring.AlertState == AlertsState.Unknown) { //Enabled
          if (tasksToDisplay.Contains(StartAlertsTask.Instance)) {
            tasksToDisplay.Remove(StartAlertsTask.Instance);
          }
        }

        // Remove the stop alerts task if the alerts are snoozed, disabled or unknown.
        if (Monitoring.AlertState == AlertsState.Snoozed || Monitoring.AlertState == AlertsState.Disabled || Monitoring.AlertState == AlertsState.Unknown) { //Snoozed or Disabled
          if (tasksToDisplay.Contains(StopAlertsTask.Instance)) {
            tasksToDisplay.Remove(StopAlertsTask.Instance);
          }
        }
      }

      // Hiding this task until profiles are loaded keeps the user from picking a profile before
      // the farm's profile list exists.
      if (monitored) {
        if (!FarmCmo.DiscoveredObjectsLookup.ProfilesLoaded) {
          if (tasksToDisplay.Contains(SetMonitoringConfigTask.Instance)) {
            tasksToDisplay.Remove(SetMonitoringConfigTask.Instance);
          }
        }

        return base.FilterTasks(tasksToDisplay);
      }

      // A non-RM or unlicensed server gets them all but the alert task its state rules out, and the base filter
      // is not consulted.
      return tasksToDisplay;
    }

    internal override IPLVContext PLVContext {
      get {
        try {
          // The flag passed is the inverse of m_activeState, which only StateIsNowActive sets. A
          // failure here yields a null context.
          string dn = Extension.PseBasicDataService.GetServersParentFolderDn(
            m_farmCmo.Name, Name, !m_activeState);

          return new PLVContext(this, dn, FarmCmo);
        }
        catch (Exception e) {
          DwTrace.WriteLine("Failed to identify the servers parent folder DN this will make task filtering difficult");
          DwTrace.Exception(e);
        }

        return null;
      }
    }

    /// <summary>
    /// Function to access the lower lever CPSSDK Server object.
    /// </summary>
    internal global::Obrotro.CpsSdk.Server SdkObject {
      get {
        return m_sdkObject;
      }

      // Requires a non-null value, because its TypedKey is read at once. The key is cached so Key
      // can still answer if the SDK object later fails.
      set {
        m_sdkObject = value;
        m_key = value.TypedKey;

        // Recomputes RM status from the new SDK object, which may set IsRMServer and register the
        // server with the farm.
        UpdateServerStatus();
      }
    }

    /// <summary>
    /// Maps the reported version to a CpsVersion. The mapping is: 5.0 or above, or unparseable,
    /// gives NoRM; 4.5 and up gives Ohio; 4.0 gives Colorado; 3.0 gives Hudson; anything lower
    /// gives PreHudson. For example, "4.6.1" maps to Ohio.
    /// </summary>
    private void UpdateCpsServerVersion() {
      m_CpsVersionLoaded = true;

      if (m_sdkObject != null) {
        try {
          string cpsVersion = "-1";
          try {
            cpsVersion = Extension.PseBasicDataService.GetServerVersion(m_farmCmo.Name, Name, !m_activeState);
          }
          catch (ArgumentException ae) {
            // This will often happen where the server has never previously been brought up.
            DwTrace.WriteLine("Error getting server version for {0}", Name);
            DwTrace.Exception(ae);
            // Returns without assigning, so m_CpsVersion keeps its previous value. Because the
            // loaded flag is already set, CpsServerVersion does not retry.
            return;
          }

          Version cpsVersionStr = null;
          try {
            // System.Version needs at least two components, so a result such as "-1" throws here
            // and is treated as NoRM below.
            cpsVersionStr = new Version(cpsVersion);
          }
          catch (Exception edfsd) {
            DwTrace.WriteLine("Error parsing the version string '{0}'", cpsVersion);
            DwTrace.Exception(edfsd);
          }

          if (cpsVersionStr == null || cpsVersionStr >= new Version(5, 0)) {
            m_CpsVersion = CpsVersion.NoRM;
            return;
          }

          if (cpsVersionStr >= new Version(4, 5)) {
            m_CpsVersion = CpsVersion.Ohio;
            return;
          }

          if (cpsVersionStr >= new Version(4, 0)) {
            m_CpsVersion = CpsVersion.Colorado;
            return;
          }

          if (cpsVersionStr >= new Version(3, 0)) {
            m_CpsVersion = CpsVersion.Hudson;
            return;
          }

          if (cpsVersionStr >= new Version(0, 0)) {
            m_CpsVersion = CpsVersion.PreHudson;
            return;
          }
        } catch (Exception e) {
          Extension.SDKErrorHandler.HandleSdkException(e);
        }
      }

      // Reached only when there is no SDK object, or when an exception was passed to the SDK error
      // handler and not rethrown.
      m_CpsVersion = CpsVersion.Unknown;
    }

    internal CpsVersion CpsServerVersion {
      get {
        if (!m_CpsVersionLoaded) {
          UpdateCpsServerVersion();
        }

        return m_CpsVersion;
      }
    }

    /// <summary>
    /// Only ever sets IsRMServer to true. A server that is RM-capable but not on the ENT or PLT
    /// edition keeps its earlier flag and status text.
    /// </summary>
    private void UpdateServerStatus() {
      if (m_sdkObject != null) {
        try {
          if (m_sdkObject.Monitoring.IsRmServer) {
            string edition = Extension.PseBasicDataService.GetServerEdition(m_farmCmo.Name, Name, !m_activeState);
            if (edition == "ENT" || edition == "PLT") {
              IsRMServer = true;
              // The farm's RM server table is shared, so it is written under its collection
              // SyncRoot and keyed by the 16-bit host ID.
              lock (((ICollection)FarmCmo.DiscoveredObjectsLookup.RmServers).SyncRoot) {
                FarmCmo.DiscoveredObjectsLookup.RmServers[ImaHostID] = this;
              }

              m_RmStatusString = LocalisedString.Load("$RMStatus_Installed");
            }
          } else {
            // A server that is not RM reports "not applicable" when its version ranks as NoRM, and
            // "not installed" otherwise.
            if (CpsServerVersion == CpsVersion.NoRM) {
              m_RmStatusString = LocalisedString.Load("$RMStatus_NotApplicable");
            } else {
              m_RmStatusString = LocalisedString.Load("$RMStatus_NotInstalled");
            }
          }
        } catch (NotSupportedException) {
          DwTrace.WriteLine("Not supported Exception");
          m_RmStatusString = LocalisedString.Load("$RMStatus_NotApplicable");
        } catch (Exception sd) {
          DwTrace.WriteLine("Error Updating Server Status : {0}", Name);
          DwTrace.Exception(sd);
          Extension.SDKErrorHandler.HandleSdkException(sd);
        }
      }
    }

    internal FarmCmo FarmCmo {
      get {
        return m_farmCmo;
      }
    }

    /// <summary>
    /// The roll-over control, and the active-content control below, are offered only for RM
    /// servers.
    /// </summary>
    public override bool HasRollOverControl(out string localisedFriendlyName) {
      localisedFriendlyName = LocalisedString.Load("$FeatureLocalisedName");
      return IsRMServer;
    }

    public override bool HasActiveContentControl {
      get {
        return IsRMServer;
      }
    }

    public override AlarmState AlarmState {
      get {
        return base.AlarmState;
      }
      set {
        // AlarmChanged is raised only on a real change, and it carries both the old and the new
        // state.
        if (base.AlarmState != value) {
          AlarmState old = base.AlarmState;

          base.AlarmState = value;

          OnAlarmChangedEvent(new AlarmStateChangedEventArgs(old, value, this));
        }
      }
    }

    /// <summary>
    /// Prefers the live key from the SDK object. It falls back to the key cached by the SdkObject
    /// setter when there is no SDK object or when reading the key throws.
    /// </summary>
    public TypedKeyBase Key {
      get {
        if (SdkObject != null) {
          try {
            return SdkObject.TypedKey;
          } catch(Exception e) {
            Extension.SDKErrorHandler.HandleSdkException(e);
          }
        }

        return m_key;
      }
    }

    public TypedKeyBase ParentKey { get { return null; } }

    #region Events
    //-------------------------------------------------------------------------
    public event AlarmChangedEventHandler AlarmChanged;

    protected virtual void OnAlarmChangedEvent(AlarmStateChangedEventArgs e) {
      //if invocationList is null, there are no delegates to call
      if (AlarmChanged != null) {
        AlarmChanged(this, e);
      }
    }
    #endregion

    /// <summary>
    /// Returns null unless the extension is a DWCmiExtension and the settings convert. The left bar
    /// is always registered, and the right bar only when more than one bar is configured.
    /// </summary>
    public override IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host) {
      // This local shadows the Extension property for the rest of the method.
      DWCmiExtension Extension = iCmiExtension as DWCmiExtension;
      ActiveContentSettings settings = ActiveContentSettings.Convert(activeContentSettings);

      if (settings != null && Extension != null) {
        ServerActiveContentControl control = new ServerActiveContentControl(settings, host, this, Extension);
        Extension.ActiveContentManager.RegisterActiveContentControl(control, this, settings.LhsBarSettings, true);

        if (settings.Bars > 1) {
          Extension.ActiveContentManager.RegisterActiveContentControl(control, this, settings.RhsBarSettings, false);
        }

        return control;
      }

      return null;
    }

    public override UserControl CreateRollOverControl(ICmiExtension extension) {
      // A cast, so an extension that is not a DWCmiExtension throws InvalidCastException.
      return new ServerRollOverControl(this, ((DWCmiExtension)extension).Framework.ToolTip);
    }

    #region ISerializable Members

    public override void GetObjectData(
        SerializationInfo info, StreamingContext context) {
      /* Do not need to serialise anything as done elsewhere, remains
       * here for interface purposes.
       */
    }

    protected Cmo(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      /* Do not need to deserialise anything as done elsewhere, remains
       * here for interface purposes.*/
    }

    #endregion

    //-------------------------------------------------------------------------
    public override string ToString() {
      // Sorting and CompareTo both rely on this returning the name.
      return Name;
    }

    #region IComparable Members

    //-------------------------------------------------------------------------
    int IComparable.CompareTo(object obj) {
      //-----------------------------------------------------------------------
      if (obj is Cmo)
        return string.Compare(ToString(), ((Cmo)obj).ToString());

      // Comparison uses string.Compare on names, which is culture-sensitive. Any other type,
      // including null, throws.
      throw new ArgumentException();
    }

    #endregion

    #region IDiscoveryDelete

    /// <summary>
    /// Removes the server from both shared lookup tables and from the discovered-node tree, each
    /// table under its own SyncRoot, then refreshes the associated profile's server list so the
    /// server disappears from it.
    /// </summary>
    public void Delete() {
      // remove lookups
      lock (((ICollection)FarmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot) {
        // PseServers is keyed by name and RmServers by host ID, so each table is cleared with its
        // own key.
        FarmCmo.DiscoveredObjectsLookup.PseServers.Remove(Name);
      }

      lock (((ICollection)FarmCmo.DiscoveredObjectsLookup.RmServers).SyncRoot) {
        FarmCmo.DiscoveredObjectsLookup.RmServers.Remove(ImaHostID);
      }

      FarmCmo.DiscoveredObjectsLookup.RemoveNode(this);

      if (AssociatedProfileCmo != null) {
        if (AssociatedProfileCmo is ServerDefaultMonitoringConfigCmo) {
          Extension.Framework.RefreshView(AssociatedProfileCmo, Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring.ServersTask.Instance);
        } else {
          Extension.Framework.RefreshView(AssociatedProfileCmo, Obrotro.CMI.DWExtension.Tasks.MonitoringProfile.ServersTask.Instance);
        }
      }
    }

    #endregion

    /// <summary>
    /// Applies one bit-mask hint per server. The branches are exclusive and checked in order:
    /// profile (RM servers only), then basic, then alerts (RM servers only). For example, hint 0x60
    /// on an RM server runs only the profile branch, while on a non-RM server it runs the basic
    /// branch. View refreshes are collected in sets and issued once after the loop.
    /// </summary>
    internal static void UpdateCmos(Dictionary<ICmo, int> cmoToUpdateHint, FarmCmo farmCmo, ChangeNodeAggregator changeNodeAggregator) {
      // These dictionaries are used as sets, and their values are always null. A profile or server
      // shared by several updates is therefore refreshed only once.
      Dictionary<CmoBase, object> profilesToUpdate = new Dictionary<CmoBase, object>();
      Dictionary<CmoBase, object> lightsToUpdate = new Dictionary<CmoBase, object>();
      CmoBase preUpdatedAssociatedProfile = null;

      // update server / alerts
      foreach (Cmo cmo in cmoToUpdateHint.Keys) {
        int updatehint = cmoToUpdateHint[cmo];
        DwTrace.WriteLine("Server {0} Handling Update: {1} ", cmo.Name, updatehint);

        // Both the profile held before the reload and the one after it are recorded, so the server
        // leaves the old profile's list and appears in the new one.
        if ((updatehint & ProfileIdsAssignedPropertyGroup) > 0 && cmo.IsRMServer) {
          if (cmo.AssociatedProfileCmo is MonitoringProfileCmo) {
            if (!profilesToUpdate.ContainsKey(cmo.AssociatedProfileCmo)) {
              profilesToUpdate.Add(cmo.AssociatedProfileCmo, null); // this will ensure that the current associations are updated
            }
          } else {
            // A single variable, so after the loop it holds whatever the last
            // non-MonitoringProfileCmo assignment left, null included.
            preUpdatedAssociatedProfile = cmo.AssociatedProfileCmo;
          }

          // The profile group is reloaded before the profile is looked up again. Otherwise
          // UpdateAssociatedProfileCmo would read the old association.
          cmo.ReloadDataFromServer(ProfileIdsAssignedPropertyGroup, false);
          cmo.UpdateAssociatedProfileCmo();

          if (cmo.AssociatedProfileCmo is MonitoringProfileCmo) {
            if (!profilesToUpdate.ContainsKey(cmo.AssociatedProfileCmo)) {
              profilesToUpdate.Add(cmo.AssociatedProfileCmo, null); // this will ensure that the current associations are updated
            }
          } else {
            preUpdatedAssociatedProfile = cmo.AssociatedProfileCmo;
          }

          if (!lightsToUpdate.ContainsKey(cmo)) {
            lightsToUpdate.Add(cmo, null);  // Update the server lights as necessary
          }

          changeNodeAggregator.AddCmoChange(cmo, NotificationFlags.Property);
        } else if ((updatehint & BasicPropertyGroup) > 0) {
          cmo.ReloadDataFromServer(BasicPropertyGroup, false);
          cmo.UpdateServerStatus();
          // The basic group can change RM status, which changes which tasks FilterTasks keeps.
          cmo.StateSpecificTasksChanged();
        } else if ((updatehint & AlertPropertyGroup) > 0 && cmo.IsRMServer) {
          // AlertProperties
          AlertsState originalState = cmo.Monitoring.AlertState;
          // Snooze time is captured as well, because re-snoozing keeps the state at Snoozed but
          // changes the wake-up time shown in the column.
          DateTime originalSnoozeTime = cmo.Monitoring.EndOfSnoozeTime; // deals with case of re-snoozes.

          cmo.ReloadDataFromServer(AlertPropertyGroup, false);

          // A change of state affects the icon and the available tasks. A change of wake-up time
          // alone affects only the displayed text.
          if (originalState != cmo.Monitoring.AlertState) {
            cmo.UpdateAlertsStateText();
            cmo.StateSpecificTasksChanged();

            changeNodeAggregator.AddCmoChange(cmo, NotificationFlags.Property | NotificationFlags.Icon);
          }
          else if (originalSnoozeTime != cmo.Monitoring.EndOfSnoozeTime) {
            cmo.UpdateAlertsStateText();
            changeNodeAggregator.AddCmoChange(cmo, NotificationFlags.Property);
          }
        }
      }

      // Update the parent nodes as necessary.
      foreach (CmoBase profile in profilesToUpdate.Keys) {
        profile.Extension.Framework.RefreshView(profile, Obrotro.CMI.DWExtension.Tasks.MonitoringProfile.ServersTask.Instance);
      }

      foreach (CmoBase light in lightsToUpdate.Keys) {
        light.Extension.Framework.RefreshView(light, Obrotro.CMI.DWExtension.Tasks.Server.LightBoard.Instance);
      }

      // Default-monitoring configs and non-profile lookups are refreshed with the
      // default-monitoring servers task rather than the profile one.
      if (preUpdatedAssociatedProfile != null) {
        preUpdatedAssociatedProfile.Extension.Framework.RefreshView(preUpdatedAssociatedProfile,
         Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring.ServersTask.Instance);
      }
    }

    /// <summary>
    /// The hint is logged in hex. Exceptions go to the SDK error handler, and showError decides
    /// whether the user is shown the error.
    /// </summary>
    private void ReloadDataFromServer(int groupIDHint, bool showError) {
      try {
        DwTrace.WriteLine("Reload Server Data: {0}", groupIDHint.ToString("x"));

        m_sdkObject.LoadPropertyGroups(groupIDHint, true);
      } catch (Exception e) {
        Extension.SDKErrorHandler.HandleSdkException(e, showError);
      }
    }

    internal void BasicDataUpdated() {
      // The version is refreshed first because UpdateServerStatus reads CpsServerVersion, which
      // would otherwise return the cached value.
      UpdateCpsServerVersion();
      UpdateServerStatus();
    }

    #region Monitoring Control
    // This is a small helper class to make the calls to the monitoring sdk object
    // that acts as the intermediate between the CPSSDK and DW

    public class MonitoringControl {
      /// <summary>
      /// The owning server. Every call goes through its SdkObject and its extension's error
      /// handler, so SdkObject must be set first.
      /// </summary>
      private Cmo m_serverCmo;

      #region Ctor
      public MonitoringControl(Cmo serverCmo) {
        m_serverCmo = serverCmo;
      }
      #endregion
      #region Query Methods
      /// <summary>
      /// Method to query the End of Snooze Time. This will appear as DateTime.MinValue if not snoozed.
      /// </summary>
      /// <returns></returns>
      public DateTime EndOfSnoozeTime {
        get {
          DateTime snoozeStopTime = DateTime.MinValue;

          try {
            // If the SDK throws, the exception goes to the handler and DateTime.MinValue is
            // returned.
            snoozeStopTime = m_serverCmo.SdkObject.Monitoring.SnoozedAlertsWakeUpTime;
          } catch (Exception e) {
            m_serverCmo.Extension.SDKErrorHandler.HandleSdkException(e);
          }

          return snoozeStopTime;
        }
      }

      
      public AlertsState AlertState
      {
        get
        {
          // Below NoRM, or when the SDK throws, the state is Unknown. That is why FilterTasks
          // removes both alert tasks for such servers.
          if (m_serverCmo.CpsServerVersion >= CpsVersion.NoRM) {
              try {
                return m_serverCmo.SdkObject.Monitoring.AlertsState;
              } catch (Exception) {}
          } 

          return AlertsState.Unknown;
        }
      }
      
      #endregion
      #region Action Methods
      /// <summary>
      /// Enables Alerts on this server.
      /// </summary>
      /// <returns>True if success otherwise false.</returns>
      public bool EnableAlerts(out string errorMessage, out SdkExceptionHandledState exceptionState) {
        errorMessage = "";
        exceptionState = SdkExceptionHandledState.None;

        try {
          // On success, the cached column text is rebuilt from the state the SDK now reports.
          m_serverCmo.SdkObject.Monitoring.EnableAlerts();

          m_serverCmo.UpdateAlertsStateText();

          return true;
        } catch(Exception e) {
          // The handler is called with showError false. Its message and state are returned to the
          // caller to display.
          SdkExceptionHandledResult res = m_serverCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);

          errorMessage = res.ErrorMessage;
          exceptionState = res.ExceptionState;

          // When the handler reports a handled state, the alert group is reloaded so the column
          // matches the server's actual alert state after the failed change. The method still
          // returns false.
          if (exceptionState != SdkExceptionHandledState.None) {
            try {
              m_serverCmo.SdkObject.LoadPropertyGroups(AlertPropertyGroup, true);

              m_serverCmo.UpdateAlertsStateText();
            } catch (Exception sdfsd) {
              DwTrace.Exception(sdfsd);
            }
          }
        }

        return false;
      }

      /// <summary>
      /// Disables Alerts of this server.
      /// </summary>
      /// <returns>True if success otherwise false.</returns>
      public bool DisableAlerts(out string errorMessage, out SdkExceptionHandledState exceptionState) {
        errorMessage = "";
        exceptionState = SdkExceptionHandledState.None;

        try {
          // Follows the same success and failure path as EnableAlerts.
          m_serverCmo.SdkObject.Monitoring.DisableAlerts();

          m_serverCmo.UpdateAlertsStateText();

          return true;
        } catch (Exception e) {
          SdkExceptionHandledResult res = m_serverCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);

          errorMessage = res.ErrorMessage;
          exceptionState = res.ExceptionState;

          // Reloads the alert group and rebuilds the text only when the handler reports a handled
          // state. A reload failure is only traced.
          if (res.ExceptionState != SdkExceptionHandledState.None) {
            try {
              m_serverCmo.SdkObject.LoadPropertyGroups(AlertPropertyGroup, true);

              m_serverCmo.UpdateAlertsStateText();
            } catch (Exception sdfsd) {
              DwTrace.Exception(sdfsd);
            }
          }
        }

        return false;
      }

      /// <summary>
      /// Snoozes Alerts of this server.
      /// </summary>
      /// <param name="snoozeTime">Snooze time.</param>
      /// <returns>True if success otherwise false.</returns>
      public bool SnoozeAlerts(int snoozeTime, out string errorMessage, out SdkExceptionHandledState exceptionState) {
        errorMessage = "";
        exceptionState = SdkExceptionHandledState.None;

        try {
          // The snooze length is passed to the SDK unchanged. On success, the text then shows the
          // new wake-up time.
          m_serverCmo.SdkObject.Monitoring.SnoozeAlerts(snoozeTime);

          m_serverCmo.UpdateAlertsStateText();

          return true;
        } catch (Exception e) {
          SdkExceptionHandledResult res = m_serverCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);

          errorMessage = res.ErrorMessage;
          exceptionState = res.ExceptionState;

          // Follows the same recovery as EnableAlerts: reload the alert group, rebuild the text,
          // and return false.
          if (res.ExceptionState != SdkExceptionHandledState.None) {
            try {
              m_serverCmo.SdkObject.LoadPropertyGroups(AlertPropertyGroup, true);

              m_serverCmo.UpdateAlertsStateText();
            } catch (Exception sdfsd) {
              DwTrace.Exception(sdfsd);
            }
          }
        }

        return false;
      }
      #endregion
    }
    #endregion
  }
}
