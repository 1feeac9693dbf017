using System.ComponentModel;
using System.Globalization;
using Obrotro.CMI.PSE.Cmo.Farm.CustomTypes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Servers;
using Obrotro.WinFormsControls.PropertyGrid;
using Obrotro.CMI.PSE.Utils.Hmr;

namespace Obrotro.CMI.PSE.BaseClasses
{
	/// <summary>
	/// base class for all the ReadOnlyProperty models that are using the concept of
	/// 'inherit from farm'.
	/// </summary>
    [ReadOnly(true)]
	public abstract class UseFarmReadOnlyPropertyModel : ReadOnlyPropertyModel
	{
		/// <summary>
		/// Used only as the divisor for MaximumGraphicsMemory.
		/// </summary>
		private const int KB = 1024;
		/// <summary>
		/// Shown by LicenseServerPort when the stored port is zero.
		/// </summary>
		private const int DefaultPortNumber = 27000;
		private readonly bool m_isFarmObject;
		private readonly string m_yes;
		private readonly string m_no;
		private readonly string m_enabled;
		private readonly string m_disabled;
		private readonly string m_usesFarmSettings;

		/// <summary>
		/// constructor of UseFarmReadOnlyPropertyModel
		/// </summary>
		/// <param name="isFarmObject">is set to true if Farm object</param>
		protected UseFarmReadOnlyPropertyModel(bool isFarmObject)
		{
			// Localized strings are resolved once here and kept for the life of the instance. A
			// culture change after construction does not alter the Yes, No, Enabled, Disabled or
			// farm-settings text this model returns.
			m_usesFarmSettings = ResString.Get(PSESubsystem.Pse, "$UseFarmSettings");
			m_yes = ResString.GetGlobal("$Yes");
			m_no = ResString.GetGlobal("$No");
			m_enabled = ResString.GetGlobal("$Enabled");
			m_disabled = ResString.GetGlobal("$Disabled");
			// Fixed for the life of the instance. IsFarmObject returns it unchanged, and the
			// UseFarmSettings properties name it in DependsOn.
			m_isFarmObject = isFarmObject;
		}

		/// <summary>
		/// true if it is Farm Object
		/// </summary>
		protected bool IsFarmObject
		{
			// Like the other Is... members and ShowVIPSettings, this property is named by string
			// in DependsOn attributes. Renaming it without updating those strings breaks the link
			// between the attribute and the member.
			get { return m_isFarmObject; }
		}

        /// <summary>
        /// true if it is a Windows2003x server OS
        /// </summary>
        protected bool IsWindows2003x
        {
            get
            {
                // The as cast yields null for anything other than a ServerCmo, and the test below
                // treats that null as passing.
                var serverCmo = TheCmo as ServerCmo;

                // A Cmo that is not a ServerCmo, the farm object for instance, always counts as
                // qualifying, so this check never hides remote console settings for it. For a
                // server the comparison relies on OperatingSystemType being ordered, with
                // Windows2003 and every later system at or above it. Reordering that enum would
                // change which servers show the group.
                return serverCmo == null || serverCmo.OSType >= OsType.Windows2003;
            }
        }

        /// <summary>
        /// indicates that the Auto client reconnect is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForAutoClientReconnect
        {
            // Each IsUseFarmSettingsFor... member reads straight through TheCmo on every call, so
            // the shown value always follows the current state of the settings object.
            get { return TheCmo.UseFarmSettingsForAutoClientReconnect; }
        }

        /// <summary>
        /// indicates that the Ica Display is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForIcaDisplay
        {
            get { return TheCmo.UseFarmSettingsForIcaDisplay; }
        }

        /// <summary>
        /// indicates that the Ica Keep Alive is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForIcaKeepAlive
        {
            get { return TheCmo.UseFarmSettingsForIcaKeepAlive; }
        }

        /// <summary>
        /// indicates that the License Server is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForLicenseServer
        {
            get { return TheCmo.UseFarmSettingsForLicenseServer; }
        }

        /// <summary>
        /// indicates that the Cpu management is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForCpuManagement
        {
            get { return TheCmo.UseFarmSettingsForCpuManagement; }
        }

        /// <summary>
        /// indicates that the memory optimaization is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForMemoryOptimization
        {
            get { return TheCmo.UseFarmSettingsForMemoryOptimization; }
        }

