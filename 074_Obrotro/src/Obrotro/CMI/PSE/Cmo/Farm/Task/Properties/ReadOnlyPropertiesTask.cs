/*
 * Single-instance task for read-only farm properties, typed on FarmPropertyReadOnlyModel, with its
 * name and description looked up in the property control resources.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class ReadOnlyPropertiesTask : ReadOnlyPropertiesTaskBase<FarmPropertyReadOnlyModel>
    {
        /// <summary>
        /// Created when the type is initialized, so Instance needs no null check.
        /// </summary>
        private static ReadOnlyPropertiesTask s_instance = new ReadOnlyPropertiesTask();

        private ReadOnlyPropertiesTask() : base(PSESubsystem.PropertyControl, "$ReadOnlyPropertiesTaskName", "$ReadOnlyPropertiesTaskDesc")
        {
        }

        public static ReadOnlyPropertiesTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
