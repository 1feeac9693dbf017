/*
 * Exposes the server's settings as plain properties that read and write straight through to the
 * SDK server object, mostly under CpsServer.Cps, so settings pages can bind to them. The
 * UseFarmSettingsFor flags choose whether farm-wide values apply; a few getters return the farm's
 * value while such a flag is set, but their setters always write the server's own value.
 * Permission properties wrap HasPermission, and the two reboot permission answers are computed
 * once per instance and then cached. VipRanges asks the farm's COM factory for live data on every
 * read instead of using the SDK server.
 */
using System;
using System.Collections.ObjectModel;

using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Servers;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Core = Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Utils.Hmr;
using HmrTest = Obrotro.CMI.PSE.Utils.Hmr.HmrTest;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Classes;

#region ServerCmoInFarmProperties
namespace Obrotro.CMI.PSE.Cmo.Server
{
    public partial class ServerCmo
    {
        
        #region Conversion properties from CpsSdk to PSE

        /// <summary>
        /// Gets The FarmType of a server known to PSE
        /// </summary>
        public Flags<ProductTypes> FarmType
        {
            get
            {
                // Taken from the farm, so every server in the same farm reports the same product
                // type.
                return Farm.FarmType;
            }
        }

        /// <summary>
        /// Do we have permission to edit this server's settings?
        /// </summary>
        public bool CanEditSettings
        {
            get
            {
                // ModifyServerProperties also gates many tasks in IncludeTask and the health data
                // reload in RefreshHmrDataOnly.
                return HasPermission(AdminTask.ModifyServerProperties);
            }
        }

        public bool CanEditApplicationIsolationSettings
        {
            get { return HasPermission(AdminTask.EditIE); }
        }

        #region SDK to PSE
        #region server level - friendly property access

        #region UseFarmSettings

        /// <summary>
        /// Each flag reads and writes the matching switch on CpsServer.Cps.UseFarmSettings, apart
        /// from the license server and health monitoring flags, which sit on
        /// CpsServer.UseFarmSettings.
        /// </summary>
        public bool UseFarmSettingsForAutoClientReconnect
        {
            get { return CpsServer.Cps.UseFarmSettings.AutoClientReconnect; }
            set { CpsServer.Cps.UseFarmSettings.AutoClientReconnect = value; }
        }

        public bool UseFarmSettingsForIcaDisplay
        {
            get { return CpsServer.Cps.UseFarmSettings.IcaDisplay; }
            set { CpsServer.Cps.UseFarmSettings.IcaDisplay = value; }
        }

        public bool UseFarmSettingsForIcaKeepAlive
        {
            get { return CpsServer.Cps.UseFarmSettings.IcaKeepAlive; }
            set { CpsServer.Cps.UseFarmSettings.IcaKeepAlive = value; }
        }

        public bool UseFarmSettingsForLicenseServer
        {
            // The license server flag is on the server's own UseFarmSettings, not under Cps like
            // most of the flags around it.
            get { return CpsServer.UseFarmSettings.LicenseServer; }
            set { CpsServer.UseFarmSettings.LicenseServer = value; }
        }

        public bool UseFarmSettingsForCpuManagement
        {
            get { return CpsServer.Cps.UseFarmSettings.CpuManagement; }
            set { CpsServer.Cps.UseFarmSettings.CpuManagement = value; }
        }

        public bool UseFarmSettingsForMemoryOptimization
        {
            get { return CpsServer.Cps.UseFarmSettings.MemoryOptimization; }
            set { CpsServer.Cps.UseFarmSettings.MemoryOptimization = value; }
        }

        public bool UseFarmSettingsForContentRedirection
        {
            get { return CpsServer.Cps.UseFarmSettings.ContentRedirection; }
            set { CpsServer.Cps.UseFarmSettings.ContentRedirection = value; }
        }

        public bool UseFarmSettingsForRemoteConsoleConnections
        {
            // RemoteConsoleEnabled in ServerCmo.cs reads this same flag to choose between the
            // farm's and the server's remote console switch.
            get { return CpsServer.Cps.UseFarmSettings.RemoteConsole; }
            set { CpsServer.Cps.UseFarmSettings.RemoteConsole = value; }
        }

