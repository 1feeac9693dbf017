/*
 * Test doubles and helpers for driving the console framework's discovery without real products.
 * TestExtension is the central fake: a test fills its TopNodes or LocalNodes (built with
 * Discover.Node), and each start-discovery method replays those nodes through the framework's
 * callbacks and then signals completion. It also records what the framework hands back, such as
 * call counts, the feature tree and completion results, so tests can assert on them. Discover.Run
 * queues a DiscoveryTransaction with the framework's discovery manager, blocks until its
 * completion event fires, and then calls CompleteDiscovery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiInterface;

namespace ConsoleFramework.Tests
{
    /// <summary>
    /// A minimal object type. Its localised name is its name plus " type", so "Server" reads
    /// "Server type". Every object it describes is a TestCmo.
    /// </summary>
    internal sealed class TestCboType : ICboType
    {
        private readonly string m_name;
        private readonly bool m_isCollection;
        public TestCboType(string name, bool isCollection = false) { m_name = name; m_isCollection = isCollection; }
        public string Name { get { return m_name; } }
        public string LocalisedName { get { return m_name + " type"; } }
        public bool IsCollection { get { return m_isCollection; } }
        /// <summary>
        /// Each read returns a new empty collection, so tasks added to it are never kept.
        /// </summary>
        public CollectionOfICmiTask Tasks { get { return new CollectionOfICmiTask(); } }
        public Type Type { get { return typeof(TestCmo); } }
    }

    /// <summary>
    /// A fixed object with a name, identifier and type. It has no icons, tasks or roll-over
    /// controls and cannot be renamed.
    /// </summary>
    internal sealed class TestCmo : ICmo
    {
        private readonly string m_name;
        private readonly string m_goid;
        private readonly ICboType m_type;
        private readonly bool m_transient;
        public TestCmo(string name, string goid, ICboType type, bool transient = false) { m_name = name; m_goid = goid; m_type = type; m_transient = transient; }
        public string Name { get { return m_name; } }
        public string LocalisedDescription { get { return m_name; } }
        public ICboType CboType { get { return m_type; } }
        public CollectionOfICmiTask Tasks { get { return new CollectionOfICmiTask(); } }
        public Image SmallIcon { get { return null; } }
        public Image LargeIcon { get { return null; } }
        public Image SmallIcon16Colors { get { return null; } }
        public Image LargeIcon16Colors { get { return null; } }
        /// <summary>
        /// This and AlarmState are the only members a caller can change after construction.
        /// </summary>
        public object FrameworkObject { get; set; }
        public string GlobalObjectIdentifier { get { return m_goid; } }
        public AlarmState AlarmState { get; set; }
        public bool IsTransient { get { return m_transient; } }
        public bool CanBeRenamed { get { return false; } }
        /// <summary>
        /// Renaming is always refused, in line with CanBeRenamed.
        /// </summary>
        public bool OnRename(string newName) { return false; }
        public void OnRenameRollback() { }
        public CollectionOfIRollOverControl RollOverControls { get { return null; } }
        public bool HasRollOverControl(out string LocalisedName) { LocalisedName = null; return false; }
        public UserControl CreateRollOverControl(ICmiExtension extension) { return null; }
    }

    /// <summary>
    /// A canned search that records each extension it is run for and always reports
    /// SearchStatus.Completed.
    /// </summary>
    internal sealed class TestSearch : ICannedSearch
    {
        private readonly string m_name;
        private readonly int m_priority;
        /// <summary>
        /// One entry is added per Search call, in call order, and duplicates are kept.
        /// </summary>
        public readonly List<ICmiExtension> CalledFor = new List<ICmiExtension>();
        public TestSearch(string name, int priority) { m_name = name; m_priority = priority; }
        public string Name { get { return m_name; } }
        public int Priority { get { return m_priority; } }
        public SearchStatus Search(ISearchContext ctx, ICmiExtension extension) { CalledFor.Add(extension); return SearchStatus.Completed; }
    }

    /// <summary>
    /// An extension whose discovery hands back the nodes it is given: the top nodes for a global
    /// discovery, the (parent, node) pairs for a local one.
    /// </summary>
    internal sealed class TestExtension : ICmiExtension2
    {
        /// <summary>
        /// Nodes that a global discovery reports, each with a null parent, in list order.
        /// </summary>
        public readonly List<CmoTreeNode> TopNodes = new List<CmoTreeNode>();
        /// <summary>
        /// Pairs of (parent, node) that feature and local discoveries report. The parent may be
        /// null.
        /// </summary>
        public readonly List<KeyValuePair<CmoTreeNode, CmoTreeNode>> LocalNodes = new List<KeyValuePair<CmoTreeNode, CmoTreeNode>>();
        /// <summary>
        /// One entry per DiscoveryCompleted call, holding the success flag the framework passed.
        /// </summary>
        public readonly List<bool> Completed = new List<bool>();
        public readonly CollectionOfICannedSearch Searches = new CollectionOfICannedSearch();
        public readonly CollectionOfICboType Types = new CollectionOfICboType();
        public string ProductName;
        public string FeatureName;
        public WellKnownProductId Product = WellKnownProductId.PS;
        /// <summary>
        /// Counts calls to StartDiscovery, StartFeatureDiscovery and StartLocalDiscovery together.
        /// </summary>
        public int DiscoveryCalls;
        /// <summary>
        /// Set by StartFeatureDiscovery to the tree and product name it was given, so a test can
        /// check what the framework supplied.
        /// </summary>
        public CmoTreeNode FeatureTree;
        public string FeatureProductName;
        /// <summary>
        /// Passed as the second argument of the completion callback that StartDiscovery raises.
        /// </summary>
        public bool CancelDiscovery;
        /// <summary>
        /// A new value per instance, so two TestExtensions never share a Guid.
        /// </summary>
        private readonly Guid m_guid = Guid.NewGuid();

        public TestExtension(string productName, string featureName = null) { ProductName = productName; FeatureName = featureName; }

        public Guid Guid { get { return m_guid; } }
        public WellKnownProductId ProductId { get { return Product; } }
        public string ProductLocalisedName { get { return ProductName; } }
        public string ProductFeatureLocalisedName { get { return FeatureName; } }
        public int Priority { get { return 0; } }
        public Image SmallIcon { get { return null; } }
        public Image LargeIcon { get { return null; } }
        public Image SmallIcon16Colors { get { return null; } }
        public Image LargeIcon16Colors { get { return null; } }
        public bool Alerting { get { return false; } }
        public ICmo ProductLevelExtensionCmo { get; set; }
        public CollectionOfICeo CeoCollection { get { return new CollectionOfICeo(); } }
        public CollectionOfCmoTreeNode StructuredCmoTreeNodes { get { return new CollectionOfCmoTreeNode(); } }
        public CollectionOfILegacyTool LegacyTools { get { return new CollectionOfILegacyTool(); } }
        public CollectionOfICannedSearch CannedSearches { get { return Searches; } }
        public CollectionOfICboType CboTypes { get { return Types; } }
        public CollectionOfIActiveContentTask ActiveContentTasks { get { return new CollectionOfIActiveContentTask(); } }
        public void Initialise(ICmiFramework parent, Stream persistedStream) { }
        public bool SavePersistentState(Stream persistedStream) { return false; }

        /// <summary>
        /// Reports every top node synchronously, then raises completion from a new thread. The
        /// framework can therefore see completion after this method has returned true.
        /// </summary>
        public bool StartDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback complete)
        {
            DiscoveryCalls++;
            foreach (CmoTreeNode node in TopNodes)
            {
                discovered(null, node, null);
            }
            // Completion may come from another thread.
            new Thread(delegate () { complete(0, CancelDiscovery); }).Start();
            return true;
        }

        /// <summary>
        /// For an entry with a null key, the first child of the given tree is used as the parent.
        /// That lookup fails if the tree has no children. Completion is raised synchronously before
        /// the method returns.
        /// </summary>
        public bool StartFeatureDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback complete, string productLocalisedName, CmoTreeNode cmoTree)
        {
            DiscoveryCalls++;
            FeatureTree = cmoTree;
            FeatureProductName = productLocalisedName;
            foreach (KeyValuePair<CmoTreeNode, CmoTreeNode> pair in LocalNodes)
            {
                discovered(pair.Key ?? cmoTree.Children[0], pair.Value, null);
            }
            complete(0, false);
            return true;
        }

        public void DiscoveryCompleted(bool success) { Completed.Add(success); }
        public string GetLocalisedStringForID(string id) { return id; }
        public void GetCmoTreeNodes(IDictionary goidToTreeNodes) { }
        public void UpdateCmos(CollectionOfICmo cmos) { }
        public string ExtensionLocalisedDescription { get { return null; } }
        public bool DeserializedDataUpgraded { get { return false; } }
        public CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope) { return null; }
        public readonly CollectionOfIWizardPage Pages = new CollectionOfIWizardPage();
        public int ConfigurationCancelled;
        /// <summary>
        /// Configuration is required only once a test has added at least one wizard page.
        /// </summary>
        public bool RequiresDiscoveryConfiguration { get { return Pages.Count > 0; } }
        public CollectionOfIWizardPage ConfigurationPages { get { return Pages; } }
        public void SaveDiscoveryConfiguration() { }
        public void CancelDiscoveryConfiguration() { ConfigurationCancelled++; }
        /// <summary>
        /// Never runs a discovery: it reports nothing and returns false.
        /// </summary>
        public bool StartFeatureLocalDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback complete, string productLocalisedName, StringCollection path, CmoTreeNode cmoTree) { return false; }

        /// <summary>
        /// The path is ignored. Each pair is reported as it stands, so a null key is passed on as a
        /// null parent. Completion is synchronous and never cancelled.
        /// </summary>
        public bool StartLocalDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback complete, StringCollection path)
        {
            DiscoveryCalls++;
            foreach (KeyValuePair<CmoTreeNode, CmoTreeNode> pair in LocalNodes)
            {
                discovered(pair.Key, pair.Value, null);
            }
            complete(0, false);
            return true;
        }

        public IDictionary GetSummaryInfo() { return null; }
    }

    internal static class Discover
    {
        /// <summary>
        /// Builds a node around a new TestCmo and adds the children in the order given. For
        /// example, Node("Farm", "F", t, a, b) gives a node whose children are a then b.
        /// </summary>
        public static CmoTreeNode Node(string name, string goid, ICboType type, params CmoTreeNode[] children)
        {
            CmoTreeNode node = new CmoTreeNode(new TestCmo(name, goid, type));
            foreach (CmoTreeNode child in children)
            {
                node.AddChild(child);
            }
            return node;
        }

        /// <summary>Runs the request as the discovery dialogs do: queued with the framework's manager, then completed.</summary>
        public static DiscoveryResults Run(CmiFramework framework, DiscoveryRequest request, bool accept = true, Action<DiscoveryTransaction> whileRunning = null)
        {
            DiscoveryTransaction transaction = new DiscoveryTransaction(request);
            DiscoveryResults results = null;
            // The handler below sets this event. It is waited on because completion may be raised
            // on another thread.
            ManualResetEvent done = new ManualResetEvent(false);
            // Subscribed before the transaction is queued, so a completion raised during
            // QueueDiscovery is not missed.
            transaction.DiscoveryCompleted += delegate (object sender, DiscoveryCompletedEventArgs e) { results = e.Results; done.Set(); };
            // The callback runs before queueing, so it can act on the transaction before discovery
            // starts.
            if (whileRunning != null)
            {
                whileRunning(transaction);
            }
            framework.DiscoveryManager.QueueDiscovery(transaction);
            // Waits at most ten seconds, then fails the test rather than hanging it.
            if (!done.WaitOne(10000))
            {
                throw new TimeoutException("discovery did not complete");
            }
            // Accepts or rejects the results as the caller chose, using the request and results
            // together.
            framework.CompleteDiscovery(accept, request, results);
            return results;
        }

        /// <summary>
        /// The identifiers stay in the order given, forming a path from the root downward.
        /// </summary>
        public static StringCollection Path(params string[] goids)
        {
            StringCollection path = new StringCollection();
            path.AddRange(goids);
            return path;
        }
    }
}
