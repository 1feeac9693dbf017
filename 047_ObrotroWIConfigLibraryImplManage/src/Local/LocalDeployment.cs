/*
 * Drives a site manager executable to change, repair or remove one local site, and exposes that
 * site's current settings. Each operation builds a command line from the site's
 * SiteSpecificCmdLineArgs names. It adds a "current site" specifier made of IIS site ID and
 * escaped path, plus a log file option, then hands the line to the site's LocalSiteManager.Launch.
 * It returns whatever error text Launch reports. Property reads go straight to the LocalSite
 * fields, so they reflect whatever the site last loaded.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;
using System.Text;

/// <summary>
/// Represents local site deploymnet information
/// </summary>
public class LocalDeployment : ISiteDeployment
{
    private SiteSpecificCmdLineArgs m_CmdLineArgs;
    private LocalSite m_Site;

    public LocalDeployment(LocalSite site)
    {
        // The argument names are picked once from the site type: None maps to the WI names, PNA
        // and MCM to their own sets, and any other type leaves m_CmdLineArgs null.
        SiteType sitetype = site.m_SiteType;

        m_Site = site;
        m_CmdLineArgs = SiteSpecificCmdLineArgs.FromSiteType(sitetype);
    }

    public string ChangeWebHosting(IWebServerSite newWebSite, string newSitePath, bool makeDefaultSite)
    {

        bool pathChanged = false;
        bool siteChanged = (newWebSite.ID != m_Site.m_IISSite.ID);
        // Only sites of type None carry the default-site flag; this is true whenever the requested
        // flag differs from the current one, so turning it off counts as well as turning it on.
        bool defaultSiteTurnedOn = (SiteType.None == m_Site.m_SiteType) && (makeDefaultSite != m_Site.m_Default);
        char[] slashes = { '/' };
        // Trailing slashes are ignored in the comparison, so "/Site/" and "/Site" count as the
        // same path, though the untrimmed newSitePath is what gets sent as the destination.
        string oldPath = m_Site.m_SitePath.TrimEnd(slashes);
        string newPath = newSitePath.TrimEnd(slashes);

        if (oldPath != newPath)
        {
            pathChanged = true;
        }

        string error = null;
        // When nothing changed, no process is launched and null is returned. Example for a None
        // site moving from IIS site 1 to 2: -n "WICurrent=1:<old path>,WIDest=2:<new path>" -g
        // "<log path>", with the paths escaped.
        if (pathChanged || siteChanged || defaultSiteTurnedOn)
        {
            StringBuilder arg = new StringBuilder("-n \"");
            arg.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
            if (pathChanged || siteChanged)
            {
                arg.Append(",");
                arg.Append(CreateSiteSpecifier(m_CmdLineArgs.DestinationArg, newWebSite.ID.ToString(), newSitePath));
            }
            if (defaultSiteTurnedOn)
            {
                arg.Append(",WIDefaultSite=");
                arg.Append((makeDefaultSite) ? "Yes" : "No");
            }
            arg.Append('"');
            arg.Append(CreateLogFileOption(SITE_MODIFY_LOG_FILE_NAME));
            m_Site.m_LocalSiteManager.Launch(arg.ToString(), null, out error);
        }

        return error;
    }

    private const string SITE_REMOVE_LOG_FILE_NAME = "removesitelog.txt";
    private const string SITE_MODIFY_LOG_FILE_NAME = "modifysitelog.txt";
    private const string SITE_REPAIR_LOG_FILE_NAME = "repairsitelog.txt";

    public string Uninstall()
    {
        string error;

        StringBuilder arg = new StringBuilder("-r \"");
        arg.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
        arg.Append('"');
        arg.Append(CreateLogFileOption(SITE_REMOVE_LOG_FILE_NAME));
        m_Site.m_LocalSiteManager.Launch(arg.ToString(), null, out error);


        return error;
    }



    public string ChangeConfigSource(IConfigurationSource newSource)
    {
        StringBuilder arg = new StringBuilder("-n \"");
        arg.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
        arg.Append(",");
        arg.Append("Config=");
        if (newSource.Local)
            arg.Append("Local");
        else
        {
            // Sites at WI 4.5 or later and older sites take different formats for a remote
            // configuration source string.
            if (m_Site.m_Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                arg.Append(Obrotro.WI.ConfigLibraryImpl.Management.ConfigurationSource.
                    formatSiteMgrCmdLineStr(newSource));
            }
            else
            {
                arg.Append(Obrotro.WI.ConfigLibraryImpl.Management.ConfigurationSource.
                       formatPreVer45SiteMgrCmdLineStr(newSource));
            }
            
        }
         
        arg.Append('"');
        arg.Append(CreateLogFileOption(SITE_MODIFY_LOG_FILE_NAME));

        string error;
                               
        m_Site.m_LocalSiteManager.Launch(arg.ToString(), null, out error);
            
        // Bootstrap data is reloaded even if Launch reported an error; the reload builds a new
        // LocalDeployment for the site, so the site's SiteDeployment no longer returns this
        // instance.
        m_Site.ReloadBootstrapData();

        return error;
    }

    public string Repair()
    {
        StringBuilder arg = new StringBuilder("-m \"");
        arg.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
        arg.Append('"');
        arg.Append(CreateLogFileOption(SITE_REPAIR_LOG_FILE_NAME));

        string error;

        m_Site.m_LocalSiteManager.Launch(arg.ToString(), null, out error);
            
        return error;
    }

    public IWebServerSite WebServerSite
    {
        get
        {
            return m_Site.m_IISSite;
        }
    }

    public string SitePath
    {
        get
        {
            return m_Site.m_SitePath;
        }
    }

    public string LoginURL
    {
        get
        {
            return m_Site.LoginURL;
        }
    }

    public string ComponentId
    {
        get
        {
            return m_Site.m_ComponentId;
        }
    }


    public string DisplayName
    {
        get
        {
            return m_Site.m_BootstrapData.DisplayName;
        }
        set
        {
            // A new display name is written to bootstrap.conf at once, not held until a later
            // save.
            m_Site.m_BootstrapData.DisplayName = value;
            m_Site.SaveBootstrapData();
        }
    }

    public bool IsDefaultSite
    {
        get
        {
            return m_Site.m_Default;
        }
    }

    public IConfigurationSource ConfigurationSource
    {
        get
        {
            return m_Site.m_ConfigSource;
        }
    }

    public SiteType WISiteType
    {
        get
        {
            return m_Site.m_SiteType;
        }
    }

    public SiteTechnology Technology
    {
        get
        {
            return SiteTechnology.Wing;
        }
    }

    #region Private Methods
    /// <summary>
    /// Produces "&lt;option&gt;=&lt;siteId&gt;:&lt;escaped path&gt;", for example "PNACurrent=3:"
    /// followed by the escaped site path.
    /// </summary>
    private string CreateSiteSpecifier(string option, string siteId, string sitePath)
    {
        StringBuilder fld = new StringBuilder(option);
        fld.Append('=');
        fld.Append(siteId);
        fld.Append(':');
        fld.Append(Management.Local.Manager.LocalSiteManager.EscapeString(sitePath));
        return fld.ToString();
    }

    private string CreateSiteSpecifier(string option)
    {
        return CreateSiteSpecifier(option, m_Site.m_IISSite.ID.ToString(), m_Site.m_SitePath);
    }

    /// <summary>
    /// Starts with a space so it can be appended directly after the quoted specifier: -g followed
    /// by the quoted, escaped full path of the log file in the site manager's binary folder.
    /// </summary>
    private string CreateLogFileOption(string logfilename)
    {
        StringBuilder logfilebuf = new StringBuilder(" -g ");
        logfilebuf.Append('"');
        logfilebuf.Append(Management.Local.Manager.LocalSiteManager.EscapeString(m_Site.m_LocalSiteManager.GetBinaryFolder() + @"\" + logfilename));
        logfilebuf.Append('"');
        return logfilebuf.ToString();
    }
    #endregion
}
}
