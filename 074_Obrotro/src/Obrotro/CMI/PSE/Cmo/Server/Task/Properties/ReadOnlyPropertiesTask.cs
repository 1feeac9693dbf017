/*
 * Task that shows a server's read-only properties. The generic base is given
 * ServerPropertyReadOnlyModel as its model type and COMMONPROPS resource keys for the name and
 * description. The single instance is created when the class is initialized, so Instance never
 * returns null.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    public sealed class ReadOnlyPropertiesTask : ReadOnlyPropertiesTaskBase<ServerPropertyReadOnlyModel>
    {
        #region private data members

        private static ReadOnlyPropertiesTask s_instance = new ReadOnlyPropertiesTask();

        #endregion


        #region private constructors

        private ReadOnlyPropertiesTask() :
            base(PSESubsystem.COMMONPROPS, "$ReadOnlyPropertiesTaskName", "$ReadOnlyPropertiesTaskDesc")
        {
        }
        #endregion


        #region public members

        public static ReadOnlyPropertiesTask Instance
        {
            get
            {
                return s_instance;
            }
        }
        #endregion
    }
}
