using System.Globalization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.PrefetchCmos;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.PSE.Cmo.Session
{
    /// <summary>
    /// The base Session class. Use <see cref="CreateInstance"/> to manufacture new Session Cmos.
    /// 
    /// Session is the base class for both User Sessions and Auto Client Reconnection information.
    /// </summary>
    [System.Serializable]
    public class SessionCmo : CmoBase, IRefreshable
    {
        #region Fields

        /// <summary>
        /// The application which was specified on registration.
        /// </summary>
        private string m_application;
        private readonly bool m_isRade;
        private readonly bool m_isCps;
        private readonly bool m_isRdp;
        private readonly bool m_isConsole;

        private bool m_isLoaded;
        private bool m_forceDisconnectedSessionState;

        private AdminPermissions m_permissions;
        private Obrotro.CpsSdk.Session m_session;
        private int m_sessionDecorator;

        private CollectionOfICmo m_relatedCmos;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Create a new instance of a SessionCmo.
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="session"></param>
        /// <param name="sessionDecorator"></param>
        /// <param name="relatedCmos"></param>
        /// <param name="permissions"></param>
        /// <param name="bUser"></param>
        /// <returns></returns>
        public static SessionCmo CreateInstance(
            FarmCmo farm,
            Obrotro.CpsSdk.Session session,
            int sessionDecorator,
            CollectionOfICmo relatedCmos,
            AdminPermissions permissions,
            bool bUser)
        {
            SessionCmo sessionCmo;

            if (bUser)
            {
                sessionCmo = new UserSessionCmo(farm, session, permissions);
            }
            else
            {
                sessionCmo = new ServerSessionCmo(farm, session, permissions);
            }

            // The subclass constructor has already run. UpdateTasks is called last, so task
            // filtering sees the decorator and related CMOs as well as the session and
            // permissions.
            sessionCmo.m_sessionDecorator = sessionDecorator;
            sessionCmo.m_relatedCmos = relatedCmos;
            sessionCmo.UpdateTasks();

            return sessionCmo;

        }

        /// <summary>
        /// Constructor -- but don't use this. Use <see cref="CreateInstance"/>.
        /// 
        /// Client specified decorator for the Cmo is 0. This means they want it 
        /// show up without any special decoration. If you want something special
        /// to appear, make your own decorator.
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="permissions"></param>
        /// <param name="session"></param>
        /// <param name="isUserSession">True for a session listed under its user, false for one
        /// listed under its server; it picks the cmo type.</param>
        internal SessionCmo(FarmCmo farm, Obrotro.CpsSdk.Session session, AdminPermissions permissions, bool isUserSession)
            : base(farm, isUserSession ? (ICboType)UserSessionCmoType.Instance : ServerSessionCmoType.Instance)
        {
            m_session = session;
            m_permissions = permissions;
            // When session is null, all four product flags stay false.
            if (session != null)
            {
                m_isRade = session.Product == ProductTypes.Rade;
                m_isCps = session.Product == ProductTypes.ProductId6;
                m_isRdp = session.Product == ProductTypes.Rdp;
                // Console means a product-6 session with SessionId 0. A Rade or Rdp session with
                // id 0 is not treated as console here, although LookupIconID gives every non-Rade
                // id-0 session the console icon.
                m_isConsole = m_isCps && (session.SessionId == 0);
            }
        }

        #endregion Construction

        #region CmiInterface

        /// <summary>
        /// Represents information used during a RefreshNotification or a query.
        /// </summary>
        /// <remarks>
        /// Used internally to generate information necessary for Notifications, etc.
        /// </remarks>
        public override CmoIdentifier CmoIdentifier
        {
            get { return new SessionCmoIdentifier(this); }
        }
        #endregion

        #region Accessors
        
        /// <summary>
        /// Gets/sets the force disconnected session state flag.
        /// </summary>
        internal bool ForceDisconnectedSessionState
        {
            get { return m_forceDisconnectedSessionState; }
            set { m_forceDisconnectedSessionState = value; }
        }
        /// <summary>
        /// the SessionDecorator - Integer value which allows the client to indicate any
        /// kind of special status about it.
        /// </summary>
        internal int SessionDecorator
        {
            get { return m_sessionDecorator; }
        }
        /// <summary>
        /// Returns the collection of associated CMO's (if any).
        /// The related CMO's are typically rade streaming statistics.
        /// </summary>
        public CollectionOfICmo RelatedCmos
        {
            get { return m_relatedCmos; }
        }
        /// <summary>
        /// Returns the Administrative permissions
        /// </summary>
        internal AdminPermissions Permissions
        {
            get { return m_permissions; }
        }
        /// <summary>
        /// Returns whether the user has permission to do something at this level.
        /// </summary>
        /// <param name="permission"></param>
        /// <returns>bool: whether or not the permission exists</returns>
        [System.CLSCompliant(false)]
        public bool HasPermission(AdminTask permission)
        {
            return Permissions.HasPermission(permission);
        }

        #endregion Accessors

        #region Display properties

        /// <summary>
        /// Return the display name for this session.
        /// </summary>
        /// <value>Session Name or "N/A" if the session isn't a User Session. If the name is empty, it returns "N/A"</value>
        [CmiDetailColumn((int)DetailColumnIndex.SessionName, 100, "$SessionName", true, false)]
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "Name")]
        public override string Name
        {
            get
            {
                return m_session.Name;
            }
        }

        /// <summary>
        /// Returns the name of the user for this session.
        /// </summary>
        /// <value>Name of the user for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.SessionUser, 100, "$SessionUser", true, false)]
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "UserName")]
        public string User
        {
            get { return m_session.UserName; }
        }

        /// <summary>
        /// Returns the session ID for this session.
        /// </summary>
        /// <value>The Session ID used to reference this session on the server.</value>
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "SessionId")]
        [CmiDetailColumn((int)DetailColumnIndex.SessionID, 70, "$SessionID", true, false)]
        public int SessionId
        {
            get { return m_session.SessionId; }
        }

        /// <summary>
        /// Returns the name of the application for this session.
        /// </summary>
        /// <value>Application name for this session. (e.g. dwm.exe)</value>
        [CmiDetailColumn((int)DetailColumnIndex.SessionType, 100, "$SessionApplication", true, false)]
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "AppName")]
        public virtual string Application
        {
            get
            {
                if (!IsPropertyLoaded("$SessionApplication"))
                {
                    return string.Empty;
                }

                return CpsSession.AppName;
            }
        }

        /// <summary>
        /// Returns the Session type. ICA, RDP, Console, RADE (Streaming), Anonymous.
        /// RADE and ICA are the only two sessions that show up as the User Session typically.
        /// </summary>
        /// <value>Session type for this session.</value>
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "Name")]
        [CmiDetailColumn((int)DetailColumnIndex.SessionSessionType, 70, "$SessionType", true, false)]
        public string SessionType
        {
            get
            {
                if (!IsPropertyLoaded("$SessionType"))
                {
                    return string.Empty;
                }
                // Rade is checked before the name prefixes, so a Rade session never reports ICA or
                // RDP.
                if (IsRade)
                {
                    return ResString.Get(PSESubsystem.Cmi, "$SessionType_Rade");
                }
                
                // The protocol is taken from the session name prefix. A name with neither "ICA-"
                // nor "RDP-" gives an empty type.
                if (Name.StartsWith("ICA-"))
                {
                    return ResString.Get(PSESubsystem.Cmi, "$SessionType_" + SessionProtocolType.ICA.ToString());
                }
                
                if (Name.StartsWith("RDP-"))
                {
                    return ResString.Get(PSESubsystem.Cmi, "$SessionType_" + SessionProtocolType.RDP.ToString());
                }
                
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the connection state for this session. (E.g. Connected, Disconnect).
        /// </summary>
        /// <value>Connection State for this session.</value>
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "State")]
        [CmiDetailColumn((int)DetailColumnIndex.SessionState, 100, "$SessionState", true, false)]
        public string State
        {
            get
            {
                // The busy text takes precedence over the loaded check, so a session with a task
                // running shows the in-progress text even when its state group is not loaded.
                if (IsBusy)
                {
                    return ResString.Get(PSESubsystem.TaskMgr, "$TaskInProgress");
                }
                else if (!IsPropertyLoaded("$SessionState"))
                {
                    return string.Empty;
                }
                // The resource key is built from the enum member name, for example StateActive
                // gives "$SessionState_StateActive". Every ConnectionState member therefore needs
                // a TaskMgr resource.
                return ResString.Get(PSESubsystem.TaskMgr, "$SessionState_" + ConnectionState.ToString());
            }
        }
        
        /// <summary>
        /// Returns the client name for this session.
        /// </summary>
        /// <value>Name of the client for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.SessionClientName, 100, "$SessionClientName", true, false)]
        [DelegatingProperty(typeof(ClientInfo), "Name")]
        public string ClientName
        {
            get
            {
                // Rade client names come from the Css data without a loaded check. Other sessions
                // need the client-name group loaded.
                if (IsRade)
                {
                    return m_session.Css.ClientName;
                }
                else if (!IsPropertyLoaded("$SessionClientName"))
                {
                    return string.Empty;
                }
                return m_session.Cps.ClientInfo.Name;
            }
        }
        
        /// <summary>
        /// Returns the logon time for this session.
        /// </summary>
        /// <value>Time user connected to this session.</value>
        [DelegatingProperty(typeof(CpsSession), "LogonTime")]
        [CmiDetailColumn((int)DetailColumnIndex.SessionLogonTime, 180, "$SessionLogonTime", true, false)]
        public object LogonTime
        {
            get 
            {
                try
                {
                    // Rade sessions read the start time without the user, state or prefetch
                    // checks. Other sessions need a user name, an active, connected or
                    // disconnected state, and the logon-time group loaded; otherwise they show an
                    // empty value.
                    if (IsRade)
                    {
                        return m_session.Css.StartTime;
                    }
                    else if (string.IsNullOrEmpty(this.User))
                    {
                        return string.Empty;
                    }
                    else if (!(IsActive || IsConnected || IsDisconnected))
                    {
                        return string.Empty;
                    }
                    else if (!IsPropertyLoaded("$SessionLogonTime"))
                    {
                        return string.Empty;
                    }

                    return m_session.Cps.LogonTime;
                }
                catch (System.NotSupportedException nex)
                {
                    Exception.DumpException(nex);
                    return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Returns the idle time for this session. If idle time is not loaded or
        /// you're running (localhost) rade it will not be used and they(purposely)
        /// will return an empty string (e.g. non-null) to indicate to the client that
        /// they shouldn't care about the value.
        /// 
        /// Local Host is using the console, so we return it as well.
        /// </summary>
        /// <value>Idle time for this session.</value>
        public virtual string IdleTime
        {
            get
            {
                try
                {
                    // Idle time is not computed for Rade or console sessions, and it needs the
                    // idle-time group loaded.
                    if (!IsRade && !IsConsole)
                    {
                        if (IsActive || IsDisconnected || IsConnected)
                        {
                            if (!IsPropertyLoaded("$SessionIdleTime"))
                            {
                                return string.Empty;
                            }

                            System.DateTime now = System.DateTime.Now;
                            System.DateTime lastTime = LastInputTime;
                            System.TimeSpan diff = now - lastTime;
                            // Seconds are dropped and days appear only when non-zero. For example,
                            // 1 day 2 h 5 min gives "1.02:05" and 3 h 7 min gives "03:07".
                            string fmt = (diff.Days > 0) ? "{0}.{1:d2}:{2:d2}" : "{1:d2}:{2:d2}";

                            return string.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                fmt,
                                diff.Days,
                                diff.Hours,
                                diff.Minutes);
                        }
                    }
                }
                catch (System.NotSupportedException nex)
                {
                    Exception.DumpException(nex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the server name for this session.
        /// </summary>
        /// <value>Name of the server for this session.</value>
        [DelegatingProperty(typeof(Obrotro.CpsSdk.Session), "ServerName")]
        [CmiDetailColumn((int)DetailColumnIndex.SessionServer, 100, "$SessionServer", true, false)]
        public string Server
        {
            get { return m_session.ServerName; }
        }
        /// <summary>
        /// Returns the name of the farm in which the session's server resides.
        /// </summary>
        [CmiDetailColumn((int)DetailColumnIndex.SessionFarmName, 100, "$SessionFarm", false, false)]
        public string FarmName
        {
            get { return Farm.Name; }
        }

        /// <summary>
        /// Returns the client version string for this session.
        /// </summary>
        /// <value>Client version for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.ClientBuild, 100, "$ClientBuild", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "BuildNumber")]
        public string ClientBuild
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientBuild"))
                {
                    // m_isLoaded makes this a one-time attempt for the object's lifetime. It is
                    // set before the load, so a load that throws is not retried on later repaints,
                    // and Refresh never resets it.
                    if (m_isLoaded)
                    {
                        // we've already attempted to load these cycles askin' for it
                        return string.Empty;
                    }
                    m_isLoaded = true;
                    Tracer.Main.Info(
                        "Loading individual session client and time groups for ID = "
                        + m_session.SessionId);
                    try
                    {
                        // This loads both the client and time groups in one call, so every
                        // ClientInfo and TimeInfo column becomes loaded, not just this one. On
                        // success the getter falls through and reads BuildNumber.
                        m_session.LoadPropertyGroups(
                            CpsPropertyGroupIds.ClientInfo
                            | CpsPropertyGroupIds.TimeInfo);
                    }
                    catch (ServerException ex)
                    {
                        Exception.DumpException(ex);
                        return string.Empty;
                    }
                }
                
                return m_session.Cps.ClientInfo.BuildNumber;
            }
        }
        /// <summary>
        /// Returns the directory used by the client for this session.
        /// </summary>
        /// <value>Client directory for this session.</value>
        [DelegatingProperty(typeof(ClientInfo), "Directory")]
        [CmiDetailColumn((int)DetailColumnIndex.ClientDirectory, 100, "$ClientDirectory", false, true)]
        public string ClientDirectory
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientDirectory"))
                {
                    return string.Empty;
                }
                return m_session.Cps.ClientInfo.Directory;
            }
        }
        /// <summary>
        /// Returns the client ProductId for this session.
        /// </summary>
        /// <value>Client ProductId for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.ClientProductID, 100, "$ClientProductID", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "ProductId")]
        public int ClientProductId
        {
            get
            {
                if (!CanShowInfo)
                {
                    return 0;
                }
                else if (!IsPropertyLoaded("$ClientProductID"))
                {
                    return 0;
                }
                else if (IsConsole || IsListener)
                {
                    return 0;
                }
                return m_session.Cps.ClientInfo.ProductId;
            }
        }
        /// <summary>
        /// Returns the client's address for this session.
        /// </summary>
        /// <value>Client's IPAddress for this session.</value>
        [DelegatingProperty(typeof(ClientInfo), "Address")]
        [CmiDetailColumn((int)DetailColumnIndex.ClientAddress, 100, "$ClientAddress", false, true)]
        public string ClientAddress
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientAddress"))
                {
                    return string.Empty;
                }
                return m_session.Cps.ClientInfo.Address;
            }
        }
        /// <summary>
        /// Returns the session color depth formatted for display.
        /// </summary>
        /// <value>Client's color depth (4, 8, 16, 32 bit).</value>
        [CmiDetailColumn((int)DetailColumnIndex.ClientColorDepth, 100, "$ClientColorDepth", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "ColorDepth")]
        public string ClientColorDepth
        {
            get
            {
                if (!CanShowInfo) 
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientColorDepth"))
                {
                    return string.Empty;
                }
                else if (m_session.Cps.ClientInfo.ColorDepth == ColorDepths.Unknown)
                {
                    return string.Empty;
                }
                else if (IsConsole || IsListener)
                {
                    return string.Empty;
                }

                return ResString.GetGlobal("$" + m_session.Cps.ClientInfo.ColorDepth.ToString());
            }
        }
        /// <summary>
        /// Returns the buffers for this client in bytes.
        /// </summary>
        /// <value>ClientBuffers</value>
        [CmiDetailColumn((int)DetailColumnIndex.ClientBuffers, 100, "$ClientBuffers", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "Buffers")]
        public string ClientBuffers
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientBuffers"))
                {
                    return string.Empty;
                }
                else if (IsConsole || IsListener)
                {
                    return string.Empty;
                }

                return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientInfo.Buffers);
            }
        }
        /// <summary>
        /// Returns resolution info for this session.
        /// </summary>
        /// <value>Resolution width x height.</value>
        [DelegatingProperty(typeof(ClientInfo), "ResVertical")]
        [CmiDetailColumn((int)DetailColumnIndex.ClientResolution, 100, "$ClientResolution", false, true)]
        public string ClientResolution
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientResolution"))
                {
                    return string.Empty;
                }
                else if (IsConsole || IsListener)
                {
                    return string.Empty;
                }

                int nHor = m_session.Cps.ClientInfo.ResHorizontal;

                return nHor.ToString(CultureInfo.CurrentCulture) + " x "
                    + m_session.Cps.ClientInfo.ResVertical.ToString(CultureInfo.CurrentCulture);
            }
        }
        /// <summary>
        /// Returns the user-friendly, localized encryption level string for this session.
        /// </summary>
        /// <value>Encryption level value for this session (formatted for display).</value>
        [CmiDetailColumn((int)DetailColumnIndex.EncryptionLevel, 100, "$EncryptionLevel", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "Encryption")]
        public string EncryptionLevelLocalized
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$EncryptionLevel"))
                {
                    return string.Empty;
                }

                string encStr = m_session.Cps.ClientInfo.Encryption;
                EncryptionLevel val = EncryptionLevel.Encryption_Unknown;

                // The first match wins, so the order of these checks decides the result. A string
                // containing both "40" and "128" maps to 40-bit, and one containing "login" and
                // "128" maps to Logon. A string with no match stays Encryption_Unknown.
                if (encStr.IndexOf("40") != -1)
                {
                    val = EncryptionLevel.Encryption_40Bit;
                }
                else if (encStr.IndexOf("56") != -1)
                {
                    val = EncryptionLevel.Encryption_56Bit;
                }
                else if (encStr.IndexOf("login") != -1)
                {
                    val = EncryptionLevel.Encryption_Logon;
                }
                else if (encStr.IndexOf("128") != -1)
                {
                    val = EncryptionLevel.Encryption_128Bit;
                }
                else if (encStr.IndexOf("Basic") != -1)
                {
                    val = EncryptionLevel.Encryption_Basic;
                }

                // The resource key is "$" plus the enum member name, for example
                // "$Encryption_128Bit". Renaming an EncryptionLevel member needs a matching
                // resource entry.
                string msg = ResString.Get(PSESubsystem.Cmi, "$" + val);

                return msg;
            }
        }
        /// <summary>
        /// Returns the client's license information for this session.
        /// </summary>
        /// <value>Client's License for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.ClientLicense, 100, "$ClientLicense", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "License")]
        public string ClientLicense
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ClientLicense"))
                {
                    return string.Empty;
                }
                return m_session.Cps.ClientInfo.License;
            }
        }
        /// <summary>
        /// Returns the server buffers for this session in bytes.
        /// </summary>
        /// <value>Server buffers for this session.</value>
        [DelegatingProperty(typeof(ClientInfo), "ServerBuffers")]
        [CmiDetailColumn((int)DetailColumnIndex.ServerBuffers, 100, "$ServerBuffers", false, true)]
        public string ServerBuffers
        {
            get 
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ServerBuffers"))
                {
                    return string.Empty;
                }
                else if (IsConsole || IsListener)
                {
                    return string.Empty;
                }

                return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientInfo.ServerBuffers);
            }
        }
        /// <summary>
        /// Returns the modem name label for this session.
        /// </summary>
        /// <value>Modem Name for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.ModemName, 100, "$ModemName", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "ModemName")]
        public string ModemName
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                else if (!IsPropertyLoaded("$ModemName"))
                {
                    return string.Empty;
                }

                return m_session.Cps.ClientInfo.ModemName;
            }
        }
        /// <summary>
        /// Returns the Connect Time for the Rade Session.
        /// Null if wrong type.
        /// </summary>
        [DelegatingProperty(typeof(CpsSession), "ConnectTime")]
        [CmiDetailColumn((int)DetailColumnIndex.ConnectTime, 100, "$ConnectTime", false, false)]
        public object ConnectTime
        {
            get
            {
                // Non-Rade sessions return null here, whereas most other columns return an empty
                // string.
                if (!IsRade)
                {
                    return null;
                }
                return m_session.Css.StartTime;
            }
        }
        /// <summary>
        /// Returns client ID.
        /// </summary>
        [CmiDetailColumn((int)DetailColumnIndex.ClientID, 100, "$ClientID", false, true)]
        [DelegatingProperty(typeof(ClientInfo), "ClientId")]
        public string ClientId
        {
            get
            {
                if (IsCps)
                {
                    if (!CanShowInfo)
                    {
                        return string.Empty;
                    }
                    else if (!IsPropertyLoaded("$ClientID"))
                    {
                        return string.Empty;
                    }
                    // The uint cast shows the id as an unsigned 32-bit number, so a value with the
                    // high bit set does not print as negative.
                    return ((uint)m_session.Cps.ClientInfo.ClientId).ToString(CultureInfo.CurrentCulture);
                }
                else
                    if (IsRade)
                    {
                        return m_session.Css.ClientId;
                    }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns the file server path for the Rade session.
        /// Empty if not rade.
        /// </summary>
        /// <value>File server path for this session.</value>
        [DelegatingProperty(typeof(CssSession), "FileServerPath")]
        [CmiDetailColumn((int)DetailColumnIndex.FileServerPath, 100, "$FileServerPath", false, false)]
        public string FileServerPath
        {
            get
            {
                if (!IsRade)
                {
                    return string.Empty;
                }
                return m_session.Css.FileServerPath;
            }
        }
        /// <summary>
        /// Returns the Virtual IPAddress of the clientSession.
        /// </summary>
        /// <value>Virtual IPAddress for this session.</value>
        [CmiDetailColumn((int)DetailColumnIndex.VirtualIPAddress, 180, "$VirtualIPAddess", false)]
        [DelegatingProperty(typeof(ClientInfo), "VirtualIPAddress")]
        public string VirtualIPAddess
        {
            get
            {
                // Rade sessions have no virtual address. All other sessions read it without the
                // CanShowInfo or loaded checks.
                if (IsRade)
                {
                    return string.Empty;
                }
                return CpsSession.Cps.ClientInfo.VirtualIPAddress;
            }
        }
        /// <summary>
        /// Returns the associated session object.
        /// </summary>
        public Obrotro.CpsSdk.Session CpsSession
        {
            get { return m_session; }
        }
        /// <summary>
        /// Returns the server object for this session
        /// </summary>
        public Obrotro.CpsSdk.Server CpsServer
        {
            get { return Farm.GetCpsServer(Server); }
        }
        /// <summary>
        /// Returns the Client cache memory usable at a client. This is the sum of
        /// the low and tiny memory caches, and is in KB.
        /// </summary>
        public string ClientCacheMemory
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                try
                {
                    int clientLow = this.m_session.Cps.ClientCacheInfo.Low;
                    int clientTiny = this.m_session.Cps.ClientCacheInfo.Tiny;
                    // The byte counts are summed and then integer-divided to KB, so fractions are
                    // truncated. For example, Low 3000 and Tiny 1500 give 4500 / 1024 = 4, and
                    // tinyMem is 1500 / 1024 = 1.
                    int memory = (clientLow + clientTiny) / 1024;
                    int tinyMem = clientTiny / 1024;

                    return ResString.GetGlobal("$ClientCacheMemory", memory, tinyMem);
                }
                catch (ServerException ex)
                {
                    Exception.DumpException(ex);
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns the client XMS cache memory usable for a client. In bytes.
        /// </summary>
        public string ClientCacheXms
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                try
                {
                    // A zero size is shown as an empty cell rather than "0 bytes". The same rule
                    // applies to the disk, size and minimum-bitmap columns below.
                    if (m_session.Cps.ClientCacheInfo.Xms == 0)
                    {
                        return string.Empty;
                    }
                    return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientCacheInfo.Xms);
                }
                catch (ServerException ex)
                {
                    Exception.DumpException(ex);
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns the client Disk cache size available for a client. In bytes.
        /// </summary>
        public string ClientCacheDisk
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                try
                {
                    if (m_session.Cps.ClientCacheInfo.Disk == 0)
                    {
                        return string.Empty;
                    }
                    return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientCacheInfo.Disk);
                }
                catch (ServerException ex)
                {
                    Exception.DumpException(ex);
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns the maximum cache size allowed by a client. In bytes.
        /// </summary>
        public string ClientDimCacheSize
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                try
                {
                    if (m_session.Cps.ClientCacheInfo.Size == 0)
                    {
                        return string.Empty;
                    }
                    return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientCacheInfo.Size);
                }
                catch (ServerException ex)
                {
                    Exception.DumpException(ex);
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns the minimum size of a bitmap that can be cached on a client. In
        /// bytes.
        /// </summary>
        public string ClientDimBitmapMin
        {
            get
            {
                if (!CanShowInfo)
                {
                    return string.Empty;
                }
                try
                {
                    if (m_session.Cps.ClientCacheInfo.MinBitmapSize == 0)
                    {
                        return string.Empty;
                    }
                    return ResString.Get(PSESubsystem.Misc, "$BytesLabel", m_session.Cps.ClientCacheInfo.MinBitmapSize);
                }
                catch (ServerException ex)
                {
                    Exception.DumpException(ex);
                    return string.Empty;
                }
            }
        }
        #endregion Display properties

        #region Private Members

        /// <summary>
        /// Value of the IsConsole property.
        /// </summary>
        private bool IsConsole
        {
            get { return m_isConsole; }
        }
        /// <summary>
        /// Returns whether the state of the session is Listen.
        /// </summary>
        private bool IsListener
        {
            get 
            {
                if (!IsPropertyLoaded("$SessionState"))
                {
                    return false;
                }
                return (ConnectionState == ConnectionState.StateListen);
            }
        }
        /// <summary>
        /// Value of IsRade property.
        /// </summary>
        private bool IsRade
        {
            get { return m_isRade; }
        }
        /// <summary>
        /// Value of IsCps property.
        /// </summary>
        private bool IsCps
        {
            get { return m_isCps; }
        }

        /// <summary>
        /// Value of IsRdp property.
        /// </summary>
        private bool IsRdp
        {
            get { return m_isRdp; }
        }
        /// <summary>
        /// Return whether the user is connected to this session.
        /// </summary>
        private bool IsConnected
        {
            get 
            {
                // Only the listed states count as not connected. Every other state counts as
                // connected, including StateActive, StateReset and any value not named here.
                switch (ConnectionState)
                {
                    case ConnectionState.StateReserved3:
                    case ConnectionState.StateDown:
                    case ConnectionState.StateListen:
                    case ConnectionState.StateInit:
                    case ConnectionState.StateReserved10:
                    case ConnectionState.StateDisconnected:
                        break;
                    default:
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Return whether the state of the session is Disconnected.
        /// </summary>
        private bool IsDisconnected
        {
            get { return (ConnectionState == ConnectionState.StateDisconnected); }
        }
        /// <summary>
        /// Return whether the state of the session is Active.
        /// </summary>
        private bool IsActive
        {
            get { return (ConnectionState == ConnectionState.StateActive); }
        }
        /// <summary>
        /// Value of IsAnonymous property.
        /// </summary>
        private bool IsAnonymous
        {
            get
            {
                // This matches exactly seven characters: "Anon" followed by three digits, such as
                // "Anon012". "Anon12" or "Anon0123" do not count. The null check must come first,
                // because the indexed IsNumber calls need a seven-character string.
                return (m_session.UserName != null)
                && (m_session.UserName.Length == 7)
                && (m_session.UserName.StartsWith("Anon"))
                && System.Char.IsNumber(m_session.UserName, 4)
                && System.Char.IsNumber(m_session.UserName, 5)
                && System.Char.IsNumber(m_session.UserName, 6);
            }
        }
        /// <summary>
        /// Does the local server have a client installed.
        /// </summary>
        private static bool LocalServerHasClientInstalled
        {
            get { return LocalServerInfo.Instance.IsClientInstalled; }
        }
        /// <summary>
        /// Return whether the session is the local session.
        /// </summary>
        private bool IsLocalSession
        {
            get
            {
                // Both the session id and the server name must match, because session ids repeat
                // across servers.
                return (LocalServerInfo.Instance.SessionId == m_session.SessionId
                 && LocalServerInfo.Instance.ServerName == m_session.ServerName);
            }
        }
        /// <summary>
        /// Return whether the session's name is blank.
        /// </summary>
        private bool HasBlankName
        {
            get { return (m_session.Name.Length == 0); }
        }
        /// <summary>
        /// Return whether we can show detailed info.
        /// </summary>
        private bool CanShowInfo
        {
            get
            {
                // A session must pass all of these to show detail columns or info views: product
                // 6, not console, not listening, connected, and the admin holding
                // QueryUserDetails. The permission lookup is done last, after the cheap state
                // checks.
                if (!IsCps) return false;
                if (IsConsole) return false;          // session id zero
                if (IsListener) return false;
                if (!IsConnected) return false;
                if (!HasPermission(AdminTask.QueryUserDetails)) return false;
                return true;
            }
        }
        /// <summary>
        /// Returns this session's connection state. 
        /// Different that m_session.State in that it honors m_forceDisconnectedSessionState.
        /// </summary>
        private ConnectionState ConnectionState
        {
            get 
            {
                // When the force flag is set, this reports Disconnected whatever the server last
                // returned. Every state check in this class goes through here, so the flag changes
                // the displayed state, CanShowInfo and which tasks are offered, until Refresh
                // clears it.
                if (m_forceDisconnectedSessionState)
                {
                    return ConnectionState.StateDisconnected;
                }
                return m_session.State;
            }
        }
        /// <summary>
        /// Return the appropriate last input time based on state.
        /// </summary>
        private System.DateTime LastInputTime
        {
            get
            {
                // This reads m_session.State directly, not ConnectionState, so the force flag does
                // not choose the timestamp. A session the server reports as disconnected measures
                // idle time from its disconnect time; every other state uses its last input time.
                if (m_session.State == ConnectionState.StateDisconnected)
                {
                    return m_session.Cps.DisconnectTime;
                }
                else
                {
                    return m_session.Cps.LastInputTime;
                }
            }
        }
        #endregion

        #region IRefreshable Members
        /// <summary>
        /// Update the data for this 
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            try
            {
                // load all the groups that are currently loaded
                this.CpsSession.LoadPropertyGroups(this.CpsSession.GroupsLoaded, true);
                // re-evaluate any tasks dependent on the state of this session.
                this.UpdateTasks();
                // The flag is cleared only after the reload and UpdateTasks both succeed.
                // UpdateTasks therefore still sees the forced Disconnected state during this call.
                // If either step throws, the flag stays set.
                this.m_forceDisconnectedSessionState = false;
            }
            catch (System.Exception ex)
            {
                // Any failure is treated as the session having become invalid. The node is
                // repainted through the farm extension, and false tells the caller the data was
                // not updated.
                Exception.DumpException(ex);
                //	then this session has become invalid and we want to call the NoteCmoChanged to notify the listener
                // of the node and have it refreshed in the UI.
                Farm.Extension.NoteCmoChanged(this, NotificationFlags.InvalidateRepaint);
                return false;
            }

            return true;
        }
        #endregion

        #region SessionNodeCmo Members
        /// <summary>
        /// Append additional application names if there are any to the application property.
        /// </summary>
        /// <param name="app"></param>
        public void AddApplication(string app)
        {
            // The separator choice depends on the session's AppName, not on what has already been
            // stored in m_application.
            if (m_session.AppName.Length > 0)
            {
                m_application += ", " + app;
            }
            else
            {
                m_application = app;
            }
        }
        #endregion

        #region Task status
        /// <summary>
        /// Called to determine whether this task should be included given the
        /// state of this Cmo. This method is called typically by the UpdateTasks
        /// method.
        ///
        /// Overriding this method here - but you must honor the base method, it has
        /// its own coordination between farm, etc. This is the tasks for this session.
        /// </summary>
        /// <param name="task">the task of interest.</param>
        /// <returns>true - include the task, false - don't</returns>
        protected override bool IncludeTask(TaskBase task)
        {
            // client side tasks
            if (IsBusy)
            {
                return false;
            }
            else if (task is Task.ConnectTask)
            {
                return IncludeConnectTask();
            }
            else if (task is DisconnectTask)
            {
                return IncludeDisconnectTask();
            }
            else if (task is LogoffTask)
            {
                return IncludeLogoffTask();
            }
            else if (task is ResetTask)
            {
                return IncludeResetTask();
            }
            else if (task is SendMessageTask)
            {
                return IncludeSendMessageTask();
            }
            else if (task is ShadowTask)
            {
                return IncludeShadowTask();
            }
            else if (task is ClientCacheViewTask)
            {
                return CanShowInfo;
            }
            else if (task is InfoViewTask)
            {
                return CanShowInfo;
            }
            else if (task is ModuleViewTask)
            {
                return CanShowInfo;
            }
            else if (task is ProcessViewTask)
            {
                return CanShowInfo;
            }
            else if (task is Task.AutoRefreshTask)
            {
                // AutoRefresh is available to everyone.
                return true;
            }
            else if (task is Task.StatusTask)
            {
                return CanShowInfo;
            }
            // Task types not listed above are included by default.
            return true;
        }
        #endregion
        
        #region Server Connection
        /// <summary>
        /// Returns whether the connected metaframe farm is MPS or not.
        /// </summary>
        public bool IsTarpon
        {
            get
            {
                // True when the farm is not of the product-6 type. IncludeShadowTask hides
                // shadowing for such farms.
                return !Farm.FarmType[ProductTypes.ProductId6];
            }
        }
        /// <summary>
        /// Returns whether the Shadow Task can be executed.
        /// </summary>
        /// <returns></returns>
        public bool CanExecuteShadowTask()
        {
            // Shadowing needs the server to be found and shadowing enabled on it; console sessions
            // also need console shadowing enabled. Any ServerException while reading these
            // settings counts as not allowed.
            Obrotro.CpsSdk.Server server = Farm.GetCpsServer(Server);
            if (server == null)
            {
                Tracer.Main.Warning("Unable to obtain CpsSdk.Server for session");
                return false;
            }
            try
            {
                if (!server.Cps.Shadowing.Enabled)
                {
                    Tracer.Main.Warning("Shadowing not enabled on server: " + Server);
                    return false;
                }
                if (IsConsole)
                {
                    if (!server.Cps.Shadowing.ConsoleEnabled)
                    {
                        Tracer.Main.Warning("Console shadowing not enabled on server: " + Server);
                        return false;
                    }
                }
            }
            catch (ServerException ex)
            {
                Exception.DumpException(ex);
                return false;
            }

            return true;
        }
        #endregion

        #region Task Filtering
        /// <summary>
        /// Includes the Connect Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeConnectTask()
        {
            if (IsRade)
            {
                return false;
            }

            if (!HasPermission(AdminTask.ConnectSessions))
            {
                return false;
            }

            if (IsRdp)
            {
                return false;
            }

            if (IsConsole)
            {
                return false;
            }

            // Connecting is not offered when this console itself runs in the console session.
            if (LocalServerInfo.Instance.IsConsoleSession)
            {
                return false;
            }

            // The local session must itself use ICA.
            if (LocalServerInfo.Instance.ProtocolType != SessionProtocolType.ICA)
            {
                return false;
            }

            // make sure the server is correct.
            if (!LocalServerInfo.Instance.ServerName.Equals(Server,System.StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            // make sure they are not connected to this session already
            if (LocalServerInfo.Instance.SessionId == SessionId)
            {
                return false;
            }

            // States not named here, such as StateActive, fall out of the switch and return true.
            // StateReset is rejected here, although IsConnected treats it as connected.
            switch (ConnectionState)
            {
                case ConnectionState.StateReserved3:
                case ConnectionState.StateInit:
                case ConnectionState.StateListen:
                case ConnectionState.StateReset:
                case ConnectionState.StateDown:
                case ConnectionState.StateReserved10:
                    return false;

                case ConnectionState.StateDisconnected:
                case ConnectionState.StateConnected:
                    // connected and disconnected sessions can be connected to.
                    break;
            }

            return true;
        }
        /// <summary>
        /// Includes the Disconnect Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeDisconnectTask()
        {
            if (IsRade)
            {
                return false;
            }
            if (!HasPermission(AdminTask.DisconnectSessions))
            {
                return false;
            }
            if (!IsConnected)
            {
                return false;
            }
            if (IsConsole)
            {
                return false;
            }
            if (IsAnonymous)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Includes the Logoff Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeLogoffTask()
        {
            if (IsRade)
            {
                return false;
            }
            if (!HasPermission(AdminTask.LogoffSessions))
            {
                return false;
            }
            if (IsConsole)
            {
                return false;
            }
            // Logoff is offered for connected and disconnected sessions. Down, listening and
            // initializing sessions are excluded.
            if (!IsConnected && !IsDisconnected)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Includes the Reset Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeResetTask()
        {
            if (IsRade)
            {
                return false;
            }
            if (!HasPermission(AdminTask.ResetSessions))
            {
                return false;
            }
            if (IsConsole)
            {
                return false;
            }
            // Reset has no state check, so it is offered in any state once the product, permission
            // and console checks pass.
            return true;
        }
        /// <summary>
        /// Includes the SendMessage Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeSendMessageTask()
        {
            if (IsRade)
            {
                return false;
            }
            if (!HasPermission(AdminTask.SendMessageToSessions))
            {
                return false;
            }
            if (!IsConnected)
            {
                return false;
            }
            if (IsDisconnected)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Includes the Shadow Task.
        /// </summary>
        /// <returns></returns>
        private bool IncludeShadowTask()
        {
            if (IsRade)
            {
                return false;
            }
            // Shadowing is only offered when the local server has a client installed, and never
            // for the session this console runs in.
            if (!LocalServerHasClientInstalled)
            {
                return false;
            }
            if (IsLocalSession)
            {
                return false;
            }
            if (IsConsole)
            {
                return false;
            }
            // Sessions with an empty name are excluded from shadowing.
            if (HasBlankName)
            {
                return false;
            }
            if (!IsConnected)
            {
                return false;
            }
            if (IsRdp)
            {
                return false;
            }
            if (IsTarpon)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Return true if this property is loaded or auto-loadable when accessed.
        /// </summary>
        /// <param name="columnId"></param>
        /// <returns></returns>
        protected bool IsPropertyLoaded(string columnId)
        {
            // The column id is mapped to its column name first, because the prefetch helper keys
            // the loaded groups by that name and by the concrete type.
            string keyName = ResString.GetColumnName(columnId);
            return Extension.PrefetchCmosHelper.IsCpsSdkGroupIdsLoaded(GetType(), keyName, m_session.GroupsLoaded);
        }

        /// <summary>
        /// Look up the icon id based on session characteristics.
        /// </summary>
        /// <param name="isUserQuery"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        private static IconId LookupIconID(bool isUserQuery, Obrotro.CpsSdk.Session session)
        {
            // As in IsLocalSession, the current session needs both the id and the server name to
            // match.
            bool isCurrentSession = LocalServerInfo.Instance.SessionId == session.SessionId
                 && LocalServerInfo.Instance.ServerName == session.ServerName;

            if (isUserQuery)
            {
                // For user queries, only the icon for the current user differs; console status is
                // not considered.
                if (!isCurrentSession)
                {
                    return IconId.User;
                }
                return IconId.CurrentUser;
            }
            else if (session.Product != ProductTypes.Rade && session.SessionId == 0)
            {
                return IconId.SessionConsole;
            }
            else if (!isCurrentSession)
            {
                return IconId.Session;
            }
            return IconId.CurrentSession;
        }
        #endregion
    }
}
