/*
 * Multi-select task under the reboot options menu that turns off scheduled reboots on each
 * selected server that has them on. The changed servers are saved together in one batch through a
 * CpsSdk ServerCollection. The class is a singleton reached through Instance.
 */
#region Using directives


using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Server;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Server.View
{
    public class DisableRebootTask : BasicTaskBase
    {
        #region Singleton Instance

        public static DisableRebootTask Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Created during type initialisation; the constructor is private, so this is the only
        /// instance.
        /// </summary>
        private static DisableRebootTask s_instance = new DisableRebootTask();

        #endregion

        #region Contruction

        private DisableRebootTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, "$DisableRebootTaskName", "$DisableRebootTaskDesc", string.Empty)
        {
            MenuLocationLocalisedName = ResString.Get(
                    PSESubsystem.Administrator, "$RebootOptionsMenu");
        }

        #endregion


        #region BasicTaskBase Overrides

        protected override void ExecuteTask(ActivateContext context)
        {
            // Collects only the servers whose flag is changed, so they can be saved in one call.
            Obrotro.CpsSdk.ServerCollection updateRebootList = new ServerCollection();
            ServerCmo server;

            foreach (ICmo cmo in context.Cmos)
            {
                // Every selected item is assumed to be a ServerCmo; anything else throws
                // InvalidCastException before anything is saved.
                server = (ServerCmo)cmo;
                // Servers that already have reboots off are skipped. For example, with three
                // servers selected and one already off, two are changed and saved.
                if (server.CpsServer.Reboot.RebootsEnabled)
                {
                    server.CpsServer.Reboot.RebootsEnabled = false;
                    //By appending to the batch, we guarantee rejection if the calltime
                    // changes during execution.
                    updateRebootList.Add(server.CpsServer);
                }
            }
            // If nothing changed, for instance because every selected server already had reboots
            // off, Save is not called at all.
            if (updateRebootList.Count > 0)
            {
                updateRebootList.Save();
            }
        }

        #endregion
    }
}
