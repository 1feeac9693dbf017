/*
 * Provides the admin read-only properties task as a singleton, created eagerly by the static
 * field, binding AdminPropertyReadOnlyModel to the admins resource subsystem and its name and
 * description keys.
 */
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Admin.Task
{
    public sealed class ReadOnlyPropertiesTask : ReadOnlyPropertiesTaskBase<AdminPropertyReadOnlyModel>
    {
        static ReadOnlyPropertiesTask s_instance = new ReadOnlyPropertiesTask();

        ReadOnlyPropertiesTask()
            : base(PSESubsystem.AdminsFolder, "$ReadOnlyPropertiesTaskName", "$ReadOnlyPropertiesTaskDesc")
        { }

        public static ReadOnlyPropertiesTask Instance { get { return s_instance; } }
    }
}
