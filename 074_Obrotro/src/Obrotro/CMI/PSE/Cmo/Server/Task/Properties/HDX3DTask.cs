/*
 * Server property task that opens the property sheet at HDX3DCategoryPage, with its menu name
 * resolved in the Server subsystem. One instance is created lazily and shared.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    public sealed class HDX3DTask : ServerPropertyTaskBase
    {
        private static HDX3DTask s_instance;

        private HDX3DTask()
            : base("$HDX3DCategoryTitle", "$HDX3DCategoryDesc")
        {
            // The id, PSE:HDX3D, is read from the category page class itself, so the task and the
            // page always agree.
            this.StartingPageID = PropertyPages.HDX3DCategoryPage.Id;
            // All HDX pages use the bottom 5 property pages
            this.ExpandedPages = ExpandPropertyPages.ObrotroCustomReservedPage5;
            this.MenuLocationLocalisedName = ResString.Get(PSESubsystem.Server, "$PropertiesMenuName");
        }

        public static HDX3DTask Instance
        {
            // Created on the first read and reused after that.
            get { return s_instance ?? (s_instance = new HDX3DTask()); }
        }
    }
}
