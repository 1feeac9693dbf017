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
    }
}
