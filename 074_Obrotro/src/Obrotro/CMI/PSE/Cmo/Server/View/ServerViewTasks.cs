/*
 * Two singleton tasks that can act on several selected servers at once: one disables logons and
 * one enables them, each with its own confirmation text. Each task changes only the servers whose
 * current state differs, collects them in one ServerCollection and saves them together; nothing is
 * saved when no server changed.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CpsSdk;

namespace Obrotro.CMI.PSE.Cmo.Server.View
{
    public class DisableLogonTask : BasicTaskBase
    {
        private DisableLogonTask()
            :base(IsMultiSelectable.Yes, IsACommonTask.No, "$DisableLogon", "$DisableLogonDesc", "$ConfirmDisableLogon")
        {
        }

        public static DisableLogonTask Instance
        {
            get { return s_instance; }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            ServerCollection cpsServers = new ServerCollection();
            // Every selected CMO is cast to ServerCmo, so a selection holding any other CMO type
            // throws InvalidCastException.
            foreach (ServerCmo cmo in context.Cmos)
            {
                if (cmo.CpsServer.Cps.LogonsEnabled)
                {
                    cmo.CpsServer.Cps.LogonsEnabled = false;                    
                    cpsServers.Add(cmo.CpsServer);
                }
            }

            // Save is skipped when nothing changed, for example when every selected server already
            // had logons disabled.
            if ( cpsServers.Count > 0 )
            {
                cpsServers.Save();
            }
        }

        static private DisableLogonTask s_instance = new DisableLogonTask();
    }

    public class EnableLogonTask : BasicTaskBase
    {
        private EnableLogonTask()
            :base(IsMultiSelectable.Yes, IsACommonTask.No, "$EnableLogon", "$EnableLogonDesc", "$ConfirmEnableLogon")
        {
        }

        public static EnableLogonTask Instance
        {
            get { return s_instance; }
        }


        protected override void ExecuteTask(ActivateContext context)
        {
            ServerCollection cpsServers = new ServerCollection();
            foreach (ServerCmo cmo in context.Cmos)
            {
                // Only servers whose logons are currently disabled are changed and queued for the
                // single Save below.
                if (!cmo.CpsServer.Cps.LogonsEnabled)
                {
                    cmo.CpsServer.Cps.LogonsEnabled = true;                    
                    cpsServers.Add(cmo.CpsServer);
                }
            }
            if ( cpsServers.Count > 0 )
            {
                cpsServers.Save();
            }
        }

        static private EnableLogonTask s_instance = new EnableLogonTask();
    }
}
