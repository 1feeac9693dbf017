/*
 * Defines the one shared task that opens the farm property dialog on the virtual IP page, with the
 * dialog's own pages and the MMC tabs expanded and the task listed under the localised Properties
 * menu name. Model and page creation come from FarmPropertyTaskBase, so only the starting page and
 * display settings are set here.
 */
#region Using


using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

using Obrotro.CMI.PSE.Resources;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    /// <summary>
    /// Farm virtual IP property page task.
    /// </summary>
    public sealed class VirtualIPTask : FarmPropertyTaskBase
    {
        /// <summary>
        /// Created on the first read of Instance and then reused, so every caller shares one task
        /// and its settings.
        /// </summary>
        private static VirtualIPTask s_instance;

        /// <summary>
        /// Private, so Instance is the only way to get the task.
        /// </summary>
        private VirtualIPTask()
            : base("$VirtualIpTaskTitle", "$VirtualIpTaskDesc")
        {
            // Selects the page the dialog shows first when this task opens it.
            this.StartingPageID = "PSE:VIP";
            // Both flags are combined, so the dialog's pages and the MMC tabs are both expanded.
            this.ExpandedPages = Obrotro.CMI.CmiInterface.ExpandPropertyPages.MyForm | Obrotro.CMI.CmiInterface.ExpandPropertyPages.MmcTabs;
            this.MenuLocationLocalisedName = ResString.Get(PSESubsystem.LIS, "$PropertiesMenuName");
        }

        public static VirtualIPTask Instance
        {
            get
            {
                // Construction happens only once, on the first call.
                if (s_instance == null)
                {
                    s_instance = new VirtualIPTask();
                }
                return s_instance;
            }
        }
    }
}
