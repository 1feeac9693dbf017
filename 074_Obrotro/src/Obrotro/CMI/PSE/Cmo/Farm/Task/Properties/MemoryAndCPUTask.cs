/*
 * Single-instance farm property task that opens the farm properties on the server-default memory
 * and CPU page. It sets NoPageTreeView and NoTabControl and uses the properties menu name.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class MemoryAndCPUTask : FarmPropertyTaskBase
    {
        private static MemoryAndCPUTask s_instance;

        private MemoryAndCPUTask() : base("$MemoryAndCPUCategoryTitle", "$MemoryAndCPUCategoryDesc")
        {
            base.StartingPageID = "PSE:ServerDefault:MemoryAndCPU";
            base.ExpandedPages = ExpandPropertyPages.NoPageTreeView | ExpandPropertyPages.NoTabControl;
            base.MenuLocationLocalisedName = Services.ResString.Get(PSESubsystem.PropertyControl, "$PropertiesMenuName");
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static MemoryAndCPUTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new MemoryAndCPUTask();
                }
                return s_instance;
            }
        }
    }
}
