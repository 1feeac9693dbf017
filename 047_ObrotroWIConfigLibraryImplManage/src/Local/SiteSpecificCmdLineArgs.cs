namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
using Obrotro.WI.Configuration;

/// <summary>
/// Encapsulates some site-specific command line parameter details.
/// 
/// These are:
/// The name of the parameter to the site manager executable filled by
/// the destination site details
/// The name of the parameter to the site manager executable filled by
/// the current site details
/// the name of the parameter to the site manager executable that specifies the 
/// log file the program should write during processing
/// the name of the parameter to the site manager exec that informs it to delete
/// deployment data (normally because the data will be stored locally)
/// </summary>
public class SiteSpecificCmdLineArgs
{
    /// <summary>
    /// Parameter names the site manager expects for each site type. Each type shares a single
    /// instance.
    /// </summary>
    public static readonly SiteSpecificCmdLineArgs WIArgs = new SiteSpecificCmdLineArgs(
            "WIDest", 
            "WICurrent", 
            "WIApplyChangesURL", 
            "WIDeleteRemoteConfigASCObjIdx");
    
    public static readonly SiteSpecificCmdLineArgs PNAArgs = new SiteSpecificCmdLineArgs(
             "PNADest", 
             "PNACurrent", 
             "PNAApplyChangesURL",
             "PNADeleteRemoteConfigASCObjIdx");

    public static readonly SiteSpecificCmdLineArgs MCMArgs = new SiteSpecificCmdLineArgs(
             "MCMDest", 
             "MCMCurrent", 
             "MCMApplyChangesURL",
             "MCMDeleteRemoteConfigASCObjIdx");

    private string m_DestinationArg;

    private string m_CurrentArg;

    private string m_ApplyArg;

    private string m_DeleteRemoteConfigArg;

    /// <summary>
    /// Parameter order is destination, current, apply, delete-remote-config, which matches the
    /// static instances above.
    /// </summary>
    private SiteSpecificCmdLineArgs(
            string destinationArg, 
            string currentArg, 
            string applyArg,
            string deleteRemoteConfigArg)
    {
        m_DestinationArg = destinationArg;
        m_ApplyArg = applyArg;
        m_CurrentArg = currentArg;
        m_DeleteRemoteConfigArg = deleteRemoteConfigArg;
    }

    /// <summary>
    /// SiteType.None maps to the WI names. Any site type not listed returns null.
    /// </summary>
    public static SiteSpecificCmdLineArgs FromSiteType(SiteType type)
    {
        SiteSpecificCmdLineArgs args = null;

        switch (type)
        {
            case SiteType.None:
                args = WIArgs;
                break;
            case SiteType.PNA:
                args = PNAArgs;
                break;
            case SiteType.MCM:
                args = MCMArgs;
                break;
        }

        return args;
    }

    public string DestinationArg
    {
        get
        {
            return m_DestinationArg;
        }
    }

    public string CurrentArg
    {
        get
        {
            return m_CurrentArg;
        }
    }

    public string ApplyArg
    {
        get
        {
            return m_ApplyArg;
        }
    }

    public string DeleteRemoteConfigArg
    {
        get
        {
            return m_DeleteRemoteConfigArg;
        }
    }
}
}
