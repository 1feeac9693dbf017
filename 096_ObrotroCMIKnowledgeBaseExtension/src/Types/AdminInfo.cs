using System;
using System.Collections;
using System.Diagnostics;
using MetaFrameCOM;
using Obrotro.CMI;
using Obrotro.CMI.KnowledgeBaseExtension;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    #region AdminInfo
    /// <summary>
    /// AdminInfo represents an admnistrator on a Obrotro farm.
    /// </summary>
    /// 
    /// <remarks>AdminInfo represents an admnistrator on a Obrotro farm.
    /// 	<para>Obrotro farms can have more than one administrator.
    ///  you can view and manage an administrator's information about a farm.
    ///  Administrator information includes the type of permissions granted to administrators
    ///  and the folders you can administer (modify and view), based on your administrator level.</para>
    ///  </remarks>
    internal class AdminInfo
    {
        #region Construction
        /// <summary>
        /// Everything loads here through blocking COM calls. Failures are traced, not thrown, so
        /// the object can come back with no folders, and then both root properties return null.
        /// </summary>
        public AdminInfo(string comServer)
        {
            m_comServer = comServer;
            // Maps folder DN to AdminFolder. The AdminFolder constructor fills it, so the map must
            // exist before LoadAdminFolders runs.
            m_FolderMap = new Hashtable();
            LoadAdminFolders(m_comServer);
        }
        #endregion

        #region Properties
        /// <summary>
        /// show the root application folder.
        /// </summary>
        public IAdminFolder RootApplicationFolder
        {
            get
            {
                // Looks up the folder whose DN is exactly "Applications". Null if no folder with
                // that DN was loaded, for example after a failed load.
                IAdminFolder ret = m_FolderMap["Applications"] as IAdminFolder;
                return ret;
            }
        }
        /// <summary>
        /// Show the root server folder.
        /// </summary>
        public IAdminFolder RootServerFolder
        {
            get
            {
                IAdminFolder ret = m_FolderMap["Servers"] as IAdminFolder;
                return ret;
            }
        }
        /// <summary>
        /// Referrs to the type of the admnistration for the current KB session.
        /// the different administration types could be: { FULL, CUSTOM, NONE}
        /// </summary>
        public MetaFrameAdminPermissionType AdminType
        {
            get
            {
                return m_AdminType;
            }
        }
        /// <summary>
        /// flag wheter this KB uses admninistrator rights or not - e.g. object based delegated administration.
        /// </summary>
        public bool UsesOBDA
        {
            get
            {
                return m_UsesOBDA;
            }
        }
        /// <summary>
        /// Reinitializes the Admin configuration with the latest information from the COM server
        /// </summary>
        internal void Refresh()
        {
            // The map is cleared first because AdminFolder registers itself with Hashtable.Add,
            // which throws on a DN already present. Type and privileges are reset so a reload that
            // fails early leaves no access rather than the old rights.
            m_FolderMap.Clear();
            m_AdminType = MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_NOACCESS;
            m_Privileges = null;
            m_UsesOBDA = true;
            LoadAdminFolders(m_comServer);
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// folderDN must not be null, because the Hashtable indexer throws on a null key. An
        /// unknown DN returns null, and placeholder parents are returned too, without access.
        /// </summary>
        internal IAdminFolder GetFolder(string folderDN)
        {
            return m_FolderMap[folderDN] as IAdminFolder;
        }
        /// <summary>
        /// Farm-wide check against the privilege list read at load time. False when that list was
        /// never read or the load failed.
        /// </summary>
        internal bool HasPrivilege(MetaFrameAdminPrivilege privilege)
        {
            if (m_Privileges != null)
            {
                foreach (MetaFrameAdminPrivilege p in m_Privileges)
                {
                    if (p == privilege)
                        return true;
                }
            }
            return false;
        }


        internal bool HasPrivilege(int privilegeID)
        {
            if (m_Privileges != null)
            {
                foreach (int p in m_Privileges)
                {
                    if (p == privilegeID)
                        return true;
                }
            }
            return false;
        }


        // return true if folderDN != "" and this admin has privs in specified folder, else false
        internal bool HasPrivilege(string folderDN, MetaFrameAdminPrivilege privilege)
        {
            // Only a mapped DN can answer true. A placeholder, or a folder whose per-folder list
            // was not read, answers false when the per-folder list is the one checked.
            AdminFolder folder = m_FolderMap[folderDN] as AdminFolder;
            return folder != null && folder.HasPrivilege(privilege);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// There are two routes. CUSTOM admins whose administrator object grants some access load
        /// only their own folders plus placeholder parents, and UsesOBDA stays true. Everyone else,
        /// or a CUSTOM load that fails before returning, walks the full application and server
        /// trees and clears UsesOBDA. If the farm objects cannot be obtained, nothing is loaded.
        /// </summary>
        private void LoadAdminFolders(string comServer)
        {
            using (ComMgr callerComMgr = new ComMgr())
            {
                IMetaFrameFarm4 farmCom = null;
                IMetaFrameWinFarm3 farmWinCom = null;


                try
                {
                    farmCom = ComUtil.GetComObjectForServer(comServer, typeof(MetaFrameFarmClass)) as IMetaFrameFarm4;
                    if (farmCom == null)
                        return;
                    // Client security is applied to each COM object before the first call through
                    // it. Keep that order for any object added here.
                    ComUtil.SetClientSecurity(farmCom, typeof(IMetaFrameFarm4), callerComMgr);

                    farmCom.Initialize(MetaFrameObjectType.METAFRAME_FARM);

                    farmWinCom = farmCom.WinFarmObject3;
                    if (farmWinCom == null)
                        return;
                    ComUtil.SetClientSecurity(farmWinCom, typeof(IMetaFrameWinFarm3), callerComMgr);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                    return;
                }

                try
                {
                    // determine what the access type of the current client is
                    m_AdminType = farmWinCom.CurrentUserAccessType;

                    // and what privileges this user has
                    m_Privileges = (object[])farmWinCom.CurrentUserPrivileges;


                    // for custom delegated admins, our old obda tree based approach does not work: load basing on
                    //  our administrator
                    if (m_AdminType == MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_CUSTOM && farmCom != null)
                    {
                        IMetaFrameAdministrator2 admin = farmCom.GetAdmin(null) as IMetaFrameAdministrator2;
                        if (admin != null)
                        {
                            ComUtil.SetClientSecurity(admin, typeof(IMetaFrameAdministrator2), callerComMgr);

                            // An administrator reporting NOACCESS falls through to the full tree
                            // walk below instead of loading nothing.
                            if (admin.AdminType != MetaFrameCOM.MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_NOACCESS)
                            {
                                IMetaFrameFolders folders = admin.Folders;
                                ArrayList granted = new ArrayList();
                                foreach (IMetaFrameFolder folder in ComUtil.SetSecurityForList(folders, typeof(IMetaFrameFolders), typeof(IMetaFrameFolder), callerComMgr))
                                    granted.Add(folder);
                                // A parent DN is always shorter than its child's, so loading in
                                // order of DN length maps granted parents before their subfolders.
                                IMetaFrameFolder[] grantedFolders = (IMetaFrameFolder[])granted.ToArray(typeof(IMetaFrameFolder));
                                int[] dnLengths = new int[grantedFolders.Length];
                                for (int i = 0; i < grantedFolders.Length; i++)
                                    dnLengths[i] = grantedFolders[i].FolderDN.Length;
                                Array.Sort(dnLengths, grantedFolders);
                                foreach (IMetaFrameFolder folder in grantedFolders)
                                {
                                    // The DN overload adds placeholder parents so each granted
                                    // folder hangs below its root. For example, a grant on "A/B/C"
                                    // also maps "A/B" and "A", both without access.
                                    LoadFolder(folder.FolderDN, folder, folder.FolderType, comServer);
                                }
                                // Returning here skips the tree walk and leaves m_UsesOBDA at its
                                // initial true.
                                return;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                }

                // Reached after any CUSTOM path that did not return, including one that threw.
                // farmCom is non-null here, because every failure to obtain it returned above.
                m_UsesOBDA = false;

                // otherwise: use our classic OBDA method
                {
                    IMetaFrameFolder appRoot;
                    try
                    {
                        // Get the app and server roots
                        appRoot = farmCom.GetRootFolder(MetaFrameObjectType.METAFRAME_APPLICATION_FOLDER);
                        if (appRoot != null)
                        {
                            ComUtil.SetClientSecurity(appRoot, typeof(IMetaFrameFolder), callerComMgr);
                            LoadFolder(appRoot, MetaFrameObjectType.METAFRAME_APPLICATION_FOLDER, comServer);
                        }

                        // The server root shares one try with the application walk, so it is
                        // loaded only if that walk did not throw.
                        IMetaFrameFolder srvRoot = farmCom.GetRootFolder(MetaFrameObjectType.METAFRAME_SERVER_FOLDER);
                        if (srvRoot != null)
                        {
                            ComUtil.SetClientSecurity(srvRoot, typeof(IMetaFrameFolder), callerComMgr);
                            LoadFolder(srvRoot, MetaFrameObjectType.METAFRAME_SERVER_FOLDER, comServer);
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e);
                    }
                }
            }
        }
        /// <summary>
        /// Loads an a folder and its subfolders
        /// </summary>
        /// <param name="folderCom">Folder to load.</param>
        /// <param name="folderType">Folder type.</param>
        /// <param name="comServer">Server to use to load the folder.</param>
        private AdminFolder LoadFolder(IMetaFrameFolder folderCom, MetaFrameObjectType folderType, string comServer)
        {
            // Sleep(0) gives the rest of the time slice to other ready threads during the
            // recursive walk.
            System.Threading.Thread.Sleep(0);
            string folderDN = folderCom.FolderDN;
            // The folder is constructed and registered before its children, so the map fills
            // parent first, depth first.
            AdminFolder newRoot = new AdminFolder(folderDN, folderCom, folderType, comServer, this); // dive here for subfolders

            using (ComMgr callerComMgr = new ComMgr())
                foreach (IMetaFrameFolder subFolder in ComUtil.SetSecurityForList(folderCom.SubFolders, typeof(IMetaFrameFolders), typeof(IMetaFrameFolder), callerComMgr))
                {
                    newRoot.AddSubFolder(LoadFolder(subFolder, folderType, comServer));
                }

            return newRoot;
        }

        /// <summary>
        /// automagically fixes up the folder hierarchy with "fake" folders, e.g. if you load
        /// "/Apps/someFolder" you will also get "/Apps" loaded with a fakefolder
        /// </summary>
        /// <param name="string folderDN">Distinguished name of table to load.</param>
        /// <param name="IMetaFrameFolder folderCom">Folder COM object containing any access denied information
        /// this could be null due to Object Based Delegated administration being used.</param>
        /// <param name="MetaFrameObjectType folderType">Folder type.</param>
        /// <param name="string comServer">Server to load the folder from.</param>
        /// <returns>An AdminFolder representing the folder, or null if there was a problem loading the folder.</returns>
        private AdminFolder LoadFolder(string folderDN, IMetaFrameFolder folderCom, MetaFrameObjectType folderType, string comServer)
        {
            // An entry already in the map is returned unchanged. The first call for a DN therefore
            // decides its access, and an existing parent stops the upward walk.
            System.Threading.Thread.Sleep(0);

            AdminFolder newFolder = m_FolderMap[folderDN] as AdminFolder;
            if (newFolder == null)
            {
                newFolder = new AdminFolder(folderDN, folderCom, folderType, comServer, this);

                // add a new "fake" folder for its parent
                int lastSlash = folderDN.LastIndexOf('/');
                if (lastSlash != -1)
                {
                    string parentFolder = folderDN.Substring(0, lastSlash);
                    AdminFolder fakeParent = LoadFolder(parentFolder, null, folderType, comServer);
                    fakeParent.AddSubFolder(newFolder);
                }
            }

            return newFolder;
        }
        #endregion

        #region AdminInfo.AdminFolder
        /// <summary>
        /// Administration folder.
        /// </summary>
        private class AdminFolder : IAdminFolder
        {
            /// <summary>
            /// The folder registers itself in the owner's map, so each DN can be constructed only
            /// once per load; Hashtable.Add throws on a repeat. AdminType must already be set,
            /// because it decides whether per-folder privileges are read.
            /// </summary>
            internal AdminFolder(string folderDN, IMetaFrameFolder folderCom, MetaFrameObjectType folderType, string comServer, AdminInfo adminInfo)
            {
                m_FolderDN = folderDN;

                int index = folderDN.LastIndexOf('/');
                // The name is the text after the last '/', or the whole DN if there is none. For
                // example, "A/B/C" gives "C".
                m_FolderName = index == -1 ? folderDN : folderDN.Substring(index + 1);
                m_AdminInfo = adminInfo;
                m_AdminInfo.m_FolderMap.Add(folderDN, this);
                m_ComServer = comServer;
                m_FolderType = folderType;

                // if no COM object was passed then we don't have access to this folder
                m_Access = !(folderCom == null);
                // Per-folder privileges are read only for CUSTOM admins on folders with a COM
                // object. Otherwise, or if the COM read throws, m_Privileges stays null.
                if (m_AdminInfo.AdminType == MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_CUSTOM && m_Access)
                {
                    using (ComMgr callerComMgr = new ComMgr())
                    {
                        IMetaFrameFolder4 folderCom4 = folderCom as IMetaFrameFolder4;
                        if (folderCom4 != null)
                        {
                            ComUtil.SetClientSecurity(folderCom4, typeof(IMetaFrameFolder4), callerComMgr);
                            try
                            {
                                // grab privilege list
                                m_Privileges = folderCom4.Privileges;
                            }
                            catch (System.Runtime.InteropServices.COMException e)
                            {
                                Trace.WriteLine(e);
                            }
                        }
                    }

                }
            }

            public AdminInfo Admin
            {
                get
                {
                    return m_AdminInfo;
                }
            }

            public string FolderDN
            {
                get
                {
                    return m_FolderDN;
                }
            }

            public string FolderName
            {
                get
                {
                    return m_FolderName;
                }
            }
            public IList SubFolders
            {
                get
                {
                    // Callers get a read-only view. Only AddSubFolder changes the list.
                    return ArrayList.ReadOnly(m_SubFolders);
                }
            }

            /// <summary>
            /// Returns null when the folder has no access or is not an application folder.
            /// Intermediate objects go to a local manager, but the returned collection is
            /// registered with callerComMgr.
            /// </summary>
            public IMetaFrameApplications GetApplications(ComMgr callerComMgr)
            {
                if (!m_Access)
                    return null;
                if (m_FolderType != MetaFrameObjectType.METAFRAME_APPLICATION_FOLDER)
                    return null;
                IMetaFrameApplications apps = null;
                using (ComMgr comMgr = new ComMgr())
                {
                    IMetaFrameFolder folder = GetFolderCom(comMgr);
                    if (folder != null)
                    {
                        IMetaFrameAppFolder appFolder = folder.AppFolder;
                        if (appFolder != null)
                        {
                            ComUtil.SetClientSecurity(appFolder, typeof(IMetaFrameAppFolder), comMgr);

                            apps = appFolder.Applications;
                            ComUtil.SetClientSecurity(apps, typeof(IMetaFrameApplications), callerComMgr);
                            // to test if the OBDA folder is accessible: hit a sub-item of the folder.  If this fails, then we know
                            //  only obda folder access was given, not folder access
                            if (Admin.UsesOBDA)
                            {
                                try
                                {
                                    // If the probe fails, the collection is released through the
                                    // caller's manager, since it was registered there, and null is
                                    // returned.
                                    int count = apps.Count;
                                }
                                catch (Exception)
                                {
                                    callerComMgr.Release(apps);
                                    apps = null;
                                }
                            }
                        }
                    }
                }
                return apps;
            }

            /// <summary>
            /// Same rules as GetApplications, applied to server folders.
            /// </summary>
            public IMetaFrameServers GetServers(ComMgr callerComMgr)
            {
                if (!m_Access)
                    return null;
                if (m_FolderType != MetaFrameObjectType.METAFRAME_SERVER_FOLDER)
                    return null;
    
                IMetaFrameServers servers = null;

                using (ComMgr comMgr = new ComMgr())
                {
                    IMetaFrameFolder folder = GetFolderCom(comMgr);
                    if (folder != null)
                    {
                        IMetaFrameSrvFolder srvFolder = folder.SrvFolder;

                        if (srvFolder != null)
                        {
                            ComUtil.SetClientSecurity(srvFolder, typeof(IMetaFrameSrvFolder), comMgr);

                            servers = srvFolder.Servers;
                            ComUtil.SetClientSecurity(servers, typeof(IMetaFrameServers), callerComMgr);
                            // to test if the OBDA folder is accessible: hit a sub-item of the folder.  If this fails, then we know
                            //  only obda folder access was given, not folder access
                            if (Admin.UsesOBDA)
                            {
                                try
                                {
                                    int count = servers.Count;
                                }
                                catch (Exception)
                                {
                                    callerComMgr.Release(servers);
                                    servers = null;
                                }
                            }
                        }
                    }
                }
                return servers;
            }

            public IMetaFrameMyServers2 GetMyServers2(ComMgr callerComMgr)
            {
                if (!m_Access)
                    return null;
                if (m_FolderType != MetaFrameObjectType.METAFRAME_SERVER_FOLDER)
                    return null;

                IMetaFrameMyServers2 servers = null;
                using (ComMgr comMgr = new ComMgr())
                {
                    IMetaFrameFolder folder = GetFolderCom(comMgr);
                    if (folder != null)
                    {
                        // Needs IMetaFrameSrvFolder3. A server folder object without that
                        // interface yields null.
                        IMetaFrameSrvFolder3 srvFolder = folder.SrvFolder as IMetaFrameSrvFolder3;
                        if (srvFolder != null)
                        {
                            ComUtil.SetClientSecurity(srvFolder, typeof(IMetaFrameSrvFolder3), comMgr);
                            servers = srvFolder.MyServers;
                            ComUtil.SetClientSecurity(servers, typeof(IMetaFrameMyServers2), callerComMgr);
                            // to test if the OBDA folder is accessible: hit a sub-item of the folder.  If this fails, then we know
                            //  only obda folder access was given, not folder access
                            if (Admin.UsesOBDA)
                            {
                                try
                                {
                                    int count = servers.Count;
                                }
                                catch (Exception)
                                {
                                    callerComMgr.Release(servers);
                                    servers = null;
                                }
                            }
                        }
                    }
                }
                return servers;
            }

            public IMetaFrameSessions GetSessions(ComMgr callerComMgr)
            {
                if (m_FolderType != MetaFrameObjectType.METAFRAME_SERVER_FOLDER)
                    return null;
                if (!m_Access)
                    return null;

                IMetaFrameSessions sessions = null;
                using (ComMgr comMgr = new ComMgr())
                {
                    IMetaFrameFolder folder = GetFolderCom(comMgr);
                    if (folder != null)
                    {
                        IMetaFrameSrvFolder3 srvFolder = folder.SrvFolder as IMetaFrameSrvFolder3;
                        if (srvFolder != null)
                        {
                            ComUtil.SetClientSecurity(srvFolder, typeof(IMetaFrameSrvFolder3), comMgr);
                            sessions = srvFolder.Sessions;
                            ComUtil.SetClientSecurity(sessions, typeof(IMetaFrameSessions), callerComMgr);
                            // to test if the OBDA folder is accessible: hit a sub-item of the folder.  If this fails, then we know
                            //  only obda folder access was given, not folder access
                            if (Admin.UsesOBDA)
                            {
                                try
                                {
                                    int count = sessions.Count;
                                }
                                catch (Exception)
                                {
                                    callerComMgr.Release(sessions);
                                    sessions = null;
                                }
                            }
                        }
                    }
                }

                return sessions;
            }

            /// <summary>
            /// Returns null for an unknown id, or before anything has been stored. The map is
            /// created on the first store.
            /// </summary>
            public BatchServerInfo GetBatchServerInfo(long id)
            {
                if (m_BatchInfoMap != null)
                    return (BatchServerInfo)m_BatchInfoMap[id];
                return null;
            }

            /// <summary>
            /// A null info removes the entry. Storing a second info for an id already present
            /// throws, because Hashtable.Add rejects duplicate keys; remove the old entry first to
            /// replace it.
            /// </summary>
            public void SetBatchServerInfo(long id, BatchServerInfo info)
            {
                if (info == null)
                {
                    if (m_BatchInfoMap != null)
                        m_BatchInfoMap.Remove(id);
                }
                else
                {
                    if (m_BatchInfoMap == null)
                        m_BatchInfoMap = new Hashtable();
                    m_BatchInfoMap.Add(id, info);
                }
            }

            /// <summary>
            /// tells us whether the current user has the given privilege on this folder
            /// </summary>
            public bool HasPrivilege(MetaFrameAdminPrivilege privilege)
            {
                // The per-folder list is used only for CUSTOM admins while UsesOBDA is true. All
                // others get the farm-wide answer from AdminInfo.
                if (m_AdminInfo.AdminType != MetaFrameAdminPermissionType.METAFRAME_ADMIN_TYPE_CUSTOM || !m_AdminInfo.UsesOBDA)
                    return m_AdminInfo.HasPrivilege(privilege);
                // A null list means no privilege. This covers placeholders, folders without
                // access, and a failed read.
                if (m_Privileges != null)
                {
                    foreach (MetaFrameAdminPrivilege p in m_Privileges)
                    {
                        if (p == privilege)
                            return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Creates a new COM folder object on every call, initialised with this folder's type
            /// and DN and registered with comMgr. Returns null when creation fails.
            /// </summary>
            public IMetaFrameFolder GetFolderCom(ComMgr comMgr)
            {
                IMetaFrameFolder com = null;
                com = ComUtil.GetComObjectForServer(m_ComServer, typeof(MetaFrameFolderClass)) as IMetaFrameFolder;

                if (com != null)
                {
                    ComUtil.SetClientSecurity(com, typeof(IMetaFrameFolder), comMgr);
                    com.Initialize(m_FolderType, m_FolderDN);
                }
                return com;
            }
            internal void AddSubFolder(AdminFolder sub)
            {
                m_SubFolders.Add(sub);
            }

            private string m_FolderDN;
            private string m_FolderName;
            private string m_ComServer;
            private AdminInfo m_AdminInfo;
            private IMetaFramePrivileges m_Privileges;
            private ArrayList m_SubFolders = new ArrayList();
            private MetaFrameObjectType m_FolderType;
            private Hashtable m_BatchInfoMap;
            private bool m_Access;
        }
        #endregion

        #region Data Members
        private Hashtable m_FolderMap;
        private MetaFrameAdminPermissionType m_AdminType;
        /// <summary>
        /// Set from CurrentUserPrivileges. Null until it is read, and null again after Refresh.
        /// </summary>
        private Array m_Privileges;
        private string m_comServer;
        /// <summary>
        /// Starts true. Only the tree-walk path in LoadAdminFolders clears it; the CUSTOM path and
        /// early failures leave it true.
        /// </summary>
        private bool m_UsesOBDA = true;
        #endregion
    }
    #endregion
}
