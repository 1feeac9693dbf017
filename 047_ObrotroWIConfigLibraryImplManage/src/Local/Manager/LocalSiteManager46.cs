using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// Only the version is overridden. All other behaviour comes from HotfixAwareLocalSiteManager.
    /// </summary>
    public class LocalSiteManager46 : HotfixAwareLocalSiteManager
    {
        public LocalSiteManager46()
            : base()
        {
        }

        public override Obrotro.WI.Configuration.IVersion Version
        {
            get
            {
                return new WIVersion("4.6.0.0");
            }
        }
    }
}