        public bool UseFarmSettingsForSnmpTraps
        {
            get { return CpsServer.Cps.UseFarmSettings.SnmpTraps; }
            set { CpsServer.Cps.UseFarmSettings.SnmpTraps = value; }
        }

        public bool UseFarmSettingsForBrowserAcceleration
        {
            get { return CpsServer.Cps.UseFarmSettings.BrowserAcceleration; }
            set { CpsServer.Cps.UseFarmSettings.BrowserAcceleration = value; }
        }

        public bool UseFarmSettingsForFlashAcceleration
        {
            get { return CpsServer.Cps.UseFarmSettings.FlashAcceleration; }
            set { CpsServer.Cps.UseFarmSettings.FlashAcceleration = value; }
        }

        public bool UseFarmSettingsForMultimediaAcceleration
        {
            get { return CpsServer.Cps.UseFarmSettings.MultimediaAcceleration; }
            set { CpsServer.Cps.UseFarmSettings.MultimediaAcceleration = value; }
        }

        public bool UseFarmSettingsForHmr
        {
            // Like the license server flag, the health monitoring flag sits on
            // CpsServer.UseFarmSettings rather than under Cps.
            get { return CpsServer.UseFarmSettings.Hmr; }
            set { CpsServer.UseFarmSettings.Hmr = value; }
        }

        public bool UseFarmSettingsForVirtualIPLogging
        {
            get { return CpsServer.Cps.UseFarmSettings.VipLogging; }
            set { CpsServer.Cps.UseFarmSettings.VipLogging = value; }
        }

        #endregion

        #region AutomaticClientReconnect
        public bool EnableAutoClientReconnect
        {
            get { return CpsServer.Cps.AutoClientReconnect.Enabled; }
            set { CpsServer.Cps.AutoClientReconnect.Enabled = value; }
        }

        public bool LogReconnectionAttempts
        {
            get { return CpsServer.Cps.AutoClientReconnect.LogReconnections; }
            set { CpsServer.Cps.AutoClientReconnect.LogReconnections = value; }
        }
        #endregion

        #region ICA Display

        public bool DiscardQueuedImages
        {
            get { return CpsServer.Cps.IcaDisplay.DiscardQueuedImages; }
            set { CpsServer.Cps.IcaDisplay.DiscardQueuedImages = value; }
        }

        public bool CacheImageForSmoothScrolling
        {
            get { return CpsServer.Cps.IcaDisplay.CacheImageForSmoothScrolling; }
            set { CpsServer.Cps.IcaDisplay.CacheImageForSmoothScrolling = value; }
        }

        public int MaximumGraphicsMemory
        {
            get { return CpsServer.Cps.IcaDisplay.MaximumGraphicsMemory; }
            set { CpsServer.Cps.IcaDisplay.MaximumGraphicsMemory = value; }
        }

        public Obrotro.CpsSdk.Servers.DegradationBias DegradationBias
        {
            get { return CpsServer.Cps.IcaDisplay.IcaDegradation.Bias; }
            // The degradation bias and the notify switch are nested one level deeper, under
            // IcaDisplay.IcaDegradation.
            set { CpsServer.Cps.IcaDisplay.IcaDegradation.Bias = value; }
        }

        public bool NotifyUserOfDegradation
        {
            get { return CpsServer.Cps.IcaDisplay.IcaDegradation.NotifyUser; }
            set { CpsServer.Cps.IcaDisplay.IcaDegradation.NotifyUser = value; }
        }
        #endregion

        #region ICA KeepAlive

        public bool IcaKeepAliveTimeoutEnabled
        {
            get { return CpsServer.Cps.IcaKeepAlive.Enabled; }
            set { CpsServer.Cps.IcaKeepAlive.Enabled = value; }
        }

        public int IcaKeepAliveTimeout
        {
            get { return CpsServer.Cps.IcaKeepAlive.Timeout; }
            set { CpsServer.Cps.IcaKeepAlive.Timeout = value; }
        }
        #endregion

        #region CanEdit
        public bool CanEditLicenseSeverSettings
        {
            // Same permission that decides whether IncludeTask shows the license server task.
            get { return this.HasPermission(AdminTask.EditLicenseSources); }
        }
        #endregion

