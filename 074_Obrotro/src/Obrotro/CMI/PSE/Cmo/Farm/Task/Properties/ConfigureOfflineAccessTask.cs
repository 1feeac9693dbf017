/*
 * Provides the single task that opens the farm properties at OfflineUsersPage, with the property
 * pages expanded, and lists it under the localized properties menu name.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    public sealed class ConfigureOfflineAccessTask : FarmPropertyTaskBase
    {
        //Singleton -- created here due to dependency order between the task objects and the resources
        private static ConfigureOfflineAccessTask s_instance;

        private ConfigureOfflineAccessTask()
            : base(
                   "$ConfigureOfflineAccessTaskName",
                   "$ConfigureOfflineAccessTaskDesc")
        {
            StartingPageID = OfflineUsersPage.Id;
            ExpandedPages = ExpandPropertyPages.XKITALL;            
            // The menu name is looked up in the Cmc subsystem's resources.
            MenuLocationLocalisedName = ServiceManager.Services.ResString.Get(
                PSESubsystem.Cmc, "$PropertiesMenuName");
        }

        /// <summary>
        /// Created on first read and reused after that; the private constructor stops other code
        /// from making a second instance.
        /// </summary>
        public static ConfigureOfflineAccessTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ConfigureOfflineAccessTask();
                }
                return s_instance;
            }
        }
    }
}
