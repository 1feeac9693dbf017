/*
 * Defines the single farm object type and the identifier that names a farm. The static field
 * builds the type eagerly, and its constructor registers, in a fixed order, every task the farm
 * node offers.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.Task;
using Obrotro.CMI.PSE.Cmo.Farm.Task.Properties;
using Obrotro.CMI.PSE.Cmo.Farm.View;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    public sealed class FarmCmoType : CmoTypeBase
    {
        /// <summary>
        /// Initialised when the class is first used, so the task list is complete before any caller
        /// reads Instance.
        /// </summary>
        private static FarmCmoType s_instance = new FarmCmoType();

        private FarmCmoType() : base(typeof(FarmCmo), CmoTypeName.FARM, "$FarmCmoType", true)
        {
            AddTask(SessionsViewTask.Instance);
            AddTask(OfflineSessionsViewTask.Instance);
            AddTask(PublishAppTask.Instance);
            AddTask(AllPropertiesTask.Instance);
            AddTask(ConfigureOfflineAccessTask.Instance);
            AddTask(ConfigurationLogPropertyTask.Instance);
            AddTask(LicenseServerTask.Instance);
            AddTask(MemoryAndCPUTask.Instance);
            AddTask(SpeedScreenTask.Instance);
            AddTask(VirtualIPTask.Instance);
            // NewAdminTask and AutoRefreshTask take this type as an argument; the other tasks are
            // shared Instance properties.
            AddTask(NewAdminTask.Instance(this));
            AddTask(SetPermissionsTask.Instance);
            AddTask(UpdateFileTypesTask.Instance);
            AddTask(FtaViewTask.Instance);
            AddTask(ReadOnlyPropertiesTask.Instance);
            AddTask(ClearConfigurationLogTask.Instance);
            AddTask(OfflineUsersViewTask.Instance);
            
            AddTask(AutoRefreshTask.Instance(this, IsACommonTask.Yes));
        }

        public static FarmCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    public class FarmCmoIdentifier : CmoIdentifier
    {
        /// <summary>
        /// A null cmo produces an identifier with a null name instead of throwing.
        /// </summary>
        public FarmCmoIdentifier(FarmCmo cmo)
            : base(CmoTypeName.FARM, (cmo == null) ? null : cmo.Name)
        {
        }

        public FarmCmoIdentifier(string farmName)
            : base(CmoTypeName.FARM, farmName)
        {
        }

        /// <summary>
        /// Returns the same suffix for every farm identifier.
        /// </summary>
        public override string UniqueSuffix
        {
            get { return ""; }
        }
    }
}
