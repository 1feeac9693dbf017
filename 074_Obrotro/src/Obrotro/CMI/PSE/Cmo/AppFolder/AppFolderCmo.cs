using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MetaFrameCOM;
using Obrotro.CpsSdk;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Admin.Task;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.AppFolder
{
    /// <summary>
    /// App folder CMO.
    /// </summary>
    [Serializable]
    public class AppFolderCmo : FolderCmoBase<Obrotro.CpsSdk.App, Obrotro.CpsSdk.AppFolder>, IBackgroundLoader
    {
        #region Constructor and initializers

        /// <summary>
        /// Create new and valid root folder which does not come from discovery. This is necessary because we need the root folder
        /// in many places where a discover node is not available.  Such places include parsing the given credentials to a
        /// farm to assest that we can log on to the farm as well as the object model testing.
        /// Side effect: RootFolderName should not be dependent on culture since we use this method to create a folder when culture doesn't set yet.
        /// </summary>
        /// <param name="farm">Parent farm.</param>
        /// <param name="discoveryNode">Discovery node</param>
        /// <returns>Newly created root AppFolder, null if failed to create one.</returns>
        internal static AppFolderCmo CreateRootFolder(FarmCmo farm, DiscoveryNode discoveryNode)
        {
            // Only discoveryNode is checked here; farm is passed on unchecked.
            if (discoveryNode == null)
            {
                throw new ArgumentNullException("discoveryNode");
            }
            // The root has no parent. The cast throws InvalidCastException if the discovery node's
            // CPS object is not an AppFolder.
            AppFolderCmo appFolderCmo = new AppFolderCmo(farm, null, (Obrotro.CpsSdk.AppFolder) discoveryNode.CpsObject);
            // Initialize runs after the constructor has returned, so overrides see a fully built
            // object. If the CPS folder is null, the name falls back to the discovery node name.
            appFolderCmo.Initialize(discoveryNode.Name);
            return appFolderCmo;
        }

        /// <summary>
        /// Create new AppFolder for testing purposes
        /// </summary>
        /// /// <param name="farm">Parent farm.</param>
        /// <param name="parentFolder">Parent folder. Null if root loader.</param>
        /// <param name="folderName">AppFolder name.</param>
        /// <param name="cpsAppFolder">CPS folder</param>
        /// <returns>Test AppFolder Cmo</returns>
        internal static AppFolderCmo CreateTestFolder(FarmCmo farm, AppFolderCmo parentFolder, string folderName, Obrotro.CpsSdk.AppFolder cpsAppFolder)
        {
            // parentFolder and cpsAppFolder may be null. With a null CPS folder, folderName
            // becomes the name and the farm supplies a fake UID.
            AppFolderCmo appFolderCmo = new AppFolderCmo(farm, parentFolder, cpsAppFolder);
            appFolderCmo.Initialize(folderName);
            return appFolderCmo;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="farm">Parent farm.</param>
        /// <param name="parentFolder">Parent folder. Null if root loader.</param>
        /// <param name="cpsAppFolder">CPS appfolder object</param>
        private AppFolderCmo(FarmCmo farm, AppFolderCmo parentFolder, Obrotro.CpsSdk.AppFolder cpsAppFolder) : base(farm, parentFolder, cpsAppFolder, AppFolderCmoType.Instance) 
        {
            // These must be an AppFolderSet and an AppSet, because AppFolders and Apps cast them
            // back to those types.
            SubFolderSet = new AppFolderSet();
            ChildSet = new AppSet();

            if (CpsFolder != null)
            {
                // Note:  We have to use TaskPermission here and NOT ManagePermissions because
                //        the latter ends up *removing* permissions, which nobody ever wants.
                Permissions = new AdminPermissions(CpsFolder.TaskPermissions);
            }
            else
            {
                Permissions = new AdminPermissions();
            }
        }

        /// <summary>
        /// Basic initialization for App folder CMO
        /// </summary>
        /// <param name="backupFolderName">Backup name if we do not have valid CPS folder</param>
        protected virtual void Initialize(string backupFolderName)
        {
            // Folder name (first look for BROWSER object, if not use backup name)
            if (CpsFolder != null)
            {
                FolderName = CpsFolder.Name;

                // UID needs to match this UID (should be done in CPS SDK now)
                this.UID = CpsFolder.Uid;
            }
            else
            {
                FolderName = backupFolderName;

                // Need farm-unique fake UID so that the GOID will not collide with anything
                this.UID = Farm.GetNextFakeUID();
            }
        }

        #endregion

        /// <summary>
        /// App folder name.
        /// </summary>
        [CmiDetailColumn(0, 120, "$AppFolderName")]
        public override string Name { get { return LocalizedFolderName; } }

        /// <summary>
        /// overriden get self identifier
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            get
            {
                return new AppFolderCmoIdentifier(this);
            }
        }
        
        /// <summary>
        /// Gets AppFolder in the folder.
        /// </summary>
        public AppFolderSet AppFolders { get { return (AppFolderSet)SubFolderSet; } }

        /// <summary>
        /// Gets Apps in the folder.
        /// </summary>
        public AppSet Apps { get { return (AppSet)ChildSet; } }

        /// <summary>
        /// Gets localized root folder name.
        /// </summary>
        protected override string LocalizedRootFolderName { get { return Services.ResString.GetGlobal("$RootApplicationsFolder"); } }

        /// <summary>
        /// Gets MF COM folder type.
        /// </summary>
        internal override MetaFrameObjectType MfcomFolderType { get { return MetaFrameObjectType.Application; } }

        /// <summary>
        /// Gets manage child permission.
        /// </summary>
        protected override Obrotro.CpsSdk.Common.AdminTask ManageChildrenPermission { get { return AdminTask.ApplicationManageApplications; } }

        #region Workhorse methods

        /// <summary>
        /// AppFolder specific code to create and initialize a new Apps in this folder.
        /// </summary>
        /// <param name="child">Clear new App cpsObject from discovery</param>
        /// <returns>Newly created Apps.</returns>
        protected override IFolderChild CreateChild(Obrotro.CpsSdk.App child)
        {
		    // Only want to enumerate PSE managed apps - this explicitly filters out other applications
		    // like MFCOM and SAG (although SAG will hopfully be overhauled in the future)
		    if(child.ProtocolTypes.Contains(AppProtocolTypes.Terminal))
		    {
			    // Returning null means no CMO is created and nothing is added to Apps or
			    // Farm.Apps.
			    return null;
		    }
		
			// Create new AppCmo
			AppCmo appCmo = AppCmo.Create(this, child);
            // Note:  Parent cmo already added into the farm detail! (farm.AppFolders.Add)
            Apps.Add(appCmo);
            // Each app is held both in this folder's Apps and in Farm.Apps. DeleteChild removes it
            // from both, so the two lists stay in step.
            Farm.Apps.Add(appCmo);
            // Detail columns are refreshed whenever Farm.Apps changes, here and in DeleteChild.
            Farm.UpdateDetailColumnsV2();
            return appCmo;
        }

        /// <summary>
        /// AppFolder specific code to create and initialize a new sub AppFolders in this folder.
        /// </summary>
        /// <param name="subfolder">AppFolder cpsobject</param>
        /// <returns>Newly created AppFolder.</returns>
        protected override IFolderCmo CreateSubfolder(Obrotro.CpsSdk.AppFolder subfolder)
        {
            // Note:  Parent cmo already added into the farm detail! (farm.AppFolders.Add)
            AppFolderCmo appFolderCmo = new AppFolderCmo(Farm, this, subfolder);
            // Initialize runs before Add so the UID is set when the folder is stored. Folder sets
            // are looked up by UID, as UpdateParent shows.
            appFolderCmo.Initialize(subfolder.Name);
            AppFolders.Add(appFolderCmo);
            // Mirrored by DeleteSubfolder, which removes the folder from both sets.
            Farm.AppFolders.Add(appFolderCmo);
            return appFolderCmo;
        }

        /// <summary>
        /// Remove a App from local cache.
        /// </summary>
        /// <param name="childId">Child CMO identifier.</param>
        protected override void DeleteChild(CmoIdentifier childId)
        {
            // Removes the app from both lists that CreateChild added it to.
            Apps.Remove(childId);
            Farm.Apps.Remove(childId);
            Farm.UpdateDetailColumnsV2();
        }

        /// <summary>
        /// Remove a AppFolder from local cache.
        /// </summary>
        /// <param name="subfolderId">Subfolder CMO identifier.</param>
        protected override void DeleteSubfolder(CmoIdentifier subfolderId)
        {
            AppFolders.Remove(subfolderId);
            Farm.AppFolders.Remove(subfolderId);
        }

        /// <summary>
        /// Updates the parent for the folder based on the new parent Folder
        /// </summary>
        /// <param name="currentParentFolder">Current Parent Folder</param>
        /// <param name="newParenFolder">New Parent Folder - could be null</param>
        protected override void UpdateParent(IFolderCmo currentParentFolder, IFolderCmo newParenFolder)
        {
            // A null parent casts to null and is handled below. A folder that is not an
            // AppFolderCmo throws InvalidCastException.
            AppFolderCmo oldParentAppGroupFolderCmo = (AppFolderCmo)currentParentFolder;
            AppFolderCmo newParentAppGroupFolderCmo = (AppFolderCmo)newParenFolder;

            // If old parent isn't null then remove the move folder from the old parent
            if (oldParentAppGroupFolderCmo != null)
            {
                // The folder is removed from the old parent before it is added to the new one.
                oldParentAppGroupFolderCmo.AppFolders.Remove(this);
            }

            //if the new parent isn't null then add the folder to the new parent folder
            //only if the folder isn't already there.
            if (newParentAppGroupFolderCmo != null && !newParentAppGroupFolderCmo.AppFolders.Contains(this.UID))
            {
                // The UID check stops the same folder from being added twice to the new parent.
                newParentAppGroupFolderCmo.AppFolders.Add(this);
            }
        }

        /// <summary>
        /// Get specific tasks for App folder which are not currently part of built-in task list (e.g. tasks from presentation layer).
        /// </summary>
        /// <returns>List of task</returns>
        protected override bool IncludeTask(TaskBase task)
        {
            // Delegates to ShouldIncludeTask.
            return ShouldIncludeTask(task);
        }
        
        /// <summary>
        /// Get specific tasks for App folder which are not currently part of built-in task list (e.g. tasks from presentation layer).
        /// </summary>
        /// <returns>List of task</returns>
        internal bool ShouldIncludeTask(TaskBase task)
        {
            // If a background thread is running, don't allow the user to execute tasks
            if (IsBusy)
            {
                // While background work runs, every task is hidden, including publish and import.
                return false;
            }

            if (task is Task.PublishTask)
            {
                return IncludePublishTask();
            }

            if (task is Task.XmlImportAppsTask)
            {
                return IncludeImportAppsTask();
            }

            // Tasks with no folder-specific rule fall back to the base rule.
            return base.IncludeTask(task);
        }

        /// <summary>
        /// Decide if Import App task should be included in folder tasks.
        /// </summary>
        /// <returns>True to include, false otherwise.</returns>
        private bool IncludeImportAppsTask()
        {
            // Admin must have some kind of host resource management permission
            return HasPermission(AdminTask.ApplicationManageApplications);
        }

        /// <summary>
        /// Decide if launch task should be included in action menu.
        /// </summary>
        /// <returns>True to include, false otherwise.</returns>
        private bool IncludePublishTask()
        {
            // Admin must have some kind of host resource management permission
            return HasPermission(AdminTask.ApplicationManageApplications);
        }

        #endregion

        #region IWorkerCmo Members

        /// <summary>
        /// Workhorse for the move task.  Takes a collection of all the CMO's a user has selected to move.  You can assume that all the CMO's are
        /// from the same folder.  This information is derived from the CMO type (e.g., CPS server object) and are or can be obtained.
        /// </summary>
        /// <remarks>
        /// This method may require a long execution period
        /// depending on the number of CMOs being moved.
        /// As a result, you should not directly call this method,
        /// even if the action method is not marked Asynchronous, as this would cause the program to lock up until
        /// the method call finished.
        /// Instead, you should use a wrapper class to call the method asynchronously, then
        /// wait for the method to finish.</remarks>
        /// <param name="cmos"> The cmos. </param>
        public override void MoveCmosWorker(ICollection cmos)
        {
            // A null collection throws. An empty one makes no CPS calls.
            if (cmos == null)
            {
                throw new ArgumentNullException("cmos");
            }
                            
            var cpsApps = new AppCollection();
		    var cpsFolders = new AppFolderCollection();
             
            // Bucket the Apps and AppFolders so that we do delegated save 
            foreach (ICmo cmo in cmos)
            {
                // Sort by type
                var appCmo = cmo as AppCmo;
                // Items that are neither AppCmo nor AppFolderCmo are ignored.
                if(appCmo != null)
                {
                    cpsApps.Add(appCmo.CpsApp);
                    continue;
                }

                // Handle AppFolders similarly
                var appFolderCmo = cmo as AppFolderCmo;
                if(appFolderCmo != null)
                {
                    cpsFolders.Add(appFolderCmo.CpsFolder);
                }
            }

            // Update all App parents
            foreach (Obrotro.CpsSdk.App cpsApp in cpsApps)
            {
                // Parents are set on every object before any Save, so each kind goes to CPS as one
                // batch. Apps are saved before folders. If the app save throws, the folder parents
                // are changed only in memory.
                cpsApp.ParentFolderTypedKey = CpsFolder.TypedKey;
            }

            // Update all AppFolder parents
            foreach (Obrotro.CpsSdk.AppFolder cpsFolder in cpsFolders)
            {
                cpsFolder.ParentFolderTypedKey = CpsFolder.TypedKey;
            }

            // Execute all the Apps in same query
            if(cpsApps.Count > 0)
            {
                // The Count checks skip the Save call on an empty collection.
                cpsApps.Save();
            }

            // Execute all the AppFolders in same query
            if(cpsFolders.Count > 0)
            {
                cpsFolders.Save();
            }
        }

        /// <summary>
        /// Workhorse for the copy task.
        /// Takes a collection of all the CMO's a user has selected to copy.
        /// You can assume that all the CMO's are from the same folder.
        /// This information is derived from the CMO type (e.g., CPS server object) and are or can be obtained.  
        /// 
        /// Most implementations will call CopyTo(ICmo destinationCmo) on the child CMO (all the CMOs contained in this folder).	
        /// </summary>
        /// <remarks>
        /// This method may require a long execution period
        /// depending on the number of CMOs being copied.
        /// As a result, you should not directly call this method,
        /// even if the action method is not marked Asynchronous, as this would cause the program to lock up until
        /// the method call finished.
        /// Instead, you should use a wrapper class to call the method asynchronously, then
        /// wait for the method to finish.</remarks>
        /// <param name="cmos"> The cmos. </param>
        public override void CopyCmos(ICollection cmos)
        {
            if (cmos == null)
            {
                throw new ArgumentNullException("cmos");
            }

            // Folders are copied at once on the calling thread through CopyTo. Apps are gathered
            // and copied afterwards on the background worker.
            CollectionOfICmo apps = new CollectionOfICmo();
            foreach (ICmo cmo in cmos)
            {
                AppCmo appCmo = cmo as AppCmo;
                if (appCmo != null)
                {
                    // Copy apps later en masse
                    apps.Add(appCmo);
                }
                else
                {
                    AppFolderCmo appFolderCmo = cmo as AppFolderCmo;
                    if(appFolderCmo != null)
                    {
                        appFolderCmo.CopyTo(this);
                    }
                }
            }

            // Background worker
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                // Cancellation is off, so once started the copy runs through every app.
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += delegate(object sender, DoWorkEventArgs e)
                                {
                                    this.CopyCmosWorker(apps);
                                };

                // Launch progress worker
                ProgressWorkerLauncher.LaunchProgressWorker(worker, null, Services.ResString.GetGlobal("$CopyingObjectsText"), 
                    Services.ResString.GetGlobal("$CopyingObjectsTitle"), PopupHandlerFactory.CreateInstance(this.Farm.Extension));
            }
        }

        /// <summary>
        /// Copy application collection into new AppCmo's.
        /// </summary>
        /// <param name="apps">Collection of <see cref="Obrotro.CMI.PSE.Cmo.App.AppCmo"/></param>
        private void CopyCmosWorker(CollectionOfICmo apps)
        {
            foreach (var cmo in apps)
            {
                // CopyCmos puts only AppCmo items into apps, so this cast matches what was added.
                AppCmo sourceCmo = (AppCmo) cmo;

                // Make sure CPS app is all loaded first
                sourceCmo.FillOutAllData();

                // A new app in this folder, still without a real UID, receives the copied data.
                AppCmo destCmo = AppCmo.Create(this, FarmCmo.UnitializedUID);
                sourceCmo.CopyTo(destCmo, false);

                // Mark non default data as dirty so that we save it
                destCmo.MarkNonDefaultDirty();

                // Create a uniquely named duplicate
                destCmo.AppName = CreateUniqueName(destCmo.AppName, 256);
                // The name is made unique only after CopyTo, which would otherwise overwrite it.
                // The copied browser name is cleared rather than kept from the source.
                destCmo.BrowserName = null;
                // Each app is saved on its own, so a failure part way leaves the earlier copies
                // saved.
                destCmo.Save(AppDataModelMode.Publishing);
            }
        }
        #endregion

        #region IWorkerCmo Members

        /// <summary>
        /// Workhorse for the refresh task.
        /// </summary>
        /// <remarks>This method may require a long execution period
        /// depending on the number of CMOs being refreshed.
        /// As a result, you should not directly call this method,
        /// even if the action method is not marked Asynchronous, as this would cause the program to lock up until
        /// the method call finished.
        /// Instead, you should use a wrapper class to call the method asynchronously, then
        /// wait for the method to finish.</remarks>
        /// <param name="refreshCpsSdk">True to refresh cps sdk, false otherwise.</param>
        public override bool Refresh(bool refreshCpsSdk)
        {
            // UpdateTasks runs in finally on every path, including the exception path.
            try
            {
                if (refreshCpsSdk)
                {
                    // The CPS folder is reloaded only when asked. Otherwise the cached CPS data is
                    // compared.
                    CpsFolder.Refresh();
                }

                // Check to see if folder moved and if so, then need to go to higher power
                if (!FolderDN.Equals(CpsFolder.DN))
                {
                    // A DN change returns false, and the folder name is not updated.
                    return false;
                }

                // Update folder name
                FolderName = CpsFolder.Name;

                // In refresh mode, we are done
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false rather than thrown.
                Services.Exception.DumpException(ex);
                return false;
            }
            finally
            {
                // Update all tasks
                UpdateTasks();
            }
        }

        #endregion
    }
}
