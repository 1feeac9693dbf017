/*
 * Opens the application property sheet starting at the server bindings page, inheriting the data
 * model and page manager from AllPropertiesTask. It sets the expand flags and the properties menu
 * location, and it keeps one lazily created instance.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.App.Task.Properties
{
    public sealed class ServerBindingsPropertiesTask : AllPropertiesTask
    {
        private ServerBindingsPropertiesTask()
            : base(
                PSESubsystem.PublishedApps,
                "$ServersPropertiesTaskName",
                "$ServersPropertiesTaskDesc")
        {
            // Selects which page the inherited sheet shows first.
            StartingPageID = PropertyPages.ServerBindingsPage.Id;
            ExpandedPages = ExpandPropertyPages.ped_ExpandRightSideOnly
                             | ExpandPropertyPages.ped_ExpandLeftSideOnly;
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.PublishedApps, "$PropertiesMenuName");
        }


        private static ServerBindingsPropertiesTask s_instance = null;
        /// <summary>
        /// The first call builds the instance, and every later call gets that same object.
        /// </summary>
        public static ServerBindingsPropertiesTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ServerBindingsPropertiesTask();
                }
                return s_instance;
            }
        }
    }
}
