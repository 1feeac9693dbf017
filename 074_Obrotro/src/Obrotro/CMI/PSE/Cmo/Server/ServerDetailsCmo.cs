/*
 * Defines the type descriptors, identifier and detailed CMO for servers. ServerCmoType is a
 * singleton that registers every server task, and ServerDetailsCmoType reuses it as its parent
 * type without adding tasks. ServerDetailsCmo.Create picks either a detailed or a plain server
 * CMO, based on the ListServer permission and edition support, and then fills its detail columns.
 * In the detailed CMO, UpdateDetailsColumns precomputes the platform, OS and IP strings into
 * fields and clears the two reboot caches. The reboot columns are then built lazily and cached
 * until the next update, while the other columns read live from CpsServer on each access.
 */
using System;
using System.Globalization;
using System.Text;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Cmo.Server.Task;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.CommonUI.Tasks.Folders;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Server.Task.Properties;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.PrefetchCmos;
using Obrotro.CMI.PSE.Cmo.Server.View;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Servers;
using Obrotro.CpsSdk.Reboot;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.PSE.Cmo.Session.Task;

namespace Obrotro.CMI.PSE.Cmo.Server
{
	#region ServerCmoType
	public sealed class ServerCmoType : CmoTypeBase
	{
		#region Class Constructors
		/// <summary>
		/// Need static constructor to make sure this class is properly constructed
		/// regardless of when it is referenced (in ServerCLO!)
		/// </summary>
		static ServerCmoType()
		{
		}

		/// <summary>
		/// Runs once, from the s_instance initializer. MoveTask and AutoRefreshTask are given this
		/// type instance, and the other tasks are shared singletons.
		/// </summary>
		ServerCmoType() : base(typeof(ServerCmo), CmoTypeName.SERVER, "$ServerCmoType")
		{
			AddTask(UsersViewTask.Instance);
			AddTask(SessionsViewTask.Instance);
			AddTask(ProcessesViewTask.Instance);
			AddTask(ApplicationsViewTask.Instance);
			AddTask(EnableLogonTask.Instance);
			AddTask(DisableLogonTask.Instance);
			AddTask(SelectLoadEvaluatorTask.Instance);
			AddTask(PublishAppOnServersTask.Instance);
			AddTask(UpdateFileTypesTask.Instance );
			AddTask(MoveTask.Instance(this));
			AddTask(RemoveServerTask.Instance);
			AddTask(SetEditionTask.Instance);
			AddTask(Obrotro.CMI.PSE.Cmo.Server.Task.SetVersionTask.Instance);
			AddTask(LaunchPublishedDesktopTask.Instance);
			AddTask(LaunchIcaDesktopTask.Instance);
			AddTask(LaunchIcaRemoteConsoleTask.Instance);
			AddTask(AllPropertiesTask.Instance);
			AddTask(SpeedScreenTask.Instance);
			AddTask(MemoryAndCPUTask.Instance);
			AddTask(LicenseServerTask.Instance);
			AddTask(ReadOnlyPropertiesTask.Instance);
			AddTask(AutoRefreshTask.Instance(this, IsACommonTask.No));
			AddTask(SetRebootTask.Instance);
			AddTask(EnableRebootTask.Instance);
			AddTask(DisableRebootTask.Instance);
		}
		#endregion

		#region Members
		/// <summary>
		/// Created by the type initializer. Because the class declares an explicit static
		/// constructor, the runtime runs this initializer when the type is first used, not at an
		/// earlier, unspecified point.
		/// </summary>
		static ServerCmoType s_instance = new ServerCmoType();
		#endregion

		#region Properties
		/// <summary>
		/// Exposes the singleton instance of serverCmoType
		/// </summary>
		public static ServerCmoType Instance { get { return s_instance; } }
		#endregion
	}
	#endregion

	/// <summary>
	/// Fixes the type name to SERVER and identifies a server in one of three ways: by an existing
	/// CMO, by farm name plus uid, or by a goid string.
	/// </summary>
	public class ServerCmoIdentifier : CmoBaseIdentifier
	{
		public ServerCmoIdentifier(ServerCmo cmo) : base(CmoTypeName.SERVER, cmo)
		{
		}

		public ServerCmoIdentifier(string farmName, long uid) : base(CmoTypeName.SERVER, farmName, uid)
		{
		}

		public ServerCmoIdentifier(string goid) : base(CmoTypeName.SERVER, goid)
		{
		}

	}

