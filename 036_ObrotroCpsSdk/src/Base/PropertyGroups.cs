namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Group ids under the names that the server, monitoring and Hmr classes use in their
    /// PropertyGroup attributes. Each one is the group id of the object that holds the class.
    /// </summary>
    public static class PropertyGroups
    {
        // Server groups (Server.GroupIds)
        public const int CPS_CPSSERVER = Server.GroupIds.Basic;
        public const int CPS_CPSSERVER_EXP = Server.GroupIds.CpsExp;
        public const int CPS_BROWSERCONFIG = Server.GroupIds.Browser;
        public const int CPS_PRINTING = Server.GroupIds.Printer;
        public const int CPS_CPSSERVER_AIE = Server.GroupIds.Aie;
        public const int Display = Server.GroupIds.Basic;
        public const int LicenseServer = Server.GroupIds.Basic;
        public const int IsolationEnvironment = Server.GroupIds.Aie;
        public const int HmrServer = Server.GroupIds.Hmr;
        public const int MonitoringMetrics = Server.GroupIds.Profile;
        public const int Configuration = Server.GroupIds.RmServer;
        public const int Alerts = Server.GroupIds.RmAlerts;
        public const int Licensing = Server.GroupIds.LicenceState;

        // Farm groups (Farm.GroupIds)
        public const int General = Farm.GroupIds.Monitoring;
        public const int HmrFarm = Farm.GroupIds.Hmr;

        // Session group under the name that other versions of the farm extension load.
        public const int ConnectionStatus = Session.GroupIds.Status;
    }

    /// <summary>
    /// Group ids under the names that the session classes use (Session.GroupIds), and the group
    /// the farm connection loads on opening (Farm.GroupIds).
    /// </summary>
    public static class PropertyGroup
    {
        public const int BASIC_DATA = Session.GroupIds.Basic;
        public const int DC_DATA = Session.GroupIds.Dc;
        public const int RUNTIME = Session.GroupIds.Ws;
        public const int DATE_TIME = Session.GroupIds.Time;
        public const int EXT_DATA = Session.GroupIds.Client;
        public const int STATISTICS = Session.GroupIds.Status;

        public const int Connection = Farm.GroupIds.Permissions;

        // The groups under the names that other versions of the farm extension load.
        public const int ServerInformation = Server.GroupIds.Basic;
        public const int ApplicationInformation = App.GroupIds.CommonApp;
    }

    /// <summary>Session groups under the names that other versions of the farm extension load.</summary>
    public static class CpsPropertyGroupIds
    {
        public const int ClientInfo = Session.GroupIds.Client;
        public const int TimeInfo = Session.GroupIds.Time;
    }

    /// <summary>
    /// Hints that a server change event may carry beside the server's group ids.
    /// </summary>
    public static class ServerPropertyGroupAttributes
    {
        /// <summary>Only the server's last access time changed; no group of the server did.</summary>
        public const int LastAccessTime = 0x40000000;
    }
}