        #region ValidateServerLicense
        /// <summary>
        /// Asks the SDK license server object for its status. Any exception is dumped and the
        /// method returns default(LicenseServerStatus) instead of throwing, so callers cannot tell
        /// a failed query from that default status.
        /// </summary>
        public LicenseServerStatus ValidateServerLicense()
        {
            try
            {
                return CpsServer.LicenseServer.QueryStatus();
            }
            catch (Exception ex)
            {
                Core.ServiceManager.Services.Exception.DumpException(ex);
                return default(LicenseServerStatus);
            }
        }
        #endregion

        #region License Server Name
        public string LicenseServerName
        {
            // While the server follows farm settings the getter returns the farm's name, but the
            // setter always writes the server's own name, so a value set then is not read back
            // until the flag is cleared.
            get { return UseFarmSettingsForLicenseServer ? Farm.LicenseServerName : CpsServer.LicenseServer.Name; }
            set { CpsServer.LicenseServer.Name = value; }
        }

        public int LicenseServerPort
        {
            // Same rule as the name: the farm's port while the flag is set, and the setter always
            // changes the server's own port.
            get { return UseFarmSettingsForLicenseServer ? Farm.LicenseServerPort : CpsServer.LicenseServer.PortNumber; }
            set { CpsServer.LicenseServer.PortNumber = value; }
        }
        #endregion

        #region CPU Management

        public CpuManagementLevel CpuManagementLevel
        {
            // Returns the farm's level while the CPU management flag is set; the setter always
            // stores the server's own level.
            get { return UseFarmSettingsForCpuManagement ? Farm.CpuManagementLevel : CpsServer.Cps.CpuManagementLevel; }
            set { CpsServer.Cps.CpuManagementLevel = value; }
        }

        #endregion

        #region Memory Optimization

        public bool MemoryOptimizationEnabled
        {
            get { return CpsServer.Cps.MemoryOptimization.Enabled; }
            set { CpsServer.Cps.MemoryOptimization.Enabled = value; }
        }
        #endregion

        #region ContentRedirection
        public bool ContentRedirectionEnabled
        {
            get { return CpsServer.Cps.ContentRedirectionEnabled; }
            set { CpsServer.Cps.ContentRedirectionEnabled = value; }
        }
        #endregion

        #region RemoteConsoleConnections

        public bool RemoteConsoleConnectionsEnabled
        {
            // Always the server's own switch, whatever the farm flag says; RemoteConsoleEnabled in
            // ServerCmo.cs is the property that takes the farm setting into account.
            get { return CpsServer.Cps.RemoteConsoleEnabled; }
            set { CpsServer.Cps.RemoteConsoleEnabled = value; }
        }
        #endregion

        #region SnmpTraps
        public bool SessionTrapsEnabled
        {
            get { return CpsServer.Cps.SnmpTraps.Enabled; }
            set { CpsServer.Cps.SnmpTraps.Enabled = value; }
        }

        public bool LogonTrap
        {
            get { return CpsServer.Cps.SnmpTraps.Logon; }
            set { CpsServer.Cps.SnmpTraps.Logon = value; }
        }

        public bool LogoffTrap
        {
            get { return CpsServer.Cps.SnmpTraps.Logoff; }
            set { CpsServer.Cps.SnmpTraps.Logoff = value; }
        }

        public bool DisconnectTrap
        {
            get { return CpsServer.Cps.SnmpTraps.Disconnect; }
            set { CpsServer.Cps.SnmpTraps.Disconnect = value; }
        }

        public bool SessionLimitReached
        {
            get { return CpsServer.Cps.SnmpTraps.SessionLimitReached; }
            set { CpsServer.Cps.SnmpTraps.SessionLimitReached = value; }
        }

        /// <summary>
        /// An integer on the SDK trap settings, passed through unchanged and not checked here.
        /// </summary>
        public int SessionLimitPerServer
        {
            get { return CpsServer.Cps.SnmpTraps.SessionLimitPerServer; }
            set { CpsServer.Cps.SnmpTraps.SessionLimitPerServer = value; }
        }
        #endregion

        #region SpeedScreen

        #region Browser Acceleration
        public bool EnableBrowserAcceleration
        {
            get { return CpsServer.Cps.SpeedScreen.BrowserAcceleration.Enabled; }
            set { CpsServer.Cps.SpeedScreen.BrowserAcceleration.Enabled = value; }
        }

