using System;

using Obrotro.WI.Configuration;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// The 4.2 implementation for local site manager
    /// </summary>
    public class LocalSiteManager42 : LocalSiteManager
    {
        private static String SITEMGR_REG_KEY_PATH = @"SOFTWARE\Obrotro\Web Interface\4.2";
        private static String SITEMGR_TYPE_NAME = "com.obrotro.wi.install42.SiteMgr";
        /// <summary>
        /// Binary name overridden here, which the 4.0 manager does not do.
        /// </summary>
        private String SITEMGR_BINARY_NAME = "sitemgr42.exe";

        public LocalSiteManager42() : base() {}

        /// <summary>
        /// 4.2
        /// </summary>
        public override IVersion Version
        {
            get
            {
                return new WIVersion("4.2.0.0");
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

        /// <summary>
        /// Override
        /// </summary>
        public override String SiteMgrBinaryName
        {
            get { return SITEMGR_BINARY_NAME; }
        }
    }
}
