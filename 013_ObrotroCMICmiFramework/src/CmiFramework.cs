using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;
using Obrotro.CMI.CmiFramework.Controls.ObjectSelection;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework
{
	/// <summary>
	/// The console's framework as its extensions and its own dialogs see it: the registered
	/// extensions, the discovered tree of their objects and the global objects in it, discovery and
	/// its errors, selection of discovered objects, tasks, help and messages.
	/// </summary>
	public class CmiFramework : ICmiFramework3
	{
		private static string c_helpFile = Path.Combine(Path.GetDirectoryName(typeof(CmiFramework).Assembly.Location), "CmiFramework.chm");

		private readonly ArrayList m_extensionList = new ArrayList();
		private readonly IDictionary m_discoverySettings = Hashtable.Synchronized(new Hashtable());
		private readonly DiscoveryManager m_discoveryManager = new DiscoveryManager();
		private readonly DiscoveryTimes m_discoveryTimes = new DiscoveryTimes();
		private readonly ViewTreeFolderNode m_discoveredViewTree = new ViewTreeFolderNode(_loc("$DiscoveredObjects_Name"));
		private readonly ViewTreeFolderNode m_customViewTree = new ViewTreeFolderNode(LocalisedString.Load("MyViews_", "$MyViews_Name"));
		private readonly GlobalColMerger m_globalColMerger;
		private IDictionary m_globalObjectHash = Hashtable.Synchronized(new Hashtable());
		private readonly ArrayList m_rootNodes = new ArrayList();
		private readonly ArrayList m_rootExtensions = new ArrayList();
		private readonly CollectionOfICmo m_unstructuredCmos = new CollectionOfICmo();
		private readonly Hashtable m_cmoExtensions = new Hashtable();
		private readonly ArrayList m_discoveryErrors = new ArrayList();
		private readonly Control m_uiThreadInvoker = new Control();
		private ToolTip m_toolTip;
		private IWin32Window m_discoveryLock;
		private ViewTreeNode m_currentNode;
		private ViewTreeSearchNode m_searchNode;
		private float m_scaleDeltaX = 1.0f;
		private float m_scaleDeltaY = 1.0f;

		internal event DiscoveryErrorAddedHandler DiscoveryErrorAdded;

		/// <summary>Raised on the user interface thread when an extension's change of its tree has been read into the discovered tree.</summary>
		internal event EventHandler DiscoveredTreeChanged;

		/// <summary>Raised on the user interface thread when an extension noted that its objects changed (their state, data or tasks).</summary>
		internal event Action<CollectionOfICmo, NotificationFlags> CmosChanged;

		public event EventHandler InitialisationCompleted;
		public event ActiveContentAddedEventHandler ActiveContentAdded;
		public event EventHandler<PrefetchEventArgs> PrefetchCMOs;

		public CmiFramework()
		{
			// The invoker's handle belongs to the thread that builds the framework: the user interface thread.
			m_uiThreadInvoker.CreateControl();
			m_discoveredViewTree.Framework = this;
			m_customViewTree.Framework = this;
			m_globalColMerger = new GlobalColMerger(this);
		}

		#region The framework's own members

		internal static string _loc(string id)
		{
			return LocalisedString.Load("Framework_", id);
		}

		/// <summary>The console's help file.</summary>
		public static string HelpFile
		{
			get { return c_helpFile; }
			set { c_helpFile = value; }
		}

		/// <summary>Opens the console's help at the topic, or at its contents when the topic is null.</summary>
		public static void ShowHelpTopic(string topic)
		{
			if (!File.Exists(c_helpFile))
			{
				return;
			}
			if (topic == null)
			{
				Help.ShowHelp(null, c_helpFile, HelpNavigator.TableOfContents);
			}
			else
			{
				Help.ShowHelp(null, c_helpFile, HelpNavigator.Topic, topic);
			}
		}

		/// <summary>The registered extensions, as <see cref="ExtensionInfo"/>.</summary>
		public ArrayList ExtensionList
		{
			get { return m_extensionList; }
		}

		internal ArrayList RegisteredExtensions
		{
			get
			{
				ArrayList extensions = new ArrayList();
				lock (m_extensionList)
				{
					foreach (ExtensionInfo info in m_extensionList)
					{
						extensions.Add(info.Extension);
					}
				}
				return extensions;
			}
		}

		/// <summary>Whether any registered extension raises alerts.</summary>
		public bool Alerting
		{
			get
			{
				foreach (ICmiExtension extension in RegisteredExtensions)
				{
					if (extension.Alerting)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>Settings of the discovery dialogs and wizard, kept across discoveries.</summary>
		public IDictionary DiscoverySettings
		{
			get { return m_discoverySettings; }
		}

		internal DiscoveryManager DiscoveryManager
		{
			get { return m_discoveryManager; }
		}

		internal DiscoveryTimes DiscoveryTimes
		{
			get { return m_discoveryTimes; }
		}

		/// <summary>The top of the discovered tree: one product node per extension that discovered objects.</summary>
		public ViewTreeNode DiscoveredViewTree
		{
			get { return m_discoveredViewTree; }
		}

		/// <summary>The top of the user's own views (My Views): folders and saved views.</summary>
		public ViewTreeNode CustomViewTree
		{
			get { return m_customViewTree; }
		}

		/// <summary>The columns of every extension's object types, merged.</summary>
		public GlobalColMerger GlobalColMerger
		{
			get { return m_globalColMerger; }
		}

		/// <summary>Makes the node the one the console shows.</summary>
		internal void SelectNode(ViewTreeNode node)
		{
			m_currentNode = node;
		}

		/// <summary>Maps each global object identifier to its <see cref="IGlobalObject"/>.</summary>
		public IDictionary GlobalObjectHash
		{
			get { return m_globalObjectHash; }
		}

		/// <summary>The errors the extensions reported during discovery.</summary>
		public ErrorListViewItem[] DiscoveryErrors
		{
			get
			{
				lock (m_discoveryErrors)
				{
					return (ErrorListViewItem[])m_discoveryErrors.ToArray(typeof(ErrorListViewItem));
				}
			}
		}

		/// <summary>
		/// The search menu: the console's own search and the canned searches of every extension, those
		/// of the same name merged into one entry, highest priority first.
		/// </summary>
		public ArrayList SearchMenu
		{
			get
			{
				Hashtable byName = new Hashtable();
				ArrayList menu = new ArrayList();
				AddToSearchMenu(byName, menu, null, new Obrotro.CMI.CmiFramework.ExtSearches.DiscoveredObjectsByName());
				foreach (ICmiExtension extension in RegisteredExtensions)
				{
					if (extension.CannedSearches != null)
					{
						foreach (ICannedSearch search in extension.CannedSearches)
						{
							AddToSearchMenu(byName, menu, extension, search);
						}
					}
				}
				menu.Sort();
				return menu;
			}
		}

		private static void AddToSearchMenu(Hashtable byName, ArrayList menu, ICmiExtension extension, ICannedSearch search)
		{
			Obrotro.CMI.CmiFramework.Search.MergedCannedSearch merged = (Obrotro.CMI.CmiFramework.Search.MergedCannedSearch)byName[search.Name];
			if (merged == null)
			{
				merged = new Obrotro.CMI.CmiFramework.Search.MergedCannedSearch(search.Name);
				byName[search.Name] = merged;
				menu.Add(merged);
			}
			merged.Add(extension, search);
		}

		/// <summary>The node that holds the results of the last search.</summary>
		public ViewTreeSearchNode SearchNode
		{
			get
			{
				if (m_searchNode == null)
				{
					m_searchNode = new ViewTreeSearchNode(this, _loc("$SearchResults_Name"));
					m_searchNode.Framework = this;
				}
				return m_searchNode;
			}
		}

		/// <summary>The node the console last navigated to.</summary>
		public ViewTreeNode CurrentNode
		{
			get { return m_currentNode; }
		}

		/// <summary>The scaling of the console's windows, as the initialisation dialog found it.</summary>
		public float ScaleDeltaX
		{
			get { return m_scaleDeltaX; }
			set { m_scaleDeltaX = value; }
		}

		public float ScaleDeltaY
		{
			get { return m_scaleDeltaY; }
			set { m_scaleDeltaY = value; }
		}

		/// <summary>
		/// The name of the product an extension belongs to: its own product name, the name it supplies
		/// for its product's marketing or, for an extension that names only a feature, that of another
		/// extension of the same product. Null when none is known.
		/// </summary>
		public string ProductNameOfExtension(ICmiExtension extension)
		{
			if (extension.ProductLocalisedName != null)
			{
				return extension.ProductLocalisedName;
			}
			IExtensionSuppliedMarketing marketing = extension as IExtensionSuppliedMarketing;
			if (marketing != null && marketing.LocalisedName != null)
			{
				return marketing.LocalisedName;
			}
			switch (extension.ProductId)
			{
				case WellKnownProductId.None:
				case WellKnownProductId.Undefined:
				case WellKnownProductId.Unknown:
				case WellKnownProductId.ProductIdUnset:
					return null;
			}
			foreach (ICmiExtension other in RegisteredExtensions)
			{
				if (other != extension && other.ProductId == extension.ProductId && other.ProductLocalisedName != null)
				{
					return other.ProductLocalisedName;
				}
			}
			return null;
		}

		/// <summary>
		/// Ends a discovery: when accepted, its results replace what was discovered before (below the
		/// request's path for a local discovery) and the discovery times are noted. Every extension of
		/// the request is told the outcome.
		/// </summary>
		internal void CompleteDiscovery(bool success, DiscoveryRequest request, DiscoveryResults results)
		{
			if (success && results != null)
			{
				lock (m_rootNodes)
				{
					ApplyResults(request, results);
				}
				if (request.IsGlobal)
				{
					m_discoveryTimes.GlobalDiscoveryTime = DateTime.Now;
				}
				else
				{
					ViewTreeNode node = FindViewTreeNode(request.Path);
					if (node != null && node.GlobalObjectsForNode.Count > 0)
					{
						m_discoveryTimes.AddLocalDiscoveryTime(node, DateTime.Now);
					}
				}
				m_discoveryTimes.UpdateIntegrityOfLocalDiscoveryTimes(this);
			}
			foreach (ICmiExtension extension in request.Extensions)
			{
				extension.DiscoveryCompleted(success);
			}
		}

		private void ApplyResults(DiscoveryRequest request, DiscoveryResults results)
		{
			if (request.IsGlobal)
			{
				m_rootNodes.Clear();
				m_rootExtensions.Clear();
				m_unstructuredCmos.Clear();
				m_cmoExtensions.Clear();
			}

			Hashtable clearedParents = new Hashtable();
			for (int i = 0; i < results.Count; i++)
			{
				CmoTreeNode parent = results.ParentAt(i);
				CmoTreeNode node = results.NodeAt(i);
				CmoTypes.ProductObject.Cmo product = parent == null ? null : parent.Cmo as CmoTypes.ProductObject.Cmo;
				if (parent == null || product != null)
				{
					// A top node found again by a local discovery replaces the one it had before.
					for (int r = m_rootNodes.Count - 1; r >= 0; r--)
					{
						CmoTreeNode old = (CmoTreeNode)m_rootNodes[r];
						if (m_rootExtensions[r] == results.ExtensionAt(i) && old.Cmo.GlobalObjectIdentifier == node.Cmo.GlobalObjectIdentifier)
						{
							m_rootNodes.RemoveAt(r);
							m_rootExtensions.RemoveAt(r);
						}
					}
					// A feature's node below a product's node is a top node of that product.
					m_rootNodes.Add(node);
					m_rootExtensions.Add(product != null ? product.Extension : results.ExtensionAt(i));
				}
				// A feature's node of an object of a product's tree (a local discovery of a node added to it) joins the
				// product's node of that object, wherever that stands: from the tree the extension keeps, or as a top node.
				else if (node.Cmo != null && parent.Cmo != null && node.Cmo.GlobalObjectIdentifier == parent.Cmo.GlobalObjectIdentifier)
				{
					CmoTreeNode top = node.Parent == null ? parent : null;
					while (top != null && top.Parent != null)
					{
						top = top.Parent;
					}
					int r = top == null ? -1 : m_rootNodes.IndexOf(top);
					if (r >= 0)
					{
						m_rootNodes.Add(node);
						m_rootExtensions.Add(m_rootExtensions[r]);
					}
				}
				// A node that an extension hands from the tree it keeps is already below its parent, among its siblings.
				else if (node.Parent != parent)
				{
					if (!request.IsGlobal && !clearedParents.ContainsKey(parent))
					{
						clearedParents[parent] = parent;
						parent.Children.Clear();
					}
					parent.AddChild(node);
				}
			}
			m_unstructuredCmos.AddRange(results.UnstructuredCmos);
			foreach (DictionaryEntry entry in results.CmoExtensions)
			{
				m_cmoExtensions[entry.Key] = entry.Value;
			}

			RebuildGlobalObjects();
			RebuildDiscoveredViewTree();
		}

		private void RebuildGlobalObjects()
		{
			Hashtable objects = new Hashtable();
			foreach (CmoTreeNode root in m_rootNodes)
			{
				AddToGlobalObject(objects, root.Cmo);
				foreach (CmoTreeNode node in root.Descendents)
				{
					AddToGlobalObject(objects, node.Cmo);
				}
			}
			foreach (ICmo cmo in m_unstructuredCmos)
			{
				AddToGlobalObject(objects, cmo);
			}
			m_globalObjectHash = Hashtable.Synchronized(objects);
		}

		private static void AddToGlobalObject(Hashtable objects, ICmo cmo)
		{
			if (cmo == null || cmo.GlobalObjectIdentifier == null)
			{
				return;
			}
			GlobalObject go = (GlobalObject)objects[cmo.GlobalObjectIdentifier];
			if (go == null)
			{
				go = new GlobalObject(cmo.GlobalObjectIdentifier);
				objects[cmo.GlobalObjectIdentifier] = go;
			}
			if (!go.Cmos.Contains(cmo))
			{
				go.Cmos.Add(cmo);
			}
		}

		private void RebuildDiscoveredViewTree()
		{
			m_discoveredViewTree.ClearChildren();
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				CollectionOfCmoTreeNode topNodes = new CollectionOfCmoTreeNode();
				for (int r = 0; r < m_rootNodes.Count; r++)
				{
					if (m_rootExtensions[r] == extension)
					{
						topNodes.Add((CmoTreeNode)m_rootNodes[r]);
					}
				}
				if (topNodes.Count > 0)
				{
					string name = ProductNameOfExtension(extension);
					if (extension.ProductFeatureLocalisedName != null)
					{
						name = extension.ProductFeatureLocalisedName;
					}
					m_discoveredViewTree.AddChild(new ViewTreeProductNode(name, extension, topNodes, m_globalObjectHash, m_cmoExtensions));
				}
			}
			m_discoveredViewTree.OnExpand();
		}

		/// <summary>
		/// The discovered node at the path of global object identifiers, looking through the product
		/// nodes; null when the path leads nowhere.
		/// </summary>
		public ViewTreeNode FindViewTreeNode(StringCollection path)
		{
			return path == null ? m_discoveredViewTree : FindPath(m_discoveredViewTree, path, 0);
		}

		/// <summary>
		/// The node below the node at the rest of the path; an object that stands below two products (a farm that the
		/// farm and monitoring extensions both show) is followed under each until the rest of the path is found.
		/// </summary>
		private static ViewTreeNode FindPath(ViewTreeNode node, StringCollection path, int index)
		{
			if (index == path.Count)
			{
				return node;
			}
			node.OnExpand();
			foreach (ViewTreeNode child in node.Children)
			{
				CollectionOfIGlobalObject objects = child.GlobalObjectsForNode;
				ViewTreeNode found = objects.Count > 0 && objects[0].GlobalObjectIdentifier == path[index]
					? FindPath(child, path, index + 1)
					: child is ViewTreeProductNode ? FindPath(child, path, index) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>The path of global object identifiers from the top of the discovered tree to the node.</summary>
		internal static StringCollection PathOf(ViewTreeNode node)
		{
			StringCollection path = new StringCollection();
			for (; node != null; node = node.Parent)
			{
				CollectionOfIGlobalObject objects = node.GlobalObjectsForNode;
				if (objects.Count > 0)
				{
					path.Insert(0, objects[0].GlobalObjectIdentifier);
				}
			}
			return path;
		}

		private static StringCollection PathOf(CmoTreeNode node)
		{
			StringCollection path = new StringCollection();
			for (; node != null; node = node.Parent)
			{
				path.Insert(0, node.Cmo.GlobalObjectIdentifier);
			}
			return path;
		}

		#endregion

		#region ICmiFramework

		public void RegisterExtension(ICmiExtension extension)
		{
			lock (m_extensionList)
			{
				foreach (ExtensionInfo info in m_extensionList)
				{
					if (info.Extension == extension)
					{
						return;
					}
				}
				m_extensionList.Add(new ExtensionInfo(extension));
			}
		}

		public void UnRegisterExtension(ICmiExtension extension)
		{
			lock (m_extensionList)
			{
				for (int i = m_extensionList.Count - 1; i >= 0; i--)
				{
					if (((ExtensionInfo)m_extensionList[i]).Extension == extension)
					{
						m_extensionList.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>The discovery dialog while one is open, so extensions' dialogs stay in front of it.</summary>
		public IWin32Window DiscoveryLock
		{
			get { return m_discoveryLock; }
		}

		public ToolTip ToolTip
		{
			get
			{
				if (m_toolTip == null)
				{
					m_toolTip = new ToolTip();
				}
				return m_toolTip;
			}
		}

		/// <summary>
		/// Asks the console to run the task on the node it shows, as its tree runs it there: a view, or the view task that
		/// the task hands on, is shown.
		/// </summary>
		public void ExecuteICmiTask(ICmiTask task)
		{
			if (TaskRequested != null)
			{
				TaskRequested(task);
			}
		}

		/// <summary>Asks the console to run the task on the node it shows, as its tree runs it.</summary>
		internal event Action<ICmiTask> TaskRequested;

		/// <summary>Asks the console to show the view of the task on the node.</summary>
		internal event Action<ViewTreeNode, ICmiTask> ViewRequested;

		/// <summary>
		/// Starts every registered extension with the state it saved last time (keyed by its Guid; none at the
		/// first start), then tells them that the console is initialised. With saved states, the extensions that
		/// ask for it are then discovered again.
		/// </summary>
		public void InitialiseExtensions(IDictionary savedStates)
		{
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				byte[] state = savedStates == null ? null : savedStates[extension.Guid] as byte[];
				extension.Initialise(this, state == null ? null : new MemoryStream(state));
			}
			if (InitialisationCompleted != null)
			{
				InitialisationCompleted(this, EventArgs.Empty);
			}
			if (savedStates != null)
			{
				DiscoverOnStart();
			}
		}

		/// <summary>
		/// Discovers, without the wizard, the extensions that ask for it at start (<see cref="IRunLocalDiscoveryOnStart"/>),
		/// with the settings they kept; what they find is applied as an accepted discovery. A discovery that found
		/// nothing below the extensions' own top nodes (e.g. no server was ever named) is not accepted, so the
		/// console stays as before any discovery.
		/// </summary>
		private void DiscoverOnStart()
		{
			ArrayList extensions = new ArrayList();
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				if (extension is IRunLocalDiscoveryOnStart)
				{
					extensions.Add(extension);
				}
			}
			DiscoveryRequest request = DiscoveryRequest.CreateGlobalDiscoveryRequest(this, extensions);
			DiscoveryResults results = RunTransaction(request);
			CompleteDiscovery(results != null && results.NumberDiscovered > results.Count, request, results);
		}

		/// <summary>Runs the request's discovery on the calling thread: what it found, or null when it was aborted.</summary>
		private static DiscoveryResults RunTransaction(DiscoveryRequest request)
		{
			DiscoveryTransaction transaction = new DiscoveryTransaction(request);
			DiscoveryResults results = null;
			transaction.DiscoveryCompleted += delegate(object sender, DiscoveryCompletedEventArgs e) { results = e.Results; };
			transaction.Run();
			return transaction.Aborted ? null : results;
		}

		/// <summary>The discovery wizard, then, when the user finishes it, discovery of what was chosen in its progress dialog.</summary>
		public void RunDiscovery()
		{
			using (Discovery.Wizard.DiscoveryWizard wizard = new Discovery.Wizard.DiscoveryWizard(this))
			{
				if (wizard.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				using (DiscoveryProgress2 dialog = new DiscoveryProgress2(this, DiscoveryRequest.CreateGlobalDiscoveryRequest(this, wizard.SelectedProducts, wizard.SelectedFeatures)))
				{
					m_discoveryLock = dialog;
					try
					{
						dialog.ShowDialog();
					}
					finally
					{
						m_discoveryLock = null;
					}
				}
			}
		}

		public void NoteCmoChanged(ICmo cmo, NotificationFlags flags)
		{
			NoteCmosChanged(new CollectionOfICmo(new ICmo[] { cmo }), flags);
		}

		/// <summary>
		/// Deleted objects leave their global objects (a global object left with none goes). Where an extension's tree
		/// changed (an object's children, or its name), the discovered tree is built again on the user interface thread.
		/// </summary>
		public void NoteCmosChanged(CollectionOfICmo cmos, NotificationFlags flags)
		{
			const NotificationFlags deleted = NotificationFlags.Deleted | NotificationFlags.Removed | NotificationFlags.NotificationObjectDeleted;
			if ((flags & (NotificationFlags.ChildrenChanged | NotificationFlags.Renamed)) != 0 && flags != NotificationFlags.All)
			{
				m_uiThreadInvoker.BeginInvoke(new MethodInvoker(RebuildDiscoveredTree));
			}
			if (flags != NotificationFlags.All && CmosChanged != null)
			{
				m_uiThreadInvoker.BeginInvoke(new MethodInvoker(delegate { CmosChanged(cmos, flags); }));
			}
			if ((flags & deleted) != 0 && flags != NotificationFlags.All)
			{
				lock (m_globalObjectHash.SyncRoot)
				{
					foreach (ICmo cmo in cmos)
					{
						IGlobalObject go = (IGlobalObject)m_globalObjectHash[cmo.GlobalObjectIdentifier];
						if (go != null)
						{
							go.Cmos.Remove(cmo);
							if (go.Cmos.Count == 0)
							{
								m_globalObjectHash.Remove(cmo.GlobalObjectIdentifier);
							}
						}
					}
				}
			}
		}

		/// <summary>Every discovered tree node, of any extension, that stands for the object's global object.</summary>
		public CollectionOfCmoTreeNode GetCmoTreeNodesForObject(ICmo cmo)
		{
			CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
			lock (m_rootNodes)
			{
				foreach (CmoTreeNode root in m_rootNodes)
				{
					if (root.Cmo.GlobalObjectIdentifier == cmo.GlobalObjectIdentifier)
					{
						nodes.Add(root);
					}
					foreach (CmoTreeNode node in root.Descendents)
					{
						if (node.Cmo.GlobalObjectIdentifier == cmo.GlobalObjectIdentifier)
						{
							nodes.Add(node);
						}
					}
				}
			}
			return nodes;
		}

		/// <summary>The other extensions' objects that stand for the same global object.</summary>
		public CollectionOfICmo GetCmosAssociatedWith(ICmo cmo)
		{
			CollectionOfICmo associated = new CollectionOfICmo();
			IGlobalObject go = GetGlobalObject(cmo.GlobalObjectIdentifier);
			if (go != null)
			{
				foreach (ICmo other in go.Cmos)
				{
					if (other != cmo)
					{
						associated.Add(other);
					}
				}
			}
			return associated;
		}

		/// <summary>The extension that discovered the object, or whose product object it is.</summary>
		public ICmiExtension GetExtensionInfoForCmo(ICmo cmo)
		{
			ICmiExtension extension = m_cmoExtensions[cmo] as ICmiExtension;
			if (extension != null)
			{
				return extension;
			}
			foreach (ICmiExtension registered in RegisteredExtensions)
			{
				if (registered.ProductLevelExtensionCmo == cmo || (registered.CboTypes != null && registered.CboTypes.Contains(cmo.CboType)))
				{
					return registered;
				}
			}
			return null;
		}

		/// <summary>
		/// Asks the extensions of features (that discover by context) for their objects of each node that a product's
		/// extension added to its tree since the tree was last built (one whose object has no global object yet), as a
		/// local discovery of the node's path below the product's node; what they hand back joins the product's node.
		/// </summary>
		private void DiscoverAddedNodes()
		{
			if (m_discoveryLock != null)
			{
				return;
			}
			ArrayList added = new ArrayList();
			lock (m_rootNodes)
			{
				for (int r = 0; r < m_rootNodes.Count; r++)
				{
					ICmiExtension extension = (ICmiExtension)m_rootExtensions[r];
					CmoTreeNode root = (CmoTreeNode)m_rootNodes[r];
					if (m_cmoExtensions[root.Cmo] == extension)
					{
						StringCollection path = new StringCollection();
						path.Add("CMIEXT:" + extension.Guid);
						FindAddedNodes(root, path, added);
					}
				}
			}
			ArrayList features = new ArrayList();
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				if (extension.ProductFeatureLocalisedName != null && extension is IContextBasedDiscoveryHandler)
				{
					features.Add(extension);
				}
			}
			foreach (StringCollection path in added)
			{
				DiscoveryRequest request = DiscoveryRequest.CreateLocalDiscoveryRequest(this, path, features);
				DiscoveryResults results = RunTransaction(request);
				if (results != null)
				{
					lock (m_rootNodes)
					{
						ApplyResults(request, results);
					}
				}
			}
		}

		private void FindAddedNodes(CmoTreeNode node, StringCollection path, ArrayList added)
		{
			string goid = node.Cmo == null ? null : node.Cmo.GlobalObjectIdentifier;
			if (goid == null)
			{
				return;
			}
			StringCollection nodePath = new StringCollection();
			foreach (string above in path)
			{
				nodePath.Add(above);
			}
			nodePath.Add(goid);
			if (!m_globalObjectHash.Contains(goid))
			{
				added.Add(nodePath);
				return;
			}
			foreach (CmoTreeNode child in node.Children)
			{
				FindAddedNodes(child, nodePath, added);
			}
		}

		public IGlobalObject GetGlobalObject(string globalObjectIdentifier)
		{
			if (globalObjectIdentifier == null)
			{
				return null;
			}
			return (IGlobalObject)m_globalObjectHash[globalObjectIdentifier];
		}

		/// <summary>
		/// Reads the extensions' trees again into the global objects and the discovered tree, and tells the console. The
		/// extensions of a product's features are first asked for their objects of each node added to the product's tree.
		/// </summary>
		private void RebuildDiscoveredTree()
		{
			DiscoverAddedNodes();
			lock (m_rootNodes)
			{
				RebuildGlobalObjects();
				RebuildDiscoveredViewTree();
			}
			if (DiscoveredTreeChanged != null)
			{
				DiscoveredTreeChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The icons of objects all of one type are those of the first; objects of mixed types have none.</summary>
		public void GetCmoIcons(CollectionOfICmo cmos, out Image smallIcon, out Image largeIcon)
		{
			smallIcon = null;
			largeIcon = null;
			if (cmos == null || cmos.Count == 0)
			{
				return;
			}
			foreach (ICmo cmo in cmos)
			{
				if (cmo.CboType != cmos[0].CboType)
				{
					return;
				}
			}
			smallIcon = cmos[0].SmallIcon;
			largeIcon = cmos[0].LargeIcon;
		}

		public void ShowHelp(string topic)
		{
			ShowHelpTopic(topic);
		}

		public void ShowErrorMessageBox(string message, string caption, string details)
		{
			ShowErrorMessageBox(message, caption, MessageBoxIcon.Error, details, details != null);
		}

		public void ShowErrorMessageBox(string message, string caption, MessageBoxIcon icon, string details, bool showDetails)
		{
			CtxMessageBox.Show(message, caption, CtxButton.OK, CtxButton.OK, icon, showDetails ? details : null);
		}

		#endregion

		#region ICmiFramework2

		public void AddDiscoveryError(string message, ErrorType errorType)
		{
			AddDiscoveryError(message, (StringCollection)null, errorType);
		}

		public void AddDiscoveryError(string message, string details, ErrorType errorType)
		{
			StringCollection detailLines = null;
			if (details != null)
			{
				detailLines = new StringCollection();
				detailLines.Add(details);
			}
			AddDiscoveryError(message, detailLines, errorType);
		}

		/// <summary>
		/// Notes an error an extension met during discovery and shows it in the discovery dialog:
		/// fatal errors are severe, errors and local errors are errors, the rest are warnings or information.
		/// </summary>
		public void AddDiscoveryError(string message, StringCollection details, ErrorType errorType)
		{
			ErrorListViewItem error = details == null
				? new ErrorListViewItem(message, MessageTypeOf(errorType))
				: new ErrorListViewItem(message, details, MessageTypeOf(errorType));
			lock (m_discoveryErrors)
			{
				m_discoveryErrors.Add(error);
			}
			DiscoveryErrorAddedHandler handler = DiscoveryErrorAdded;
			if (handler != null)
			{
				handler(error);
			}
		}

		internal static Obrotro.WinFormsControls.Forms.ErrorMessageType MessageTypeOf(ErrorType errorType)
		{
			switch (errorType)
			{
				case ErrorType.Fatal:
					return Obrotro.WinFormsControls.Forms.ErrorMessageType.SevereError;
				case ErrorType.Error:
				case ErrorType.Local:
				case ErrorType.ErrInvalidDiscoveryRFGoid:
					return Obrotro.WinFormsControls.Forms.ErrorMessageType.Error;
				case ErrorType.NonCritical:
				case ErrorType.Warning:
					return Obrotro.WinFormsControls.Forms.ErrorMessageType.Warning;
				default:
					return Obrotro.WinFormsControls.Forms.ErrorMessageType.Information;
			}
		}

		/// <summary>Discovers the objects below the path again, showing the discovery dialog.</summary>
		public void DiscoverCmoTree(StringCollection path)
		{
			using (DiscoveryProgress2 dialog = new DiscoveryProgress2(this, DiscoveryRequest.CreateLocalDiscoveryRequest(this, path), true))
			{
				m_discoveryLock = dialog;
				try
				{
					dialog.ShowDialog();
				}
				finally
				{
					m_discoveryLock = null;
				}
			}
		}

		/// <summary>The alerts that every extension offers for the scope.</summary>
		public CollectionOfIAlertPrototype AllAvailableAlerts(IAlertScope alertScope)
		{
			CollectionOfIAlertPrototype alerts = new CollectionOfIAlertPrototype();
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				ICmiExtension2 extension2 = extension as ICmiExtension2;
				if (extension2 != null)
				{
					CollectionOfIAlertPrototype offered = extension2.AvailableAlerts(alertScope);
					if (offered != null)
					{
						foreach (IAlertPrototype alert in offered)
						{
							alerts.Add(alert);
						}
					}
				}
			}
			return alerts;
		}

		/// <summary>The legacy tools of every extension.</summary>
		public CollectionOfILegacyTool LegacyTools
		{
			get
			{
				CollectionOfILegacyTool tools = new CollectionOfILegacyTool();
				foreach (ICmiExtension extension in RegisteredExtensions)
				{
					if (extension.LegacyTools != null)
					{
						foreach (ILegacyTool tool in extension.LegacyTools)
						{
							tools.Add(tool);
						}
					}
				}
				return tools;
			}
		}

		#endregion

		#region ICmiFramework3

		public ISynchronizeInvoke UIThreadInvoker
		{
			get { return m_uiThreadInvoker; }
		}

		/// <summary>The framework itself, or the first service an extension offers of the type.</summary>
		public object GetService(Type serviceType)
		{
			ICollection services = GetServices(serviceType);
			foreach (object service in services)
			{
				return service;
			}
			return null;
		}

		public ICollection GetServices(Type serviceType)
		{
			ArrayList services = new ArrayList();
			if (serviceType.IsInstanceOfType(this))
			{
				services.Add(this);
			}
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				object service = null;
				IServiceProvider provider = extension as IServiceProvider;
				if (provider != null)
				{
					service = provider.GetService(serviceType);
				}
				if (service == null && serviceType.IsInstanceOfType(extension))
				{
					service = extension;
				}
				if (service != null && !services.Contains(service))
				{
					services.Add(service);
				}
			}
			return services;
		}

		/// <summary>
		/// The tree node of the extension with the product guid at the path of global object identifiers. The guid may be
		/// given as the product node's identifier ("CMIEXT:" and the guid), and the path may start at the product's node.
		/// </summary>
		public CmoTreeNode GetCmoTreeNodeForPath(StringCollection path, string productGuid)
		{
			const string product = "CMIEXT:";
			if (productGuid != null && productGuid.StartsWith(product, StringComparison.OrdinalIgnoreCase))
			{
				productGuid = productGuid.Substring(product.Length);
			}
			int first = path != null && path.Count > 0 && string.Equals(path[0], product + productGuid, StringComparison.OrdinalIgnoreCase) ? 1 : 0;
			if (path == null || path.Count == first)
			{
				return null;
			}
			lock (m_rootNodes)
			{
				for (int r = 0; r < m_rootNodes.Count; r++)
				{
					if (!string.Equals(((ICmiExtension)m_rootExtensions[r]).Guid.ToString(), productGuid, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
					CmoTreeNode node = (CmoTreeNode)m_rootNodes[r];
					if (node.Cmo.GlobalObjectIdentifier != path[first])
					{
						continue;
					}
					for (int i = first + 1; i < path.Count && node != null; i++)
					{
						CmoTreeNode next = null;
						foreach (CmoTreeNode child in node.Children)
						{
							if (child.Cmo.GlobalObjectIdentifier == path[i])
							{
								next = child;
								break;
							}
						}
						node = next;
					}
					if (node != null)
					{
						return node;
					}
				}
			}
			return null;
		}

		/// <summary>Moves the console to the discovered node at the path and has it show the task's view there (drills into it).</summary>
		public void NavigateToPath(StringCollection path, ICmiTask task)
		{
			ViewTreeNode node = FindViewTreeNode(path);
			if (node == null)
			{
				return;
			}
			m_currentNode = node;
			if (task != null && ViewRequested != null)
			{
				ViewRequested(node, task);
			}
		}

		/// <summary>Tells the open views to show the object's view again.</summary>
		public void RefreshView(ICmo cmo, ICmiTask viewTask)
		{
			NoteCmoChanged(cmo, NotificationFlags.RefreshView);
		}

		/// <summary>
		/// Lets the user pick one object of the types below the root (the whole discovered tree when the
		/// root is null); an excluded object counts as no choice.
		/// </summary>
		public ICmo SelectSingleObject(ICmiExtension extension, object context, CmoTreeNode root, CollectionOfICboType selectableTypes, CollectionOfICmo excluded)
		{
			ViewTreeNode rootNode = root == null ? m_discoveredViewTree : FindViewTreeNode(PathOf(root));
			if (rootNode == null)
			{
				return null;
			}
			using (SingleSelectDialog dialog = new SingleSelectDialog(null, rootNode, selectableTypes))
			{
				if (dialog.ShowDialog() != DialogResult.OK || dialog.SelectedNode == null)
				{
					return null;
				}
				return PickCmo(dialog.SelectedNode, selectableTypes, excluded);
			}
		}

		internal static ICmo PickCmo(ViewTreeNode node, CollectionOfICboType selectableTypes, CollectionOfICmo excluded)
		{
			CollectionOfICmo cmos = node.ScopeCmos;
			if (cmos == null)
			{
				return null;
			}
			foreach (ICmo cmo in cmos)
			{
				if ((selectableTypes == null || selectableTypes.Contains(cmo.CboType))
					&& (excluded == null || !excluded.Contains(cmo)))
				{
					return cmo;
				}
			}
			return null;
		}

		/// <summary>Lets the user pick objects of the named types below the scope; the selection is replaced when the user accepts.</summary>
		public bool SelectDiscoveredCmos(object frameworkContext, ISelectedObject scope, Collection<string> cmoTypeNames, Collection<ISelectedObject> selection)
		{
			ViewTreeNode root = scope == null ? m_discoveredViewTree : FindViewTreeNode(scope.GoidPath);
			if (root == null)
			{
				return false;
			}
			using (MultiSelectDialog dialog = new MultiSelectDialog(null, root, CboTypesNamed(cmoTypeNames)))
			{
				CollectionOfViewTreeNode current = new CollectionOfViewTreeNode();
				foreach (ISelectedObject selected in selection)
				{
					ViewTreeNode node = FindViewTreeNode(selected.GoidPath);
					if (node != null)
					{
						current.Add(node);
					}
				}
				dialog.SelectedNodes = current;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				selection.Clear();
				foreach (ViewTreeNode node in dialog.SelectedNodes)
				{
					selection.Add(ToSelectedObject(node, cmoTypeNames));
				}
				return true;
			}
		}

		/// <summary>Every discovered node with an object of the named types.</summary>
		public Collection<ISelectedObject> GatherSelectionCandidates(Collection<string> cmoTypeNames)
		{
			Collection<ISelectedObject> candidates = new Collection<ISelectedObject>();
			GatherMatching(m_discoveredViewTree, cmoTypeNames, candidates);
			return candidates;
		}

		/// <summary>
		/// The selection with, for each selected node, the nodes of the named types below it; with
		/// nodesInTree, a selected node that is not of those types stays as well. Each node once.
		/// </summary>
		public Collection<ISelectedObject> ExpandSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames, bool nodesInTree)
		{
			Collection<ISelectedObject> expanded = new Collection<ISelectedObject>();
			foreach (ISelectedObject selected in selection)
			{
				ViewTreeNode node = FindViewTreeNode(selected.GoidPath);
				if (node == null)
				{
					continue;
				}
				if (nodesInTree && !Matches(node, cmoTypeNames))
				{
					AddOnce(expanded, ToSelectedObject(node, cmoTypeNames));
				}
				GatherMatching(node, cmoTypeNames, expanded);
			}
			return expanded;
		}

		/// <summary>The selection as the discovered tree has it now: objects no longer discovered drop out.</summary>
		public Collection<ISelectedObject> RefreshSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames)
		{
			Collection<ISelectedObject> refreshed = new Collection<ISelectedObject>();
			foreach (ISelectedObject selected in selection)
			{
				ViewTreeNode node = FindViewTreeNode(selected.GoidPath);
				if (node != null && node.ScopeCmos != null)
				{
					AddOnce(refreshed, ToSelectedObject(node, cmoTypeNames));
				}
			}
			return refreshed;
		}

		private void GatherMatching(ViewTreeNode node, Collection<string> cmoTypeNames, Collection<ISelectedObject> found)
		{
			if (Matches(node, cmoTypeNames))
			{
				AddOnce(found, ToSelectedObject(node, cmoTypeNames));
			}
			node.OnExpand();
			foreach (ViewTreeNode child in node.Children)
			{
				GatherMatching(child, cmoTypeNames, found);
			}
		}

		private static bool Matches(ViewTreeNode node, Collection<string> cmoTypeNames)
		{
			if (node is ViewTreeProductNode || node.GlobalObjectsForNode.Count == 0)
			{
				return false;
			}
			return MatchingCmo(node, cmoTypeNames) != null;
		}

		private static ICmo MatchingCmo(ViewTreeNode node, Collection<string> cmoTypeNames)
		{
			CollectionOfICmo cmos = node.ScopeCmos;
			if (cmos == null)
			{
				return null;
			}
			foreach (ICmo cmo in cmos)
			{
				if (cmoTypeNames == null || (cmo.CboType != null && cmoTypeNames.Contains(cmo.CboType.Name)))
				{
					return cmo;
				}
			}
			return null;
		}

		private static void AddOnce(Collection<ISelectedObject> objects, ISelectedObject added)
		{
			string key = string.Join("/", ToArray(added.GoidPath));
			foreach (ISelectedObject existing in objects)
			{
				if (string.Join("/", ToArray(existing.GoidPath)) == key)
				{
					return;
				}
			}
			objects.Add(added);
		}

		private static string[] ToArray(StringCollection strings)
		{
			string[] array = new string[strings.Count];
			strings.CopyTo(array, 0);
			return array;
		}

		/// <summary>The node as a selected object: its path, its name and those of its parents, and the type of its object.</summary>
		private static ISelectedObject ToSelectedObject(ViewTreeNode node, Collection<string> cmoTypeNames)
		{
			ICmo cmo = MatchingCmo(node, cmoTypeNames);
			if (cmo == null && node.ScopeCmos != null && node.ScopeCmos.Count > 0)
			{
				cmo = node.ScopeCmos[0];
			}
			string fullName = node.LocalisedName;
			for (ViewTreeNode parent = node.Parent; parent != null && parent.Parent != null && !(parent is ViewTreeProductNode); parent = parent.Parent)
			{
				fullName = parent.LocalisedName + "/" + fullName;
			}
			return new Obrotro.CMI.CmiLib.Types.SelectedObject(
				cmo == null || cmo.CboType == null ? null : cmo.CboType.Name,
				fullName,
				node.LocalisedName,
				cmo == null || cmo.CboType == null ? null : cmo.CboType.LocalisedName,
				PathOf(node),
				node.ScopeCmos);
		}

		private CollectionOfICboType CboTypesNamed(Collection<string> cmoTypeNames)
		{
			if (cmoTypeNames == null)
			{
				return null;
			}
			CollectionOfICboType types = new CollectionOfICboType();
			foreach (ICmiExtension extension in RegisteredExtensions)
			{
				if (extension.CboTypes == null)
				{
					continue;
				}
				foreach (ICboType type in extension.CboTypes)
				{
					if (cmoTypeNames.Contains(type.Name) && !types.Contains(type))
					{
						types.Add(type);
					}
				}
			}
			return types;
		}

		#endregion
	}
}
