namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using Permissions;
    using Tasks.MonitoringProfileFolder;

    /// <summary>
    /// DCsoType for MonitoringProfileFolder CMOs.
    /// </summary>
    /// <remarks>
    /// This class is a singleton.
    /// </remarks>
    /// <document>Development\DWCmiExtension\DWCmoType_Development.doc</document>
    public class MonitoringProfileFolderCmoType : BaseTypes.CmoTypeBase
    {
        /// <summary>
        /// Private constructor to initialise array.
        /// </summary>
        private MonitoringProfileFolderCmoType() : base(typeof(MonitoringProfileFolderCmo), "MONITORING_PROFILE_FOLDER", "$MonitoringProfileFolderTitle", true)
        {
            AddTask(NewMpTask.Instance);
            AddTask(NewMpfTask.Instance);
            AddTask(DeleteMpfTask.Instance);
            AddTask(MoveMpfTask.Instance);
            AddTask(PermissionsMpfTask.Instance);
        }

        /// <summary>
        /// The instance of this cbotype.
        /// </summary>
        private static MonitoringProfileFolderCmoType s_instance = null;

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static MonitoringProfileFolderCmoType Instance
        {
            get
            {
                if (s_instance == null) 
                {
                    s_instance = new MonitoringProfileFolderCmoType();
                }
                return s_instance;
            }
        }

        private static IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeViewMonProfiles, 
            DWPermissions.MFPrivilegeEditMonProfiles
            );

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions;
            }
        }
    }
}
