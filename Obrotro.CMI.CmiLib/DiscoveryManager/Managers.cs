/*
 * Runs discovery for three kinds of console extension and keeps the state objects that discovery
 * produces. Each manager asks a factory for a state and starts it through RunDiscovery. It holds
 * the state as pending until OnDiscoveryCompleted, which swaps it in on success. The feature and
 * cross-product managers also dispose it on failure. Root nodes that a state reports are recorded
 * with AddNewRootNode before they reach the caller's callback. Later changes to a product's tree
 * go to ProductChange.Process, which pauses the manager and feeds the changed nodes to the active
 * state; LocalDiscoveryCompleted resumes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;

namespace Obrotro.CMI.CmiLib.DiscoveryManager
{
    /// <summary>
    /// Discovery of an extension that adds a feature to one product: its state walks the product's
    /// tree and hands back its own nodes; when the product's tree changes, the active state is asked
    /// for its objects for the nodes added and told of those deleted.
    /// </summary>
    public class FeatureDiscoveryManager : BaseDiscoveryManager
    {
        /// <summary>
        /// Creates the states, and is told through SetDiscoveryState which state has become active.
        /// </summary>
        private readonly IFeatureDiscoveryFactory m_factory;
        /// <summary>
        /// The product whose tree this feature extends; ProductGoid turns it into that product's
        /// node identifier whenever a change is processed.
        /// </summary>
        private readonly Guid m_productGuid;
        /// <summary>
        /// State of a started discovery, held from a successful start until OnDiscoveryCompleted
        /// takes it; null otherwise.
        /// </summary>
        private IFeatureDiscoveryState m_newState;
        /// <summary>
        /// State kept from the last successful discovery. It receives pause, resume and tree
        /// changes, and is disposed when replaced or on Dispose.
        /// </summary>
        private IFeatureDiscoveryState m_activeState;

        public FeatureDiscoveryManager(IFeatureDiscoveryFactory factory, ICmiFramework3 framework, Guid productGuid)
            : base(framework)
        {
            m_factory = factory;
            m_productGuid = productGuid;
        }

        public IFeatureDiscoveryFactory Factory
        {
            get { return m_factory; }
        }

        public ICmiExtension2 Extension
        {
            get { return m_factory.CmiExtension; }
        }

        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback,
            DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree)
        {
            // A null state means the factory offers no discovery, so false is returned without
            // starting anything.
            IFeatureDiscoveryState state = m_factory.CreateDiscoveryState();
            if (state == null)
            {
                return false;
            }
            bool started = RunDiscovery(discoveryProgressCallBack, discoveryCompleteCallBack, delegate
            {
                // Each node the state reports becomes a root of the manager's tree and reaches the
                // caller with a null parent. Setting cancel from DiscoveryAborted lets the state
                // stop once the run is aborted.
                state.Discover(delegate(CmoTreeNode node, CollectionOfICmo unstructuredCmos, out bool cancel)
                {
                    AddNewRootNode(node);
                    if (discoveryCallback != null)
                    {
                        discoveryCallback(null, node, unstructuredCmos);
                    }
                    cancel = DiscoveryAborted;
                }, productLocalisedName, cmoTree);
            });
            // Only a started state is kept for OnDiscoveryCompleted. A state that never ran is
            // disposed here, since nothing else holds it.
            if (started)
            {
                m_newState = state;
            }
            else
            {
                state.Dispose();
            }
            return started;
        }

        protected override void OnDiscoveryCompleted(bool success)
        {
            // The pending state is taken and cleared first, so a second completion with no new
            // start finds null and returns.
            IFeatureDiscoveryState state = m_newState;
            m_newState = null;
            if (state == null)
            {
                return;
            }
            if (success)
            {
                // On success the new state replaces the active one and the factory is told. The
                // old state is disposed unless it is the same object, which would dispose the
                // state just made active.
                IFeatureDiscoveryState old = m_activeState;
                m_activeState = state;
                m_factory.SetDiscoveryState(state);
                if (old != null && old != state)
                {
                    old.Dispose();
                }
            }
            else
            {
                // A failed run drops only the new state; the previously active state keeps serving
                // tree changes.
                state.Dispose();
            }
        }

        /// <summary>
        /// The product's tree changed at the context's path: the active state takes the nodes added
        /// there (its objects go to the console) or lets go of those deleted. It is paused until
        /// LocalDiscoveryCompleted.
        /// </summary>
        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            // With no active state yet, Process returns false and nothing is paused.
            return ProcessProductChange(m_activeState, callbacks, context, m_productGuid);
        }

        public override void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            // Resume is called only while paused, which ProductChange.Process causes by pausing
            // before it hands nodes to the state.
            if (m_activeState != null && IsPaused)
            {
                Resume();
            }
        }

        protected override void OnPause()
        {
            // Without an active state there is no state to pause.
            if (m_activeState != null)
            {
                m_activeState.Pause();
            }
        }

        protected override void OnResume()
        {
            if (m_activeState != null)
            {
                m_activeState.Resume();
            }
        }

        public override void Dispose()
        {
            // Base disposal runs first. The active state is then disposed and cleared, so a second
            // Dispose does not reach it again.
            base.Dispose();
            if (m_activeState != null)
            {
                m_activeState.Dispose();
                m_activeState = null;
            }
        }

        /// <summary>Hands a change of a product's tree to a state, as feature and cross-product discovery both do.</summary>
        internal bool ProcessProductChange(ICommonDiscoveryState state, ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context, Guid productGuid)
        {
            return ProductChange.Process(this, state, callbacks, context, ProductGoid(productGuid));
        }

        /// <summary>The global object identifier of a product's node in the console's tree.</summary>
        public static string ProductGoid(Guid productGuid)
        {
            // Guid's default format is used, so 12345678-1234-1234-1234-123456789abc gives
            // CMIEXT:12345678-1234-1234-1234-123456789abc, in lower-case hexadecimal.
            return "CMIEXT:" + productGuid;
        }
    }

    /// <summary>
    /// Discovery of an extension that builds on several products: one state per product, each
    /// handing back the objects it finds below that product's node.
    /// </summary>
    public class CrossProductDiscoveryManager : BaseDiscoveryManager
    {
        private readonly ICrossProductDiscoveryFactory m_factory;
        /// <summary>
        /// Products this extension builds on; StartFeatureDiscovery looks for each one's node among
        /// the tree's top-level children.
        /// </summary>
        private readonly Guid[] m_productGuids;
        /// <summary>
        /// States of the running discovery, keyed by product identifier (ProductGoid) and read or
        /// written only under their own lock.
        /// </summary>
        private readonly Dictionary<string, ICrossProductDiscoveryState> m_newStates = new Dictionary<string, ICrossProductDiscoveryState>();
        /// <summary>
        /// States promoted by successful discoveries, keyed the same way.
        /// StartContextBasedFeatureLocalDiscovery matches a change's first path element against
        /// these keys.
        /// </summary>
        private readonly Dictionary<string, ICrossProductDiscoveryState> m_activeStates = new Dictionary<string, ICrossProductDiscoveryState>();
        /// <summary>
        /// Replaced as a whole after each started discovery, with an entry, possibly empty, for
        /// every configured product.
        /// </summary>
        private Dictionary<Guid, CollectionOfCmoTreeNode> m_productRoots = new Dictionary<Guid, CollectionOfCmoTreeNode>();

        public CrossProductDiscoveryManager(ICrossProductDiscoveryFactory factory, ICmiFramework3 framework, Guid[] productGuids)
            : base(framework)
        {
            m_factory = factory;
            m_productGuids = productGuids;
        }

        public ICmiExtension2 Extension
        {
            get { return m_factory.CmiExtension; }
        }

        /// <summary>The nodes of the product in the console's tree as the last discovery found them.</summary>
        public CollectionOfCmoTreeNode GetRootNodesForProduct(Guid productId)
        {
            CollectionOfCmoTreeNode roots;
            lock (m_productRoots)
            {
                // An unknown product yields a new empty collection rather than null; a known
                // product returns the stored collection itself.
                if (!m_productRoots.TryGetValue(productId, out roots))
                {
                    roots = new CollectionOfCmoTreeNode();
                }
            }
            return roots;
        }

        /// <summary>Makes a state for each product present in the tree and has each discover below its product.</summary>
        public bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback,
            DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree)
        {
            Dictionary<string, ICrossProductDiscoveryState> states = new Dictionary<string, ICrossProductDiscoveryState>();
            Dictionary<Guid, CollectionOfCmoTreeNode> roots = new Dictionary<Guid, CollectionOfCmoTreeNode>();
            foreach (Guid productGuid in m_productGuids)
            {
                string goid = FeatureDiscoveryManager.ProductGoid(productGuid);
                CollectionOfCmoTreeNode productNodes = new CollectionOfCmoTreeNode();
                // Only direct children of the tree are searched, and identifiers match ignoring
                // case. Example: products A and B with only a CMIEXT:A child give roots A:[that
                // child] and B:[], plus a single state keyed CMIEXT:A.
                if (cmoTree != null)
                {
                    foreach (CmoTreeNode child in cmoTree.Children)
                    {
                        if (child.Cmo != null && string.Equals(child.Cmo.GlobalObjectIdentifier, goid, StringComparison.OrdinalIgnoreCase))
                        {
                            productNodes.Add(child);
                        }
                    }
                }
                // Recorded even when empty; a product with no node then gets no state.
                roots[productGuid] = productNodes;
                if (productNodes.Count == 0)
                {
                    continue;
                }
                ICrossProductDiscoveryState state = m_factory.CreateDiscoveryState(goid);
                // A factory returning null for a product leaves that product out of this run.
                if (state != null)
                {
                    states[goid] = state;
                }
            }

            CrossProductDiscoveryCallback callback = delegate(CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos)
            {
                // Every structured node becomes a root of the manager's tree whatever its parent,
                // and then goes on to the caller.
                AddNewRootNode(structuredNodes);
                if (discoveryCallback != null)
                {
                    discoveryCallback(parentNode, structuredNodes, unstructuredCmos);
                }
            };
            bool started = RunDiscovery(discoveryProgressCallBack, discoveryCompleteCallBack, delegate
            {
                // States run one after another inside the discovery's delegate. An abort stops
                // before the next state, not inside the current one.
                foreach (ICrossProductDiscoveryState state in states.Values)
                {
                    if (DiscoveryAborted)
                    {
                        break;
                    }
                    state.Discover(callback, productLocalisedName, cmoTree);
                }
            });
            // A run that never started disposes every new state and leaves roots and pending
            // states as they were.
            if (!started)
            {
                foreach (ICrossProductDiscoveryState state in states.Values)
                {
                    state.Dispose();
                }
                return false;
            }
            // Roots and pending states are published only after a successful start.
            lock (m_productRoots)
            {
                m_productRoots = roots;
            }
            lock (m_newStates)
            {
                m_newStates.Clear();
                foreach (KeyValuePair<string, ICrossProductDiscoveryState> pair in states)
                {
                    m_newStates.Add(pair.Key, pair.Value);
                }
            }
            return true;
        }

        protected override void OnDiscoveryCompleted(bool success)
        {
            Dictionary<string, ICrossProductDiscoveryState> states;
            lock (m_newStates)
            {
                // A copy is taken and the shared map cleared under the lock, so the disposal and
                // factory calls below run outside it.
                states = new Dictionary<string, ICrossProductDiscoveryState>(m_newStates);
                m_newStates.Clear();
            }
            foreach (KeyValuePair<string, ICrossProductDiscoveryState> pair in states)
            {
                if (!success)
                {
                    pair.Value.Dispose();
                    continue;
                }
                ICrossProductDiscoveryState old;
                // A product absent from this run keeps its earlier active state. A product present
                // gets its new state swapped in, and the factory is told under that product's key.
                m_activeStates.TryGetValue(pair.Key, out old);
                m_activeStates[pair.Key] = pair.Value;
                m_factory.SetDiscoveryState(pair.Value, pair.Key);
                if (old != null && old != pair.Value)
                {
                    old.Dispose();
                }
            }
        }

        /// <summary>A product's tree changed at the context's path: the product's active state takes the change.</summary>
        public bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context)
        {
            foreach (KeyValuePair<string, ICrossProductDiscoveryState> pair in m_activeStates)
            {
                // The context's first path element must equal a product identifier, ignoring case.
                // For example, a path starting CMIEXT:<guid of A> reaches A's state, and that key
                // is passed on as the product identifier; no match returns false.
                if (context.Path != null && context.Path.Count > 0 && string.Equals(context.Path[0], pair.Key, StringComparison.OrdinalIgnoreCase))
                {
                    return ProductChange.Process(this, pair.Value, callbacks, context, pair.Key);
                }
            }
            return false;
        }

        public override void LocalDiscoveryCompleted(ILocalDiscoveryContext context)
        {
            // Resumes whenever paused, even when there are no active states.
            if (IsPaused)
            {
                Resume();
            }
        }

        protected override void OnPause()
        {
            // Pause and resume go to every product's state, since one change pauses the whole
            // manager.
            foreach (ICrossProductDiscoveryState state in m_activeStates.Values)
            {
                state.Pause();
            }
        }

        protected override void OnResume()
        {
            foreach (ICrossProductDiscoveryState state in m_activeStates.Values)
            {
                state.Resume();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // After base disposal, every active state is disposed and the map is emptied.
            foreach (ICrossProductDiscoveryState state in m_activeStates.Values)
            {
                state.Dispose();
            }
            m_activeStates.Clear();
        }
    }

    /// <summary>
    /// Discovery of a product extension: the extension itself makes the states (it is the
    /// IProductDiscoveryFactory), and each hands the console the product's tree.
    /// </summary>
    public abstract class ProductDiscoveryManager : BaseDiscoveryManager
    {
        private readonly Guid m_productGuid;
        /// <summary>
        /// State of a started discovery until OnDiscoveryCompleted. This manager keeps no active
        /// state; the factory receives it instead.
        /// </summary>
        private IProductDiscoveryState m_newState;

        protected ProductDiscoveryManager(ICmiFramework3 framework, Guid productGuid)
            : base(framework)
        {
            m_productGuid = productGuid;
        }

        public Guid ProductGuid
        {
            get { return m_productGuid; }
        }

        /// <summary>The factory of the discovery states; the manager itself when none is set.</summary>
        protected IProductDiscoveryFactory DiscoveryFactory { get; set; }

        private IProductDiscoveryFactory Factory
        {
            // When DiscoveryFactory is null, the cast requires the derived class to implement
            // IProductDiscoveryFactory; otherwise an InvalidCastException is thrown on first use.
            get { return DiscoveryFactory ?? (IProductDiscoveryFactory)this; }
        }

        public virtual bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack)
        {
            IProductDiscoveryState state = Factory.CreateDiscoveryState();
            // No state means there is nothing to discover, and false is returned.
            if (state == null)
            {
                return false;
            }
            bool started = RunDiscovery(discoveryProgressCallBack, discoveryCompleteCallBack, delegate
            {
                state.Discover(delegate(CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos)
                {
                    // Only nodes reported with no parent become roots of the manager's tree;
                    // nested ones are only forwarded to the caller.
                    if (parentNode == null)
                    {
                        AddNewRootNode(structuredNodes);
                    }
                    if (discoveryCallBack != null)
                    {
                        discoveryCallBack(parentNode, structuredNodes, unstructuredCmos);
                    }
                });
            });
            if (started)
            {
                m_newState = state;
            }
            return started;
        }

        protected override void OnDiscoveryCompleted(bool success)
        {
            IProductDiscoveryState state = m_newState;
            m_newState = null;
            // On success the factory receives the state; after a failure the pending state is only
            // dropped.
            if (success && state != null)
            {
                Factory.SetDiscoveryState(state);
            }
        }
    }

    /// <summary>
    /// Hands a change of a product's tree to a discovery state: nodes added are offered to the state
    /// and what it returns goes to the console; the objects of deleted nodes are taken from it.
    /// </summary>
    internal static class ProductChange
    {
        internal static bool Process(BaseDiscoveryManager manager, ICommonDiscoveryState state, ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context, string productGoid)
        {
            // A missing state, context or path returns false before the manager is paused.
            if (state == null || context == null || context.Path == null)
            {
                return false;
            }
            // The framework resolves the path in the product's tree, found by its identifier. An
            // unknown path returns false, also without pausing.
            CmoTreeNode node = manager.Framework.GetCmoTreeNodeForPath(context.Path, productGoid);
            if (node == null)
            {
                return false;
            }
            // From here the manager stays paused until a resume, such as LocalDiscoveryCompleted.
            // callbacks is used below without a null check, so it must not be null.
            manager.Pause();

            CollectionOfICmo cmos = new CollectionOfICmo();
            // The changed node comes first, followed by all its descendants, so an added or
            // deleted subtree is handled as a whole.
            CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
            nodes.Add(node);
            foreach (CmoTreeNode descendent in node.Descendents)
            {
                nodes.Add(descendent);
            }

            // Deletion passes the same collection of objects to both delete calls; nodes without
            // an object are skipped.
            if (context.Operation == LocalDiscoveryOperations.Delete)
            {
                foreach (CmoTreeNode deleted in nodes)
                {
                    if (deleted.Cmo != null)
                    {
                        cmos.Add(deleted.Cmo);
                    }
                }
                state.DeleteStructuredCmos(cmos);
                state.DeleteUnstructuredCmos(cmos);
            }
            else
            {
                // The product's top node (e.g. the farm), below the product's node where the tree holds one.
                CmoTreeNode topLevelNode = node;
                // Climbs while the parent has an object that is not the product's node; the
                // identifiers are compared with ordinal string equality. Example: product node P
                // holds Farm F, which holds Server S. Starting at S, the loop moves to F and stops
                // because F's parent is P, so F is the top node. It also stops below a parent with
                // no object.
                while (topLevelNode.Parent != null && topLevelNode.Parent.Cmo != null && topLevelNode.Parent.Cmo.GlobalObjectIdentifier != productGoid)
                {
                    topLevelNode = topLevelNode.Parent;
                }
                CollectionOfICmo unstructured = new CollectionOfICmo();
                foreach (CmoTreeNode added in nodes)
                {
                    // The state answers each node with a tree node to add to the structure, a
                    // single object to list unstructured, or anything else, which is ignored.
                    object result = state.AddCmoOrTreeNode(added, topLevelNode, context.Path);
                    CmoTreeNode structured = result as CmoTreeNode;
                    ICmo cmo = result as ICmo;
                    if (structured != null)
                    {
                        // The state's node goes below its node of the added node's parent, in the trees the manager keeps
                        // (their paths start at the product's node, as the context's does).
                        CmoTreeNode parent = null;
                        if (added.Parent != null)
                        {
                            // Example: with context path [CMIEXT:x, Farm, Server] and a parent
                            // path [Farm], the lookup uses [CMIEXT:x, Farm]; a path already
                            // containing CMIEXT:x is used unchanged.
                            StringCollection parentPath = manager.GetPathForNode(added.Parent);
                            if (!parentPath.Contains(context.Path[0]))
                            {
                                parentPath.Insert(0, context.Path[0]);
                            }
                            parent = manager.GetNodeForPath(parentPath);
                        }
                        // A node the state has already attached somewhere is not moved, and an
                        // unresolved parent leaves it detached.
                        if (parent != null && structured.Parent == null)
                        {
                            parent.AddChild(structured);
                        }
                        if (callbacks.DiscoveryCallback != null)
                        {
                            // Each structured node is reported at once, with the added console
                            // node as its parent.
                            callbacks.DiscoveryCallback(added, structured, null);
                        }
                        if (structured.Cmo != null)
                        {
                            cmos.Add(structured.Cmo);
                        }
                    }
                    else if (cmo != null)
                    {
                        unstructured.Add(cmo);
                        cmos.Add(cmo);
                    }
                }
                // Unstructured objects are reported together, once, under the changed node, after
                // every node has been offered.
                if (unstructured.Count > 0 && callbacks.DiscoveryCallback != null)
                {
                    callbacks.DiscoveryCallback(node, null, unstructured);
                }
                // Update reports the objects as moved; any other operation that is not a delete
                // reports them as added. The collection holds structured and unstructured objects
                // alike.
                if (context.Operation == LocalDiscoveryOperations.Update)
                {
                    state.ProcessMovedCmos(cmos);
                }
                else
                {
                    state.ProcessAddedCmos(cmos);
                }
            }
            if (callbacks.DiscoveryCompleteCallback != null)
            {
                // Completion is signalled with 0 and false on every path that got past the
                // lookups, deletion included.
                callbacks.DiscoveryCompleteCallback(0, false);
            }
            return true;
        }
    }
}
