/*
 * Holds the state behind an object-permissions dialog: a list of farm administrators, a tree of
 * permission task nodes for one folder, and per-administrator choices about copying permissions to
 * subfolders. The constructors load administrators through COM. They take either all farm admins,
 * filtered to those relevant to the task tree, or the admins attached to a given folder. Selecting
 * an administrator first writes the tree's check states back into the previously selected admin,
 * then loads the new admin's permissions into the tree, so the tree is shared scratch state.
 * Commit flushes the current selection, re-includes removed admins, copies permissions down to
 * subfolders where asked, and saves every admin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.Administrators;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.MonitoringFolder;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    public class ObjectPermissionModel : IObjectPermissionModel
    {
        /// <summary>
        /// Builds the model from a tree node whose Tag holds the task collection and whose Text
        /// names the folder. Farm admins are filtered against those tasks, so the Tag must carry a
        /// non-empty collection.
        /// </summary>
        public ObjectPermissionModel(FarmCmo farm, TreeNode parentFolder)
        {
            if (parentFolder == null)
            {
                throw new ArgumentNullException("parentFolder");
            }
            Farm = farm;
            m_folderName = parentFolder.Text;
            m_tasks = parentFolder.Tag as ReadOnlyCollection<PermissionNode>;
            Administrators = FilterForTasks(AllFarmAdmins, PermissionTasks);
        }
        /// <summary>
        /// For an administrators folder, tasks come from FolderLibrary.AdminTasks and the farm
        /// admin list is filtered the same way.
        /// </summary>
        public ObjectPermissionModel(AdministratorsCmo administrators)
        {
            if (administrators == null)
            {
                throw new ArgumentNullException("administrators");
            }
            Farm = administrators.Farm;
            m_folderName = administrators.Name;
            m_tasks = FolderLibrary.AdminTasks();
            Administrators = FilterForTasks(AllFarmAdmins, PermissionTasks);
        }
        /// <summary>
        /// For other folders, admins are read directly for that folder rather than filtered from
        /// the farm list. Folders implementing IFolderCmo show their localized name.
        /// </summary>
        public ObjectPermissionModel(IBaseFolderCmo parent, ReadOnlyCollection<PermissionNode> tasks)
        {
            Farm = parent.Farm;
            m_tasks = tasks;

            IFolderCmo folder = parent as IFolderCmo;
            if (folder != null)
            {
                m_folderName = folder.LocalizedFolderName;
            }
            else
            {
                m_folderName = parent.FolderName;
            }
            using (var comMgr = new Obrotro.MfcomClient.ComMgr())
            {
                // The wait cursor stays up while the COM calls run and is reset after
                // Administrators is assigned.
                Cursor.Current = Cursors.WaitCursor;
                Obrotro.MfcomClient.WrapperTypes.ComAdministratorCollection com;
                var monitoringFolder = parent as MonitoringProfilesFolderCmo;
                // Monitoring profile folders are looked up by their FolderDN; every other folder
                // is looked up by its UID.
                if (monitoringFolder != null)
                {
                    com = Farm.ComFactory.GetAdminsForFolder(comMgr, monitoringFolder.FolderDN);
                }
                else
                {
                    com = Farm.ComFactory.GetAdminsForFolder(comMgr, parent.UID);
                }
                Administrators = CreateCmos(com);
                Cursor.Current = Cursors.Default;
            }

	    }

    public FarmCmo Farm { get; set; }

		/// <summary>
		/// Per-admin flag for copying to subfolders, set through CopySelectedToSubfolders; admins
		/// with no entry count as false.
		/// </summary>
		private readonly Dictionary<AdminCmo, bool> m_copy = new Dictionary<AdminCmo, bool>();
        public Collection<AdminCmo> Administrators
        {
            // Collection<T> wraps the list it is given rather than copying it, so Add and Remove
            // on the returned collection change m_admins; RemoveSelectedAdmin and Commit rely on
            // this. The setter does copy the incoming items into a new list.
            get { return new Collection<AdminCmo>(m_admins); }
            set { m_admins = new List<AdminCmo>(value); }
        }
        /// <summary>
        /// Every read runs a new COM query and builds fresh AdminCmo objects.
        /// </summary>
        public Collection<AdminCmo> AllFarmAdmins
        {
            get
            {
                using (var comMgr = new Obrotro.MfcomClient.ComMgr())
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var com = Farm.ComFactory.GetAdminsForFarm(comMgr);
		                var cmos = CreateCmos(com);
                    Cursor.Current = Cursors.Default;
                    return cmos;
                }
            }
        }

       public ReadOnlyCollection<PermissionNode> PermissionTasks
        {
            get { return m_tasks; }
            set { m_tasks = value; }
        }

        public string FolderName
        {
            get { return m_folderName; }
        }

        /// <summary>
        /// The folder of the first task node, so PermissionTasks must be non-empty.
        /// </summary>
        public IBaseFolderCmo Folder
        {
            get { return m_tasks[0].Folder; }
        }

        public bool HasSubfolders
        {
            // True when the folder has at least one subfolder; only the first element of the
            // enumeration is requested. The setter ignores its value.
            get { return Folder != null && Folder.SubFolders.GetEnumerator().MoveNext(); }
            set { }
        }

        /// <summary>
        /// Switching selection saves the tree's checks into the old admin before the tree is
        /// overwritten with the new admin's permissions. Assigning null saves and then unchecks
        /// everything.
        /// </summary>
        public AdminCmo SelectedAdmin
        {
            get { return m_selected; }
            set
            {
                if (m_selected != null) //save old tasks
                {
                    SaveTasks(m_selected);
                }

                m_selected = value;

                //clear old, load new
                if (m_selected == null)
                {
                    ClearTasks();
                }
                else
                {
                    LoadTasks(m_selected);
                }
            }
        }

        /// <summary>
        /// Only Custom admins keep an explicit permission set, so All and Read admins are left
        /// untouched. Only task nodes and their direct children are visited; each child's check
        /// adds or removes its privilege for that child's folder DN.
        /// </summary>
        void SaveTasks(AdminCmo selected)
        {
            if (selected.PermissionType != PrivilegeType.Custom)
                return;
            foreach (PermissionNode task in PermissionTasks)
            {
                foreach (PermissionNode permNode in task.Nodes)
                {
                    if (permNode.Checked)
                    {
                        selected.Permissions.Add(permNode.FolderDN, permNode.Priv);
                    }
                    else
                    {
                        selected.Permissions.Remove(permNode.FolderDN, permNode.Priv);
                    }
                }
            }
        }

        void LoadTasks(AdminCmo selected)
        {
            foreach (PermissionNode task in PermissionTasks)
            {
                foreach (PermissionNode permNode in task.Nodes)
                {
                    // All checks every node, Read checks only nodes flagged as view tasks, and
                    // Custom checks nodes whose privilege the admin already holds for that folder.
                    // Any other type leaves the node as it was.
                    switch (selected.PermissionType)
                    {
                        case PrivilegeType.All:
                            permNode.UpdatedChecked(true);
                            break;
                        case PrivilegeType.Read:
                            permNode.UpdatedChecked(permNode.ViewTask);
                            break;
                        case PrivilegeType.Custom:
                            permNode.UpdatedChecked(selected.Permissions.Contains(permNode.FolderDN, permNode.Priv));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// UpdatedChecked also propagates the unchecked state to dependent and child nodes.
        /// </summary>
        void ClearTasks()
        {
            foreach (PermissionNode task in PermissionTasks)
            {
                foreach (PermissionNode permNode in task.Nodes)
                {
                    permNode.UpdatedChecked(false);
                }
            }
        }

        public bool CopySelectedToSubfolders
        {
            get
            {
                // When reading, CopyAllToSubfolders overrides the per-admin setting. The setter
                // still records per-admin values, and it does nothing when no admin is selected.
                if (m_copyAll)
                    return true;
                if (SelectedAdmin == null)
                    return false;
                if (!m_copy.ContainsKey(SelectedAdmin))
                    return false;
                return m_copy[SelectedAdmin];
            }
            set
            {
                if (SelectedAdmin != null)
                {
                    m_copy[SelectedAdmin] = value;
                }
            }
        }

        public bool CopyAllToSubfolders
        {
            get { return m_copyAll; }
            set { m_copyAll = value; }
        }
 
        /// <summary>
        /// Unchecks the whole tree and saves that into the admin, which strips a Custom admin's
        /// privileges on these folders, then moves the admin to the deleted list so Commit still
        /// saves it. Assigning null to SelectedAdmin afterwards saves the cleared tree once more
        /// and leaves no selection. Requires a selected admin.
        /// </summary>
        public void RemoveSelectedAdmin(bool withSubFolders)
        {
            ClearTasks();
            CopySelectedToSubfolders = withSubFolders;
            SaveTasks(SelectedAdmin);
            m_deletedAdmins.Add(SelectedAdmin);
            Administrators.Remove(SelectedAdmin);
            SelectedAdmin = null;
        }

        public void Commit()
        {
            // Flushes the current tree into the selected admin through the SelectedAdmin setter
            // before anything is saved.
            if (SelectedAdmin != null)
            {
                SelectedAdmin = null;
            }

            // Removed admins are put back so the loop below saves their stripped permissions.
            foreach (var admin in m_deletedAdmins)
            {
                Administrators.Add(admin);
            }
            
            foreach (AdminCmo admin in Administrators)
            {
                if (ShouldCopy(admin))
                {
                    var perms = admin.Permissions;
                    // The permission set held for this folder becomes the template for every
                    // subfolder. MakeEquivalent makes each subfolder's set match it, and an empty
                    // set is created first for subfolders with no entry.
                    var newPerms = perms[Folder.FolderDN];
                    foreach (var dn in SubfolderDNs(Folder))
                    {
                        if (!perms.ContainsKey(dn))
                        {
                            perms[dn] = new Obrotro.CMI.PSE.Core.Classes.ChangeTrackingCollection<AdminTask>();
                        }
                        perms[dn].MakeEquivalent(newPerms);
                    }
                }

                admin.Save();
            }
        }

        /// <summary>
        /// Copying applies only to Custom admins, and only when copy-all is on or this admin's own
        /// flag is true.
        /// </summary>
        bool ShouldCopy(AdminCmo admin)
        {
            return admin.PermissionType == PrivilegeType.Custom &&
                    (CopyAllToSubfolders || (m_copy.ContainsKey(admin) && m_copy[admin]));
        }

        /// <summary>
        /// Walks all levels depth-first in pre-order: for folder A with subfolders B (holding C)
        /// and D, the result is B, C, D.
        /// </summary>
        List<string> SubfolderDNs(IBaseFolderCmo folder)
        {
            var dnList = new List<string>();
            foreach (IBaseFolderCmo subfolder in folder.SubFolders)
            {
                dnList.Add(subfolder.FolderDN);
                dnList.AddRange(SubfolderDNs(subfolder));
            }
            return dnList;
        }


        private List<AdminCmo> m_admins;
        private readonly List<AdminCmo> m_deletedAdmins = new List<AdminCmo>();
        private AdminCmo m_selected;
        private ReadOnlyCollection<PermissionNode> m_tasks;
        private bool m_copyAll;
        private string m_folderName;

        /// <summary>
        /// A null COM result yields an empty collection.
        /// </summary>
        Collection<AdminCmo> CreateCmos(System.Collections.Generic.IEnumerable<MetaFrameCOM.IMetaFrameAdministrator4> admins)
        {
            var cmos = new Collection<AdminCmo>();
            if (admins != null)
            {
                foreach (var admin in admins)
                {
                    cmos.Add(AdminCmo.CreateExisting(Farm, admin));
                }
            }
            return cmos;
        }

        /// <summary>
        /// Admins whose type is not Custom are always kept. A Custom admin is kept only if it has a
        /// permission set for the first task's folder DN that contains at least one privilege from
        /// the task tree. For example, an admin with privileges only on another folder is dropped.
        /// tasks must be non-empty.
        /// </summary>
        static Collection<AdminCmo> FilterForTasks(Collection<AdminCmo> list, ReadOnlyCollection<PermissionNode> tasks)
        {
            var filteredList = new Collection<AdminCmo>();
            foreach (AdminCmo admin in list)
            {
                if (admin.PermissionType != PrivilegeType.Custom)
                {
                    filteredList.Add(admin);
                }
                else
                {
                    var permDictionary = admin.Permissions;
                    var folderDN = tasks[0].FolderDN;
                    if (permDictionary.ContainsKey(folderDN) && ContainsPriv(tasks, permDictionary[folderDN]))
                    {
                        filteredList.Add(admin);
                    }
                }
            }
            return filteredList;

        }

        /// <summary>
        /// Checks only the direct children of each task node and stops at the first match.
        /// </summary>
        static bool ContainsPriv(ReadOnlyCollection<PermissionNode> tasks, ICollection<AdminTask> privs)
        {
            foreach (PermissionNode task in tasks)
            {
                foreach (PermissionNode permNode in task.Nodes)
                {
                    if (privs.Contains(permNode.Priv))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