        public bool JpegCompressionEnabled
        {
            get { return CpsServer.Cps.SpeedScreen.BrowserAcceleration.JpegCompressionEnabled; }
            set { CpsServer.Cps.SpeedScreen.BrowserAcceleration.JpegCompressionEnabled = value; }
        }

        public CompressionLevel JpegCompressionLevel
        {
            get { return CpsServer.Cps.SpeedScreen.BrowserAcceleration.JpegCompressionLevel; }
            set { CpsServer.Cps.SpeedScreen.BrowserAcceleration.JpegCompressionLevel = value; }
        }

        public bool VariableImageCompression
        {
            get { return CpsServer.Cps.SpeedScreen.BrowserAcceleration.VariableImageCompression; }
            set { CpsServer.Cps.SpeedScreen.BrowserAcceleration.VariableImageCompression = value; }
        }
        #endregion

        #region Flash Acceleration
        public bool FlashAccelerationEnabled
        {
            get { return CpsServer.Cps.SpeedScreen.FlashAcceleration.Enabled; }
            set { CpsServer.Cps.SpeedScreen.FlashAcceleration.Enabled = value; }
        }

        public FlashAnimationOptimization FlashAccelerationOptimizationLevel
        {
            get { return CpsServer.Cps.SpeedScreen.FlashAcceleration.OptimizationLevel; }
            set { CpsServer.Cps.SpeedScreen.FlashAcceleration.OptimizationLevel = value; }
        }
        #endregion

        #region Multimedia Acceleration

        public bool MultimediaAccelerationEnabled
        {
            get { return CpsServer.Cps.SpeedScreen.MultimediaAcceleration.Enabled; }
            set { CpsServer.Cps.SpeedScreen.MultimediaAcceleration.Enabled = value; }
        }

        public bool UseDefaultSpeedScreenBuffer
        {
            get { return CpsServer.Cps.SpeedScreen.MultimediaAcceleration.UseDefaultBuffer; }
            set { CpsServer.Cps.SpeedScreen.MultimediaAcceleration.UseDefaultBuffer = value; }
        }

        /// <summary>
        /// Stored whatever UseDefaultSpeedScreenBuffer says; this property does not check that
        /// flag.
        /// </summary>
        public int CustomSpeedScreenBufferSeconds
        {
            get { return CpsServer.Cps.SpeedScreen.MultimediaAcceleration.CustomBufferSeconds; }
            set { CpsServer.Cps.SpeedScreen.MultimediaAcceleration.CustomBufferSeconds = value; }
        }
        #endregion

        #endregion

        #region VirtualIPLogging

        public bool VirtualIPLoggingEnabled
        {
            // Virtual IP logging is a separate switch from EnableVIPForServer further down, though
            // both live on CpsServer.Cps.Vip.
            get { return CpsServer.Cps.Vip.LoggingEnabled; }
            set { CpsServer.Cps.Vip.LoggingEnabled = value; }
        }
        #endregion

        #region HealthAgentMonitor

        public bool EnableHmr
        {
            // Switches health monitoring on the server itself; UseFarmSettingsForHmr decides
            // whether farm settings apply.
            get { return CpsServer.Hmr.Enabled; }
            set { CpsServer.Hmr.Enabled = value; }
        }

        public ReadOnlyCollection<HmrTest> HmrTests
        {
            // Each read converts the SDK test collection into a new read-only list; the setter
            // writes the given tests back into the existing SDK collection through ConvertToSDK.
            get { return HmrTest.ConvertFromSDK(CpsServer.Hmr.Tests); }
            set { HmrTest.ConvertToSDK(CpsServer.Hmr.Tests, value); }
        }

        public ReadOnlyCollection<HmrTest> FarmSpecificHmrTests
        {
            // Comes from the farm, not from this server, so every server in the farm returns the
            // same tests.
            get { return Farm.HmrTests; }
        }

        public ReadOnlyCollection<int> HmrSupportedActions
        {
            get
            {
                // Built from the farm's SDK health monitoring actions, converted again on every
                // read.
                return HmrTest.ConvertFromSDK(Farm.CpsFarm.Hmr.Actions);
            }
        }
        #endregion

        #region InstallDirectory
        public string InstallDirectory
        {
            get { return CpsServer.Cps.InstallPath; }
        }
        #endregion

        #region FileBrowseServerName
        /// <summary>
        /// Always equals Name, which is read from the SDK server.
        /// </summary>
        public string FileBrowseServerName
        {
            get { return Name; }
        }
        #endregion FileBrowseServerName

