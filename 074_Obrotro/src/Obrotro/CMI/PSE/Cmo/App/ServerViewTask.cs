/*
 * For each queried application, adds every server it is bound to as a matching object in the view.
 * When a binding has no concrete server object, a transient one is built from the application's
 * farm and the binding's CPS server record. The search stops as soon as the context answers
 * EndSearch. The task is a single shared instance, created on first read of Instance.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// Implementation class for view of servers that host a given application.
    /// </summary>
    public class ServerViewTask : ViewTaskBase
    {
        /// <summary>
        /// Set on first access to Instance and reused afterwards; the private constructor leaves
        /// Instance as the only way to obtain the task.
        /// </summary>
        private static ServerViewTask s_instance;

        private ServerViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, "$ServerTaskName", "$ServerTaskDesc")
        {
        }

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            uint nErrorCode = 0;

            foreach (AppCmo appCmo in context.QueryCmos)
            {
                foreach (AppServerBinding appServerBinding in appCmo.ServerBindings)
                {
                    CmoBase serverCmo = appServerBinding.ServerCmo;

                    // If the concrete server CMO is missing, use the CPS object to create a transient CMO.
                    if (serverCmo == null)
                    {
                        serverCmo = TransientServerCmo.Create(appCmo.Farm, appServerBinding.CpsServer);
                    }

                    // An EndSearch reply ends both loops at once and is passed back, so later
                    // bindings and applications are not added.
                    if (context.AddMatchingCmo(serverCmo) == SearchStatus.EndSearch)
                    {
                        return SearchStatus.EndSearch;
                    }
                }
            }

            if (nErrorCode > 0)
            {
                Services.Message.ShowError(context.Extension, "$TaskErrorMessage");
            }

            return SearchStatus.Success;
        }

        /// <summary>
        /// Returns the sever view task.
        /// </summary>
        public static ServerViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ServerViewTask();
                }

                return s_instance;
            }
        }
    }
}
