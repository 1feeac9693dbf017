/*
 * Supplies the 4.0-specific values to the shared LocalSiteManager base: the version it reports,
 * the registry key path and the site manager type name. Each property returns a fixed string or a
 * newly built WIVersion. Unlike the 4.1 and 4.2 managers, it does not override SiteMgrBinaryName.
 */
using System;

using Obrotro.WI.Configuration;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// Summary description for LocalSiteManager40.
    /// </summary>
    public class LocalSiteManager40 : LocalSiteManager
    {
        /// <summary>
        /// The registry path is static while the type name is a per-instance field; neither is
        /// reassigned here.
        /// </summary>
        private static String SITEMGR_REG_KEY_PATH = @"SOFTWARE\Obrotro\Web Interface\4.0";
        private String SITEMGR_TYPE_NAME = "com.obrotro.wi.install.SiteMgr";

        public LocalSiteManager40() : base() {}

        /// <summary>
        /// 4.0
        /// </summary>
        public override IVersion Version
        {
            get
            {
                return new WIVersion("4.0.0.0");
            }
        }

        /// <summary>
        /// Override
        /// </summary>
        public override String SiteMgrRegKeyPath
        {
            get { return SITEMGR_REG_KEY_PATH; }
        }

        /// <summary>
        /// Override
        /// </summary>
        public override String SiteMgrTypeName
        {
            get { return SITEMGR_TYPE_NAME; }
        }
    }
}
