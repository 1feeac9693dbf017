using Obrotro.CMI.PSE.Cmo.Admin.Task;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.CommonUI.Tasks.Folders;

namespace Obrotro.CMI.PSE.Cmo.AppFolder
{
    /// <summary>
    /// AppFolder specific CMO type.
    /// </summary>
    public sealed class AppFolderCmoType : BaseClasses.CmoTypeBase
    {
        /// <summary>
        /// AppFolderCmoType constructor.
        /// </summary>
        private AppFolderCmoType() : base(typeof(AppFolderCmo), BaseClasses.CmoTypeName.APPFOLDER, "$AppFolderCmoType", true)
        {            
            // Add tasks here
            // Common tasks (unless it requires to run in the specific order as in Admin cmo type)
            AddTask(PublishTask.Instance);
            // Folder tasks are fetched per CMO type, so this type gets its own instances, separate
            // from other folder types.
            AddTask(CreateFolderTask.Instance(this));

            // Task specific actions
            AddTask(MoveTask.Instance(this));
            AddTask(DeleteFolderTask.Instance(this));
            AddTask(ObjectPermissionsTask.Instance(this));
			AddTask(XmlImportAppsTask.Instance);
        }

        /// <summary>
        /// Gets singleton App folder cmo type instance.
        /// </summary>
        public static AppFolderCmoType Instance { get { return s_instance; } }
        /// <summary>
        /// The static initializer runs the private constructor once, on first use of the type.
        /// AppFolderCmo's constructor reads Instance, so the type and its tasks exist before any
        /// folder is built.
        /// </summary>
        private static AppFolderCmoType s_instance = new AppFolderCmoType();
    }
}
