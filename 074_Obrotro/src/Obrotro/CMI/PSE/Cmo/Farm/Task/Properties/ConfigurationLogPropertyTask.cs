/*
 * Single-instance farm property task that opens the farm properties on the configuration log page,
 * listed under the localized properties menu name. ExpandedPages is None here, while the
 * server-default tasks nearby set NoPageTreeView and NoTabControl.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class ConfigurationLogPropertyTask : FarmPropertyTaskBase
    {
        private static ConfigurationLogPropertyTask s_instance;

        private ConfigurationLogPropertyTask() : base("$ConfigurationLogPropertyTaskName", "$ConfigurationLogPropertyTaskTaskDesc")
        {
            base.ExpandedPages = ExpandPropertyPages.None;
            base.StartingPageID = "PSE:FarmWide:ConfigurationLog";
            base.MenuLocationLocalisedName = Services.ResString.Get(PSESubsystem.PropertyControl, "$PropertiesMenuName");
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static ConfigurationLogPropertyTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ConfigurationLogPropertyTask();
                }
                return s_instance;
            }
        }
    }
}
