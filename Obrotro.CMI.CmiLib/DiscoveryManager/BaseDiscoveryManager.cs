using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;

namespace Obrotro.CMI.CmiLib.DiscoveryManager
{
    /// <summary>
    /// Runs an extension's discovery on a worker thread and keeps the trees it found: their nodes
    /// by global object identifier and path, and the changes the extension makes to them later,
    /// which it hands the console as a change of the changed node's children.
    /// </summary>
    public abstract class BaseDiscoveryManager : IDisposable
    {
        private readonly ICmiFramework3 m_framework;
        private readonly object m_lock = new object();
        private CollectionOfCmoTreeNode m_rootNodes = new CollectionOfCmoTreeNode();
        private CollectionOfCmoTreeNode m_newRootNodes;
        private volatile bool m_discoveryAborted;
        private volatile bool m_isPaused;
        private Thread m_discoveryThread;

        protected BaseDiscoveryManager(ICmiFramework3 framework)
        {
            m_framework = framework;
        }

        public ICmiFramework3 Framework
        {
            get { return m_framework; }
        }

        /// <summary>True once the running discovery is to stop: a state checks it and returns early.</summary>
        public bool DiscoveryAborted
        {
            get { return m_discoveryAborted; }
        }

        /// <summary>True while a local discovery runs and the active state holds back its updates.</summary>
        public bool IsPaused
        {
            get { return m_isPaused; }
        }

        /// <summary>The top nodes of the trees the active discovery found.</summary>
        public CollectionOfCmoTreeNode RootNodes
        {
            get
            {
                lock (m_lock)
                {
                    return m_rootNodes;
                }
            }
        }

        /// <summary>The path of global object identifiers from the top of the node's tree down to the node.</summary>
        public StringCollection GetPathForNode(CmoTreeNode node)
        {
            List<string> goids = new List<string>();
            for (CmoTreeNode current = node; current != null; current = current.Parent)
            {
                goids.Insert(0, current.Cmo == null ? string.Empty : current.Cmo.GlobalObjectIdentifier);
            }
            StringCollection path = new StringCollection();
            path.AddRange(goids.ToArray());
            return path;
        }

