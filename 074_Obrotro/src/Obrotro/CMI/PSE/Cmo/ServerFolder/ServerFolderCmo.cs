/*
 * Represents a server folder in a farm's folder tree, wrapping a CPS ServerFolder or, when none
 * exists, a name with a fake UID from the farm. Child servers and subfolders are registered both
 * in this folder's sets and in the farm-wide sets, and removed from both, so the two stay in step.
 * The class decides which tasks show, based on busy state and admin permissions. Moves are saved
 * in batches of ten on a WaitableThreadPool, with a ServerException captured in a shared field and
 * rethrown once all saves finish. Copies save servers in one call on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.ServerFolder
{
    /// <summary>
    /// Summary description for ServerFolderCmo.
    /// </summary>
    [Serializable]
    public class ServerFolderCmo : FolderCmoBase<Obrotro.CpsSdk.Server, Obrotro.CpsSdk.ServerFolder>
    {
        #region Members

        /// <summary>
        /// Reset at the start of MoveCmosWorker, written by failing pool work items, and rethrown
        /// after the pool wait. When several saves fail, only one exception is kept.
        /// </summary>
        private ServerException objsMovedExc;
        #endregion Members

        #region Factory Methods

        /// <summary>
        /// Used to create the root of the folder hierarchy, since it is the only one that requires
        /// using taking info from discovery node. The rest of the folders will use the constructor
        /// and initialize, since we will get the cps object from CPS API.
        /// </summary>
        /// <param name="discoveryNode"></param>
        /// <returns></returns>
        public static ServerFolderCmo CreateRootFolder(FarmCmo farm, DiscoveryNode discoveryNode)
        {
            // Only the discovery node is checked; farm is passed through unchecked.
            if (discoveryNode == null)
            {
                throw new ArgumentNullException("discoveryNode");
            }

            // The root has no parent; the discovery node's CPS object must be a ServerFolder,
            // otherwise the cast throws.
            ServerFolderCmo folder = new ServerFolderCmo(farm, null, (CpsSdk.ServerFolder)discoveryNode.CpsObject);
            // The discovery name is used only when the CPS folder is null; otherwise Initialize
            // takes the name from CPS.
            folder.Initialize(discoveryNode.Name);
            return folder;
        }

        /// <summary>
        /// Builds a folder from caller-supplied parts; passing a null serverFolder gives a named
        /// folder with a fake UID.
        /// </summary>
        internal static ServerFolderCmo CreateTestFolder(FarmCmo farm, ServerFolderCmo parentFolder,
                                                         string folderName, CpsSdk.ServerFolder serverFolder)
        {
            ServerFolderCmo folder = new ServerFolderCmo(farm, parentFolder, serverFolder);
            folder.Initialize(folderName);
            return folder;
        }
        #endregion // Factory Methods

        #region CMO Constructors

        /// <summary>
        /// Server folder CMO constructor.  It takes a CPS Server Folder object and uses its information
        /// to build the CMO.
        /// </summary>
        /// <param name="parentFolder">Parent folder.</param>
        /// <param name="serverFolder">The underlying ServerFolder object that this CMO wraps.</param>
        private ServerFolderCmo(FarmCmo farm, ServerFolderCmo parentFolder, CpsSdk.ServerFolder serverFolder) 
            : base(farm, parentFolder, serverFolder, ServerFolderCmoType.Instance)
        {
            // The typed sets created here are what the ServerFolders and Servers properties cast
            // back to.
            SubFolderSet = new ServerFolderSet();
            ChildSet = new ServerSet();
            // Without a CPS folder, the permissions fall back to a default AdminPermissions.
            if (CpsFolder != null)
            {
                Permissions = new AdminPermissions(CpsFolder.TaskPermissions);
            }
            else
            {
                Permissions = new AdminPermissions();
            }
        }

        /// <summary>
        /// Must run after construction, as every factory path here does. A CPS folder supplies the
        /// name and UID; otherwise the backup name is used and the farm issues the next fake UID.
        /// </summary>
        protected virtual void Initialize(string backupFolderName)
        {
            if (CpsFolder != null)
            {
                FolderName = CpsFolder.Name;
                UID = CpsFolder.Uid;
            }
            else
            {
                FolderName = backupFolderName;
                UID = Farm.GetNextFakeUID();
            }
        }
        #endregion // CMO Constructors

        #region CmoBase Overrides

        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier is built on each access.
            get { return new ServerFolderCmoIdentifier(this); }
        }

        [CmiDetailColumn(0, 120, "$ServerFolderName")]
        public override string Name
        {
            get { return LocalizedFolderName; }
        }

        #endregion // CmoBase Overrides

        #region IFolderCmo Overrides
        #region Properties

        public ServerFolderSet ServerFolders
        {
            get { return SubFolderSet as ServerFolderSet; }
        }

        public ServerSet Servers
        {
            get { return ChildSet as ServerSet; }
        }

        #endregion // Properties

        #region FolderCmoBase Overrides

        protected override string LocalizedRootFolderName
        {
            get { return ResString.GetGlobal("$RootServersFolder"); }
        }

        internal override MetaFrameCOM.MetaFrameObjectType MfcomFolderType
        {
            get { return MetaFrameCOM.MetaFrameObjectType.MetaFrameSrvFolder; }
        }

        protected override AdminTask ManageChildrenPermission
        {
            get { return AdminTask.ManageServers; }
        }

        /// <summary>
        /// The new server is added both to this folder and to the farm-wide server set; DeleteChild
        /// removes it from both.
        /// </summary>
        protected override IFolderChild CreateChild(CpsSdk.Server child)
        {
            ServerCmo newServerCmo = ServerCmo.Create(this, child);
            Servers.Add(newServerCmo);
            this.Farm.Servers.Add(newServerCmo);
            return newServerCmo;
        }

        /// <summary>
        /// The subfolder gets this folder as parent and is registered in this folder's and the
        /// farm's folder sets.
        /// </summary>
        protected override IFolderCmo CreateSubfolder(CpsSdk.ServerFolder subfolder)
        {
            ServerFolderCmo newFolder =
                new ServerFolderCmo(this.Farm, this, subfolder);
            newFolder.Initialize(subfolder.Name);
            ServerFolders.Add(newFolder);
            this.Farm.ServerFolders.Add(newFolder);
            return newFolder;
        }

        protected override void DeleteChild(CmoIdentifier childId)
        {
            Servers.Remove(childId);
            this.Farm.Servers.Remove(childId);
        }

        /// <summary>
        /// Detaches this folder from the old parent and adds it to the new one, unless a folder
        /// with the same UID is already there, which avoids duplicates on repeated calls.
        /// </summary>
        protected override void UpdateParent(IFolderCmo currentParentFolder, IFolderCmo newParenFolder)
        {
            ServerFolderCmo oldParentFolderCmo = (ServerFolderCmo)currentParentFolder;
            ServerFolderCmo newParentFolderCmo = (ServerFolderCmo)newParenFolder;

            if (oldParentFolderCmo != null)
            {
                oldParentFolderCmo.ServerFolders.Remove(this);
            }
            if (newParentFolderCmo != null && !newParentFolderCmo.ServerFolders.Contains(UID))
            {
                newParentFolderCmo.ServerFolders.Add(this);
            }
        }

        protected override void DeleteSubfolder(CmoIdentifier subfolderId)
        {
            ServerFolders.Remove(subfolderId);
            this.Farm.ServerFolders.Remove(subfolderId);
        }

        /// <summary>
        /// The task rules are kept in ShouldIncludeTask so that they can also be called internally.
        /// </summary>
        protected override bool IncludeTask(TaskBase task)
        {
            return ShouldIncludeTask(task);
        }

        #endregion // FolderCmoBase Overrides
        #endregion // IFolderCmo Overrides

        #region Utilities

        /// <summary>
        /// Ascertains whether or not the input task should
        /// be added to this CMO based on the current status
        /// of the CMO's management state and available
        /// administrator privileges.
        /// </summary>
        /// <param name="task">
        /// The task to check.
        /// </param>
        /// <returns>
        /// True if the task should be added to the CMO.
        /// False otherwise.
        /// </returns>
        internal bool ShouldIncludeTask(TaskBase task)
        {
            // A busy folder offers no tasks at all, whatever the permissions.
            if (IsBusy)
            {
                return false;
            }
            else if (task is ServerFolder.View.SessionsViewTask)
            {
                return HasPermission(AdminTask.QueryServers);
            }
            else if (task is ServerFolder.Task.AddServersTask)
            {
                return HasPermission(AdminTask.ManageServers);
            }
            else if (task is Session.Task.AutoRefreshTask)
            {
                // This is a Detail view task
                return HasPermission(AdminTask.QueryServers);
            }
            else
            {
                return base.IncludeTask(task);
            }
        }

        /// <summary>
        /// Queues the save of one batch on the pool; a ServerException is stored rather than
        /// thrown, so MoveCmosWorker can rethrow it on its own thread after Wait.
        /// </summary>
        private void MoveCmosSave(ISaveable coll, Obrotro.CMI.PSE.Core.Classes.WaitableThreadPool wtp)
        {
            wtp.QueueUserWorkItem(
                delegate(object arg)
                {
                    // Cannot allow exceptions to be thrown from a UserWorkItem, at least not to the host.
                    try
                    {
                        coll.Save();
                    }
                    catch (Obrotro.CpsSdk.Exceptions.ServerException cpse)
                    {
                        objsMovedExc = cpse;
                    }
                } );
        }

        private void MoveCollection(ServerCollection servers, Obrotro.CMI.PSE.Core.Classes.WaitableThreadPool wtp)
        {
            // Empty batches are skipped, so the final calls in MoveCmosWorker can be made
            // unconditionally.
            if (servers.Count > 0)
            {
                foreach (CpsSdk.Server server in servers)
                {
                    // Reparents each item in memory first; the change reaches CPS only through the
                    // queued Save.
                    server.ParentFolderTypedKey = CpsFolder.TypedKey;
                }
                MoveCmosSave(servers, wtp);
            }
        }

        private void MoveCollection(ServerFolderCollection folders, Obrotro.CMI.PSE.Core.Classes.WaitableThreadPool wtp)
        {
            if (folders.Count > 0)
            {
                foreach (CpsSdk.ServerFolder folder in folders)
                {
                    folder.ParentFolderTypedKey = CpsFolder.TypedKey;
                }
                MoveCmosSave(folders, wtp);
            }
        }

        #endregion // Utilities

        #region CmiInterface Overrides

        /// <summary>
        /// Splits the items into server and folder batches of at most ten and saves each batch in
        /// parallel. Example: 23 servers produce batches of 10 and 10, queued as soon as they fill,
        /// and a last batch of 3 queued after the loop. Items that are neither servers nor folders
        /// are skipped.
        /// </summary>
        public override void MoveCmosWorker(ICollection cmos)
        {
            if (cmos == null)
            {
                throw new ArgumentNullException("cmos");
            }
            int sizeMultiCpsMove = 10;
            objsMovedExc = null;
            WaitableThreadPool threadPool = new WaitableThreadPool();
            ServerCollection serversToMove = new ServerCollection();
            ServerFolderCollection foldersToMove = new ServerFolderCollection();
            int count = 0;
            foreach (ICmo cmoToMove in cmos)
            {
                ServerCmo serverCmoToMove = cmoToMove as ServerCmo;
                if (serverCmoToMove != null)
                {
                    serversToMove.Add(serverCmoToMove.CpsServer);
                    count++;
                    if (serversToMove.Count >= sizeMultiCpsMove)
                    {
                        MoveCollection(serversToMove, threadPool);
                        // A fresh collection is required because the queued save still holds a
                        // reference to the batch just handed off.
                        serversToMove = new ServerCollection();
                    }
                }
                else
                {
                    ServerFolderCmo serverFolderCmoToMove = cmoToMove as ServerFolderCmo;
                    if (serverFolderCmoToMove != null)
                    {
                        foldersToMove.Add(serverFolderCmoToMove.CpsFolder);
                        count++;
                    }
                    // This check runs for every non-server item, but it only triggers when the
                    // folder batch has reached ten.
                    if (foldersToMove.Count >= sizeMultiCpsMove)
                    {
                        MoveCollection(foldersToMove, threadPool);
                        foldersToMove = new ServerFolderCollection();
                    }
                }
            }
            // Queues whatever partial batches remain after the loop.
            MoveCollection(serversToMove, threadPool);
            MoveCollection(foldersToMove, threadPool);
            // Blocks until every queued save has finished, so objsMovedExc is final when it is
            // checked below.
            threadPool.Wait();

            // Throw the first exception found.
            if (objsMovedExc != null)
            {
                throw objsMovedExc;
            }
        }

        /// <summary>
        /// Servers are collected, reparented to this folder and saved together in one call on this
        /// thread, and a failure propagates. Folders are copied one at a time through CopyTo.
        /// </summary>
        public override void CopyCmos(ICollection cmos)
        {
            ServerCollection col = new ServerCollection();
            foreach (ICmo cmoToCopy in cmos)
            {
                ServerCmo serverCmoToCopy = cmoToCopy as ServerCmo;
                if (serverCmoToCopy != null)
                {
                    col.Add(serverCmoToCopy.CpsServer);
                }
                else
                {
                    ServerFolderCmo serverFolderCmoToCopy = cmoToCopy as ServerFolderCmo;
                    if (serverFolderCmoToCopy != null)
                    {
                        serverFolderCmoToCopy.CopyTo(this);
                    }
                }
            }
            foreach (CpsSdk.Server serv in col)
            {
                serv.ParentFolderTypedKey = CpsFolder.TypedKey;
            }
            if (col.Count > 0)
            {
                col.Save();   
            }
        }


        /// <summary>
        /// Optionally reloads the CPS folder first. A changed DN means the folder has moved, so
        /// false is returned and the name is left as it was; otherwise the name is refreshed. Any
        /// exception is logged and also gives false.
        /// </summary>
        public override bool Refresh(bool refreshCpsSdk)
        {
            try
            {
                if (refreshCpsSdk)
                {
                    CpsFolder.Refresh();
                }
                if (!FolderDN.Equals(CpsFolder.DN))
                {
                    // We've moved in someway, shape, or form, we'll update later
                    return false;
                }
                else
                {
                    FolderName = CpsFolder.Name;
                }
            }
            catch (Exception ex)
            {
                Services.Exception.DumpException(ex);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return and the exception path, so the
                // task list always reflects the latest state.
                UpdateTasks();
            }

            // There weren't any exceptions, so return true
            return true;
        }

        #endregion CmiInterface Overrides
    }
}
