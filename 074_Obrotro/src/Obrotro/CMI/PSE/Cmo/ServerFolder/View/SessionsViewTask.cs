/*
 * Session view for a single selected server folder. If the view uses expensive columns, every
 * server in the folder and in all its subfolders is collected recursively and queried through the
 * base's QueryAllServers. Otherwise the CPS folder is asked for its sessions in one call, and that
 * collection is added together with the folder's farm and permissions.
 */
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Server;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.ServerFolder.View
{
    /// <summary>
    /// Session view only
    /// </summary>
    public class SessionsViewTask : SessionsViewTaskBase
    {
        #region Members

        private static SessionsViewTask s_instance = null;

        #endregion Members

        #region Constructor
        /// <summary>
        /// Not multi-selectable, so CreateView reads only the first query item.
        /// </summary>
        private SessionsViewTask() : 
            base(IsMultiSelectable.No, "$ListSessionsServerFolderDesc")    
        {
        }

        #endregion Constructor

        #region SessionsViewTaskBase Overrides
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            ServerFolderCmo folderCmo = context.QueryCmos[0] as ServerFolderCmo;

            // The expensive-column path queries each server on its own; the cheaper path makes a
            // single folder-level query.
            if (UsesExpensiveColumns(context))
            {
                ServerSet serversCol = new ServerSet();
                CollectServers(folderCmo, serversCol);

                return QueryAllServers(serversCol, context);
            }
            else
            {
                return AddSessionCollection(folderCmo.CpsFolder.QuerySessions(true), context,
                                            folderCmo.Farm, folderCmo.Permissions);
            }


        }

        /// <summary>
        /// Walks depth first: a folder's own servers are added before those of its subfolders, to
        /// any depth.
        /// </summary>
        private void CollectServers(ServerFolderCmo folder, ServerSet servers)
        {
            //Collect all servers in current folder.
            foreach (Server.ServerCmo server in folder.Servers)
            {
                servers.Add(server);
            }

            //If there is subfolder, collect all servers of the child folder recursively.
            foreach (ServerFolderCmo subfolder in folder.ServerFolders)
            {
                CollectServers(subfolder, servers);
            }
        }

        #endregion SessionsViewTaskBase Overrides

        #region Singleton Instance Property

        /// <summary>
        /// Created on first access and distinct from the server-level SessionsViewTask singleton.
        /// </summary>
        public static SessionsViewTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SessionsViewTask();
                }
                return s_instance;
            }
        }

        #endregion // Singleton Instance Property

    }//__class

}//__namespace
