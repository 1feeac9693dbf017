/*
 * Groups of farm-related settings for an object, each group paired by name with a
 * UseFarmSettingsFor flag: there are fourteen flags and fourteen regions, from auto client
 * reconnect to HMR. The interface itself does not link a flag to its values, so any relation
 * between them lives in the implementer. The CanEdit properties are read-only here, and
 * ISupportEditionChecks adds the edition test.
 */
using System;
using Obrotro.CMI.PSE.Utils.Hmr;
using HmrTest = Obrotro.CMI.PSE.Utils.Hmr.HmrTest;
using System.Collections.ObjectModel;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Servers;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Classes;


namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for an object that can be controlled by Farm settings.
    /// </summary>
    public interface IUseFarmSettings : ISupportEditionChecks
    {
        Flags<ProductTypes> FarmType { get; }

        bool UseFarmSettingsForAutoClientReconnect { get; set; }
        bool UseFarmSettingsForIcaDisplay { get; set; }
        bool UseFarmSettingsForIcaKeepAlive { get; set; }
        bool UseFarmSettingsForLicenseServer { get; set; }
        bool UseFarmSettingsForCpuManagement { get; set; }
        bool UseFarmSettingsForMemoryOptimization { get; set; }
        bool UseFarmSettingsForContentRedirection { get; set; }
        bool UseFarmSettingsForRemoteConsoleConnections { get; set; }
        bool UseFarmSettingsForSnmpTraps { get; set; }
        bool UseFarmSettingsForBrowserAcceleration { get; set; }
        bool UseFarmSettingsForFlashAcceleration { get; set; }
        bool UseFarmSettingsForMultimediaAcceleration { get; set; }
        bool UseFarmSettingsForHmr { get; set; }
        /// <summary>
        /// CanEditSettings, like the other CanEdit members, has no setter, so only the implementer
        /// decides its value.
        /// </summary>
        bool CanEditSettings { get; }

        /// <summary>Whether the admin may edit application isolation environments.</summary>
        bool CanEditApplicationIsolationSettings { get; }
        /// <summary>
        /// The virtual IP logging flag sits apart from the other thirteen flags but pairs with the
        /// Virtual IP region like the rest.
        /// </summary>
        bool UseFarmSettingsForVirtualIPLogging { get; set; }
        
        #region Auto Client Reconnect
        bool EnableAutoClientReconnect { get; set; }
        bool LogReconnectionAttempts { get; set; }
        #endregion

        #region ICA Display
        bool DiscardQueuedImages { get; set; }
        bool CacheImageForSmoothScrolling { get; set; }
        int MaximumGraphicsMemory { get; set; }
        /// <summary>
        /// The property shares its type's name; in the type position the name resolves to the type,
        /// not to the property.
        /// </summary>
        DegradationBias DegradationBias { get; set; }
        bool NotifyUserOfDegradation { get; set; }
        #endregion

        #region ICA Keep-alive
        bool IcaKeepAliveTimeoutEnabled { get; set; }
        /// <summary>
        /// IcaKeepAliveTimeout is a plain int; the interface sets no range or unit for it.
        /// </summary>
        int IcaKeepAliveTimeout { get; set; }
        #endregion

        #region License Server
        /// <summary>
        /// Gets a value indicating whether [can edit license sever settings].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [can edit license sever settings]; otherwise, <c>false</c>.
        /// </value>
        bool CanEditLicenseSeverSettings { get; }

        /// <summary>
        /// Validates the server license.
        /// </summary>
        /// <returns></returns>
        LicenseServerStatus ValidateServerLicense();

        /// <summary>
        /// Gets or sets the name of the license server.
        /// </summary>
        /// <value>The name of the license server.</value>
        string LicenseServerName { get; set; }

        /// <summary>
        /// Gets or sets the license server port.
        /// </summary>
        /// <value>The license server port.</value>
        int LicenseServerPort { get; set; }
        #endregion

        #region CPU Management
        /// <summary>
        /// Here the type is fully qualified, which keeps it
        /// Obrotro.CpsSdk.Common.CpuManagementLevel whatever other CpuManagementLevel the using
        /// directives bring in.
        /// </summary>
        Obrotro.CpsSdk.Common.CpuManagementLevel CpuManagementLevel { get; set; }
        #endregion

        #region Memory Optimization

        bool MemoryOptimizationEnabled { get; set; }
        #endregion
        
        #region Content Redirection

        bool ContentRedirectionEnabled { get; set; }
        #endregion

        #region Remote Console Connections 

        bool RemoteConsoleConnectionsEnabled { get; set; }

        #endregion

        #region SNMP Traps

        /// <summary>
        /// Five SNMP trap switches and a per-server session limit all share the single
        /// UseFarmSettingsForSnmpTraps flag.
        /// </summary>
        bool SessionTrapsEnabled { get; set; }
        bool LogonTrap { get; set; }
        bool LogoffTrap { get; set; }
        bool DisconnectTrap { get; set; }
        bool SessionLimitReached { get; set; }
        int SessionLimitPerServer { get; set; }

        #endregion
        
        #region Browser Acceleration

        bool EnableBrowserAcceleration { get; set; }
        bool JpegCompressionEnabled { get; set; }
        CompressionLevel JpegCompressionLevel { get; set; }
        bool VariableImageCompression { get; set; }

        #endregion

        #region Flash Acceleration

        bool FlashAccelerationEnabled { get; set; }
        FlashAnimationOptimization FlashAccelerationOptimizationLevel { get; set; }
        
        #endregion

        #region Multimedia Acceleration
        
        bool MultimediaAccelerationEnabled { get; set; }
        bool UseDefaultSpeedScreenBuffer { get; set; }
        /// <summary>
        /// The custom buffer length and UseDefaultSpeedScreenBuffer are set independently through
        /// this interface.
        /// </summary>
        int CustomSpeedScreenBufferSeconds { get; set; }

        #endregion

        #region Virtual IP

        bool VirtualIPLoggingEnabled { get; set; }
        
        #endregion
#region HMR
        bool EnableHmr { get; set; }
        /// <summary>
        /// HmrTest here is the alias from the using directives, which takes precedence over any
        /// HmrTest imported by namespace; because the list is a ReadOnlyCollection, callers can
        /// only replace it as a whole through the setter.
        /// </summary>
        ReadOnlyCollection<HmrTest> HmrTests { get; set; }
        ReadOnlyCollection<HmrTest> FarmSpecificHmrTests { get; }
#endregion
        ReadOnlyCollection<int> HmrSupportedActions { get; }


        string InstallDirectory { get; }
        string FileBrowseServerName { get; }
    }
}
