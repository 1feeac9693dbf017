/*
 * Farm property task that opens the property sheet at the server default HDX 3D page. Callers
 * reach it through one lazily created instance.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    public sealed class HDX3DTask : FarmPropertyTaskBase
    {
        private static HDX3DTask s_instance;

        private HDX3DTask()
            : base("$HDX3DPropertiesTaskTitle", "$HDX3DPropertiesTaskDesc")
        {
            // This string is the id that ServerDefaultHDX3DCategoryPage registers, so the two must
            // be changed together.
            this.StartingPageID = "PSE:ServerDefault:HDX3D";
            // All HDX pages use the bottom 5 property pages
            this.ExpandedPages = ExpandPropertyPages.ObrotroCustomReservedPage5;
            this.MenuLocationLocalisedName = ResString.Get(PSESubsystem.Resources, "$PropertiesMenuName");
        }

        public static HDX3DTask Instance
        {
            // Created on the first read and reused after that.
            get { return s_instance ?? (s_instance = new HDX3DTask()); }
        }
    }
}
