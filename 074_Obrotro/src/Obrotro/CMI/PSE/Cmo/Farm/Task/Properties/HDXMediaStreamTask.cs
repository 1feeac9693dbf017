/*
 * Farm property task that opens the property sheet at the server default HDX MediaStream page,
 * with its menu name taken from the Resources subsystem. Callers reach it through one lazily
 * created instance.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    public sealed class HDXMediaStreamTask : FarmPropertyTaskBase
    {
        private static HDXMediaStreamTask s_instance;

        private HDXMediaStreamTask()
            : base("$HDXMediaStreamPropertiesTaskTitle", "$HDXMediaStreamPropertiesTaskDesc")
        {
            // This string is the id that ServerDefaultHDXMediaStreamCategoryPage registers, so the
            // two must be changed together.
            this.StartingPageID = "PSE:ServerDefault:HDXMediaStream";
            // All HDX pages use the bottom 5 property pages
            this.ExpandedPages = ExpandPropertyPages.ObrotroCustomReservedPage5;
            this.MenuLocationLocalisedName = ResString.Get(PSESubsystem.Resources, "$PropertiesMenuName");
        }

        public static HDXMediaStreamTask Instance
        {
            // Created on the first read and reused after that.
            get { return s_instance ?? (s_instance = new HDXMediaStreamTask()); }
        }
    }
}
