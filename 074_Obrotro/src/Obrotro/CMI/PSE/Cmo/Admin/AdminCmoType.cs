/*
 * Defines the admin CMO type descriptor as a singleton built during type initialisation,
 * registering five tasks that the type offers.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Admin.Task;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    public sealed class AdminCmoType : CmoTypeBase
    {
        static AdminCmoType s_instance = new AdminCmoType();

        private AdminCmoType()
            : base(typeof(AdminCmo), CmoTypeName.PSADMIN, PSESubsystem.Administrator, "$CmoType", false)
        {
            AddTask(AdminPropertiesTask.Instance);
            AddTask(DeleteTask.Instance);
            // Two distinct instances of EnableDisableTask are registered, one through each static
            // accessor.
            AddTask(EnableDisableTask.InstanceEnable);
            AddTask(EnableDisableTask.InstanceDisable);
            AddTask(ReadOnlyPropertiesTask.Instance);
        }

        public static AdminCmoType Instance { get { return s_instance; } }
    }
}