        /// <summary>
        /// indicates that the content redirection is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForContentRedirection
        {
            get { return TheCmo.UseFarmSettingsForContentRedirection; }
        }

        /// <summary>
        /// indicates that the remote console connection is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForRemoteConsoleConnections
        {
            get { return TheCmo.UseFarmSettingsForRemoteConsoleConnections; }
        }

        /// <summary>
        /// indicates that the snmp trap is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForSnmpTraps
        {
            get { return TheCmo.UseFarmSettingsForSnmpTraps; }
        }

        /// <summary>
        /// indicates that the browser acceleration is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForBrowserAcceleration
        {
            get { return TheCmo.UseFarmSettingsForBrowserAcceleration; }
        }

        /// <summary>
        /// indicates that the flash acceleration is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForFlashAcceleration
        {
            get { return TheCmo.UseFarmSettingsForFlashAcceleration; }
        }

        /// <summary>
        /// indicates that the multimedia acceleration is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForMultimediaAcceleration
        {
            get { return TheCmo.UseFarmSettingsForMultimediaAcceleration; }
        }

        /// <summary>
        /// indicates that the hmr is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForHmr
        {
            get { return TheCmo.UseFarmSettingsForHmr; }
        }

        /// <summary>
        /// indicates that the virtual ip logging is configured to inherit from farm settings
        /// </summary>
        protected bool IsUseFarmSettingsForVirtualIPLogging
        {
            get { return TheCmo.UseFarmSettingsForVirtualIPLogging; }
        }

        /// <summary>
        /// Determines whether model is from the Cps product type
        /// </summary>
        protected bool IsCps
        {
            // The string "IsCps" in the DependsOn attributes names this property. The value is
            // looked up in FarmType on every read, with nothing cached.
            get { return TheCmo.FarmType[ProductTypes.Cps]; }
        }

        /// <summary>
        /// Determines that AutoClientReconnect is required
        /// </summary>
        protected bool IsEnableAutoClientReconnect
        {
            get { return TheCmo.EnableAutoClientReconnect; }
        }

