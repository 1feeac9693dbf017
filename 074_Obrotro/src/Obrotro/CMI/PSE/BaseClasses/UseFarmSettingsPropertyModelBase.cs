namespace Obrotro.CMI.PSE.BaseClasses
{
    using System;
    using System.Collections.ObjectModel;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Utils;
    using Obrotro.CMI.PSE.Utils.Hmr;
    using HmrTest = Obrotro.CMI.PSE.Utils.Hmr.HmrTest;
    using Obrotro.CpsSdk.Common;
    using Obrotro.CpsSdk.Servers;
    using Obrotro.CMI.PSE.Core.Classes;

    /// <summary>
    /// Base class for all PropertyModels for CMOs that implement <see cref="IUseFarmSettings"/>
    /// </summary>
    public abstract class UseFarmSettingsPropertyModelBase : PropertyModelBase, IUseFarmSettings, ISupportEditionChecks
    {
        /// <summary>
        /// Factor between the CMO's stored graphics memory value and the figure this model exposes.
        /// MaximumGraphicsMemory divides by it on read and multiplies by it on write.
        /// </summary>
        private const int KB = 1024;

        /// <summary>
        /// Gets a value indicating whether this instance can edit the settings of the CMO (disables editing on restricted SKUs)
        /// </summary>
        /// <value><c>true</c> if this instance can edit settings; otherwise, <c>false</c>.</value>
        public abstract bool CanEditSettings { get; }

        /// <summary>
        /// Whether the admin may edit application isolation environments, as the CMO says.
        /// </summary>
        public bool CanEditApplicationIsolationSettings
        {
            get { return this.TheCmo.CanEditApplicationIsolationSettings; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseFarmSettingsPropertyModelBase" /> class.
        /// </summary>
        /// <param name="cmos">The collection of cmos.</param>
        protected UseFarmSettingsPropertyModelBase(CollectionOfICmo cmos)
            : base(cmos)
        {
        }

        /// <summary>
        /// Gets the farm type thats being edited.
        /// </summary>
        /// <value>The type of the farm.</value>
        public Obrotro.CMI.PSE.Core.Classes.Flags<ProductTypes> FarmType
        {
            get
            {
                // Read on every access and never stored, so it follows whatever farm the first CMO
                // reports at that moment.
                return this.Farm.FarmType;
            }
        }

        /// <summary>
        /// Determines whether the cmo supports a Version and Edition.
        /// </summary>
        /// <param name="edition">The edition to check.</param>
        /// <returns>
        /// <c>true</c> if the cmo supports the given edition; otherwise <c>false</c>.
        /// </returns>
        public override bool SupportsEdition(Obrotro.CMI.PSE.Utils.EditionVersion edition)
        {
            // Delegates to the first CMO, so the answer comes from that CMO and not from this
            // model; a farm's CMO checks editions without holding its own settings.
            return ((ISupportEditionChecks)this.Cmos[0]).SupportsEdition(edition);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for auto client reconnect].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for auto client reconnect]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForAutoClientReconnect
        {
            // This class writes each UseFarmSettingsFor flag and each setting value separately and
            // never links a flag to its settings, so any coupling between them lies in the CMO. No
            // setter here checks its value except MaximumGraphicsMemory and
            // JpegCompressionLevelDisplay.
            get { return this.TheCmo.UseFarmSettingsForAutoClientReconnect; }
            set { this.TheCmo.UseFarmSettingsForAutoClientReconnect = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for ica display].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for ica display]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForIcaDisplay
        {
            get { return this.TheCmo.UseFarmSettingsForIcaDisplay; }
            set { this.TheCmo.UseFarmSettingsForIcaDisplay = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for ica keep alive].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use farm settings for ica keep alive]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForIcaKeepAlive
        {
            get { return this.TheCmo.UseFarmSettingsForIcaKeepAlive; }
            set { this.TheCmo.UseFarmSettingsForIcaKeepAlive = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for license server].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for license server]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForLicenseServer
        {
            get { return this.TheCmo.UseFarmSettingsForLicenseServer; }
            set { this.TheCmo.UseFarmSettingsForLicenseServer = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for processor utilization].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for processor utilization]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForCpuManagement
        {
            get { return this.TheCmo.UseFarmSettingsForCpuManagement; }
            set { this.TheCmo.UseFarmSettingsForCpuManagement = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for memory optimization].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for memory optimization]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForMemoryOptimization
        {
            get { return this.TheCmo.UseFarmSettingsForMemoryOptimization; }
            set { this.TheCmo.UseFarmSettingsForMemoryOptimization = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for content redirection].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use farm settings for content redirection]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForContentRedirection
        {
            get { return this.TheCmo.UseFarmSettingsForContentRedirection; }
            set { this.TheCmo.UseFarmSettingsForContentRedirection = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for remote console connections].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for remote console connections]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForRemoteConsoleConnections
        {
            get { return this.TheCmo.UseFarmSettingsForRemoteConsoleConnections; }
            set { this.TheCmo.UseFarmSettingsForRemoteConsoleConnections = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for SNMP traps].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for SNMP traps]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForSnmpTraps
        {
            get { return this.TheCmo.UseFarmSettingsForSnmpTraps; }
            set { this.TheCmo.UseFarmSettingsForSnmpTraps = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for browser acceleration].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use farm settings for browser acceleration]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForBrowserAcceleration
        {
            get { return this.TheCmo.UseFarmSettingsForBrowserAcceleration; }
            set { this.TheCmo.UseFarmSettingsForBrowserAcceleration = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for flash acceleration].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use farm settings for flash acceleration]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForFlashAcceleration
        {
            get { return this.TheCmo.UseFarmSettingsForFlashAcceleration; }
            set { this.TheCmo.UseFarmSettingsForFlashAcceleration = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for multimedia acceleration].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for multimedia acceleration]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForMultimediaAcceleration
        {
            get { return this.TheCmo.UseFarmSettingsForMultimediaAcceleration; }
            set { this.TheCmo.UseFarmSettingsForMultimediaAcceleration = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for hmr].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use farm settings for hmr]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForHmr
        {
            get { return this.TheCmo.UseFarmSettingsForHmr; }
            set { this.TheCmo.UseFarmSettingsForHmr = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use farm settings for virtual ip logging].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use farm settings for virtual ip logging]; otherwise, <c>false</c>.
        /// </value>
        public bool UseFarmSettingsForVirtualIPLogging
        {
            get { return this.TheCmo.UseFarmSettingsForVirtualIPLogging; }
            set { this.TheCmo.UseFarmSettingsForVirtualIPLogging = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable auto client reconnect].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable auto client reconnect]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableAutoClientReconnect
        {
            get { return this.TheCmo.EnableAutoClientReconnect; }
            set { this.TheCmo.EnableAutoClientReconnect = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [log reconnect attempts].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [log reconnect attempts]; otherwise, <c>false</c>.
        /// </value>
        public bool LogReconnectionAttempts
        {
            get { return this.TheCmo.LogReconnectionAttempts; }
            set { this.TheCmo.LogReconnectionAttempts = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [discard queued images].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [discard queued images]; otherwise, <c>false</c>.
        /// </value>
        public bool DiscardQueuedImages
        {
            get { return this.TheCmo.DiscardQueuedImages; }
            set { this.TheCmo.DiscardQueuedImages = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cache image for smooth scrolling].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [cache image for smooth scrolling]; otherwise, <c>false</c>.
        /// </value>
        public bool CacheImageForSmoothScrolling
        {
            get { return this.TheCmo.CacheImageForSmoothScrolling; }
            set { this.TheCmo.CacheImageForSmoothScrolling = value; }
        }

        /// <summary>
        /// Gets or sets the maximum graphics memory.
        /// </summary>
        /// <value>The maximum graphics memory.</value>
        public int MaximumGraphicsMemory
        {
            // Integer division truncates, so a stored value that is not a multiple of KB loses the
            // remainder. For example, a stored 1536 reads as 1 and a stored 1023 reads as 0. A
            // value written through the setter below is stored as an exact multiple of KB.
            get { return this.TheCmo.MaximumGraphicsMemory / KB; }
            set
            {
                // Keeps value * KB inside int range before the multiplication happens. The largest
                // value accepted is 2097150, stored as 2147481600; 2097151 and above throw.
                if (value < 2097151)
                {
                    this.TheCmo.MaximumGraphicsMemory = value * KB;
                }
                else
                {
                    // Thrown before anything is written, so the CMO keeps its previous value.
                    throw new OverflowException("Maximum Graphics Memory will exceed maximum capacity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the degradation bias.
        /// </summary>
        /// <value>The degradation bias.</value>
        public DegradationBias DegradationBias
        {
            get { return this.TheCmo.DegradationBias; }
            set { this.TheCmo.DegradationBias = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [notify user of degradation].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [notify user of degradation]; otherwise, <c>false</c>.
        /// </value>
        public bool NotifyUserOfDegradation
        {
            get { return this.TheCmo.NotifyUserOfDegradation; }
            set { this.TheCmo.NotifyUserOfDegradation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ica keep alive timeout enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ica keep alive timeout enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool IcaKeepAliveTimeoutEnabled
        {
            get { return this.TheCmo.IcaKeepAliveTimeoutEnabled; }
            set { this.TheCmo.IcaKeepAliveTimeoutEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the ica keep alive timeout.
        /// </summary>
        /// <value>The ica keep alive timeout.</value>
        public int IcaKeepAliveTimeout
        {
            // Passed through as given, with no range check or unit conversion, unlike
            // MaximumGraphicsMemory.
            get { return this.TheCmo.IcaKeepAliveTimeout; }
            set { this.TheCmo.IcaKeepAliveTimeout = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can edit license sever settings.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can edit license sever settings; otherwise, <c>false</c>.
        /// </value>
        public bool CanEditLicenseSeverSettings
        {
            // Read-only here, so only the CMO decides whether the license server fields may be
            // edited.
            get { return this.TheCmo.CanEditLicenseSeverSettings; }
        }

        /// <summary>
        /// Validates the server license.
        /// </summary>
        /// <returns>The status of the server license.</returns>
        public LicenseServerStatus ValidateServerLicense()
        {
            // Asks the CMO on every call. Nothing is cached on this model.
            return this.TheCmo.ValidateServerLicense();
        }

        /// <summary>
        /// Gets or sets the name of the license server.
        /// </summary>
        /// <value>The name of the license server.</value>
        public string LicenseServerName
        {
            get { return this.TheCmo.LicenseServerName; }
            set { this.TheCmo.LicenseServerName = value; }
        }

        /// <summary>
        /// Gets or sets the license server port.
        /// </summary>
        /// <value>The license server port.</value>
        public int LicenseServerPort
        {
            get { return this.TheCmo.LicenseServerPort; }
            set { this.TheCmo.LicenseServerPort = value; }
        }

        /// <summary>
        /// Gets or sets the CPU management level.
        /// </summary>
        /// <value>The CPU management level.</value>
        public CpuManagementLevel CpuManagementLevel
        {
            get { return this.TheCmo.CpuManagementLevel; }
            set { this.TheCmo.CpuManagementLevel = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [memory optimization enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [memory optimization enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool MemoryOptimizationEnabled
        {
            get { return this.TheCmo.MemoryOptimizationEnabled; }
            set { this.TheCmo.MemoryOptimizationEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [content redirection enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [content redirection enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ContentRedirectionEnabled
        {
            get { return this.TheCmo.ContentRedirectionEnabled; }
            set { this.TheCmo.ContentRedirectionEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [remote console connections enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [remote console connections enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool RemoteConsoleConnectionsEnabled
        {
            get { return this.TheCmo.RemoteConsoleConnectionsEnabled; }
            set { this.TheCmo.RemoteConsoleConnectionsEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [session traps enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [session traps enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool SessionTrapsEnabled
        {
            get { return this.TheCmo.SessionTrapsEnabled; }
            set { this.TheCmo.SessionTrapsEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [log on trap].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [log on trap]; otherwise, <c>false</c>.
        /// </value>
        public bool LogonTrap
        {
            get { return this.TheCmo.LogonTrap; }
            set { this.TheCmo.LogonTrap = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [log off trap].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [log off trap]; otherwise, <c>false</c>.
        /// </value>
        public bool LogoffTrap
        {
            get { return this.TheCmo.LogoffTrap; }
            set { this.TheCmo.LogoffTrap = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disconnect trap].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [disconnect trap]; otherwise, <c>false</c>.
        /// </value>
        public bool DisconnectTrap
        {
            get { return this.TheCmo.DisconnectTrap; }
            set { this.TheCmo.DisconnectTrap = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [session limit reached].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [session limit reached]; otherwise, <c>false</c>.
        /// </value>
        public bool SessionLimitReached
        {
            get { return this.TheCmo.SessionLimitReached; }
            set { this.TheCmo.SessionLimitReached = value; }
        }

        /// <summary>
        /// Gets or sets the session limit per server.
        /// </summary>
        /// <value>The session limit per server.</value>
        public int SessionLimitPerServer
        {
            get { return this.TheCmo.SessionLimitPerServer; }
            set { this.TheCmo.SessionLimitPerServer = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable browser acceleration].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable browser acceleration]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableBrowserAcceleration
        {
            get { return this.TheCmo.EnableBrowserAcceleration; }
            set { this.TheCmo.EnableBrowserAcceleration = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [jpeg compression enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [jpeg compression enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool JpegCompressionEnabled
        {
            get { return this.TheCmo.JpegCompressionEnabled; }
            set { this.TheCmo.JpegCompressionEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the jpeg compression level.
        /// </summary>
        /// <value>The jpeg compression level.</value>
        public CompressionLevel JpegCompressionLevel
        {
            get { return this.TheCmo.JpegCompressionLevel; }
            set { this.TheCmo.JpegCompressionLevel = value; }
        }

        /// <summary>
        /// Gets or sets the jpeg compression level display.
        /// </summary>
        /// <value>The jpeg compression level display.</value>
        public int JpegCompressionLevelDisplay
        {
            // The display value is the enum's numeric value minus one, so display position 0 lines
            // up with enum value 1. For example, a level whose numeric value is 3 shows as 2.
            get { return (int)this.TheCmo.JpegCompressionLevel - 1; }
            set
            {
                // In C#'s default unchecked arithmetic, int.MaxValue + 1 would wrap to
                // int.MinValue. This check stops the value before the enum is built.
                if (value >= int.MaxValue)
                {
                    throw new ArgumentException("value is too large", "value");
                }

                // Enum.ToObject accepts any number, including ones that are not named
                // CompressionLevel members. Setting 2 here stores the level whose numeric value is
                // 3.
                this.TheCmo.JpegCompressionLevel = (CompressionLevel)Enum.ToObject(typeof(CompressionLevel), value + 1);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [variable image compression].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [variable image compression]; otherwise, <c>false</c>.
        /// </value>
        public bool VariableImageCompression
        {
            get { return this.TheCmo.VariableImageCompression; }
            set { this.TheCmo.VariableImageCompression = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [flash acceleration enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [flash acceleration enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool FlashAccelerationEnabled
        {
            get { return this.TheCmo.FlashAccelerationEnabled; }
            set { this.TheCmo.FlashAccelerationEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the flash acceleration optimization level.
        /// </summary>
        /// <value>The flash acceleration optimization level.</value>
        public FlashAnimationOptimization FlashAccelerationOptimizationLevel
        {
            get { return this.TheCmo.FlashAccelerationOptimizationLevel; }
            set { this.TheCmo.FlashAccelerationOptimizationLevel = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multimedia acceleration enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [multimedia acceleration enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool MultimediaAccelerationEnabled
        {
            get { return this.TheCmo.MultimediaAccelerationEnabled; }
            set { this.TheCmo.MultimediaAccelerationEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use default speed screen buffer].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use default speed screen buffer]; otherwise, <c>false</c>.
        /// </value>
        public bool UseDefaultSpeedScreenBuffer
        {
            get { return this.TheCmo.UseDefaultSpeedScreenBuffer; }
            set { this.TheCmo.UseDefaultSpeedScreenBuffer = value; }
        }

        /// <summary>
        /// Gets or sets the custom speed screen buffer seconds.
        /// </summary>
        /// <value>The custom speed screen buffer seconds.</value>
        public int CustomSpeedScreenBufferSeconds
        {
            get { return this.TheCmo.CustomSpeedScreenBufferSeconds; }
            set { this.TheCmo.CustomSpeedScreenBufferSeconds = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [virtual ip logging enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [virtual ip logging enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool VirtualIPLoggingEnabled
        {
            get { return this.TheCmo.VirtualIPLoggingEnabled; }
            set { this.TheCmo.VirtualIPLoggingEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable hmr].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable hmr]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableHmr
        {
            get { return this.TheCmo.EnableHmr; }
            set { this.TheCmo.EnableHmr = value; }
        }

        /// <summary>
        /// Gets or sets the HMR tests.
        /// </summary>
        /// <value>The HMR tests.</value>
        public ReadOnlyCollection<HmrTest> HmrTests
        {
            // A ReadOnlyCollection cannot be changed in place by callers. To change the tests,
            // build a new collection and assign it whole.
            get { return this.TheCmo.HmrTests; }
            set { this.TheCmo.HmrTests = value; }
        }

        /// <summary>
        /// Gets the farm specific HMR tests.
        /// </summary>
        /// <value>The farm specific HMR tests.</value>
        public ReadOnlyCollection<HmrTest> FarmSpecificHmrTests
        {
            get { return this.TheCmo.FarmSpecificHmrTests; }
        }

        /// <summary>
        /// Gets the HMR supported actions.
        /// </summary>
        /// <value>The HMR supported actions.</value>
        public ReadOnlyCollection<int> HmrSupportedActions
        {
            // Action identifiers are plain ints as the CMO supplies them. This model does not map
            // them to names.
            get { return this.TheCmo.HmrSupportedActions; }
        }

        /// <summary>
        /// Gets the installation directory.
        /// </summary>
        /// <value>The installation directory.</value>
        public string InstallDirectory
        {
            get { return this.TheCmo.InstallDirectory; }
        }

        /// <summary>
        /// Gets the name of the file browse server.
        /// </summary>
        /// <value>The name of the file browse server.</value>
        public string FileBrowseServerName
        {
            get { return this.TheCmo.FileBrowseServerName; }
        }

        /// <summary>
        /// Gets the farm cmo.
        /// </summary>
        /// <value>The farm.</value>
        public FarmCmo Farm
        {
            // Uses the same first-CMO rule as TheCmo. FarmType goes through here, so the first CMO
            // must also implement IHasFarm, or the cast throws InvalidCastException.
            get { return ((IHasFarm)this.Cmos[0]).Farm; }
        }

        /// <summary>
        /// Gets the cmo as a <see cref="IUseFarmSettings"/>.
        /// </summary>
        /// <value>The C MO.</value>
        protected IUseFarmSettings TheCmo
        {
            // Every property of this class goes through this cast, so only the first CMO in Cmos
            // is ever read or written, even when more are held. If that CMO does not implement
            // IUseFarmSettings, the cast throws InvalidCastException on the first property access,
            // not at construction.
            get { return (IUseFarmSettings)this.Cmos[0]; }
        }
    }
}
