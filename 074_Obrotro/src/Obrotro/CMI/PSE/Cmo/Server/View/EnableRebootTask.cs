/*
 * Multi-select task under the reboot options menu that turns on scheduled reboots on each selected
 * server that has them off. The changed servers are saved together in one batch through a CpsSdk
 * ServerCollection. The class is a singleton reached through Instance and mirrors
 * DisableRebootTask apart from the flag value.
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
    public class EnableRebootTask : BasicTaskBase
    {
        #region Singleton Instance

        public static EnableRebootTask Instance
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
        private static EnableRebootTask s_instance = new EnableRebootTask();

        #endregion

        #region Contruction

        private EnableRebootTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, "$EnableRebootTaskName", "$EnableRebootTaskDesc", string.Empty)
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
                // Servers that already have reboots on are skipped. For example, with four servers
                // selected and three already on, only one is changed and saved.
                if (false == server.CpsServer.Reboot.RebootsEnabled)
                {
                    server.CpsServer.Reboot.RebootsEnabled = true;
                    //By appending to the batch, we guarantee rejection if the calltime
                    // changes during execution.
                    updateRebootList.Add(server.CpsServer);
                }
            }
            // If nothing changed, for instance because every selected server already had reboots
            // on, Save is not called at all.
            if (updateRebootList.Count > 0)
            {
                updateRebootList.Save();
            }
        }

        #endregion
    }
}
