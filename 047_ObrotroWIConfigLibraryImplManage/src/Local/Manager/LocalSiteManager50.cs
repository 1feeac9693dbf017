using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    /// <summary>
    /// Behaves exactly like the 4.6 manager. BootstrapData checks for this 5.0 version to read the
    /// authentication point.
    /// </summary>
    public class LocalSiteManager50 : LocalSiteManager46
    {
        public LocalSiteManager50()
            : base()
        {
        }

        public override Obrotro.WI.Configuration.IVersion Version
        {
            get
            {
                return new WIVersion("5.0.0.0");
            }
        }
    }
}
