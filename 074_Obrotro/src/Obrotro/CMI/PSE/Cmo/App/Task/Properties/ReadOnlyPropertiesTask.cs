/*
 * Singleton task that shows read-only application properties through the generic base, using
 * AppDataReadOnlyModel as its model.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.Task.Properties
{
    public sealed class ReadOnlyPropertiesTask : ReadOnlyPropertiesTaskBase<AppDataReadOnlyModel>
    {
        /// <summary>
        /// Built during type initialisation; the private constructor keeps this the only instance.
        /// </summary>
        static ReadOnlyPropertiesTask s_instance = new ReadOnlyPropertiesTask();

        ReadOnlyPropertiesTask()
            : base(PSESubsystem.Application, "$ReadOnlyPropertiesTaskName", "$ReadOnlyPropertiesTaskDesc")
        { }

        public static ReadOnlyPropertiesTask Instance { get { return s_instance; } }
    }
}
