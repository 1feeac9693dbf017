using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// Only the version and registry key are given here. Everything else comes from
    /// RegistryPathLocalSiteManager.
    /// </summary>
    public class LocalSiteManager45 : RegistryPathLocalSiteManager
    {
        public LocalSiteManager45() : base() { }

        public override Obrotro.WI.Configuration.IVersion Version
        {
            get
            {
                return new WIVersion("4.5.0.0");
            }
        }

        public override String SiteMgrRegKeyPath
        {
            get
            {
                return SITEMGR_REG_KEY_PATH;
            }
        }

        /// <summary>
        /// Static, so it is already set before any instance reads it, even though it is declared
        /// after its use.
        /// </summary>
        private static String SITEMGR_REG_KEY_PATH = @"SOFTWARE\Obrotro\Web Interface\4.5";
    }
}