        /// <summary>The first node, in the found trees, of the object with the identifier, or null.</summary>
        public CmoTreeNode GetNodeFromGoid(string goid)
        {
            foreach (CmoTreeNode root in RootNodes)
            {
                CmoTreeNode found = FindByGoid(root, goid);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public ICmo GetCmoFromGoid(string goid)
        {
            CmoTreeNode node = GetNodeFromGoid(goid);
            return node == null ? null : node.Cmo;
        }

        /// <summary>The node at the path in the found trees, or null.</summary>
        public CmoTreeNode GetNodeForPath(StringCollection path)
        {
            if (path == null || path.Count == 0)
            {
                return null;
            }
            foreach (CmoTreeNode root in RootNodes)
            {
                CmoTreeNode found = FindByPath(root, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void NoteCmoChanged(ICmo cmo, NotificationFlags flags)
        {
            m_framework.NoteCmoChanged(cmo, flags);
        }

        public void NoteCmosChanged(CollectionOfICmo cmos, NotificationFlags flags)
        {
            if (cmos != null && cmos.Count > 0)
            {
                m_framework.NoteCmosChanged(cmos, flags);
            }
        }

        /// <summary>Tells the console that the alerts were raised or cleared.</summary>
        public void NoteAlertsChanged(IAlert[] alerts)
        {
            if (alerts != null && alerts.Length > 0)
            {
                m_framework.NoteCmosChanged(new CollectionOfICmo(alerts), NotificationFlags.AlarmStateChanged);
            }
        }

        /// <summary>Puts each node below the node at its path and tells the console that path's children changed.</summary>
        public void AddNodes(PathTreeNodePair[] nodes)
        {
            List<StringCollection> changed = new List<StringCollection>();
            foreach (PathTreeNodePair pair in nodes)
            {
                CmoTreeNode parent = GetNodeForPath(pair.Path);
                if (parent != null)
                {
                    parent.AddChild(pair.Node);
                    AddPath(changed, pair.Path);
                }
            }
            NoteChildrenChanged(changed);
        }

        public void RemoveNode(StringCollection path)
        {
            RemoveNodes(new StringCollection[] { path });
        }

        /// <summary>Takes the node at each path out of its tree and tells the console its parent's children changed.</summary>
        public void RemoveNodes(StringCollection[] paths)
        {
            List<StringCollection> changed = new List<StringCollection>();
            foreach (StringCollection path in paths)
            {
                CmoTreeNode node = GetNodeForPath(path);
                if (node == null)
                {
                    continue;
                }
                if (node.Parent != null)
                {
                    node.Parent.Children.Remove(node);
                    AddPath(changed, ParentPath(path));
                }
                else
                {
                    lock (m_lock)
                    {
                        m_rootNodes.Remove(node);
                    }
                }
            }
            NoteChildrenChanged(changed);
        }

        /// <summary>Moves the node at each source path below the node at its destination path.</summary>
        public void MoveNodes(PathPair[] moves)
        {
            List<StringCollection> changed = new List<StringCollection>();
            foreach (PathPair move in moves)
            {
                CmoTreeNode node = GetNodeForPath(move.Source);
                CmoTreeNode destination = GetNodeForPath(move.Destination);
                if (node == null || destination == null)
                {
                    continue;
                }
                destination.AddChild(node);
                AddPath(changed, ParentPath(move.Source));
                AddPath(changed, move.Destination);
            }
            NoteChildrenChanged(changed);
        }

        /// <summary>Tells the console that the object at the path has its new name.</summary>
        public void RenameNode(StringCollection path, string newName)
        {
            CmoTreeNode node = GetNodeForPath(path);
            if (node != null && node.Cmo != null)
            {
                m_framework.NoteCmoChanged(node.Cmo, NotificationFlags.Renamed);
            }
        }

        /// <summary>The console ended a discovery; the trees found become the active ones when it succeeded.</summary>
        public virtual void DiscoveryCompleted(bool success)
        {
            Thread thread = m_discoveryThread;
            if (!success)
            {
                m_discoveryAborted = true;
            }
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
            lock (m_lock)
            {
                if (success && m_newRootNodes != null)
                {
                    m_rootNodes = m_newRootNodes;
                }
                m_newRootNodes = null;
                m_discoveryThread = null;
            }
            OnDiscoveryCompleted(success);
        }

        /// <summary>Makes the state of the discovery that ended the active one, or drops it.</summary>
        protected abstract void OnDiscoveryCompleted(bool success);

        /// <summary>
        /// Runs the console's local discovery of the context's path over the found trees: hands the
        /// console the node at the path as it is now. False when the path is not in the trees.
        /// </summary>
        public virtual bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            CmoTreeNode node = GetNodeForPath(context.Path);
            if (node == null)
            {
                return false;
            }
            ReportProgress(callbacks.DiscoveryProgressCallback, 0);
            if (callbacks.DiscoveryCallback != null)
            {
                callbacks.DiscoveryCallback(node.Parent, node, null);
            }
            ReportProgress(callbacks.DiscoveryProgressCallback, 100);
            if (callbacks.DiscoveryCompleteCallback != null)
            {
                callbacks.DiscoveryCompleteCallback(0, false);
            }
            return true;
        }

        public virtual void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
        }

        public void Pause()
        {
            m_isPaused = true;
            OnPause();
        }

        public void Resume()
        {
            m_isPaused = false;
            OnResume();
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        /// <summary>Runs the discovery on a worker thread; the nodes it adds become the new trees.</summary>
        protected bool RunDiscovery(DiscoveryProgressCallback progress, DiscoveryCompleteCallback complete, ThreadStart discover)
        {
            lock (m_lock)
            {
                if (m_discoveryThread != null)
                {
                    return false;
                }
                m_discoveryAborted = false;
                m_newRootNodes = new CollectionOfCmoTreeNode();
                m_discoveryThread = new Thread(delegate()
                {
                    int errorLevel = 0;
                    ReportProgress(progress, 0);
                    try
                    {
                        discover();
                    }
                    catch (Exception e)
                    {
                        errorLevel = 1;
                        m_framework.AddDiscoveryError(e.Message, e.ToString(), ErrorType.Error);
                    }
                    ReportProgress(progress, 100);
                    if (complete != null)
                    {
                        complete(errorLevel, m_discoveryAborted);
                    }
                });
                m_discoveryThread.IsBackground = true;
                m_discoveryThread.Name = "Discovery";
                m_discoveryThread.Start();
                return true;
            }
        }

        /// <summary>Keeps a node found by the running discovery as a top node of the new trees.</summary>
        protected void AddNewRootNode(CmoTreeNode node)
        {
            lock (m_lock)
            {
                if (m_newRootNodes != null && node != null && !m_newRootNodes.Contains(node))
                {
                    m_newRootNodes.Add(node);
                }
            }
        }

        public virtual void Dispose()
        {
            m_discoveryAborted = true;
        }

        private static void ReportProgress(DiscoveryProgressCallback progress, int percent)
        {
            if (progress != null)
            {
                progress(percent);
            }
        }

        private void NoteChildrenChanged(List<StringCollection> paths)
        {
            CollectionOfICmo parents = new CollectionOfICmo();
            foreach (StringCollection path in paths)
            {
                CmoTreeNode parent = GetNodeForPath(path);
                if (parent != null && parent.Cmo != null)
                {
                    parents.Add(parent.Cmo);
                }
            }
            NoteCmosChanged(parents, NotificationFlags.ChildrenChanged);
        }

        private static void AddPath(List<StringCollection> paths, StringCollection path)
        {
            foreach (StringCollection known in paths)
            {
                if (SamePath(known, path))
                {
                    return;
                }
            }
            paths.Add(path);
        }

        private static bool SamePath(StringCollection first, StringCollection second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }
            for (int i = 0; i < first.Count; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static StringCollection ParentPath(StringCollection path)
        {
            StringCollection parent = new StringCollection();
            for (int i = 0; i < path.Count - 1; i++)
            {
                parent.Add(path[i]);
            }
            return parent;
        }

        private static CmoTreeNode FindByGoid(CmoTreeNode node, string goid)
        {
            if (node.Cmo != null && node.Cmo.GlobalObjectIdentifier == goid)
            {
                return node;
            }
            foreach (CmoTreeNode child in node.Children)
            {
                CmoTreeNode found = FindByGoid(child, goid);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The node whose path ends the given path: the path may start above the root.</summary>
        private CmoTreeNode FindByPath(CmoTreeNode root, StringCollection path)
        {
            StringCollection rootPath = GetPathForNode(root);
            int above = path.IndexOf(rootPath[0]);
            if (above < 0 || above + rootPath.Count > path.Count)
            {
                return null;
            }
            for (int i = 0; i < rootPath.Count; i++)
            {
                if (rootPath[i] != path[above + i])
                {
                    return null;
                }
            }
            CmoTreeNode current = root;
            for (int i = above + rootPath.Count; i < path.Count && current != null; i++)
            {
                CmoTreeNode next = null;
                foreach (CmoTreeNode child in current.Children)
                {
                    if (child.Cmo != null && child.Cmo.GlobalObjectIdentifier == path[i])
                    {
                        next = child;
                        break;
                    }
                }
                current = next;
            }
            return current;
        }
    }
}
