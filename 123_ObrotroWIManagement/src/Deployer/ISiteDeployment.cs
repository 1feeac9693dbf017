/*
 * Describes one deployed site: its web server hosting, path, configuration source and identity,
 * plus operations that uninstall, repair or move it.
 */
using Obrotro.WI.Configuration;

namespace Obrotro.WI.Management.Deployer
{
    public interface ISiteDeployment
    {

        /// <summary>
        /// Each operation returns a string rather than a status code; the interface does not define
        /// what that string holds.
        /// </summary>
        string Uninstall();
        string Repair();

        string ChangeConfigSource( IConfigurationSource newSource );
        /// <summary>
        /// makeDefaultSite sets what IsDefaultSite then reports for the moved site.
        /// </summary>
        string ChangeWebHosting( IWebServerSite newWebSite, string sitePath, bool makeDefaultSite );

        IWebServerSite WebServerSite
        {
            get;
        }

        IConfigurationSource ConfigurationSource
        {
            get;
        }

        string SitePath
        {
            get;
        }

        bool IsDefaultSite
        {
            get;
        }

        string DisplayName
        {
            set;
            get;
        }

        string LoginURL
        {
            get;
        }

        string ComponentId
        {
            get;
        }

        SiteType WISiteType
        {
            get;
        }

        SiteTechnology Technology
        {
            get;
        }
    }
}