    public sealed class ServerDetailsCmoType : CmoTypeBase
    {
        #region Class constructors
        /// <summary>
        /// Need static constructor to make sure this class is properly constructed
        /// regardless of when it is referenced (in ServerCLO!)
        /// </summary>
        static ServerDetailsCmoType()
        {
        }

        /// <summary>
        /// Passes ServerCmoType.Instance as the parent type, so referencing this type also forces
        /// ServerCmoType to initialize first.
        /// </summary>
        ServerDetailsCmoType() : base(typeof(ServerDetailsCmo), ServerCmoType.Instance)
        {
           // cannot add new tasks to parent type.
        }
        #endregion
        
        #region Members
        static ServerDetailsCmoType s_instance = new ServerDetailsCmoType();
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the singleton instance of the ServerDetailsCmoType
        /// </summary>
        public static ServerDetailsCmoType Instance { get { return s_instance; } }
        #endregion
    }

    /// <summary>
    /// Enhanced server CMO to display farm membership etc...
    /// </summary>
    [Serializable]
    public class ServerDetailsCmo : ServerCmo
    {
        /// <summary>
        /// Throws ArgumentNullException for a null folder; server itself is not checked here.
        /// Without ListServer permission, or when the detailed CMO fails the minimum edition check,
        /// a plain CMO is returned instead. In every case UpdateDetailsColumns(false) runs before
        /// the CMO is returned.
        /// </summary>
        public static ServerCmo Create(IFolderCmo parentFolder, Obrotro.CpsSdk.Server server)
        {
            if (parentFolder==null)
                throw new ArgumentNullException("parentFolder");

            ServerCmo newCmo;
            // if we don't have permissions to list server details then just show the
            // normal CMO in the UI.
            if ( parentFolder.HasPermission(AdminTask.ListServer) ) 
            {
                // create the new server CMO 
                ServerDetailsCmo serverCmo = new ServerDetailsCmo(parentFolder, server);
                // The detailed CMO is initialized before the edition check tests it, and it is
                // discarded if that check fails.
                serverCmo.Initialize(parentFolder);
                
                newCmo = serverCmo;
                
                // If it's not a supported server version, then show the normal CMO instead
                if ( !LicensableFeature.MinimumSupportedEditions.IsSupportedOn(newCmo) ) 
                {
                    newCmo = ServerCmo.CreateInstance( parentFolder, server );
                }
            }
            else
            {
                newCmo = ServerCmo.CreateInstance( parentFolder, server );
            }
            // This is a virtual call, so on a ServerDetailsCmo it runs the override below. Without
            // it, Platform and the OS columns would stay "" and TcpAddress would stay null.
            newCmo.UpdateDetailsColumns(false);

            return newCmo;
        }

        /// <summary>
        /// These fields are filled only by UpdateDetailsColumns and are read unchanged by their
        /// column properties.
        /// </summary>
        string m_platformString="";
        string m_OSTypeName="";
        string m_OSVersion="";
        string m_TCPAddress;

        /// <summary>
        /// Indexed by (int)Zone.Ranking, with 0 to 4 giving Unknown, Master, Backup, Member and
        /// SlaveOnly. Any other value makes ZoneRanking throw IndexOutOfRangeException. The strings
        /// are resolved once, when the class initializes.
        /// </summary>
        readonly static string[] c_zoneRankings = {
												      ResString.GetGlobal("$ZoneRank_Unknown"), 
												      ResString.GetGlobal("$ZoneRank_Master"), 
												      ResString.GetGlobal("$ZoneRank_Backup"), 
												      ResString.GetGlobal("$ZoneRank_Member"),
												      ResString.GetGlobal("$ZoneRank_SlaveOnly") 
												  };

        /// <summary>
        /// Lazy caches for the two reboot columns. An empty string means "not yet computed", and
        /// UpdateDetailsColumns resets both to empty.
        /// </summary>
        string m_NextReboot = string.Empty;
        string m_RebootDetails = string.Empty;

        protected ServerDetailsCmo( IFolderCmo parentFolder, Obrotro.CpsSdk.Server server) : base(parentFolder, server, ServerDetailsCmoType.Instance) {}

		protected override void Initialize(IFolderCmo parentFolder)
		{
			base.Initialize(parentFolder);
		}

		[DelegatingProperty(typeof(ServerInfo), "Edition")]	
        [CmiDetailColumn(1,160,"$ServerPlatformName")] public string Platform
        {
            get { return m_platformString; }
		}
		
