/*
 * Single-instance farm property task that opens the farm properties on the server-default license
 * server page. It sets NoPageTreeView and NoTabControl and appears under the localized properties
 * menu name.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class LicenseServerTask : FarmPropertyTaskBase
    {
        private static LicenseServerTask s_instance;

        private LicenseServerTask() : base("$LicenseServerTaskName", "$LicenseServerTaskDesc")
        {
            base.StartingPageID = "PSE:ServerDefault:LicenseServer";
            base.ExpandedPages = ExpandPropertyPages.NoPageTreeView | ExpandPropertyPages.NoTabControl;
            base.MenuLocationLocalisedName = Services.ResString.Get(PSESubsystem.PropertyControl, "$PropertiesMenuName");
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static LicenseServerTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LicenseServerTask();
                }
                return s_instance;
            }
        }
    }
}