		/// <summary>
		/// indicate Auto client reconnect uses farm settings
		/// </summary>
		[DependsOn("IsCps")]
		[DependsOn("IsFarmObject", false)]
		[FarmDisplayableProperty("UseFarmSettings", "IcaAutoClientReconnect", IsDynamic = true)]
		public string UseFarmSettingsForAutoClientReconnect
		{
			get
			{
				if (IsUseFarmSettingsForAutoClientReconnect)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates whether Auto client reconnect is enabled
		/// </summary>
        [DependsOn("IsUseFarmSettingsForAutoClientReconnect", false)]
        [DependsOn("IsCps")]
        [FarmDisplayableProperty("EnableAutoClientReconnect", "IcaAutoClientReconnect", IsDynamic = true)]
		public string EnableAutoClientReconnect
		{
			get
			{
                if (IsEnableAutoClientReconnect)
				{
					// True shows the "_Auto" text and false shows the "_Required" text. The
					// displayed choice depends on this one flag only.
					return ResString.Get(PSESubsystem.Pse, "$EnableAutoClientReconnect_Auto");
				}

				return ResString.Get(PSESubsystem.Pse, "$EnableAutoClientReconnect_Required");
			}
		}

		/// <summary>
		/// Indicates whether Auto reconnect attempts are logged
		/// </summary>
        [DependsOn("IsEnableAutoClientReconnect")]
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForAutoClientReconnect", false)]
		[FarmDisplayableProperty("LogReconnectionAttempts", "IcaAutoClientReconnect", IsDynamic = true)]
		public string LogReconnectionAttempts
		{
			get
			{
				if (TheCmo.LogReconnectionAttempts)
				{
					return  Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// indicate ICA display uses farm settings
		/// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsFarmObject", false)]
		[FarmDisplayableProperty("UseFarmSettings", "IcaDisplay", IsDynamic = true)]
		public string UseFarmSettingsForIcaDisplay
		{
			get
			{
				if (IsUseFarmSettingsForIcaDisplay)
				{
					return Yes;
				}

				return No;
			}
		}


		/// <summary>
		/// Discard Queued Images
		/// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForIcaDisplay", false)]
		[FarmDisplayableProperty("DiscardQueuedImages", "IcaDisplay", IsDynamic = true)]
		public string DiscardQueuedImages
		{
			get
			{
				if (TheCmo.DiscardQueuedImages)
				{
					return Yes;
				}

				return No;
			}
		}

        /// <summary>
        /// Cache Graphics For Smooth Scrolling
        /// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForIcaDisplay", false)]
		[FarmDisplayableProperty("CacheImageForSmoothScrolling", "IcaDisplay", IsDynamic = true)]
		public string CacheImageForSmoothScrolling
		{
			get
			{
				if (TheCmo.CacheImageForSmoothScrolling)
				{
					return Yes;
				}

				return No;
			}
		}

        /// <summary>
        /// Maximum Graphics Memory formatted for PropertyGrid 
        /// </summary>
        [DependsOn("IsUseFarmSettingsForIcaDisplay", false)]
        [DependsOn("IsCps")]
        [FarmDisplayableProperty("MaximumGraphicsMemory", "IcaDisplay", IsDynamic = true)]
        public string MaximumGraphicsMemory
        {
            get
            {
                var formatStr = ResString.Get(PSESubsystem.Pse, "$MaximumGraphicsMemory_Format");
                // Integer division truncates. A stored 5242880 shows as 5120, 1500 shows as 1, and
                // anything below 1024 shows as 0. The resource format string supplies the unit
                // text and must hold a {0} placeholder for the quotient.
                return string.Format(CultureInfo.CurrentCulture, formatStr, TheCmo.MaximumGraphicsMemory / KB);
            }
        }

        /// <summary>
        /// Determines whether a client image should retain resolution or color depth
        /// formatted for PropertyGrid
        /// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForIcaDisplay", false)]
        [FarmDisplayableProperty("DegradationBias", "IcaDisplay", IsDynamic = true)]
        public string DegradationBiasStr
        {
            get
            {
                // Only ColorDepth is tested. Every other DegradationBias value, including any
                // member added to the enum, shows the Resolution text.
                if (TheCmo.DegradationBias == DegradationBias.ColorDepth)
                {
                    return ResString.Get(PSESubsystem.Pse, "$DegradationBias_ColorDepth");
                }

                return ResString.Get(PSESubsystem.Pse, "$DegradationBias_Resolution");
            }
        }
        
        /// <summary>
        /// Whether users should be notified when a client image is degraded
        /// </summary>
        [FarmDisplayableProperty("NotifyUserOfDegradation", "IcaDisplay", IsDynamic = true)]
        [DependsOn("IsUseFarmSettingsForIcaDisplay", false)]
        [DependsOn("IsCps")]
        public string NotifyUserOfDegradation
        {
            get
            {
                if (TheCmo.NotifyUserOfDegradation)
                {
                    return Yes;
                }

                return No;
            }
        }

        /// <summary>
        /// Determines ICA keep alive feature is enabled
        /// </summary>
        protected bool IsIcaKeepAliveTimeoutEnabled
        {
            get { return TheCmo.IcaKeepAliveTimeoutEnabled; }
        }

		/// <summary>
		/// indicate ica keep alive uses farm settings
		/// </summary>
		[FarmDisplayableProperty("UseFarmSettings", "IcaKeepAlive", IsDynamic = true)]
		[DependsOn("IsFarmObject", false)]
		[DependsOn("IsCps")]
		public string UseFarmSettingsForIcaKeepAlive
		{
			get
			{
				if (IsUseFarmSettingsForIcaKeepAlive)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indidcate if the ica keep alive timeout is enabled
		/// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForIcaKeepAlive", false)]
		[FarmDisplayableProperty("IcaKeepAliveTimeoutEnabled", "IcaKeepAlive", IsDynamic = true)]
		public string IcaKeepAliveTimeoutEnabled
		{
			get
			{
                if (IsIcaKeepAliveTimeoutEnabled)
				{
					return Enabled;
				}

				return Disabled;
			}
		}

		/// <summary>
		/// Indicates the ica keep alive timeout in seconds 
		/// </summary>
        [DependsOn("IsCps")]
        [DependsOn("IsUseFarmSettingsForIcaKeepAlive", false)]
        [DependsOn("IsIcaKeepAliveTimeoutEnabled")]
		[FarmDisplayableProperty("IcaKeepAliveTimeout", "IcaKeepAlive", IsDynamic = true)]
		public string IcaKeepAliveTimeout
		{
			get
			{
				var formatStr = ResString.Get(PSESubsystem.Pse, "$IcaKeepAliveTimeout_Format");
				// The timeout is passed unconverted, and the resource format string supplies the
				// unit text. The value is formatted with the current culture.
				return string.Format(CultureInfo.CurrentCulture, formatStr, TheCmo.IcaKeepAliveTimeout);
			}
		}

		/// <summary>
		/// indicate License server uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
		[FarmDisplayableProperty("UseFarmSettings", "LicenseServer", IsDynamic = true)]
		public string UseFarmSettingsForLicenseServer
		{
			get
			{
				if (IsUseFarmSettingsForLicenseServer)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates the License Server
		/// </summary>
        [DependsOn("IsUseFarmSettingsForLicenseServer", false)]
        [FarmDisplayableProperty("LicenseServerName", "LicenseServer", IsDynamic = true)]
		public string LicenseServerName
		{
			// Returned exactly as stored, with no fallback, unlike the port below.
			get { return TheCmo.LicenseServerName; }
		}

		/// <summary>
		/// Indicates the license server port
		/// </summary>
        [DependsOn("IsUseFarmSettingsForLicenseServer", false)]
        [FarmDisplayableProperty("LicenseServerPort", "LicenseServer", IsDynamic = true)]
		public int LicenseServerPort
		{
			get
			{
				if (TheCmo.LicenseServerPort != 0)
				{
					return TheCmo.LicenseServerPort;
				}

				// A stored port of zero counts as not set and shows as DefaultPortNumber, so 0
				// displays as 27000. Any other value, including a negative one, is shown
				// unchanged.
				return DefaultPortNumber;
			}
		}

		/// <summary>
		/// indicate Cpu management uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
		[FarmDisplayableProperty("UseFarmSettings", "CpuUtilizationManagement", IsDynamic = true)]
		public string UseFarmSettingsForCpuManagement
		{
			get
			{
				if (IsUseFarmSettingsForCpuManagement)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates the CPU management Level
		/// </summary>
        [DependsOn("IsUseFarmSettingsForCpuManagement", false)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
		[FarmDisplayableProperty("CpuManagementLevel", "CpuUtilizationManagement", IsDynamic = true)]
		public string CpuManagementLevel
		{
			get
			{
				string val;

				// Values outside the three listed cases fall to the Unknown text rather than
				// throwing. A new CpuManagementLevel member therefore displays as Unknown until a
				// case is added for it.
				switch (TheCmo.CpuManagementLevel)
				{
					case CpsSdk.Common.CpuManagementLevel.NoCpuMgmt:
						val = ResString.Get(PSESubsystem.Pse, "$CpuManagementLevel_NoCpuMgmt");
						break;

					case CpsSdk.Common.CpuManagementLevel.FairShare:
						val = ResString.Get(PSESubsystem.Pse, "$CpuManagementLevel_FairShareMalooCpu");
						break;

					case CpsSdk.Common.CpuManagementLevel.Arbitrary:
						val = ResString.Get(PSESubsystem.Pse, "$CpuManagementLevel_ArbitrarySharesViaAlb");
						break;

					default:
						val = ResString.Get(PSESubsystem.Pse, "$CpuManagementLevel_Unknown");
						break;
				}

				return val;
			}
		}

		/// <summary>
		/// indicate Memory Optimization uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
		[FarmDisplayableProperty("UseFarmSettings", "MemoryOptimization", IsDynamic = true)]
		public string UseFarmSettingsForMemoryOptimization
		{
			get
			{
				if (IsUseFarmSettingsForMemoryOptimization)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates if Memory optimization is enabled
		/// </summary>
        [DependsOn("IsUseFarmSettingsForMemoryOptimization", false)]
        [DependsOn("LicensableFeature:CpuDllOptimisation")]
		[FarmDisplayableProperty("MemoryOptimizationEnabled", "MemoryOptimization", IsDynamic = true)]
		public string MemoryOptimizationEnabled
		{
			get
			{
				if (TheCmo.MemoryOptimizationEnabled)
				{
					return Enabled;
				}

				return Disabled;
			}
		}

		/// <summary>
		/// indicate Content redirection uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("IsCps")]
        [DependsOn("LicensableFeature:FileTypeAssociation")]
		[FarmDisplayableProperty("UseFarmSettings", "ContentRedirection", IsDynamic = true)]
		public string UseFarmSettingsForContentRedirection
		{
			get
			{
				if (IsUseFarmSettingsForContentRedirection)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates content redirection is enabled
		/// </summary>
        [DependsOn("IsUseFarmSettingsForContentRedirection", false)]
        [DependsOn("IsCps")]
        [DependsOn("LicensableFeature:FileTypeAssociation")]
		[FarmDisplayableProperty("ContentRedirectionEnabled", "ContentRedirection", IsDynamic = true)]
		public string ContentRedirectionEnabled
		{
			get
			{
				if (TheCmo.ContentRedirectionEnabled)
				{
					return Enabled;
				}

				return Disabled;
			}
		}

		/// <summary>
		/// indicate remote console connections uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("IsCps")]
        [DependsOn("IsWindows2003x")]
		[FarmDisplayableProperty("UseFarmSettings", "RemoteConsoleConnections", IsDynamic = true)]
		public string UseFarmSettingsForRemoteConsoleConnections
		{
			get
			{
				if (IsUseFarmSettingsForRemoteConsoleConnections)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates if remote console connection is enabled
		/// </summary>
        [DependsOn("IsUseFarmSettingsForRemoteConsoleConnections", false)]
        [DependsOn("IsCps")]
        [DependsOn("IsWindows2003x")]
		[FarmDisplayableProperty("RemoteConsoleConnectionsEnabled", "RemoteConsoleConnections", IsDynamic = true)]
		public string RemoteConsoleConnectionsEnabled
		{
			get
			{
				if (TheCmo.RemoteConsoleConnectionsEnabled)
				{
					return Enabled;
				}

				return Disabled;
			}
		}

        /// <summary>
        /// Determines whether SNMP logon and logoff traps are enabled
        /// </summary>
        protected bool IsSessionTrapsEnabled
        {
            get { return TheCmo.SessionTrapsEnabled; }
        }

		/// <summary>
		/// Determines whether session limit alert was sent if a certain number of
		/// concurrent connections is exceeded.
		/// </summary>
        protected bool IsSessionLimitReached
		{
			get { return TheCmo.SessionLimitReached; }
		}

		/// <summary>
		/// indicate snmp trap settings uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("UseFarmSettings", "SNMP", IsDynamic = true)]
		public string UseFarmSettingsForSnmpTraps
		{
			get
			{
				if (IsUseFarmSettingsForSnmpTraps)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Whether Session Traps has been enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("SessionTrapsEnabled", "SNMP", IsDynamic = true)]
		public string SessionTrapsEnabled
		{
			get
			{
				if (TheCmo.SessionTrapsEnabled)
				{
					return Enabled;
				}

				return Disabled;
			}
		}

		/// <summary>
		/// Whether the SNMP logon trap is enabled.
		/// </summary>
        [DependsOn("IsSessionTrapsEnabled")]
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("LogonTrap", "SNMP", IsDynamic = true)]
		public string LogonTrap
		{
			get
			{
				if (TheCmo.LogonTrap)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Whether the SNMP logoff trap is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("IsSessionTrapsEnabled")]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("LogoffTrap", "SNMP", IsDynamic = true)]
		public string LogoffTrap
		{
			get
			{
				if (TheCmo.LogoffTrap)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Whether the SNMP disconnect trap is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("IsSessionTrapsEnabled")]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("DisconnectTrap", "SNMP", IsDynamic = true)]
		public string DisconnectTrap
		{
			get
			{
				if (TheCmo.DisconnectTrap)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Whether an SNMP session limit alert was sent.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("IsSessionTrapsEnabled")]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("SessionLimitReached", "SNMP", IsDynamic = true)]
		public string SessionLimitReached
		{
			get
			{
				if (TheCmo.SessionLimitReached)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// The number of concurrent connections per farm server that triggers 
		/// an SNMP session limit alert.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForSnmpTraps", false)]
        [DependsOn("IsSessionTrapsEnabled")]
        [DependsOn("IsSessionLimitReached")]
        [DependsOn("LicensableFeature:SnmpSupport")]
		[FarmDisplayableProperty("SessionLimitPerServer", "SNMP", IsDynamic = true)]
		public int SessionLimitPerServer
		{
			// Returned as a raw int with no resource format string, unlike the keep-alive timeout
			// and the SpeedScreen buffer.
			get { return TheCmo.SessionLimitPerServer; }
		}

        /// <summary>
        /// Determines whether browser acceleration is enabled
        /// </summary>
        protected bool IsEnableBrowserAcceleration
        {
            get { return TheCmo.EnableBrowserAcceleration; }
        }

		/// <summary>
		/// indicate browser acceleration uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:SpeedbrowseSmartCompression")]
		[FarmDisplayableProperty("UseFarmSettings", "SpeedScreen_Browser", IsDynamic = true)]
		public string UseFarmSettingsForBrowserAcceleration
		{
			get
			{
				if (IsUseFarmSettingsForBrowserAcceleration)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates whether browser acceleration is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForBrowserAcceleration", false)]
        [DependsOn("LicensableFeature:SpeedbrowseSmartCompression")]
		[FarmDisplayableProperty("EnableBrowserAcceleration", "SpeedScreen_Browser", IsDynamic = true)]
		public string EnableBrowserAcceleration
		{
			get
			{
				if (TheCmo.EnableBrowserAcceleration)
				{
					return Enabled;            
				}

				return Disabled;
			}
		}

		/// <summary>
		/// Indicates whether JPEG compression is enabled
		/// </summary>
        [DependsOn("IsEnableBrowserAcceleration")]
        [DependsOn("IsUseFarmSettingsForBrowserAcceleration", false)]
        [DependsOn("LicensableFeature:SpeedbrowseSmartCompression")]
		[FarmDisplayableProperty("JpegCompressionEnabled", "SpeedScreen_Browser", IsDynamic = true)]
		public string JpegCompressionEnabled
		{
			get
			{
				if (TheCmo.JpegCompressionEnabled)
				{
					return Yes;            
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates the JPEG Compression Level
		/// </summary>
        [DependsOn("IsEnableBrowserAcceleration")]
        [DependsOn("IsUseFarmSettingsForBrowserAcceleration", false)]
        [DependsOn("LicensableFeature:SpeedbrowseSmartCompression")]
		[FarmDisplayableProperty("JpegCompressionLevel", "SpeedScreen_Browser", IsDynamic = true)]
		public string JpegCompressionLevel
		{
			get
			{
				string val;

				// As with the CPU level, any CompressionLevel other than High, Medium or Low shows
				// the Unknown text.
				switch(TheCmo.JpegCompressionLevel)
				{
					case CompressionLevel.High:
						val = ResString.Get(PSESubsystem.Pse, "$CompressionLevel_High");
						break;

					case CompressionLevel.Medium:
						val = ResString.Get(PSESubsystem.Pse, "$CompressionLevel_Medium");
						break;

					case CompressionLevel.Low:
						val = ResString.Get(PSESubsystem.Pse, "$CompressionLevel_Low");
						break;

					default:
						val = ResString.Get(PSESubsystem.Pse, "$CompressionLevel_Unknown");
						break;
				}

				return val;
			}
		}

		/// <summary>
		/// Indicates whether Variable Image Compression is enabled
		/// </summary>
        [DependsOn("IsEnableBrowserAcceleration")]
        [DependsOn("IsUseFarmSettingsForBrowserAcceleration", false)]
        [DependsOn("LicensableFeature:SpeedbrowseSmartCompression")]
		[FarmDisplayableProperty("VariableImageCompression", "SpeedScreen_Browser", IsDynamic = true)]
		public string VariableImageCompression
		{
			get
			{
				if (TheCmo.VariableImageCompression)
				{
					return Yes;            
				}

				return No;
			}
		}

        /// <summary>
        /// Determines flash acceleration is enabled
        /// </summary>
        protected bool IsFlashAccelerationEnabled
        {
            get { return TheCmo.FlashAccelerationEnabled; }
        }

		/// <summary>
		/// indicate Flash acceleration uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:SpeedflashAdvancedSettings")]
		[FarmDisplayableProperty("UseFarmSettings", "SpeedScreen_Flash", IsDynamic = true)]
		public string UseFarmSettingsForFlashAcceleration
		{
			get
			{
				if (IsUseFarmSettingsForFlashAcceleration)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates whether flash acceleration is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForFlashAcceleration", false)]
        [DependsOn("LicensableFeature:SpeedflashAdvancedSettings")]
		[FarmDisplayableProperty("FlashAccelerationEnabled", "SpeedScreen_Flash", IsDynamic = true)]
		public string FlashAccelerationEnabled
		{
			get
			{
				if (TheCmo.FlashAccelerationEnabled)
				{
					return Enabled;            
				}

				return Disabled;
			}
		}

		/// <summary>
		/// Indicates the flash acceleration optimization level
		/// </summary>
        [DependsOn("IsUseFarmSettingsForFlashAcceleration", false)]
        [DependsOn("IsFlashAccelerationEnabled")]
        [DependsOn("LicensableFeature:SpeedflashAdvancedSettings")]
		[FarmDisplayableProperty("FlashAccelerationOptimizationLevel", "SpeedScreen_Flash", IsDynamic = true)]
		public string FlashAccelerationOptimizationLevel
		{
			get
			{
				string val;

				// The default branch covers the None level and any value not listed. An
				// unrecognized level therefore shows as None, not as unknown, unlike the CPU and
				// compression lists.
				switch(TheCmo.FlashAccelerationOptimizationLevel)
				{
					case FlashAnimationOptimization.RestrictedBandwidth:
						val = ResString.Get(PSESubsystem.Pse, "$FlashAnimationOptimization_RestrictedBandwidth");
						break;

					case FlashAnimationOptimization.AllConnections:
						val = ResString.Get(PSESubsystem.Pse, "$FlashAnimationOptimization_AllConnections");
						break;

					default:
						val = ResString.Get(PSESubsystem.Pse, "$FlashAnimationOptimization_None");
						break;
				}

				return val;
			}
		}

        /// <summary>
        /// Determines multimedia acceleration is enabled
        /// </summary>
        protected bool IsMultimediaAccelerationEnabled
        {
            get { return TheCmo.MultimediaAccelerationEnabled; }
        }

		/// <summary>
		/// indicate Multimedia acceleration uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:RaveVideoRemoting")]
		[FarmDisplayableProperty("UseFarmSettings", "SpeedScreen_Multimedia", IsDynamic = true)]
		public string UseFarmSettingsForMultimediaAcceleration
		{
			get
			{
				if (IsUseFarmSettingsForMultimediaAcceleration)
				{
					return Yes;
				}

				return No;
			}
		}

        /// <summary>
		/// Indicates whether multimedia acceleration is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForMultimediaAcceleration", false)]
        [DependsOn("LicensableFeature:RaveVideoRemoting")]
		[FarmDisplayableProperty("MultimediaAccelerationEnabled", "SpeedScreen_Multimedia", IsDynamic = true)]
		public string MultimediaAccelerationEnabled
		{
			get
			{
				if (TheCmo.MultimediaAccelerationEnabled)
				{
					return Enabled;            
				}

				return Disabled;
			}
		}

		/// <summary>
		/// Indicates whether the default SpeedScreen buffer is used.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForMultimediaAcceleration", false)]
        [DependsOn("IsMultimediaAccelerationEnabled")]
        [DependsOn("LicensableFeature:RaveVideoRemoting")]
		[FarmDisplayableProperty("UseDefaultSpeedScreenBuffer", "SpeedScreen_Multimedia", IsDynamic = true)]
		public string UseDefaultSpeedScreenBuffer
		{
			get
			{
				if (TheCmo.UseDefaultSpeedScreenBuffer)
				{
					return Yes;            
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates the Custom SpeedScreen buffer in seconds
		/// </summary>
        [DependsOn("IsUseFarmSettingsForMultimediaAcceleration", false)]
        [DependsOn("IsMultimediaAccelerationEnabled")]
        [DependsOn("LicensableFeature:RaveVideoRemoting")]
		[FarmDisplayableProperty("CustomSpeedScreenBufferSeconds", "SpeedScreen_Multimedia", IsDynamic = true)]
		public string CustomSpeedScreenBufferSeconds
		{
			get
			{
				var formatStr = ResString.Get(PSESubsystem.Pse, "$CustomSpeedScreenBufferSeconds_Format");
				// Passed unconverted. The resource format string supplies the unit text, and the
				// current culture governs number formatting.
				return string.Format(CultureInfo.CurrentCulture, formatStr, TheCmo.CustomSpeedScreenBufferSeconds);
			}
		}
		/// <summary>
		/// indicate HMR uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:HealthCheckAgent")]
		[FarmDisplayableProperty("UseFarmSettingsForHca", "Hca", IsDynamic = true)]
		public string UseFarmSettingsForHmr
		{
			get
			{
				if (IsUseFarmSettingsForHmr)
				{
					return Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates whether HMR is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForHmr", false)]
        [DependsOn("LicensableFeature:HealthCheckAgent")]
		[FarmDisplayableProperty("EnableHCA", "Hca", IsDynamic = true)]
		public string EnableHCA
		{
			get
			{
				// The display name uses HCA, while the stored flag is EnableHmr, the same flag
				// IsHmrEnabled exposes.
				if (TheCmo.EnableHmr)
				{
					return Enabled;            
				}

				return Disabled;            
			}
		}

        /// <summary>
        /// Determines Hmr is enabled
        /// </summary>
        protected bool IsHmrEnabled
        {
            get { return TheCmo.EnableHmr; }
        }

        /// <summary>
		/// grid of Hmr settings
		/// </summary>
        [DependsOn("IsHmrEnabled")]
        [DependsOn("IsUseFarmSettingsForHmr", false)]
        [DependsOn("LicensableFeature:HealthCheckAgent")]
		[FarmDisplayableProperty("GridHcaTests", "Hca", IsDynamic = true, Expandable = true)]
		public HmrTestCollectionGrid GridHmrTests
		{
			// Each read builds a new HmrTestCollectionGrid over the HmrTests returned at that
			// moment. State held by a wrapper from an earlier read does not carry over.
			get { return new HmrTestCollectionGrid(TheCmo.HmrTests); }
		}

        /// <summary>
        /// Determines whether it is valid to display VIP Settings
        /// </summary>
        protected virtual bool ShowVIPSettings
        {
            // The base always returns true. Derived models can override it to hide both virtual IP
            // logging properties, which name it in DependsOn.
            get { return true; }
        }

		/// <summary>
		/// indicate Virtual IP logging settings uses farm settings
		/// </summary>
        [DependsOn("IsFarmObject", false)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        [DependsOn("ShowVIPSettings")]
        [FarmDisplayableProperty("UseFarmSettingsForVirtualIPLogging", "VirtualIP", default(IsDynamicProperty))]
		public string UseFarmSettingsForVirtualIPLogging
		{
			// Unlike the other groups, the two virtual IP properties pass
			// default(IsDynamicProperty) to FarmDisplayableProperty instead of IsDynamic = true.
			get
			{
				if (IsUseFarmSettingsForVirtualIPLogging)
				{
					return  Yes;
				}

				return No;
			}
		}

		/// <summary>
		/// Indicates whether virtual IP logging is enabled.
		/// </summary>
        [DependsOn("IsUseFarmSettingsForVirtualIPLogging", false)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        [DependsOn("ShowVIPSettings")]
        [FarmDisplayableProperty("VirtualIPLoggingEnabled", "VirtualIP", default(IsDynamicProperty))]
		public string VirtualIPLoggingEnabled
		{
			get
			{
				if (TheCmo.VirtualIPLoggingEnabled)
				{
					return Enabled;            
				}

				return Disabled;  
			}
		}

		/// <summary>
		/// Private, so derived models reach the settings only through the protected members and
		/// properties of this class.
		/// </summary>
		private IUseFarmSettings TheCmo
		{
			// Every setting in this model is read through this cast, so Cmo must implement
			// IUseFarmSettings. An explicit cast throws InvalidCastException for any other type.
			// If Cmo is null the cast passes, and the member access that follows throws
			// NullReferenceException instead.
			get { return (IUseFarmSettings) Cmo; }
		}

		#region properties to access the resources in the derived classes.
		/// <summary>
		/// string "Uses farm settings"
		/// </summary>
		protected string UsesFarmSettings
		{
			// Kept for derived classes. No property in this class returns it.
			get { return m_usesFarmSettings; }
		}

		/// <summary>
		/// "yes" string in the current language
		/// </summary>
		protected string Yes
		{
			// Returns the text cached by the constructor. It is not looked up again, so derived
			// classes get the same instance on every call.
			get { return m_yes; }
		}

		/// <summary>
		/// "no" string in the current language
		/// </summary>
		protected string No
		{
			get { return m_no; }
		}

		/// <summary>
		/// "enabled" string in the current language
		/// </summary>
		protected string Enabled
		{
			get { return m_enabled; }
		}


		/// <summary>
		/// "disabled" string in the current language
		/// </summary>
		protected string Disabled
		{
			get { return m_disabled; }
		}
		#endregion

        public override bool SupportsEdition(EditionVersion edition)
        {
            // Whether an edition is supported is decided by the settings object, not by this
            // model.
            return TheCmo.SupportsEdition(edition);
        }
    }
}