		[DelegatingProperty(typeof(ServerInfo), "Version")]	
        [CmiDetailColumn(2,100,"$ServerFeatureRelease")] public string FeatureRelease
        {
            get { return CpsServer.ServerInfo.Version; }
		}
		
		[DelegatingProperty(typeof(ServerInfo), "BuildNumber")]	
        [CmiDetailColumn(3,150,"$ServerMFVersion", false)] public string MFVersion
        {
            // The build number is formatted with the current UI culture's number rules.
            get { return CpsServer.ServerInfo.BuildNumber.ToString(CultureInfo.CurrentCulture); }
		}
		
		[DelegatingProperty(typeof(ServerInfo), "ServicePack")]	
        [CmiDetailColumn(4,100,"$ServerServicePack")]	public string ServicePack
        {
            get { return CpsServer.ServerInfo.ServicePack; }
		}
		
		[DelegatingProperty(typeof(Obrotro.CpsSdk.Server), "Cps")]
		[CmiDetailColumn(5,80,"$ServerSessionCount", false, true)] public object SessionCount
        {
			// A ServerException is dumped and the column shows 0, so a failed query cannot be told
			// apart from a server with no sessions. The int is returned boxed as object.
			get
			{
				// Don't throw if this fails, to allow servers in the UI that aren't running 
				//  the C-SDK
				int sessionCount = 0;
				try
				{
					sessionCount = CpsServer.QuerySessionCount();
				}
				catch (ServerException e)
				{
					Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException( e );
				}
				return sessionCount;
			}
        }
		
		[DelegatingProperty(typeof(OSInfo), "VersionMajor")]
		[CmiDetailColumn(6,150,"$ServerOSType")] public string OSTypeName
		{
			get { return m_OSTypeName; }
		}
		
		[DelegatingProperty(typeof(Obrotro.CpsSdk.Server), "IPAddresses")]
		[CmiDetailColumn(7,100,"$ServerTCPAddress")] public string TcpAddress
		{
			get { return m_TCPAddress; }
		}
		
		[DelegatingProperty(typeof(CpsServer),"LogonsEnabled")]
        [CmiDetailColumn(8,70,"$ServerLogon", false)] public string Logon
        {
			get
			{
				// For a farm that is not MetaFrame, this always reports Disabled; the
				// short-circuit means CpsServer.Cps is not read at all in that case.
				if (Farm.FarmType[ProductTypes.MetaFrame] && CpsServer.Cps.LogonsEnabled)
				{
					return ResString.GetGlobal("$Enabled");
				}
				return ResString.GetGlobal("$Disabled");
			}
        }
		
		[DelegatingProperty(typeof(ServerInfo), "InstallDate")]	
        [CmiDetailColumn(9,150,"$ServerInstallationDate", false)] public object MFInstallationDate
        {
			get 
			{
				return CpsServer.ServerInfo.InstallDate;
			}
        }
		
		[DelegatingProperty(typeof(OSInfo), "VersionMajor")]
		[DelegatingProperty(typeof(OSInfo), "VersionMinor")]	
		[DelegatingProperty(typeof(OSInfo), "Build")]	
		[DelegatingProperty(typeof(OSInfo), "ServicePack")]	
		[CmiDetailColumn(10,150,"$ServerOSVersion", false)] public string OSVersion
		{
            get { return m_OSVersion; }
		}
		
		[DelegatingProperty(typeof(ServerZone), "Name")]	
		[CmiDetailColumn(11,80,"$ServerZone", false)] public string Zone
		{
            get { return CpsServer.Zone.Name; }
		}

		[DelegatingProperty(typeof(ServerZone), "Ranking")]
		[CmiDetailColumn(12,120,"$ServerZoneRanking", false)] public string ZoneRanking {
			get {
				return c_zoneRankings[(int)CpsServer.Zone.Ranking];
			}
		}
	
       [CmiDetailColumn(13,80,"$ServerFarm", false)] public string FarmName
       {
            get { return Farm.Name; }
       }
		
       [CmiDetailColumn(14,80,"$ServerFolder", false)] public string LocalizedParentFolderDN
       {
            get { return ParentFolder.LocalizedFolderDN; }
       }
		
