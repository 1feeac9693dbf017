namespace Obrotro.WI.Configuration
{
    /// <summary>
    /// The kind of site a configuration belongs to. Unknown is 0 (SiteTypeStrings.FromInt treats 0 as
    /// Unknown without a lookup). WebInterface and PNAgent are the names the configurations report
    /// for themselves and stand for the same values as WI and PNA, which ConfigurationFactory
    /// switches on when it clones them. The management layer names the same three kinds after the
    /// products and the remote configuration types (Enterprise/DesktopWeb/DesktopViewer, WEB/CONSOLE,
    /// NFUSE, PNAGENT, MCM_WIA); None is the WI site (SiteSpecificCmdLineArgs, LocalDeployment), NONE
    /// a site of no known kind, OTHER one whose stored code is not known.
    /// </summary>
    public enum SiteType
    {
        Unknown = 0,
        WI,
        PNA,
        MCM,
        Bad,
        WebInterface = WI,
        PNAgent = PNA,
        None = WI,
        WEB = WI,
        NFUSE = WI,
        Enterprise = WI,
        PNAGENT = PNA,
        PNAGENT_ONLY = PNA,
        DesktopViewer = PNA,
        MCM_WIA = MCM,
        CONSOLE = MCM,
        DesktopWeb = MCM,
        NONE = Unknown,
        OTHER = Bad,
        // The console extension (106) names the same three kinds after its nodes, the products,
        // the discovery codes and the site roles.
        WISite = WI,
        WEB_SITE = WI,
        Web = WI,
        WIAccess = WI,
        NFuse = WI,
        XenApp = WI,
        XenAppService = WI,
        ProgramNeighborhood = WI,
        Server = WI,
        Csg = WI,
        Hosting = WI,
        PNASite = PNA,
        PN_AGENT_SITE = PNA,
        PNAgentAccess = PNA,
        NFuseService = PNA,
        PerformanceNeighbourhood = PNA,
        Password = PNA,
        MCMSite = MCM,
        MCM_SITE = MCM,
        MyObrotro = MCM,
        MyObrotroAccess = MCM,
        ClientServices = MCM,
        MessageCenter = MCM,
        MobilePhoneManager = MCM,
        MetaFrameWeb = MCM,
        XenDesktop = MCM,
        VDI = MCM,
        SecureICA = MCM,
    }
}
