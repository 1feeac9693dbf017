using System;
using System.Collections.Generic;
using System.Threading;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Forms.ActivityDialog;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.LookupTables
{
    /// <summary class="internal">
    /// This lookup stores object that have been discovered by the Data Warehouse Configuration CMO or by plugins for this
    /// extension.
    /// </summary>
    class DiscoveredObjectLookup
    {
        internal Dictionary<string, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo> PseServers
        {
            get{ return m_PSEServers; }
        }
        internal Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo> FarmApplications
        {
            get { return m_FarmApplications; }
        }
        internal Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo> RmServers
        {
            get { return m_RMServers; }
        }

        /// <summary>
        /// Gets the top level monitoring profile folder
        /// </summary>
        internal MonitoringProfileFolderCmo TopLevelMonitoringProfileFolderCmo
        {
            get { return m_topLevelFolderCmo; }
            set { m_topLevelFolderCmo = value; }
        }        

        /// <summary>
        /// The server default monitoring config CMO contained within this farm
        /// </summary>
        internal ServerDefaultMonitoringConfigCmo ServerDefaultConfigCmo
        {
            get { return m_serverDefaultCmo; }
            set { m_serverDefaultCmo = value; }
        }

        /// <summary>
        /// Gets whether the profiles are loaded from the DDC
        /// </summary>
        internal bool ProfilesLoaded
        {
            // A farm with no registered profile names and no server default config reads as not
            // loaded, even after a load has run.
            get { return m_profileNames.Count > 0 || m_serverDefaultCmo != null; }
        }


        private Dictionary<string, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo> m_PSEServers = new Dictionary<string, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo>();
        private Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo> m_RMServers = new Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo>();

        private Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo> m_FarmApplications = new Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo>();
        internal Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo> MfAppUidLookUp
        {
            get { return m_AppLookUp; }
        }
        private Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo> m_AppLookUp =
                new Dictionary<long, Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo>();

        // The purpose of the profileNames collection is to 
        // keep track of which profiles have already been defined
        // for this farm, so that they can be identified prior
        // to saving.
        private Dictionary<string, string> m_profileNames =
           new Dictionary<string, string>();

        // The following dictionary is a lookup from the com object key to tree node
        // It is used to retrieve the Cmo given the key, an important operation for serializing
        // and deserializing object ID properties.
        private Dictionary<TypedKeyBase, CmoTreeNode> m_comObjKeyToNode =
           new Dictionary<TypedKeyBase, CmoTreeNode>();

        private ServerPerfmonObjectsLookup m_perfmonObjectsLookup = new ServerPerfmonObjectsLookup();
        internal ServerPerfmonObjectsLookup PerfmonObjects
        {
            get { return m_perfmonObjectsLookup; }
        }

        private MonitoringProfileFolderCmo m_topLevelFolderCmo;
        private ServerDefaultMonitoringConfigCmo m_serverDefaultCmo;

        /// <summary>
        /// Names are stored lower-cased so uniqueness ignores case. Dictionary.Add throws if the
        /// name is already registered, and a null name throws before that.
        /// </summary>
        internal void AddProfileName(string name)
        {
            m_profileNames.Add(name.ToLower(), name.ToLower());
        }

        /// <summary>
        /// Removing a name that is absent does nothing. Adding still throws if the new name is
        /// already held under a different old name.
        /// </summary>
        internal void ReplaceProfileName(string oldName, string newName)
        {
            m_profileNames.Remove(oldName.ToLower());
            m_profileNames.Add(newName.ToLower(), newName.ToLower());
        }

        internal void RemoveProfileName(string name)
        {
            m_profileNames.Remove(name.ToLower());
        }

        internal bool ProfileNameUnique(string profileName)
        {
            if (m_profileNames.ContainsKey(profileName.ToLower()))
                return false;
            else
                return true;
        }

        /// <summary>
        /// This only proposes a name and does not register it. Each suffix is formatted from the
        /// original name, so suffixes do not pile up: a name and its suffix-2 form are both taken,
        /// so suffix 3 is tried next. An already unique name comes back unchanged.
        /// </summary>
        internal string GetUniqueProfileName(string profileName)
        {
            string formatString = LocalisedString.Load("$UniqueNameFormat");
            string originalProfileName = profileName;
            int nextSuffix = 2;
            while (!ProfileNameUnique(profileName))
            {
                // add or replace the suffix to make it unique
                profileName = String.Format(formatString, originalProfileName, nextSuffix);
                nextSuffix++;
            }
            return profileName;
        }

        /// <summary>
        /// A key that is absent is ignored.
        /// </summary>
        internal void RemoveNode(IKeyHolder keyHolder)
        {
            lock (((System.Collections.ICollection)m_comObjKeyToNode).SyncRoot)
            {
                m_comObjKeyToNode.Remove(keyHolder.Key);
            }
        }

        /// <summary>
        /// The indexer overwrites an existing entry for the key instead of throwing. The node's Cmo
        /// must implement IKeyHolder or the cast throws.
        /// </summary>
        internal void AddNode(CmoTreeNode node)
        {
            lock (((System.Collections.ICollection)m_comObjKeyToNode).SyncRoot)
            {
                IKeyHolder keyHolder = (IKeyHolder)node.Cmo;
                m_comObjKeyToNode[keyHolder.Key] = node;
                if (node.Cmo is MonitoringProfileFolderCmo)
                {
                    MonitoringProfileFolderCmo cmo = (MonitoringProfileFolderCmo)node.Cmo;
                    // If more than one root folder is added, the last one added becomes the
                    // top-level folder.
                    if (cmo.RootFolder)
                    {
                        TopLevelMonitoringProfileFolderCmo = cmo;
                    }
                }
            }
        }

        internal CmoTreeNode GetNode(TypedKeyBase key)
        {
            // Dictionary.TryGetValue throws on a null key, so a null key is answered with null
            // here instead.
            if (key == null)
            {
                return null;
            }

            CmoTreeNode node;
            if (m_comObjKeyToNode.TryGetValue(key, out node))
            {
                return node;
            }
            else
            {
                return null;                
            }
        }

        internal ICmo GetCmo(TypedKeyBase key)
        {
            CmoTreeNode node = GetNode(key);
            if (node != null)
            {
                return node.Cmo;
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary class="internal">
    /// This class will manage a collection of perfmon objects associated with a
    /// server.  It will do this by managing an underlying
    /// dictionary keyed off of the server cmo key.  It will also support creation
    /// of a new dictionary entry (and calling out to the SDK) when a user requests one
    /// that we don't have.  Finally, it has some notion of connection errors
    /// </summary>
    class ServerPerfmonObjectsLookup
    {
        /// <summary>
        /// This reflects only the most recent foreground load, whatever the server. Each load
        /// resets it and sets it only when the SDK error handler reports a handled connection
        /// exception.
        /// </summary>
        public bool ConnectionFailure
        {
            get { return m_connectionFailure; }
        }

        /// <summary>
        /// The worker used to load perfmon objects.
        /// </summary>
        /// <param name="threadContext"></param>
        private void LoadPerfmonObjectWorker(object threadContext)
        {
            LoadPerfmonObjectWorkerContext context = (LoadPerfmonObjectWorkerContext)threadContext;
            try
            {
                m_connectionFailure = false;
                // The pause lets the calling thread reach ShowDialog before this load can finish
                // and ask for the dialog to close.
                System.Threading.Thread.Sleep(250);
                LoadPerfmonObjectData(context.Server);
            }
            catch (Exception exp)
            {
                // Failed loads add no entry, so a later request for the same server will try
                // again.
                m_connectionFailure = context.Server.Extension.SDKErrorHandler.HandleSdkException(exp).ExceptionState == SdkExceptionHandledState.ConnectionExceptionHandled;
            }
            finally
            {
                // The dialog must close whether the load succeeded or not, or the UI thread stays
                // blocked in ShowDialog.
                CloseActivityDialog(context.Id);
            }
        }

        private void BackgroundConnectionObjectLoader(object context)
        {
            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = context as Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo;
            try
            {
                // A failed background load leaves no entry, so the next GetPerfmonObjectsFor call
                // loads again in the foreground.
                LoadPerfmonObjectData(server);
            }
            catch (Exception)
            {
                // Ignore any potential failures - this is a background operation.
            }
        }

        /// <summary>
        /// Gets the perfmon objects for a given server from the underlying collection.  Will
        /// internaly call load if they are needed.  Will display a progress dialog when
        /// exposed to the end-user. Will return null if the server is NOT an RM server,
        /// as we can only get perfmon objects from such a server.
        /// </summary>
        /// <param name="serverCmo"></param>
        /// <returns></returns>
        public ValueCollection<Obrotro.CpsSdk.Monitoring.AvailablePerformanceMetric> GetPerfmonObjectsFor(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo)
        {
            // This returns null for servers that are not RM servers, and also when the load failed
            // and no entry was stored. The foreground load blocks the caller behind a modal
            // progress dialog until the worker closes it.
            if (serverCmo.IsRMServer)
            {
                bool loaded;
                lock (m_dataLock) { loaded = m_serverKeyToObjects.ContainsKey(serverCmo.Key); }
                if (!loaded)
                {
                    LoadPerfmonObjects(serverCmo);
                }

                ValueCollection<Obrotro.CpsSdk.Monitoring.AvailablePerformanceMetric> serverPerfmonObjects = new ValueCollection<AvailablePerformanceMetric>();
                lock (m_dataLock)
                {
                    if (m_serverKeyToObjects.TryGetValue(serverCmo.Key, out serverPerfmonObjects))
                    {
                        return serverPerfmonObjects;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Used to preload in the background. This allows us to load the cache early, but in a transparent fashion
        /// </summary>
        /// <param name="serverCmo"></param>
       public void PerformBackgroundObjectLoadFor(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo)
        {
            // Only load if the server is an RmServer
            if (serverCmo.IsRMServer)
            {
                ThreadPool.QueueUserWorkItem(BackgroundConnectionObjectLoader, serverCmo);
            }
        }

        /// <summary>
        /// Loads the perfmon objects for a given server into the underlying collection.
        /// Displays a progress dialog to the end-user while waiting for the perfmon objects to load.
        /// </summary>
        /// <param name="serverCmo"></param>
        private void LoadPerfmonObjects(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo)
        {
            Guid uniqueId;
            // The worker is queued and the dialog shown under one lock. Monitor locks are
            // re-entrant, so ShowActivityDialog can take the lock again on the same thread.
            lock (m_lock)
            {
                uniqueId = Guid.NewGuid();
                ThreadPool.QueueUserWorkItem(LoadPerfmonObjectWorker, new LoadPerfmonObjectWorkerContext(serverCmo, uniqueId));

                ShowActivityDialog(uniqueId, serverCmo);
            }
        }

        /// <summary>
        /// A private helper to simplify control flow and handle some sync issues
        /// </summary>
        /// <param name="id"></param>
        /// <param name="serverCmo"></param>
        private void ShowActivityDialog(Guid id, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo)
        {
            lock (m_lock)
            {
                lock (m_closeLock)
                {
                    m_progressDlg = new ActivityForm();
                    m_displayedDialogId = id;
                }
                // A load that finished before the dialog was shown is closed here.
                m_progressDlg.Shown += delegate(object sender, EventArgs e)
                {
                    lock (m_closeLock)
                    {
                        if (m_completedDialogId == id)
                            ((ActivityForm)sender).Close();
                    }
                };
                m_progressDlg.Text = LocalisedString.Load("$LoadingPerformanceDataCaption");
                m_progressDlg.MessageText = LocalisedString.Load("$LoadingPerformanceDataText", serverCmo.Name);
                // ShowDialog blocks here while still holding m_lock. The worker's close is
                // marshalled back onto this thread, re-enters the lock and can therefore proceed.
                m_progressDlg.ShowDialog();
                // Once the dialog has returned, the id is cleared so a late close request for it
                // is ignored.
                m_displayedDialogId = Guid.Empty;
            }
        }

        /// <summary>
        /// A private helper to simplify control flow and handle some sync issues
        /// </summary>
        /// <param name="dialogId"></param>
        private void CloseActivityDialog(Guid dialogId)
        {
            ActivityForm dlg;
            lock (m_closeLock)
            {
                m_completedDialogId = dialogId;
                dlg = m_progressDlg;
                // A dialog not yet created or shown is closed by its Shown handler instead.
                if (dlg == null || dlg.IsDisposed || !dlg.IsHandleCreated || m_displayedDialogId != dialogId)
                    return;
            }
            // Close the dialog on the thread that owns it
            if (dlg.InvokeRequired)
            {
                // BeginInvoke queues the close on the dialog's owning thread without waiting for it.
                dlg.BeginInvoke(new CloseActivityDialogDelegate(CloseActivityDialog), dialogId);
                return;
            }
            // We could have been invoked after the called to stop the progress dialog - don't stop it again
            lock (m_lock)
            {
                // Only the dialog opened for this request is closed, so a stale id cannot close a
                // later dialog.
                if (m_displayedDialogId == dialogId)
                {
                    m_progressDlg.Close();
                }
            }
        }

        private void LoadPerfmonObjectData(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo)
        {
            ValueCollection<Obrotro.CpsSdk.Monitoring.AvailablePerformanceMetric> serverPerfmonObjects;
            lock (m_dataLock)
            {
                // The SDK query runs inside the data lock, so concurrent loads, foreground or
                // background, are serialised and only one stores its result at a time.
                serverPerfmonObjects = serverCmo.SdkObject.Monitoring.QueryAvailablePerfmonMetrics();

                if (m_serverKeyToObjects.ContainsKey(serverCmo.Key))
                {
                    // Dictionary.Add throws on an existing key, so the older entry is removed
                    // first and the newer result replaces it.
                    m_serverKeyToObjects.Remove(serverCmo.Key);
                }
                m_serverKeyToObjects.Add(serverCmo.Key, serverPerfmonObjects);
            }
        }

        internal class LoadPerfmonObjectWorkerContext
        {
            public LoadPerfmonObjectWorkerContext(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo, Guid id)
            {
                m_serverCmo = serverCmo;
                m_id = id;
            }

            internal Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo Server
            {
                get { return m_serverCmo; }
            }

            internal Guid Id
            {
                get { return m_id; }
            }

            private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo m_serverCmo;
            private Guid m_id;
        }

        // The loaded perfmon objects, keyed by server
        private Dictionary<TypedKeyBase, ValueCollection<Obrotro.CpsSdk.Monitoring.AvailablePerformanceMetric>> m_serverKeyToObjects =
            new Dictionary<TypedKeyBase, ValueCollection<Obrotro.CpsSdk.Monitoring.AvailablePerformanceMetric>>();

        // We'll guard the data with this lock
        private object m_dataLock = new object();

        private bool m_connectionFailure;
        private object m_lock = new object();
        private object m_closeLock = new object();
        private Guid m_completedDialogId;
        private ActivityForm m_progressDlg;
        // Used to determine whether the dialog we may have closed was originally created by that task.
        private Guid m_displayedDialogId;


        /// <summary>
        /// Delegate that allows closing the activity dialog on the main thread
        /// </summary>
        private delegate void CloseActivityDialogDelegate(Guid dialogId);
    }
}
