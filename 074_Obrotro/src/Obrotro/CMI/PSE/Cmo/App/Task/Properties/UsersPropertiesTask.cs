/*
 * Opens the application property sheet at the users page, with the model and pages inherited from
 * AllPropertiesTask. Besides the starting page it sets the expand flags and the properties menu
 * location, and Instance builds the single task lazily.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.App.Task.Properties
{
    public sealed class UsersPropertiesTask : AllPropertiesTask
    {
        private UsersPropertiesTask()
            : base(
                PSESubsystem.PublishedApps,
                "$UsersPropertiesTaskName",
                "$UsersPropertiesTaskDesc")
        {
            // Chooses the page shown when the sheet opens.
            StartingPageID = PropertyPages.UsersPage.Id;
            ExpandedPages = ExpandPropertyPages.ped_ExpandRightSideOnly
                             | ExpandPropertyPages.ped_ExpandLeftSideOnly;
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.PublishedApps, "$PropertiesMenuName");
        }


        private static UsersPropertiesTask s_instance = null;
        /// <summary>
        /// Created on first request and returned unchanged afterwards.
        /// </summary>
        public static UsersPropertiesTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new UsersPropertiesTask();
                }
                return s_instance;
            }
        }
    }
}
