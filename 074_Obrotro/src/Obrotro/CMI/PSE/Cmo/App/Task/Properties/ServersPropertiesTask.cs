/*
 * Singleton properties task for applications that opens the full property sheet at the servers
 * page and is created on first access.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using CustomTypes = Obrotro.CMI.PSE.Cmo.App.CustomTypes;

namespace Obrotro.CMI.PSE.Cmo.App.Task.Properties
{
    public sealed class ServersPropertiesTask : AllPropertiesTask
    {
        private static ServersPropertiesTask s_instance;

        private ServersPropertiesTask()
            : base(PSESubsystem.Application, "$ServersPropertiesTaskName", "$ServersPropertiesTaskDesc")
        {
            // The sheet opens on the servers page instead of its default first page.
            StartingPageID = ServersPage.Id;
            ExpandedPages = ExpandPropertyPages.NewPagesAndExistingSheet;
            // This places the task under the Application properties menu, whose name is resolved
            // once here.
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.Application, "$PropertiesMenuName");
        }

        public static ServersPropertiesTask Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ServersPropertiesTask();
                return s_instance;
            }
        }
    }
}
