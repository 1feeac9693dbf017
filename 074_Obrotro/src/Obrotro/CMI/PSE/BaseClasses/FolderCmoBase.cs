using System;
using System.Collections;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.ComponentModel;
using System.Globalization;
using System.Text;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.CommonUI.Tasks.Folders;
using Obrotro.CMI.PSE.Cmo.Admin.Task;
using Obrotro.CMI.PSE.Cmo.Alert;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Base;
using MetaFrameCOM;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// This is the base class for any CMOs relating to folders
    /// Application Group and Application folders will derive from these
    /// </summary>
    [Serializable]
    public abstract partial class FolderCmoBase<T, U> : CmoBase, IFolderCmo
        where T : KeyedObject
        where U : KeyedObject
    {
        /// <summary>
        /// Contains list of characters that we don't allow folder names to contain.
        /// </summary>
        private String InvalidTokens = @"\/;:#.*?=<>|[]'()""";

        /// <summary>
        /// General (sub) constructor that calls back into CmoBase
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="parentFolder"></param>
        /// <param name="subfolder"></param>
        protected FolderCmoBase(FarmCmo farm, FolderCmoBase<T, U> parentFolder, U cpsFolder, CmoTypeBase parentFolderType)
            : base(farm, parentFolderType)
        {
            // Set before SetParentFolder, which may rebuild DNs from these. SetParentFolder is
            // used instead of the ParentFolder setter so that construction never calls
            // UpdateParent.
            m_cpsFolder = cpsFolder;
            ParentFolderType = parentFolderType;
            
            this.SetParentFolder(parentFolder);
        }

        /// <summary>
        /// MdcSubFolder
        /// </summary>
        public U CpsFolder
        {
            get { return m_cpsFolder; }
        }

        /// <summary>
        /// Folders that are child folders to this folder
        /// </summary>
        protected ICmoCollection SubFolderSet
        {
            get { return m_subFolderSet; }
            set { m_subFolderSet = value; }
        }

        /// <summary>
        /// Children that are child published applications to this folder
        /// </summary>
        protected ICmoCollection ChildSet
        {
            get { return m_childSet; }
            set { m_childSet = value; }
        }

        /// <summary>
        /// Enumerates the subfolders of this folder.
        /// </summary>
        public IEnumerable SubFolders
        {
            get { return SubFolderSet; }
        }

        /// <summary>
        /// Enumerates the children of this folder.
        /// </summary>
        public IEnumerable Children
        {
            get { return ChildSet; }
        }

        /// <summary>
        /// Loads background data, optionally for all children and subfolders.
        /// Children that fail to load are marked unreachable.
        /// </summary>
        /// <param name="recursively"></param>
        /// <returns></returns>
        public virtual bool LoadBackgroundData(bool recursively)
        {
            // A non-recursive call loads nothing here and always succeeds. Child failures mark the
            // child unreachable instead of failing this folder.
            if (recursively)
            {
                foreach (IFolderChild child in Children)
                {
                    // Every child must implement IBackgroundLoader, or the cast throws.
                    if (!child.LoadBackgroundData(true))
                        UnreachableAlertCmo.MarkUnreachable(child);
                }
                foreach (FolderCmoBase<T, U> subfolder in SubFolders)
                {
                    if (!subfolder.LoadBackgroundData(true))
                        UnreachableAlertCmo.MarkUnreachable(subfolder);
                }
            }
            return true;
        }

        /// <summary>
        /// Create Child of a specific type
        /// </summary>
        /// <param name="child"></param>
        protected abstract IFolderChild CreateChild(T child);

        /// <summary>
        /// Create Child folder of a specific type
        /// </summary>
        /// <param name="subfolder"></param>
        protected abstract IFolderCmo CreateSubfolder(U subfolder);

        /// <summary>
        /// Delete Child of a specific type
        /// </summary>
        /// <param name="childId"></param>
        protected abstract void DeleteChild(CmoIdentifier childId);

        /// <summary>
        /// Delete Child folder of specific type
        /// </summary>
        /// <param name="subfolderId"></param>
        protected abstract void DeleteSubfolder(CmoIdentifier subfolderId);

        /// <summary>
        /// Permission required to manage the children of this folder.
        /// </summary>
        protected abstract AdminTask ManageChildrenPermission { get; }

        /// <summary>
        /// The MFCOM object type of this folder.
        /// </summary>
        internal abstract MetaFrameObjectType MfcomFolderType { get; }

        /// <summary>
        /// Perform low-level folder refresh
        /// </summary>
        /// <returns></returns>
        public abstract bool Refresh(bool refreshCpsSdk);

        /// <summary>
        /// Most derived class must provide this method to move Cmo's into a folder.
        /// OnPaste() stripped out non-moveable cmos and then calls this method with the list whose members are
        /// assured to be of the correct Cmo type AND come from the correct farm.
        /// </summary>
        /// <param name="cmos"></param>
        public abstract void MoveCmosWorker(ICollection cmos);

        /// <summary>
        /// Most derived class must provide this method to copy Cmo's into a folder.
        /// OnPaste() stripped out non-moveable cmos and then calls this method with the list whose members are
        /// assured to be of the correct Cmo type AND come from the correct farm.
        /// </summary>
        /// <param name="cmos"></param>
        public abstract void CopyCmos(ICollection cmos);

        /// <summary>
        /// Add new subfolder or child to folder's Cmo dictionaries
        /// ChildId can be a hybrid ID, but the child will be an App CMO
        /// And they are entered into the dictionary as such
        /// </summary>
        /// <param name="childId"></param>
        public CmoBase AddChild(CmoIdentifier id)
        {
            if (id == null) throw new ArgumentNullException("id");

            // First we have to figure out what type of Cmo we need to make 
            // based on the ID, then make it.
            long childId = ((CmoBaseIdentifier)id).UID;
            CmoBase newCmo = null;

            // An id whose type equals this folder's own type is treated as a subfolder. Enum.Parse
            // throws if CboType.Name is not a CmoTypeName member.
            if (id.Type == (CmoTypeName)Enum.Parse(typeof(CmoTypeName), CboType.Name))
            {
                // This is a folder shortcut
                if (this.SubFolderSet.Contains(childId))
                    return this.SubFolderSet.GetCmoBase(childId);

                TypedKey<U> key = new TypedKey<U>(childId);
                U cpsSubfolder = Farm.CpsConnection.GetObject<U>(key);
                // A folder object is a Cmo and has a UID
                newCmo = CreateSubfolder(cpsSubfolder) as CmoBase;
            }
            else
            {
                // This is a normal Cmo.
                if (this.ChildSet.Contains(childId))
                    return this.ChildSet.GetCmoBase(childId);

                TypedKey<T> key = new TypedKey<T>(childId);
                T cpsChild = Farm.CpsConnection.GetObject<T>(key);
                // A folder object is a Cmo and has a UID
                newCmo = CreateChild(cpsChild) as CmoBase;
            }

            // The factory result may not be a CmoBase, in which case null is returned. Loading is
            // non-recursive.
            IBackgroundLoader bgNewCmo = newCmo as IBackgroundLoader;
            if (bgNewCmo != null)
                bgNewCmo.LoadBackgroundData(false);

            return newCmo;
        }

        /// <summary>
        /// Deletes the child identified by the id.
        /// </summary>
        /// <param name="id"></param>
        public void RemoveChild(CmoIdentifier id)
        {
            if (id == null) throw new ArgumentNullException("id");

            // Ids found in neither set are ignored silently.
            if (id.Type == (CmoTypeName)Enum.Parse(typeof(CmoTypeName), CboType.Name))
            {
                // Folder
                if (this.SubFolderSet.Contains(id))
                    DeleteSubfolder(id);
            }
            else
            {
                // Child
                if (this.ChildSet.Contains(id))
                    DeleteChild(id);
            }
        }

        /// <summary>
        /// Create a copy of ourself as a child of another folder and copy our 
        /// permissions to that other folder.
        /// </summary>
        /// <param name="newParent">the folder into which we should copy ourselves</param>
        protected void CopyTo(IFolderCmo newParent)
        {
            if (newParent == null) throw new ArgumentNullException("newParent");

            using (MfcomClient.ComMgr comMgr = new MfcomClient.ComMgr())
            {
                // The new parent computes a name unique among its own contents, capped at 255
                // characters.
                IMetaFrameFolder6 folderAdapter = Farm.ComFactory.GetFolderCom(comMgr, newParent.UID);
                String newName = newParent.CreateUniqueName(FolderName, 255);
                // create the clone
                folderAdapter.CreateSubFolder(newName);
                // copy permission from us to new clone
                CopyPermissionsTo(newParent.FolderDN + "/" + newName);
            }
        }

        /// <summary>
        /// Copy the permissions for me to another folder.
        /// </summary>
        /// <param name="otherFolderDN"></param>
        public void CopyPermissionsTo(String otherFolderDN)
        {
            using (MfcomClient.ComMgr comMgr = new MfcomClient.ComMgr())
            {
                IMetaFrameFolder6 newFolderAdapter = Farm.ComFactory.GetFolderCom(comMgr, otherFolderDN, MfcomFolderType);
                IMetaFramePrivileges4 privs = null;
                // Each administrator of this folder gets the same privileges on the target, looked
                // up by this folder's UID.
                foreach (IMetaFrameAdministrator4 admin in Farm.ComFactory.GetAdminsForFolder(comMgr, UID))
                {
                    privs = admin.get_Privs4ByID64(UID);
                    newFolderAdapter.AddAdminByID64(admin.AdminID.ID64, privs);
                }
            }
        }

        /// <summary>
        /// Gets a bool that is true if this <code>FolderCmoBase</code> is
        /// empty, that is that it has neither children nor subfolders.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Both sets must already be assigned by the derived class.
                return (ChildSet.Count == 0 && SubFolderSet.Count == 0);
            }
        }

        /// <summary>
        /// Move MOVEABLE objects from one folder to another.
        /// </summary>
        public void MoveCmos(ICollection cmos)
        {
            if (cmos == null) throw new ArgumentNullException("cmos");

            // The worker is disposed once the launcher returns. Cancellation is off, so a move
            // runs to its end.
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += delegate { MoveCmosWorker(cmos); };
                ProgressWorkerLauncher.LaunchProgressWorker(worker, null,
                    ResString.GetGlobal("$MovingObjectsText"),
                    ResString.GetGlobal("$MovingObjectsTitle"),
                    PopupHandlerFactory.CreateInstance(Extension));
            }
        }

        #region ICmoContainer Members

        /// <summary>
        /// Param.
        /// </summary>
        public override bool CanBeRenamed
        {
            get
            {
                // The root folder cannot be renamed, and only managers may rename folders
                return ParentFolder != null && Farm.Privilege == PrivilegeType.Manage;
            }
        }

        /// <summary>
        /// Param.
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public override bool OnRename(String newName)
        {
            // Cleared first so OnRenameRollback only reverts a rename that this call actually
            // wrote to the server. It is set again only inside the worker, just before the server
            // write.
            m_oldName = null;

            if (FolderName == newName)
            {
                return true;
            }

            // IsValidFolderName trims before checking, so a name like " Sales" would pass it.
            // Leading or trailing whitespace has to be rejected here instead.
            if (newName != newName.Trim())
            {
                Message.ShowError(Farm.Extension,
                    ResString.Get(PSESubsystem.Common, "$ErrorNameBadChars", InvalidTokens),
                    ResString.Get(PSESubsystem.Common, "$FailedRenameFolder"));
                return false; // rename cancelled
            }
            StringBuilder sb = new StringBuilder();
            if (!IsValidFolderName(newName, sb))
            {
                Message.ShowError(Farm.Extension, sb.ToString(),
                    ResString.Get(PSESubsystem.Common, "$FailedRenameFolder"));
                return false; // rename cancelled
            }

            // check the sibling folders for a name clash
            bool result = false;
            // ParentFolder is dereferenced without a check. The root, which has no parent, is kept
            // out by CanBeRenamed. This folder is among the siblings, but an unchanged name
            // already returned above, so it cannot match itself.
            foreach (IFolderCmo folder in ParentFolder.SubFolders)
            {
                if (folder.FolderName == newName)
                {
                    Message.ShowError(Farm.Extension, PSESubsystem.Application,
                        "$AppNameMustBeUniqueText", "$AppNameMustBeUniqueTitle");
                    return false;
                }
            }

            // also check children of the same parent
            foreach (ICmo cmo in ParentFolder.Children)
            {
                if (cmo.Name == newName)
                {
                    Message.ShowError(Farm.Extension, PSESubsystem.Application,
                        "$AppNameMustBeUniqueText", "$AppNameMustBeUniqueTitle");
                    return false;
                }
            }

            try
            {
                // Retrieve the folder via UID rather than FolderName, as folders
                // looked up by name were not renamed correctly.
                using (MfcomClient.ComMgr comMgr = new MfcomClient.ComMgr())
                {
                    IMetaFrameFolder6 iFolder = Farm.ComFactory.GetFolderCom(comMgr, UID); 
                    // The server already holds the new name, so only the local name is synced.
                    // m_oldName stays null, so a later rollback does nothing.
                    if (iFolder.FolderName.Equals(newName))
                    {
                        FolderName = newName;
                        return true;
                    }
                }

                using (BackgroundWorker worker = new BackgroundWorker ())
                {
                    worker.DoWork += delegate {
                        using (MfcomClient.ComMgr comMgr = new MfcomClient.ComMgr())
                        { 
                            IMetaFrameFolder6 iFolder =
                                Farm.ComFactory.GetFolderCom(comMgr, UID);
                            // The old name is captured before the server write. If that write
                            // throws, rollback simply reassigns the name the server still holds.
                            m_oldName = FolderName;
                            iFolder.FolderName = newName;
                            // Updated only after the server accepted the name, so a failed write
                            // leaves the local name unchanged.
                            FolderName = newName; 
                        }
                    };
                    // The rename counts only when the worker ran to completion. Any other launcher
                    // status returns false.
                    result = ProgressWorkerLauncher.LaunchProgressWorker(worker, null,
                        ResString.GetGlobal("$RenamingObjectText"),
                        ResString.GetGlobal("$RenamingObjectTitle"),
                        PopupHandlerFactory.CreateInstance(Extension)).Status == LaunchCompletionStatus.Complete;
                }
            }
            catch (System.Exception e)
            {
                CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    Extension,
                    e,
                    ResString.Get(PSESubsystem.Application, "$FailedRenameText", Name),
                    ResString.Get(PSESubsystem.Application, "$FailedRenameTitle"));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Param.
        /// </summary>
        public override void OnRenameRollback()
        {
            // If m_oldName is null then this cmo's name wasn't renamed at MDC,
            // hence there's nothing to do.
            if (m_oldName == null) return;

            using (MfcomClient.ComMgr comMgr = new MfcomClient.ComMgr())
            {
                try
                {
                    IMetaFrameFolder6 iFolder = Farm.ComFactory.GetFolderCom(comMgr, UID);
                    iFolder.FolderName = m_oldName;
                    FolderName = m_oldName;
                    m_oldName = null; // don't do it again if it fails
                }
                catch (System.Exception exception)
                {
                    // Failures are only dumped, not shown. m_oldName stays set.
                    CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(exception);
                }
            }
        }

        #endregion ICmoContainer Members

        /// <summary>
        /// Param.
        /// </summary>
        /// <param name="baseName"></param>
        /// <param name="maxStrLen"></param>
        /// <returns></returns>
        public String CreateUniqueName(String baseName, int maxStrLen)
        {
            int dummyDecorator = -1;
            return CreateUniqueName(baseName, maxStrLen, ref dummyDecorator);
        }

        /// <summary>
        /// Create a folder name that is unique within this folder by appending
        /// various suffixes.
        /// </summary>
        /// <param name="baseName">the name from which the unique name should be derived</param>
        /// <param name="maxStrLen">the maximum string accepted by MDC</param>
        /// <param name="decorator">IN: last decorator used this filter. OUT: decorator just used</param>
        /// <returns>the new Name, or null if none succeeded</returns>
        public String CreateUniqueName(String baseName, int maxStrLen, ref int decorator)
        {
            // Hashtable.Add throws on a duplicate or null key. Names across ChildSet and
            // SubFolderSet must therefore be distinct and non-null. Lookups are case-sensitive.
            Hashtable allChildNames = new Hashtable();
            // going to have to scan folder to find acceptable name
            foreach (CmoBase child in ChildSet)
            {
                allChildNames.Add(child.Name, null);
            }
            foreach (CmoBase child in SubFolderSet)
            {
                allChildNames.Add(child.Name, null);
            }

            // if not already unique, try variations until find one
            baseName = CutStr(baseName, maxStrLen);
            if (!allChildNames.ContainsKey(baseName)) return baseName;

            String name = CutStr(ResString.Get(PSESubsystem.Common, "$CopyOf", baseName), maxStrLen);
            // -1 means a fresh start: the plain "copy of" form is tried once without a number,
            // then numbering begins at 0.
            if (decorator == -1)
            {
                decorator = 0;
                if (!allChildNames.ContainsKey(name)) return name;
            }
            do
            {
                // Post-increment: the current value is the suffix, and decorator leaves holding
                // the next one. Example: with decorator 0 and suffixes 0 to 2 taken, this returns
                // name+"3" and decorator ends at 4.
                String s = (decorator++).ToString(CultureInfo.CurrentCulture);
                // The base is truncated, not the suffix, so the digits survive. Example: maxStrLen
                // 10 with suffix "12" cuts name to 8 characters and appends "12". A maxStrLen
                // shorter than the suffix makes Substring throw.
                String candidate = CutStr(name, maxStrLen - s.Length) + s;
                if (!allChildNames.ContainsKey(candidate)) return candidate;
            } while (decorator < 1000); // don't want run off
            // Every candidate was taken, so callers must handle null.
            return null;
        }

        /// <summary> 
        /// Params: str - the string to cut down. maxLen - the length to cut 
        /// down to. Return: The cut down string
        /// </summary>
        private static String CutStr(String str, int maxLen)
        {
            return (str.Length <= maxLen) ? str : str.Substring(0, maxLen);
        }

        /// <summary>
        /// Param.
        /// </summary>
        public String FolderName
        {
            get { return m_folderName; }
            internal set
            {
                if (m_folderName == value) return;
                m_folderName = value;
                // The root shows its localized root name. This must be assigned before the DN
                // update, which reads LocalizedFolderName.
                m_localizedFolderName = ParentFolder == null ?
                    LocalizedRootFolderName : value;
                // A non-forced update only refreshes DNs that were already computed. Unread ones
                // stay lazy.
                UpdateFolderNames(false);
                // Each subfolder and all of its descendants are refreshed.
                UpdateSubfolderNames();
            }
        }

        /// <summary>
        /// Refreshes the already computed DNs of all descendant folders.
        /// </summary>
        private void UpdateSubfolderNames()
        {
            foreach (FolderCmoBase<T, U> subfolder in SubFolders)
            {
                subfolder.UpdateFolderNames(false);
                subfolder.UpdateSubfolderNames();
            }
        }

        /// <summary>
        /// Resets this <code>FolderCmoBase</code>'s <code>DN</code> properties.
        /// </summary>
        /// <param name="force">true to force the update, false to only update if
        /// they have been already initialized.</param>
        private void UpdateFolderNames(bool force)
        {
            // A DN never read stays null, so the getters compute it on first use.
            if (!force && m_folderDN == null) return;

            // is it root?
            if (ParentFolder == null)
            {
                m_folderDN = FolderName;
                m_localizedFolderDN = LocalizedFolderName;
            }
            else
            {
                // The parent's DN getter computes its own DN lazily, so this walks up to the root.
                // Example: root "Applications" with child "Sales" gives "Applications/Sales".
                m_folderDN = ParentFolder.FolderDN + "/" + FolderName;
                m_localizedFolderDN = ParentFolder.LocalizedFolderDN + "/" + LocalizedFolderName;
            }
        }

        /// <summary>
        /// Gets this <code>FolderCmoBase</code> <code>LocalizedFolderName</code>
        /// property.
        /// </summary>
        /// <returns></returns>
        public string LocalizedFolderName { get { return m_localizedFolderName; } }

        /// <summary>
        /// Gets this <code>FolderCmoBase</code>'s localized fully-qualified
        /// folder name.
        /// </summary>
        /// <returns>this <code>FolderCmoBase</code>'s localized fully-qualified
        /// folder name.</returns>
        public String LocalizedFolderDN
        {
            get
            {
                if (m_localizedFolderDN == null) UpdateFolderNames(true);
                return m_localizedFolderDN;
            }
        }

        /// <summary>
        /// Gets this <code>FolderCmoBase</code>'s fully-qualified folder name.
        /// </summary>
        /// <returns>this <code>FolderCmoBase</code>'s fully-qualified folder
        /// name.</returns>
        public String FolderDN
        {
            get
            {
                if (m_folderDN == null) UpdateFolderNames(true);
                return m_folderDN;
            }
        }

        /// <summary>
        /// Gets this <code>FolderCmoBase</code>'s <code>LocalizedRootFolderName</code> property.
        /// </summary>
        /// <returns>this <code>FolderCmoBase</code>'s <code>LocalizedRootFolderName</code> property.</returns>
        protected abstract String LocalizedRootFolderName { get; }

        /// <summary>
        /// Param.
        /// </summary>
        public AdminPermissions Permissions
        {
            get { return m_permissions; }
            protected set { m_permissions = value; }
        }

        /// <summary>
        /// Param.
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public bool HasPermission(AdminTask permission)
        {
            // Permissions is assigned only by derived classes and must be set before this is
            // called.
            return Permissions.HasPermission(permission);
        }

        /// <summary>
        /// Gets this <code>FolderCmoBase</code>'s parent folder type.
        /// </summary>
        /// <returns>this <code>FolderCmoBase</code>'s parent folder type.</returns>
        public CmoTypeBase ParentFolderType
        {
            get { return m_parentFolderType; }
            private set { m_parentFolderType = value; }
        }

        /// <summary>
        /// This is used by my children's properties view.
        /// </summary>
        public IFolderCmo ParentFolder
        {
            get
            {
                return m_parentFolder;
            }
            set
            {
                // UpdateParent runs first, so if it throws, the cached parent and DNs stay
                // unchanged.
                UpdateParent(m_parentFolder, value); // must call first to make sure we can update
                SetParentFolder(value);
            }
        }

        /// <summary>
        /// This method is to be implemented by derived classes to execute the
        /// low-level update of the <code>IfolderCmo</code>'s parent folder
        /// </summary>
        /// <param name="currentParentFolder"></param>
        /// <param name="newParenFolder"></param>
        protected abstract void UpdateParent(IFolderCmo currentParentFolder, IFolderCmo newParenFolder);

        private void SetParentFolder(IFolderCmo value)
        {
            m_parentFolder = value;
            // DNs are rebuilt only once a name exists. Before that they stay null and are computed
            // lazily.
            if (FolderName != null)
                UpdateFolderNames(true);
        }

        /// <summary>
        /// Validates a folder name.
        /// </summary>
        /// <param name="foldername"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool IsValidFolderName(String foldername, StringBuilder err)
        {
            bool valid = true;
            // A null name throws here. Whitespace-only names become empty and are reported as
            // empty.
            foldername = foldername.Trim();
            PSESubsystem subsystem = IsFolder(this) ? PSESubsystem.Common : PSESubsystem.Application;

            if (foldername == null || foldername.Length == 0)
            {
                valid = false;
                err.AppendLine(ResString.Get(subsystem, "$ErrorNameEmpty"));
            }
            else
            {
                // Any single listed character rejects the name, including '.', so "v1.0" is
                // invalid.
                int i = foldername.IndexOfAny(InvalidTokens.ToCharArray());
                if (i >= 0)
                {
                    valid = false;
                    err.AppendLine(ResString.Get(subsystem, "$ErrorNameBadChars", InvalidTokens));
                }
            }

            return valid;
        }

        /// <summary>
        /// Gets a bool set to true if the given <code>cmo</code>
        /// is a folder.
        /// </summary>
        /// <param name="cmo"></param>
        /// <returns></returns>
        public bool IsFolder(CmoBase cmo)
        {
            return cmo as IFolderCmo != null;
        }

        /// <summary>
        /// Defines a policy for "pasting" cmos into a folder.
        /// </summary>
        /// <param name="cmos">CmoBase instances to be moved or copied into the Folder.</param>
        /// <param name="defaultToCopy">True, if CmoBase instances not from the same farm as the target Folder 
        /// should be copied instead of moved;  the caller must initialize this value to something or will get an NRE!</param>
        /// <returns>True, if the CmoBase instances can be pasted into the Folder.</returns>
        public bool CanAcceptPaste(CollectionOfICmo cmos, ref bool defaultToCopy)
        {
            foreach (ICmo cmo in cmos)
            {
                // A folder cannot be pasted into itself.
                if (cmo == this)
                    return false;
                IFolderCmo subfolder = cmo as IFolderCmo;
                if (subfolder != null)
                {
                    if (!CanAcceptPasteFolder(subfolder))
                        return false;
                }
                else
                {
                    IFolderChild folderChild = cmo as IFolderChild;
                    if (folderChild != null)
                    {
                        if (!CanAcceptPasteFolderChild(folderChild))
                            return false;
                    }
                    else
                    {
                        if (!CanAcceptPasteUnknownObject(cmo, cmos))
                            return false;
                    }
                }
            }
            // Set only when every item passed. An early rejection leaves the caller's value
            // untouched. An empty collection is accepted.
            defaultToCopy = false;
            return true;
        }

        private bool CanAcceptPasteFolder(IFolderCmo subfolder)
        {
            // only managers can move or copy
            if (Farm.Privilege != PrivilegeType.Manage || subfolder.Farm != Farm)
                return false;
            // not our parent
            if (subfolder.ParentFolder == null || subfolder.ParentFolder == this)
                return false;
            // can only move when empty
            if (!subfolder.IsEmpty)
                return false;

            FolderCmoBase<T, U> folderCmoBase = subfolder as FolderCmoBase<T, U>;
            if (folderCmoBase == null)
                return false;

            return true;
        }

        private bool CanAcceptPasteFolderChild(IFolderChild child)
        {
            if (child.Farm != Farm) return false;

            // The child must belong under this kind of folder and not already sit here.
            if (child.ParentFolderType != CboType || child.ParentFolder == this)
                return false;

            // Permission is checked on the source folder, not this one.
            if (!child.ParentFolder.HasPermission(ManageChildrenPermission))
                return false;

            ServerCmo serverChild = child as ServerCmo;
            // Servers additionally need a supported edition.
            if (serverChild != null && !CMI.PSE.Utils.LicensableFeature.MinimumSupportedEditions.IsSupportedOn(serverChild))
                return false;

            return true;
        }

        /// <summary>
        /// Clean up after the paste.
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="discoverSourcePath"></param>
        /// <param name="discoverTargetPath"></param>
        /// <param name="cmos"></param>
        /// <param name="isCut"></param>
        public virtual void OnPasteComplete(StringCollection sourcePath, StringCollection targetPath,
            ref bool discoverSourcePath, ref bool discoverTargetPath,
            CollectionOfICmo cmos, bool isCut)
        {
            if (cmos == null) throw new ArgumentNullException("cmos");

            // Unknown objects are removed before the move or copy workers see the list. Both
            // discover flags are cleared up front.
            cmos = StripUnknownCmos(cmos);

            discoverSourcePath = false;
            discoverTargetPath = false;
            try
            {
                if (isCut)
                {
                    MoveCmos(cmos);
                }
                else
                {
                    CopyCmos(cmos);
                }
            }
            catch (System.Exception exception)
            {
                CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(Extension, exception,
                    ResString.Get(PSESubsystem.Common, "$FailedMoveText"),
                    ResString.Get(PSESubsystem.Common, "$ErrorMoveFailedTitle"));
            }
        }

        /// <summary>
        /// Param.
        /// </summary>
        public bool CanBeCut
        {
            get
            {
                // This is true only for a manager on a non-root, empty folder, per IncludeTask.
                return IncludeTask(DeleteFolderTask.Instance(ParentFolderType));
            }
        }

        /// <summary>
        /// Param.
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="cmos"></param>
        /// <param name="isCut"></param>
        /// <returns></returns>
        public bool OnPaste(StringCollection sourcePath, StringCollection targetPath, CollectionOfICmo cmos, bool isCut)
        {
            // Always accepted here. The actual move or copy happens in OnPasteComplete.
            return true;
        }

        /// <summary>
        /// Param.
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="cmos"></param>
        /// <param name="isCut"></param>
        public void OnPasteRollback(StringCollection sourcePath, StringCollection targetPath,
            CollectionOfICmo cmos, bool isCut)
        {
            // Do nothing.
        }

        #region ICmoBase Members

        /// <summary>
        /// Filters tasks.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        protected override bool IncludeTask(TaskBase task)
        {
            if (task is CreateFolderTask || task is ObjectPermissionsTask)
            {
                return (Farm.Privilege == PrivilegeType.Manage);
            }
            else if (task is DeleteFolderTask || task is MoveTask)
            {
                // Delete and move need manager privilege, a non-root folder, and no children or
                // subfolders.
                return ((Farm.Privilege == PrivilegeType.Manage) &&
                    (ParentFolder != null) && IsEmpty);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Param.
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // The default refresh includes the SDK-level refresh.
            return Refresh(true);
        }

        #endregion

        #region Fields

        private U m_cpsFolder;

        #region ParentFolder

        private CmoTypeBase m_parentFolderType;

        private IFolderCmo m_parentFolder;

        private AdminPermissions m_permissions;

        private ICmoCollection m_childSet;
        private ICmoCollection m_subFolderSet;

        private String m_oldName;
        private String m_folderName;
        private String m_folderDN;
        private String m_localizedFolderName;
        private String m_localizedFolderDN;

        #endregion ParentFolder

        #endregion Fields
    }
}
