/*
 * Builds and drives the permission-editing tree for a farm administrator. CreateTree reads the
 * farm's permissions, licensed features, server versions and folder hierarchy, and produces a
 * WinForms TreeNode tree. Each node's Tag holds a read-only collection of root PermissionNode
 * objects, and each root groups the leaf rights for that area or folder. The selection methods
 * gather those collections with CollectTasks and then set check states in one of four ways: every
 * task, only view rights, none, or exactly the rights listed per folder DN in a
 * PermissionDictionary. Every TreeNode passed to them needs such a collection in Tag, and
 * CreateTree sets one on each node it makes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Principal;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.MonitoringFolder;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    /// <summary>
    /// Stateless: every method works only on the nodes and objects passed to it, and the tree
    /// itself is held by the caller.
    /// </summary>
    public static class FolderLibrary
    {
        /// <summary>
        /// Maps a privilege level onto check states under folder: Admin checks the tasks, Read
        /// checks only rights flagged as view rights, and Custom restores the rights saved in
        /// privsForCustom. Any other PrivilegeType value leaves the tree unchanged.
        /// </summary>
        public static void RecalcPermissions(PrivilegeType type, TreeNode folder, 
                                             PermissionDictionary privsForCustom)
        {
            switch (type) {
                case PrivilegeType.Admin:
                    FolderLibrary.SelectAllTasks(folder);
                    break;
                case PrivilegeType.Read:
                    FolderLibrary.SelectViewTasks(folder);
                    break;
                case PrivilegeType.Custom: // use preset tasks
                    FolderLibrary.SetLeafTasks(privsForCustom, folder);
                    break;
            }
        }
        //=================================
        public static void SelectAllTasks(TreeNode rootFolder) {
            // Checks each root task of this folder and of every folder beneath it; these are the
            // grouping nodes from the Tag collections, not their leaf rights.
            Collection<PermissionNode> tasks = new Collection<PermissionNode>();
            CollectTasks(rootFolder, tasks);
            foreach (PermissionNode task in tasks) {
                task.UpdatedChecked(true);
            }
        }
        //=================================
        public static void SelectViewTasks(TreeNode rootFolder)
        {
            Collection<PermissionNode> tasks = new Collection<PermissionNode>();
            CollectTasks(rootFolder, tasks);
            foreach (PermissionNode task in tasks) {
                // Only the direct children of each root task are set, each to its own ViewTask
                // flag. For example, under the sessions root ReadSessions becomes checked and
                // DisconnectSession becomes unchecked.
                foreach (PermissionNode leafTask in task.Nodes) {
                    leafTask.UpdatedChecked(leafTask.ViewTask);
                }
            }
        }
        //=================================
        public static void ClearSelectedTasks(TreeNode rootFolder) {
            // Same walk as SelectAllTasks, clearing each root task instead of checking it.
            Collection<PermissionNode> tasks = new Collection<PermissionNode>();
            CollectTasks(rootFolder, tasks);
            foreach (PermissionNode task in tasks) {
                task.UpdatedChecked(false);
            }
        }
        //=================================
        public static void SetLeafTasks(PermissionDictionary dictionary,
                                        TreeNode folder)
        {
            // A null folder ends this branch without changes.
            if (folder == null) { return; }
            // Tag must hold a PermissionNode sequence, as CreateTree sets for every node;
            // otherwise the as-cast yields null and the foreach throws.
            IEnumerable<PermissionNode> tasks = folder.Tag as IEnumerable<PermissionNode>;
            foreach (PermissionNode task in tasks) {
                SetLeafTasks(dictionary, task);
            }
            // Recurses into child folders after this folder's own tasks, so the whole subtree is
            // restored.
            foreach (TreeNode node in folder.Nodes) {
                FolderLibrary.SetLeafTasks(dictionary, node);
            }
        }
        //==================================
        public static void SetLeafTasks(PermissionDictionary dictionary, 
                                        PermissionNode task)
        {
            // Only leaves hold stored rights. A leaf is checked when the dictionary has an entry
            // for its FolderDN and that entry contains its Priv. For example, a DisconnectSession
            // leaf whose FolderDN is X is checked only if dictionary[X] contains
            // DisconnectSession; a missing key leaves it unchecked instead of throwing.
            if ((task.Nodes.Count == 0)) {
                task.UpdatedChecked(dictionary.ContainsKey(task.FolderDN) && 
                                    dictionary[task.FolderDN].Contains(task.Priv));
            } else {
                // The check state of a grouping node is not set here; only its leaves are set, at
                // any depth.
                foreach (PermissionNode subTask in task.Nodes) {
                    SetLeafTasks(dictionary, subTask);
                }
            }
        }
        //==================================
        public static void CollectTasks(TreeNode folder, Collection<PermissionNode> tasks)
        {
            // Adds this folder's root tasks before descending, so tasks come out in pre-order: a
            // folder's own first, then each child folder's in tree order. The caller owns the
            // collection, which is only appended to.
            IEnumerable<PermissionNode> permissions = folder.Tag as IEnumerable<PermissionNode>;
            foreach (PermissionNode task in permissions) {
                tasks.Add(task);
            }
            foreach (TreeNode node in folder.Nodes) {
                CollectTasks(node, tasks);
            }
        }
        //=================================
        public static TreeNode CreateTree(FarmCmo farm) 
        {
		    // Top-level areas are added in a fixed order, which is the order they appear under the
		    // farm root. Each area is shown only when the admin holds at least one of its listed
		    // rights at farm level, and some areas also need a licensed feature or an RM server.
		    List<TreeNode> nodes = new List<TreeNode>();
            
            // The administrators area appears only if the farm permissions include GetRights.
            AddNode(nodes, "$FolderAdmins", 3, farm.Permissions, AdminTasks(), 
                    AdminTask.GetRights); 
            // A leaf application folder is shown when any of these rights is held on it; the RM
            // application right is added only when the farm has an RM server.
            List<AdminTask> serverPrivs = new List<AdminTask>();
            serverPrivs.Add(AdminTask.ReadApplications);
            if (farm.IsRmServerPresentInFarm) {
                serverPrivs.Add(AdminTask.ReadRMApplications);
            }
            serverPrivs.Add(AdminTask.ReadSessions);

            // Builds the application folder hierarchy from RootAppFolder with image 10; a null
            // root adds nothing.
            AddFolder(nodes, farm.RootAppFolder, 10, serverPrivs.ToArray());


            //==== IM and app tasks
            if (LicensableFeature.InstallationManager.IsSupportedOn((ISupportEditionChecks) farm) 
                && HasOlderServers(farm, new System.Version(5, 0))) {
                // The installation and isolation areas each need their licensed feature and at
                // least one server older than version 5.0, as HasOlderServers reports.
                AddNode(nodes, "$FolderIM", 1, farm.Permissions, IMTasks(), 
                        AdminTask.ReadConfiguredProducts); 
            }

            if (LicensableFeature.ApplicationIsolation.IsSupportedOn((ISupportEditionChecks) farm) 
                && HasOlderServers(farm, new System.Version(5, 0))) {
                AddNode(nodes, "$FolderAIE", 8, farm.Permissions, AIETasks(), 
                        AdminTask.ReadAppIsolation); 
            }


            //==== load management tasks
            if (LicensableFeature.LoadManagement.IsSupportedOn((ISupportEditionChecks) farm)) {
                // Load management needs only its licensed feature and ReadLMObjects.
                AddNode(nodes, "$FolderLM", 2, farm.Permissions, LMTasks(), 
                         AdminTask.ReadLMObjects); 
            }
		    //==== monitoring profile folders
            if (farm.IsRmServerPresentInFarm) {
                // The monitoring area is added with no permission check, but only when the farm
                // has an RM server.
                AddMonitoringFolders(nodes, farm);
            }
		    //==== policies tasks
            AddNode(nodes, "$FolderPolicies", 5, farm.Permissions, PoliciesTasks(), 
                    AdminTask.Policies);

            //==== printer tasks
            AddNode(nodes, "$FolderPrinters", 6, farm.Permissions, PrinterTasks(), 
                    AdminTask.ReadPrinters); 
            
            //==== rm tasks
            if (LicensableFeature.ResourceManager.IsSupportedOn((ISupportEditionChecks) farm) 
                && farm.IsRmServerPresentInFarm) {
                // Resource management needs both its licensed feature and an RM server in the
                // farm.
                AddNode(nodes, "$FolderRM", 7, farm.Permissions, RMTasks(), 
                        AdminTask.ReadResources); 
            }
            
            //==== servers
		    List<AdminTask> privs = new List<AdminTask>();
            // A leaf server folder is shown when any of these rights is held; the RM server right
            // is included only when an RM server is present.
            privs.Add(AdminTask.UtilsSOM);
            privs.Add(AdminTask.UpdateServer);
            privs.Add(AdminTask.UtilsBroker);            
            if (farm.IsRmServerPresentInFarm) {
                privs.Add(AdminTask.ReadRMServers);
            }
            privs.Add(AdminTask.ReadSessions);
            AddFolder(nodes, farm.RootServerFolder, 9, privs.ToArray());
            // The root is labelled with the farm name and image 0, and it carries the farm-wide
            // rights. Expand opens it so the top-level areas show.
            TreeNode root = new TreeNode(farm.Name, 0, 0, nodes.ToArray());
            root.Tag = FarmTasks();
            root.Expand();
             return root;
        }           
        //==================================
        private static void AddNode(List<TreeNode> nodes, string name, int icon,
                                    AdminPermissions farmPermissions, 
                                    ReadOnlyCollection<PermissionNode> tasks, 
                                    params AdminTask[] privs) 
        {   
            // The node is added at most once: the first right the farm permissions hold creates it
            // and returns, so an area that lists several rights never appears twice. If no right
            // is held, nothing is added and tasks is discarded.
            foreach (AdminTask priv in privs) {
                if (farmPermissions.HasPermission(priv)) {
                    TreeNode node;
                    // name is a resource key, not display text; the localized string it maps to
                    // becomes the label.
                    node = new TreeNode(ResString.Get(PSESubsystem.ADMIN_PSE, name),
                                        icon, icon);
                    // The same collection object is stored as Tag, so CollectTasks and the
                    // selection methods act on these PermissionNode instances.
                    node.Tag = tasks;
                    nodes.Add(node);
                    return; //==== no parallel privs;
                }
            }
        }
		//=====================================
        private static void AddMonitoringFolders(List<TreeNode> nodes, FarmCmo farm) {
		    TreeNode folder = new TreeNode(ResString.Get(PSESubsystem.ADMIN_PSE, 
				                                 "$FolderMonitoring"), 4, 4);
		    // This top monitoring node holds the farm-level monitoring and alerting rights, and it
		    // has no Folder set, unlike the profile folders below it.
		    folder.Tag = MonitoringConfigurationTasks();
		    nodes.Add(folder);
		    // Without a profile folder provider, the Monitoring node stays a leaf.
		    if (farm.Extension.MonitoringProfileFolderProvider != null) {
			    List<TreeNode> monitoringProfileFolderNodes = new List<TreeNode>();			
			    List<IMonitoringProfileFolder> monitoringProfileFolders = 
								farm.Extension.MonitoringProfileFolderProvider.GetMonitoringProfileFolders(farm.Name);
			    // Only the first folder returned is built into the tree; later items are still
			    // iterated but skipped by the first flag. For a list [A, B], A and its subfolders
			    // become children of Monitoring, and B does not appear.
			    bool first = true;
			    foreach (IMonitoringProfileFolder monitoringProfileFolder in monitoringProfileFolders) {
				    if (first) {				
				        AddMonitoringProfileFolders(monitoringProfileFolderNodes, monitoringProfileFolder, 4);
				        first = false;
				    }
			    }
			    // Attached in one AddRange after all profile nodes are built.
			    folder.Nodes.AddRange(monitoringProfileFolderNodes.ToArray());
		    }			
	    }
	    //===========================================
	    private static void AddMonitoringProfileFolders(List<TreeNode> nodes, 
							    IMonitoringProfileFolder folder, int icon) {
            // A null folder adds nothing.
            if (folder == null) {
                 return;
            }
		    // Children are built first into their own list. Unlike AddFolder, every profile folder
		    // is shown without a permission check, and the children keep the provider's order.
		    List<TreeNode> childNodes = new List<TreeNode>();
		    foreach (IMonitoringProfileFolder childFolder in folder.ChildNodes) {
			    AddMonitoringProfileFolders(childNodes, childFolder, icon);
		    }
            TreeNode node = new TreeNode(folder.Name, icon, icon);
            // Wrapping the profile folder in a MonitoringProfilesFolderCmo lets FolderTasks choose
            // the monitoring-profile rights for it.
            IBaseFolderCmo cmoFolder = new MonitoringProfilesFolderCmo(folder.FolderId, 
				                                                       folder.FolderDN,
				                                                       folder.Name);
		    node.Tag = FolderTasks(cmoFolder);
            node.Nodes.AddRange(childNodes.ToArray());
            nodes.Add(node);
	    }
        //===========================================
        private static void AddFolder(List<TreeNode> nodes, IBaseFolderCmo folder, int icon, 
                                      params AdminTask[] privs) {
            // A null folder adds nothing, so a missing root folder leaves its area out.
            if (folder == null) {
                 return;
            }
            // Builds bottom-up, with child folders first, because whether this folder appears
            // depends on whether any descendant did.
            List<TreeNode> childNodes = new List<TreeNode>();
            foreach (IBaseFolderCmo childFolder in folder.SubFolders) {
                AddFolder(childNodes, childFolder, icon, privs);
            }
            IFolderCmo customFolder = folder as IFolderCmo;
            // A folder with any visible descendant is always shown, even if none of privs is held
            // on it, so the path down to that descendant stays in the tree. Its children are
            // sorted with TreeNodeComparer.
            if (childNodes.Count > 0) {
                TreeNode node = new TreeNode((customFolder != null ? customFolder.LocalizedFolderName : 
                              folder.FolderName), icon, icon);
                node.Tag = FolderTasks(folder);
                childNodes.Sort(new TreeNodeComparer());
                node.Nodes.AddRange(childNodes.ToArray()); 
                nodes.Add(node);
            }
            else if (customFolder != null) {
                // A leaf folder with its own permissions is shown only if those permissions hold
                // any of privs, and the first match adds it once. Example: a leaf application
                // folder whose permissions hold only ReadSessions is shown, because ReadSessions
                // is in the list that CreateTree passes.
                AdminPermissions perms = customFolder.Permissions;
                foreach (AdminTask priv in privs) {
                    if (perms.HasPermission(priv)) {
                        TreeNode node = new TreeNode(customFolder.LocalizedFolderName, icon, icon);
                        node.Tag = FolderTasks(folder);
                        nodes.Add(node);
                        return;
                    }
                }
            } else {
                // Other leaf folders use the farm-level permissions instead, with the same
                // first-match rule.
                foreach (AdminTask priv in privs) {
                    if (folder.Farm.Permissions.HasPermission(priv)) {
                        TreeNode node = new TreeNode(folder.FolderName, icon, icon);
                        node.Tag = FolderTasks(folder);
                        nodes.Add(node);
                        return;
                    }
                }
            }
        }           
        //=============================================
        private static ReadOnlyCollection<PermissionNode> FarmTasks() { 
            // Farm rights form a single root, and ReadFarm is its only view right, so a Read
            // selection checks only that right.
            PermissionNode task = CreateRootNode("PermissionManageFarm", 0);
            task.Nodes.Add(CreateNode(nameof(AdminTask.GrantFarmAccess)));
            task.Nodes.Add(CreateNode(nameof(AdminTask.UpdateFarm)));
            task.Nodes.Add(CreateNode(nameof(AdminTask.RevokeGrantFarmAccess)));
            task.Nodes.Add(CreateNode(nameof(AdminTask.ReadFarm), true));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        internal static ReadOnlyCollection<PermissionNode> AdminTasks() {
            // Both GetRights and AccountPermissions are view rights here, while
            // CreateCustomAccounts is not.
            PermissionNode task = CreateRootNode("PermissionManageAdmins", 3);
            task.Nodes.Add(CreateNode(nameof(AdminTask.GetRights), true));
            task.Nodes.Add(CreateNode(nameof(AdminTask.AccountPermissions), true));
            task.Nodes.Add(CreateNode(nameof(AdminTask.CreateCustomAccounts)));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> RMTasks() {
            PermissionNode task = CreateRootNode("PermissionManageResources", 7);
            // ReadResources is the read right that Toggle, Add and Update record as their
            // ParentViewTask. DeleteResources is created as a separate view right with no parent.
            PermissionNode node = CreateNode(nameof(AdminTask.ReadResources), true);
            task.Nodes.Add(node);
            task.Nodes.Add(CreateNode(nameof(AdminTask.ToggleResources), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.AddResources), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.DeleteResources), true));
            task.Nodes.Add(CreateNode(nameof(AdminTask.UpdateResources), node));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> PrinterTasks() {
            PermissionNode task = CreateRootNode("PermissionManagePrinters", 6);
            // Every printer write right records ReadPrinters as its ParentViewTask.
            PermissionNode node = CreateNode(nameof(AdminTask.ReadPrinters), true);
            task.Nodes.Add(node); 
            task.Nodes.Add(CreateNode(nameof(AdminTask.SetPriorities), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.AddPrinters), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.RemovePrinters), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.SettingPrinterProperties), node));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> PoliciesTasks() {
            PermissionNode task = CreateRootNode("PermissionManageUserPolicies", 5);
            // ApplyPolicies records Policies as its read right.
            PermissionNode node = CreateNode(nameof(AdminTask.Policies), true);
            task.Nodes.Add(node);
            task.Nodes.Add(CreateNode(nameof(AdminTask.ApplyPolicies), node));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> LMTasks() {
            PermissionNode task = CreateRootNode("PermissionManageLoadEvaluators", 2);
            // DeleteLMObjects gets neither a view flag nor a parent, unlike ModifyLMObjects.
            PermissionNode node =  CreateNode(nameof(AdminTask.ReadLMObjects), true);
            task.Nodes.Add(node);
            task.Nodes.Add(CreateNode(nameof(AdminTask.ModifyLMObjects), node));
            task.Nodes.Add(CreateNode(nameof(AdminTask.DeleteLMObjects)));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> AIETasks() {
            PermissionNode task = CreateRootNode("PermissionIEManagement", 8);            
            // AddOrRemoveAppIsolation records ReadAppIsolation as its read right.
            PermissionNode node = CreateNode(nameof(AdminTask.ReadAppIsolation), true);
            task.Nodes.Add(node);
            task.Nodes.Add(CreateNode(nameof(AdminTask.AddOrRemoveAppIsolation), node));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> IMTasks() {
            PermissionNode task = CreateRootNode("PermissionManageInstall", 1);
            // AddOrRemoveConfiguredProduct records ReadConfiguredProducts as its read right.
            PermissionNode node = CreateNode(nameof(AdminTask.ReadConfiguredProducts), true);
            task.Nodes.Add(node);
            task.Nodes.Add(CreateNode(nameof(AdminTask.AddOrRemoveConfiguredProduct), node));
            return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
        }
        //===========================================
        internal static ReadOnlyCollection<PermissionNode> FolderTasks(IBaseFolderCmo folder) {
            // Chooses the rights by the folder's runtime type, tested in the order application,
            // server, monitoring profile. Any other type throws ArgumentException, so only these
            // folder kinds may reach AddFolder and AddMonitoringProfileFolders.
            AppFolderCmo appFolder = folder as AppFolderCmo;
            if (appFolder != null) {
                return AppTasks(appFolder);
            }
            
            ServerFolderCmo serverFolder = folder as ServerFolderCmo;
            if (serverFolder != null) {
                return ServerTasks(serverFolder);
            }

            MonitoringProfilesFolderCmo monitoringProfileFolder = folder as MonitoringProfilesFolderCmo;
            if (monitoringProfileFolder != null) {
                return MonitoringProfilesFolderTasks(monitoringProfileFolder);
            }
            throw new System.ArgumentException("not a recognized folder type", "folder");
         }
        //===========================================
        private static ReadOnlyCollection<PermissionNode> AppTasks(AppFolderCmo folder) {
            // Builds a fresh list of roots for this folder, each with Folder set to it. The order
            // is applications, RM applications (when licensed and an RM server exists), sessions,
            // then servers.
            List<PermissionNode> tasks = new List<PermissionNode>();
            //==== app tasks
            PermissionNode appTask = CreateRootNode("PermissionManageApps", 10);
            appTask.Folder = folder;
            PermissionNode appRead = CreateNode(nameof(AdminTask.ReadApplications), true);
            appTask.Nodes.Add(appRead);
            appTask.Nodes.Add(CreateNode(nameof(AdminTask.CreateEditApplications), appRead));
            tasks.Add(appTask);
            //==== rmapp tasks
            if (LicensableFeature.ResourceManager.IsSupportedOn((ISupportEditionChecks) folder.Farm) 
                && folder.Farm.IsRmServerPresentInFarm) {
                PermissionNode rmTask = CreateRootNode("PermissionManageRMApps", 7);
                rmTask.Folder = folder;
                PermissionNode rmRead = CreateNode(nameof(AdminTask.ReadRMApplications), true);
                rmTask.Nodes.Add(rmRead);
                rmTask.Nodes.Add(CreateNode(nameof(AdminTask.CreateEditRMApplications), rmRead));
                rmTask.Nodes.Add(CreateNode(nameof(AdminTask.AccessesRMReports), rmRead));
                tasks.Add(rmTask);
            } //==== session tasks
            // SessionTasks sets the folder on its root itself.
            PermissionNode sessionTask = SessionTasks(folder);
            tasks.Add(sessionTask);
            //==== server tasks
            PermissionNode serverTask = CreateRootNode("PermissionManageServers", 9);
            serverTask.Folder = folder;
            // Uses the explicit overload, so the right TerminateApplicationProcess is labelled
            // through the "$TerminateProcess" key at leaf image 11.
            serverTask.Nodes.Add(CreateNode(AdminTask.TerminateApplicationProcess, "TerminateProcess", 11));   
            tasks.Add(serverTask);

            return new ReadOnlyCollection<PermissionNode>(tasks);
        }            
        //===========================================
        private static ReadOnlyCollection<PermissionNode> ServerTasks(ServerFolderCmo folder) {
            // Roots in order: installation (when licensed and an older server exists),
            // applications, RM server data, servers, sessions and monitoring thresholds. The RM
            // and monitoring roots each need the resource manager licence and an RM server.
            List<PermissionNode> tasks = new List<PermissionNode>();
            //==== IM tasks
            if (LicensableFeature.InstallationManager.IsSupportedOn((ISupportEditionChecks) folder.Farm) 
           && HasOlderServers(folder.Farm, new System.Version(5, 0))) {
               PermissionNode imTask = CreateRootNode("PermissionManageInstall", 1);
                imTask.Folder = folder;                
                imTask.Nodes.Add(CreateNode(nameof(AdminTask.UpdateServer)));            
                tasks.Add(imTask);
            }
            //==== app tasks       
            PermissionNode appTask = CreateRootNode("PermissionManageApps", 10);
            appTask.Folder = folder;
            appTask.Nodes.Add(CreateNode(nameof(AdminTask.UtilsSOM)));
            tasks.Add(appTask);
            //==== rm tasks
            if (LicensableFeature.ResourceManager.IsSupportedOn((ISupportEditionChecks) folder.Farm) 
                && folder.Farm.IsRmServerPresentInFarm) {
                PermissionNode rmTask = CreateRootNode("PermissionManageRMServer", 7);
                rmTask.Folder = folder;                
                // rmRead is created first so the event-log and IP-data rights can link to it, but
                // it is added after them, so it is listed last.
                PermissionNode rmRead = CreateNode(nameof(AdminTask.ReadServersRMData), true);
                rmTask.Nodes.Add(CreateNode(nameof(AdminTask.ApplyServerManager)));
                rmTask.Nodes.Add(CreateNode(nameof(AdminTask.ReadRMEventLog), rmRead));
                rmTask.Nodes.Add(CreateNode(nameof(AdminTask.ReadRMIpData), rmRead));
                rmTask.Nodes.Add(rmRead);
                tasks.Add(rmTask);
            } //==== server tasks
            PermissionNode serverTask = CreateRootNode("PermissionManageServers", 9);
            serverTask.Folder = folder;
            // UtilsBroker is the only view right among these server rights.
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.UtilsBroker), true));
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.SetServerLogging)));
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.RenameServer)));
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.MoveToOtherFolder)));
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.RemoveServer)));
            serverTask.Nodes.Add(CreateNode(nameof(AdminTask.TerminateProcess)));
            tasks.Add(serverTask);
            //==== session tasks
            PermissionNode sessionTask = SessionTasks(folder);
            tasks.Add(sessionTask);
            
            //==== monitoring
            if (LicensableFeature.ResourceManager.IsSupportedOn((ISupportEditionChecks)folder.Farm)
                && folder.Farm.IsRmServerPresentInFarm)
            {
                PermissionNode monitoringTask = CreateRootNode("PermissionMonitoringAlerting", 4);
                monitoringTask.Folder = folder;
                monitoringTask.Nodes.Add(CreateNode(nameof(AdminTask.ManageThresholds)));
                tasks.Add(monitoringTask);
            }


            return new ReadOnlyCollection<PermissionNode>(tasks);
        }
		
        //==========================================
		private static ReadOnlyCollection<PermissionNode> MonitoringConfigurationTasks() {
            // Farm-level monitoring rights: two independent read rights, each followed by the
            // write right that links to it. No Folder is set.
            PermissionNode task = CreateRootNode("PermissionMonitoringAlerting", 4);
			PermissionNode nodeMonitoring = CreateNode(nameof(AdminTask.ReadThresholds), true);
			PermissionNode nodeAlerting = CreateNode(nameof(AdminTask.ReadAlertConditions), true);
			task.Nodes.Add(nodeMonitoring);
            task.Nodes.Add(CreateNode(nameof(AdminTask.WriteThresholds), nodeMonitoring));
			task.Nodes.Add(nodeAlerting);
			task.Nodes.Add(CreateNode(nameof(AdminTask.WriteAlertConditions), nodeAlerting));			
			return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
		}
		
		//==========================================
		private static ReadOnlyCollection<PermissionNode> MonitoringProfilesFolderTasks(MonitoringProfilesFolderCmo folder) {
            // Per-profile-folder rights with Folder set; the write right is listed before the read
            // right it links to.
            PermissionNode task = CreateRootNode("PermissionMonitoringAlerting", 4);
            task.Folder = folder;
			PermissionNode nodeMonitoring = CreateNode(nameof(AdminTask.ReadMonitoringProfiles), true);
			task.Nodes.Add(CreateNode(nameof(AdminTask.WriteMonitoringProfiles), nodeMonitoring));
			task.Nodes.Add(nodeMonitoring);
			return new ReadOnlyCollection<PermissionNode>(new PermissionNode[] {task});
		}
        //===========================================
        private static PermissionNode SessionTasks(IBaseFolderCmo folder) {
            // Returns one root instead of a collection, so AppTasks and ServerTasks can place it
            // among their other roots. Every session action records ReadSessions as its
            // ParentViewTask.
            PermissionNode task = CreateRootNode("PermissionManageSessions", 12);
            task.Folder = folder;
            PermissionNode note = CreateNode(nameof(AdminTask.ReadSessions), true);
            task.Nodes.Add(note);
            task.Nodes.Add(CreateNode(nameof(AdminTask.DisconnectSession), note));
            task.Nodes.Add(CreateNode(nameof(AdminTask.SendMessage), note));
            task.Nodes.Add(CreateNode(nameof(AdminTask.RemoteControl), note));
            task.Nodes.Add(CreateNode(nameof(AdminTask.ResetSession), note));
            task.Nodes.Add(CreateNode(nameof(AdminTask.LogoffSession), note));
            return task;
        }
        //===========================================
        private static PermissionNode CreateNode(string task) {
            // Leaf rights use image 11, and their label key is the name the right is given here. For example
            // ReadSessions looks up "$ReadSessions". Several names stand for one AdminTask value, so the
            // value's ToString could give any of them.
            return CreateNode((AdminTask)System.Enum.Parse(typeof(AdminTask), task), task, 11);
        }
        //===========================================
        private static PermissionNode CreateNode(AdminTask priv, string nameToken, int icon) {
            PermissionNode node;
            // The right comes from priv. The label is the localized string for '$' plus nameToken,
            // so "PermissionManageApps" looks up "$PermissionManageApps".
            node = new PermissionNode(priv);
            node.Text = ResString.Get(PSESubsystem.ADMIN_PSE, '$' + nameToken);
            // Setting both image indexes to the same value keeps the image unchanged when the node
            // is selected.
            node.ImageIndex = icon;
            node.SelectedImageIndex = icon;
            return node;
        }
        //===========================================
        private static PermissionNode CreateNode(string task, bool viewTask) {
            // viewTask marks the rights that SelectViewTasks checks for a Read selection.
            PermissionNode node = CreateNode(task);
            node.ViewTask = viewTask;
            return node;
        }
        //===========================================
        private static PermissionNode CreateNode(string task, PermissionNode parentViewTask) {
            // parentViewTask records the read right that this right is paired with.
            PermissionNode node = CreateNode(task);
            node.ParentViewTask = parentViewTask;
            return node;
        }
        //===========================================
        private static PermissionNode CreateRootNode(string nameToken, int icon) {
            // The literal 0 converts to AdminTask, so grouping roots carry enum value 0 as their
            // right. They take the area's image and start expanded.
            PermissionNode root = CreateNode(0, nameToken, icon);
            root.Expand();
            return root;
        }
        //===========================================
        private static bool HasOlderServers(FarmCmo farm, System.Version cutoff) {
            // Returns true as soon as any server's version is below cutoff, and false for an empty
            // inventory. System.Version ranks missing components lower, so with a cutoff of 5.0 a
            // server reporting "4.5" counts as older and one reporting "5.0.1234" does not. A
            // version string that Version cannot parse makes its constructor throw.
            foreach (Obrotro.CpsSdk.Server server in farm.ServerInventory) {
                if (cutoff > new System.Version(server.ServerInfo.Version)) {
                    return true;
                }
            }
            return false;
        }
    }
}