		[DelegatingProperty(typeof(VirtualIP), "AddressesInUse")]
		[CmiDetailColumn(15,140,"$VirtualIPAddesses", false)] public string VirtualIPAddesses
		{
			get
			{
				// Shows an empty string when the feature is unsupported or when the query throws
				// ServerException.
				if (LicensableFeature.VirtualIPAddress.IsSupportedOn(this))
				{
					string virtualIPAddressesInUse;
					try
					{
						virtualIPAddressesInUse = CpsServer.Cps.Vip.AddressesInUse.ToString(CultureInfo.CurrentCulture);
					}
					catch (ServerException e)
					{
						Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException( e );
						virtualIPAddressesInUse = string.Empty;
					}
					return virtualIPAddressesInUse;
				}
				return string.Empty;
			}
		}

        [DelegatingProperty(typeof(ServerReboot), "RebootsEnabled")]
        [CmiDetailColumn(16, 200, "$ServerRebootSettings", false)]
        public string RebootDetails
        {
           get
           {
              // Once computed, the text is returned from the cache until UpdateDetailsColumns
              // clears it.
              if (!string.IsNullOrEmpty(m_RebootDetails))
                 return m_RebootDetails;

              if(CanViewRebootSettings  )
              {
                 if(CpsServer.Reboot.RebootsEnabled)
                 {
                    // A frequency of 1 uses the single-day text with only the time. For example, a
                    // frequency of 3 passes both 3 and the time to the plural text.
                    if(RebootFrequency == 1)
                    {
                       m_RebootDetails = ResString.Get(PSESubsystem.CMO_SERVER, "$RebootSettingsDay", RebootTime.ToShortTimeString());
                    }
                    else
                    {
                       m_RebootDetails = ResString.Get(PSESubsystem.CMO_SERVER, "$RebootSettingsDays", RebootFrequency, RebootTime.ToShortTimeString());
                    }
                 }
                 else
                 {
                    m_RebootDetails = ResString.Get(PSESubsystem.CMO_SERVER, "$RebootsDisabled");
                 }
              }
              else
              {
                 // Without permission to view reboot settings, the column shows "no status" rather
                 // than enabled or disabled.
                 m_RebootDetails = ResString.Get(PSESubsystem.CMO_SERVER, "$NoStatusInformation");
              }
              return m_RebootDetails;
           }

        }

        [DelegatingProperty(typeof(ServerReboot), "RebootsEnabled")]
        [DelegatingProperty(typeof(ServerReboot), "RebootTime")]
        [DelegatingProperty(typeof(ServerReboot), "ServerUtcOffset")]
        [DelegatingProperty(typeof(ServerReboot), "IsServerUtcOffsetSupported")]
        [CmiDetailColumn(17, 200, "$NextServerReboot", false)]
        public string NextRebootTime
        {
           get
           {
              if (!string.IsNullOrEmpty(m_NextReboot))
                 return m_NextReboot;

              // Both view permission and UTC offset support are required; otherwise the text is
              // NotSupported. Unlike RebootDetails, this column shows NoStatusInformation when
              // reboots are disabled.
              if (CanViewRebootSettings && CpsServer.Reboot.IsServerUtcOffsetSupported)
              {
                 if (CpsServer.Reboot.RebootsEnabled)
                 {
                    //Get the date time as is - it's sorted in UTC - so convert to local
                    DateTime rebootTimeUTC = CpsServer.Reboot.RebootTime;

                    //Create a new date time from the Ticks because the Kind may have changed
                    DateTime rebootTime0 = new DateTime(rebootTimeUTC.Ticks);

                    //Add server UTC offset
                    DateTime rebootServerTime = rebootTime0.Add(CpsServer.Reboot.ServerUtcOffset);

                    //Convert to local time
                    DateTime rebootLocalTime = rebootServerTime.ToLocalTime();

                    //Fine the difference
                    TimeSpan difference = rebootLocalTime - rebootServerTime;
                    // difference is the local offset relative to the server's time. Rebuilding the
                    // DateTime from Ticks makes its Kind Unspecified, which ToLocalTime treats as
                    // UTC. Example: RebootTime 02:00 plus ServerUtcOffset 1h gives 03:00; on a
                    // machine at UTC+2 this becomes 05:00, so difference is +2h. The format writes
                    // {0} sign, {1} hours, {3} separator, then {2} minutes, giving "+02:00". Hours
                    // and minutes go through Math.Abs because the sign is written separately, so
                    // -5h30m gives "-05:30".
                    string timeSeparator = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                    string utcOffsetInLocal = string.Format(CultureInfo.CurrentCulture,
                                                            "{0}{1:D2}{3}{2:D2}",
                                                            (difference >= TimeSpan.Zero ? "+" : "-"),
                                                            Math.Abs(difference.Hours),
                                                            Math.Abs(difference.Minutes),
                                                            timeSeparator);
                    // Cached until UpdateDetailsColumns clears it.
                    m_NextReboot = ResString.Get(PSESubsystem.CMO_SERVER, "$RebootsEnabledDateTimeFormat", rebootLocalTime.ToShortDateString(), rebootLocalTime.ToShortTimeString(), utcOffsetInLocal);
                 }
                 else
                 {
                    m_NextReboot = ResString.Get(PSESubsystem.CMO_SERVER, "$NoStatusInformation");
                 }
              }
              else
              {
                 m_NextReboot = ResString.Get(PSESubsystem.CMO_SERVER, "$NotSupported");
              }
              return m_NextReboot;
           }

        }

