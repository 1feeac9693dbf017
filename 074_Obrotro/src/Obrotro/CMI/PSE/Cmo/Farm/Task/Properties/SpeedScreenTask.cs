/*
 * Single-instance farm property task that opens the farm properties on the server-default
 * SpeedScreen page. It sets NoPageTreeView and NoTabControl and appears under the localized
 * properties menu name.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class SpeedScreenTask : FarmPropertyTaskBase
    {
        private static SpeedScreenTask s_instance;

        private SpeedScreenTask() : base("$SpeedScreenPropertiesTaskTitle", "$SpeedScreenPropertiesTaskDesc")
        {
            base.StartingPageID = "PSE:ServerDefault:SpeedScreen";
            base.ExpandedPages = ExpandPropertyPages.NoPageTreeView | ExpandPropertyPages.NoTabControl;
            base.MenuLocationLocalisedName = Services.ResString.Get(PSESubsystem.PropertyControl, "$PropertiesMenuName");
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static SpeedScreenTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SpeedScreenTask();
                }
                return s_instance;
            }
        }
    }
}
