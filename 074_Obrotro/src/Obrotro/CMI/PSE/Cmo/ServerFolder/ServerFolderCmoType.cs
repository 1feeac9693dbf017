/*
 * Singleton CMO type for server folders that registers, once, the set of tasks offered on them;
 * ServerFolderCmo.ShouldIncludeTask then filters these per folder.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Tasks.Folders;
using Obrotro.CMI.PSE.Cmo.ServerFolder.View;
using Obrotro.CMI.PSE.Cmo.ServerFolder.Task;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Cmo.Admin.Task;

namespace Obrotro.CMI.PSE.Cmo.ServerFolder
{
    /// <summary>
    /// This class represents the CMO type for server folders.
    /// </summary>
    public sealed class ServerFolderCmoType : CmoTypeBase
    {
        #region Members

        /// <summary>
        /// Created at type initialization, so the task registration in the constructor happens
        /// exactly once.
        /// </summary>
        private static ServerFolderCmoType s_instance = new ServerFolderCmoType();

        #endregion // Members

        #region Constructor

        /// <summary>
        /// SessionsViewTask here resolves to the ServerFolder.View version, the same type that
        /// ShouldIncludeTask checks. The trailing true argument is passed to the base unexplained.
        /// </summary>
        private ServerFolderCmoType()
            : base(typeof(ServerFolderCmo), CmoTypeName.SERVERFOLDER, "$ServerFolderCmoType", true)
        {
            // Add all the tasks that can be performed on Server Folder.
            AddTask(SessionsViewTask.Instance);
            AddTask(CreateFolderTask.Instance(this));
            AddTask(DeleteFolderTask.Instance(this));
            AddTask(MoveTask.Instance(this));
            AddTask(AddServersTask.Instance);
            AddTask(AutoRefreshTask.Instance(this, IsACommonTask.No));
            AddTask(ObjectPermissionsTask.Instance(this));
        }

        #endregion // Constructor

        #region Singleton Instance Property

        public static ServerFolderCmoType Instance
        {
            get { return s_instance; }
        }

        #endregion // Singleton Instance Property

    } //__class
} //__namespace