		/// <summary>
		/// Runs the base update first, then clears the reboot caches so their next read recomputes.
		/// For a MetaFrame farm, the platform text becomes "&lt;product&gt; &lt;for Windows&gt;,
		/// &lt;edition&gt;"; any other farm gets a single resource string.
		/// </summary>
		public override void UpdateDetailsColumns(bool refresh) 
        {
            base.UpdateDetailsColumns(refresh);

            m_NextReboot = string.Empty;
            m_RebootDetails = string.Empty;

            StringBuilder platformStringBuilder = new StringBuilder();

            // populate platform text
            if (!Farm.FarmType[ProductTypes.MetaFrame])
            {
                m_platformString = ResString.GetGlobal("$TarponServer");
            }
            else
            {
                platformStringBuilder.Append(ResString.GetGlobal("$MetaFramePS")); // MetaFrame for Windows Power server
                platformStringBuilder.Append(" ");
                platformStringBuilder.Append(ResString.GetGlobal("$ForWindows"));
                // The editions are checked from highest to lowest and the first supported one
                // wins. If none match, the raw ServerInfo.Edition is formatted into the fallback
                // text.
                if (SupportsEdition(LicensableFeature.PLT))
                {
                    platformStringBuilder.Append(", ");
                    platformStringBuilder.Append(ResString.GetGlobal("$MetaFrameXP_PlatinumEdition"));
                }
                else if (SupportsEdition(LicensableFeature.ENT))
                {
                    platformStringBuilder.Append(", ");
                    platformStringBuilder.Append(ResString.GetGlobal("$MetaFrameXP_EnterpriseEdition"));
                }
                else if (SupportsEdition(LicensableFeature.ADV))
                {
                    platformStringBuilder.Append(", ");
                    platformStringBuilder.Append(ResString.GetGlobal("$MetaFrameXP_AdvancedEdition"));
                }
                else
                {
                    platformStringBuilder.Append(", ");
                    platformStringBuilder.Append(ResString.GetGlobal("$MetaFrameXP_OtherEdition", CpsServer.ServerInfo.Edition));
                }
                m_platformString = platformStringBuilder.ToString();
            }

            //make OS version string
            int majorVer = CpsServer.OperatingSystem.VersionMajor;
            int minorVer = CpsServer.OperatingSystem.VersionMinor;
            // The resource key is "$OS_" plus the enum member's name. NotAvailable gives "" rather
            // than a lookup.
            m_OSTypeName = (OSType==OsType.NotAvailable) ? "" : ResString.GetGlobal("$OS_" + OSType.ToString());
            string verString = ResString.GetGlobal("$ServerOSVersion");
            string verNumber = majorVer.ToString(CultureInfo.CurrentCulture) + "." + minorVer.ToString(CultureInfo.CurrentCulture);
            // The "$ServerOSVersion" resource is used as a format string, filled with
            // "major.minor" (for example "5.2"), the build and the service pack.
            m_OSVersion = string.Format(CultureInfo.CurrentCulture, verString, verNumber, CpsServer.OperatingSystem.Build, CpsServer.OperatingSystem.ServicePack);

            //in the read only details cmo, the tcp address is a string
            //containing a comma separated list of all the server's IP addresses
            m_TCPAddress="";

			//From SDK 4.0 there may be more than one IP address per server.
			StringCollection ipAddresses = CpsServer.IPAddresses;
			
			StringBuilder builder = new StringBuilder();
			for ( int ii = 0; ii < ipAddresses.Count ; ++ii )
			{
				if ( ii > 0 )
				{
					builder.Append(", ");
				}
				builder.Append(ipAddresses[ii]);
			}
			m_TCPAddress = builder.ToString();
		} 
	} // end ServerDetailsCmo class
}
