namespace Obrotro.CMI.PSE.Cmo.Administrators
{
    using System.Linq;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Cmo.Administrators.Task;
    using Obrotro.CMI.PSE.Cmo.Farm.View;
    using Obrotro.CMI.PSE.Cmo.Farm.Task;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Utils;
    using Obrotro.CpsSdk;

    /// <summary>
    /// Defines the Administrators CMO type.
    /// </summary>
    [SortWithCollections]
    public sealed class AdministratorsCmoType : CmoTypeBase
    {
        /// <summary>
        /// Stores this instance.
        /// </summary>
        private static AdministratorsCmoType s_instance = new AdministratorsCmoType();

        /// <summary>
        /// Prevents a default instance of the <see cref="AdministratorsCmoType" /> class from being created.
        /// </summary>
        private AdministratorsCmoType()
            : base(typeof(AdministratorsCmo), CmoTypeName.ADMINISTRATORS, PSESubsystem.ADMIN, "$ListAdmins", false)
        {
            // Add the new administrator task.
            this.AddTask(NewAdminTask.Instance(this));

            // Add the permissions task.
            this.AddTask(PermissionsTask.Instance);

            // Add the view task.
            this.AddTask(AdminsViewTask.Instance);
        }

        /// <summary>
        /// Gets an instance of the administrators type.
        /// </summary>
        /// <value>The instance.</value>
        public static AdministratorsCmoType Instance
        {
            // The single instance is built by the static field initializer. Its constructor adds
            // tasks without explicit priorities, so call order sets them: new administrator 7991,
            // permissions 7961, view 7931. Reordering those calls reorders the priorities.
            get { return s_instance; }
        }
    }
}