        #region UdpListenerEnabled
        /// <summary>
        /// Reads and writes the UDP listener switch of the server's ICA browser settings.
        /// </summary>
        public bool UdpListenerEnabled
        {
            get { return CpsServer.Cps.IcaBrowser.UdpListener; }
            set
            {
                CpsServer.Cps.IcaBrowser.UdpListener = value;
            }
        }
        #endregion UdpListenerEnabled

        #region RespondToClientBroadcasts - FeatureRelease3 feature
        /// <summary>
        /// Are we responding to client broadcasts
        /// </summary>
        public bool RespondToClientBroadcastsEnabled
        {
            // Reads and writes the client broadcast switch in the same ICA browser settings.
            get { return CpsServer.Cps.IcaBrowser.RespondToClientBroadcasts; }
            set
            {
                CpsServer.Cps.IcaBrowser.RespondToClientBroadcasts = value;
            }
        }
        #endregion RespondToClientBroadcasts

        #region IcaPrinterBandwidth
        public int IcaPrinterBandwidth
        {
            get { return CpsServer.Cps.IcaPrinterBandwidth; }
            set { CpsServer.Cps.IcaPrinterBandwidth = value; }
        }
        #endregion

        #region Session Shadowing
        
        public bool ShadowingLoggingEnabled
        {
            get
            {
                return CpsServer.Cps.Shadowing.LoggingEnabled;
            }
            set
            {
                CpsServer.Cps.Shadowing.LoggingEnabled = value;
            }
        }

        /// <summary>
        /// Read-only: this code can read the forced-logging state but not change it.
        /// </summary>
        public bool ShadowingLoggingForced
        {
            get
            {
                return CpsServer.Cps.Shadowing.LoggingForced;
            }
        }
        #endregion ShadowingLogging
        #endregion
        #endregion
        #endregion

        #region Reboot Properties

        /// <summary>
        /// Null means the answer has not been worked out yet. Once the getter stores true or false
        /// it never recomputes it, even if permissions or server data change later.
        /// </summary>
        private bool? m_canViewRebootSettings = null;
        public bool CanViewRebootSettings
        {
            get
            {
                if (m_canViewRebootSettings.HasValue)
                {
                    return m_canViewRebootSettings.Value;
                }
                bool canViewRebootSettings = false;

                try
                {
                    // only applies to supported servers, versions and licenses
                    if (Farm.FarmType[ProductTypes.MpsEnterprise] && RebootsSupported && LicensableFeature.RebootSchedule.IsSupportedOn(FarmType, CpsServer))
                    {
                        // Servers at or above the ENT_50 version need FarmConfigRead, and older
                        // servers need ViewSchedules. A version string that Version cannot parse
                        // throws, which is logged and cached as false.
                        Version serverVersion = new Version(CpsServer.ServerInfo.Version);
                        if (serverVersion >= LicensableFeature.ENT_50.Version)
                        {
                            if (HasPermission(AdminTask.FarmConfigRead))
                            {
                                canViewRebootSettings = true;
                            }
                        }
                        else if (HasPermission(AdminTask.ViewSchedules))
                        {
                            canViewRebootSettings = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Core.ServiceManager.Services.Tracer.Main.Warning("Error Identifying If User Can View Server Reboot Settings");
                    Core.ServiceManager.Services.Exception.DumpException(exception);
                }
                // Failures are cached too, so one error means false for the rest of this
                // instance's life.
                m_canViewRebootSettings = canViewRebootSettings;
                return m_canViewRebootSettings.Value;
            }
        }

        private bool? m_canEditRebootSettings = null;
        /// <summary>
        /// Uses the same cache pattern and checks as CanViewRebootSettings, but newer servers need
        /// ModifyServerProperties and older ones need Schedules. IncludeTask uses this value to
        /// decide on the properties task and on all three reboot tasks.
        /// </summary>
        public bool CanEditRebootSettings
        {
            get
            {
                if (m_canEditRebootSettings.HasValue)
                {
                    return m_canEditRebootSettings.Value;
                }
                bool canEditRebootSettings = false;

                try
                {
                    // only applies to supported servers, versions and licenses
                    if (Farm.FarmType[ProductTypes.MpsEnterprise] && RebootsSupported && LicensableFeature.RebootSchedule.IsSupportedOn(FarmType, CpsServer))
                    {
                        Version serverVersion = new Version(CpsServer.ServerInfo.Version);
                        if (serverVersion >= LicensableFeature.ENT_50.Version)
                        {
                            if (HasPermission(AdminTask.ModifyServerProperties))
                            {
                                canEditRebootSettings = true;
                            }
                        }
                        else if (HasPermission(AdminTask.Schedules))
                        {
                            canEditRebootSettings = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Core.ServiceManager.Services.Tracer.Main.Warning("Error Identifying If User Can Edit Server Reboot Settings");
                    Core.ServiceManager.Services.Exception.DumpException(exception);
                }
                m_canEditRebootSettings = canEditRebootSettings;
                return m_canEditRebootSettings.Value;
            }
        }

        public bool RebootsSupported
        {
            // Read live from the SDK reboot settings every time, unlike the two cached permission
            // answers that depend on it.
            get { return CpsServer.Reboot.IsRebootSupported; } 
        }

        public bool RebootsEnabled
        {
            get { return CpsServer.Reboot.RebootsEnabled; } 
            set { CpsServer.Reboot.RebootsEnabled = value; }
        }

        public DateTime RebootTime
        {
            get { return CpsServer.Reboot.RebootTime; } 
            set { CpsServer.Reboot.RebootTime = value; }
        }

        public int RebootFrequency
        {
            // The value is a number of days, as the SDK property name says.
            get { return CpsServer.Reboot.RebootFrequencyInDays; } 
            set { CpsServer.Reboot.RebootFrequencyInDays = value; }
        }

        public int XmlServicePortNumber
        {
            get { return CpsServer.XmlService.PortNumber; }
            // The new value is discarded when the current port is 0, so a server whose XML service
            // port is 0 can never be given a port through this property.
            set { if (CpsServer.XmlService.PortNumber != 0) CpsServer.XmlService.PortNumber = value; }
        }

        public bool XmlServiceTrustRequests
        {
            get { return CpsServer.XmlService.TrustRequests; }
            set { CpsServer.XmlService.TrustRequests = value;}
        }

        public bool EnableVIPForServer
        {
            get { return CpsServer.Cps.Vip.Enabled; }
            set { CpsServer.Cps.Vip.Enabled = value; }
        }

        public bool VirtualLoopbackEnabled
        {
            get { return CpsServer.Cps.Vip.LoopbackEnabled; }
            set { CpsServer.Cps.Vip.LoopbackEnabled = value; }
        }

        public ReadOnlyCollection<VirtualIPRange> VipRanges
        {
            // Each read opens a COM manager, looks up this server by name through the farm's COM
            // factory, and copies each virtual IP range into a new VirtualIPRange. A null range
            // collection gives an empty list, and the using block disposes the COM manager once
            // the copying is finished.
            get
            {
                System.Collections.Generic.List<VirtualIPRange> returnValue = new System.Collections.Generic.List<VirtualIPRange>();
                using (ComMgr comMgr = new ComMgr())
                {
                    MetaFrameCOM.IMetaFrameServer6 serverIcaSession = Farm.ComFactory.GetServerCom(comMgr, Name);
                    ComVipRangeCollection vipRangeCom = Farm.ComFactory.GetVipRanges(comMgr, serverIcaSession);

                    if (vipRangeCom != null)
                    {
                        foreach (MetaFrameCOM.IMetaFrameVIPRange ipRange in vipRangeCom)
                        {
                            VirtualIPRange workingRange = new VirtualIPRange();
                            workingRange.CopyFromCom(Farm, ipRange, true);
                            returnValue.Add(workingRange);
                        }
                    }
                }
                // A new read-only list is returned on every read, so changing a range object does
                // not affect the server's settings.
                return new ReadOnlyCollection<VirtualIPRange>(returnValue);
            }
        }

        /// <summary>
        /// This should only be changed by the server version/edition menu items.
        /// FeatureRelease2 feature
        /// </summary>
        public string Edition
        {
            // Reads and writes the edition string on the SDK server info without checking the
            // value.
            get { return CpsServer.ServerInfo.Edition; }
            set { CpsServer.ServerInfo.Edition = value; }
        }
        #endregion
    }
}
#endregion ServerCmoInFarmProperties
