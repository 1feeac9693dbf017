using System;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiInterface.Discovery;

namespace Obrotro.CMI.CmiFramework.Discovery
{
	/// <summary>Reports how many objects a discovery has found so far, and the progress in percent.</summary>
	internal delegate void DiscoveryStatusCallback(int numDiscovered, int total);

	internal delegate void DoProgressDelegate(int numDiscovered, int total);
	internal delegate void CompleteDelegate(int numDiscovered);
	internal delegate void DiscoveryCompletedEventHandler(object sender, DiscoveryCompletedEventArgs e);
	internal delegate void DiscoveryErrorAddedHandler(Obrotro.WinFormsControls.Forms.ErrorListViewItem error);

	/// <summary>A dialog that shows a discovery running.</summary>
	internal interface IDiscoveryDialog
	{
		void DoProgress(int numDiscovered, int total);
		void Complete(int numDiscovered);
	}

	/// <summary>
	/// What to discover: every registered extension (a global discovery), or the objects below a path
	/// of global object identifiers (a local discovery).
	/// </summary>
	internal class DiscoveryRequest
	{
		private readonly CmiFramework m_framework;
		private readonly ArrayList m_extensions;
		private readonly StringCollection m_path;
		private DiscoveryStatusCallback m_discoveryStatusCallback;

		private DiscoveryRequest(CmiFramework framework, ArrayList extensions, StringCollection path)
		{
			m_framework = framework;
			m_extensions = extensions;
			m_path = path;
		}

		internal static DiscoveryRequest CreateGlobalDiscoveryRequest(CmiFramework framework)
		{
			return new DiscoveryRequest(framework, framework.RegisteredExtensions, null);
		}

		/// <summary>
		/// A global discovery of the chosen products and features (null: all of them); extensions of no
		/// product are always discovered.
		/// </summary>
		internal static DiscoveryRequest CreateGlobalDiscoveryRequest(CmiFramework framework, ArrayList selectedProducts, ArrayList selectedFeatures)
		{
			ArrayList extensions = new ArrayList();
			foreach (ICmiExtension extension in framework.RegisteredExtensions)
			{
				string productName = framework.ProductNameOfExtension(extension);
				bool productChosen = selectedProducts == null || selectedProducts.Contains(productName);
				if (extension.ProductFeatureLocalisedName != null)
				{
					if (productChosen && (selectedFeatures == null || selectedFeatures.Contains(extension.ProductFeatureLocalisedName)))
					{
						extensions.Add(extension);
					}
				}
				else if (productName == null || productChosen)
				{
					extensions.Add(extension);
				}
			}
			return new DiscoveryRequest(framework, extensions, null);
		}

		/// <summary>A global discovery by the given extensions only.</summary>
		internal static DiscoveryRequest CreateGlobalDiscoveryRequest(CmiFramework framework, ArrayList extensions)
		{
			return new DiscoveryRequest(framework, extensions, null);
		}

		internal static DiscoveryRequest CreateLocalDiscoveryRequest(CmiFramework framework, StringCollection path)
		{
			return new DiscoveryRequest(framework, framework.RegisteredExtensions, path);
		}

		/// <summary>A local discovery of the path by the given extensions only.</summary>
		internal static DiscoveryRequest CreateLocalDiscoveryRequest(CmiFramework framework, StringCollection path, ArrayList extensions)
		{
			return new DiscoveryRequest(framework, extensions, path);
		}

		internal CmiFramework Framework
		{
			get { return m_framework; }
		}

		internal ArrayList Extensions
		{
			get { return m_extensions; }
		}

		/// <summary>The path below which to discover; null for a global discovery.</summary>
		internal StringCollection Path
		{
			get { return m_path; }
		}

		internal bool IsGlobal
		{
			get { return m_path == null; }
		}

		internal DiscoveryStatusCallback DiscoveryStatusCallback
		{
			get { return m_discoveryStatusCallback; }
			set { m_discoveryStatusCallback = value; }
		}
	}

	/// <summary>
	/// What the extensions handed back: each tree node with the node it goes below (null at the top),
	/// the objects outside the tree, and which extension found each.
	/// </summary>
	internal class DiscoveryResults
	{
		private readonly ArrayList m_parents = new ArrayList();
		private readonly ArrayList m_nodes = new ArrayList();
		private readonly ArrayList m_nodeExtensions = new ArrayList();
		private readonly CollectionOfICmo m_unstructuredCmos = new CollectionOfICmo();
		private readonly Hashtable m_cmoExtensions = new Hashtable();
		private int m_numberDiscovered;

		internal void Add(ICmiExtension extension, CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos)
		{
			lock (this)
			{
				if (structuredNodes != null)
				{
					m_parents.Add(parentNode);
					m_nodes.Add(structuredNodes);
					m_nodeExtensions.Add(extension);
					m_cmoExtensions[structuredNodes.Cmo] = extension;
					m_numberDiscovered++;
					foreach (CmoTreeNode node in structuredNodes.Descendents)
					{
						m_cmoExtensions[node.Cmo] = extension;
						m_numberDiscovered++;
					}
				}
				if (unstructuredCmos != null)
				{
					foreach (ICmo cmo in unstructuredCmos)
					{
						m_unstructuredCmos.Add(cmo);
						m_cmoExtensions[cmo] = extension;
						m_numberDiscovered++;
					}
				}
			}
		}

		internal int Count
		{
			get { return m_nodes.Count; }
		}

		/// <summary>
		/// The top nodes found so far, below a node for each product ("CMIEXT:" and the product
		/// extension's guid) that stands under a node for no object; they keep their own parents (none).
		/// </summary>
		internal CmoTreeNode TopNodesTree(CmiFramework framework)
		{
			CmoTreeNode tree = new CmoTreeNode(null);
			Hashtable products = new Hashtable();
			lock (this)
			{
				for (int i = 0; i < m_nodes.Count; i++)
				{
					ICmiExtension extension = (ICmiExtension)m_nodeExtensions[i];
					if (m_parents[i] == null && extension.ProductFeatureLocalisedName == null)
					{
						CmoTreeNode product = (CmoTreeNode)products[extension];
						if (product == null)
						{
							product = new CmoTreeNode(new CmoTypes.ProductObject.Cmo(extension, framework.ProductNameOfExtension(extension)));
							products[extension] = product;
							tree.Children.Add(product);
						}
						product.Children.Add((CmoTreeNode)m_nodes[i]);
					}
				}
				// A feature's top node that stands for a product's object (the same identifier) goes beside it.
				for (int i = 0; i < m_nodes.Count; i++)
				{
					CmoTreeNode node = (CmoTreeNode)m_nodes[i];
					if (m_parents[i] == null && ((ICmiExtension)m_nodeExtensions[i]).ProductFeatureLocalisedName != null)
					{
						foreach (CmoTreeNode product in tree.Children)
						{
							foreach (CmoTreeNode top in product.Children)
							{
								if (top.Cmo.GlobalObjectIdentifier == node.Cmo.GlobalObjectIdentifier)
								{
									product.Children.Add(node);
									break;
								}
							}
						}
					}
				}
			}
			return tree;
		}

		internal CmoTreeNode ParentAt(int index) { return (CmoTreeNode)m_parents[index]; }
		internal CmoTreeNode NodeAt(int index) { return (CmoTreeNode)m_nodes[index]; }
		internal ICmiExtension ExtensionAt(int index) { return (ICmiExtension)m_nodeExtensions[index]; }

		internal CollectionOfICmo UnstructuredCmos
		{
			get { return m_unstructuredCmos; }
		}

		/// <summary>Maps each discovered object to the extension that found it.</summary>
		internal IDictionary CmoExtensions
		{
			get { return m_cmoExtensions; }
		}

		internal int NumberDiscovered
		{
			get { return m_numberDiscovered; }
		}
	}

	internal class DiscoveryCompletedEventArgs : EventArgs
	{
		private readonly int m_numberDiscovered;
		private readonly DiscoveryResults m_results;

		internal DiscoveryCompletedEventArgs(int numberDiscovered, DiscoveryResults results)
		{
			m_numberDiscovered = numberDiscovered;
			m_results = results;
		}

		internal int NumberDiscovered
		{
			get { return m_numberDiscovered; }
		}

		internal DiscoveryResults Results
		{
			get { return m_results; }
		}
	}

	/// <summary>What a context-based local discovery runs on: the product, the request's path and the operation.</summary>
	internal class LocalDiscoveryContext : ILocalDiscoveryContext
	{
		private readonly string m_productLocalisedName;
		private readonly StringCollection m_path;
		private readonly LocalDiscoveryOperations m_operation;

		internal LocalDiscoveryContext(string productLocalisedName, StringCollection path, LocalDiscoveryOperations operation)
		{
			m_productLocalisedName = productLocalisedName;
			m_path = path;
			m_operation = operation;
		}

		public string ProductLocalisedName { get { return m_productLocalisedName; } }
		public StringCollection Path { get { return m_path; } }
		public LocalDiscoveryOperations Operation { get { return m_operation; } }
	}

	/// <summary>
	/// One run of a discovery request: asks each extension in turn to discover, gathers what they hand
	/// back, waits for each to say it has finished, and raises DiscoveryCompleted at the end.
	/// An abort stops waiting and skips the extensions not yet asked. A local discovery hands an
	/// extension that takes a context its context and the transaction's callbacks, and tells each one
	/// that started when the extensions are done.
	/// </summary>
	internal class DiscoveryTransaction : ILocalDiscoveryCallbacks
	{
		private readonly DiscoveryRequest m_request;
		private readonly ManualResetEvent m_extensionDone = new ManualResetEvent(false);
		private readonly ListDictionary m_localDiscoveries = new ListDictionary();
		private DiscoveryResults m_results;
		private ICmiExtension m_current;
		private volatile bool m_aborted;

		internal event DiscoveryCompletedEventHandler DiscoveryCompleted;

		internal DiscoveryTransaction(DiscoveryRequest request)
		{
			m_request = request;
		}

		internal DiscoveryRequest Request
		{
			get { return m_request; }
		}

		internal bool Aborted
		{
			get { return m_aborted; }
		}

		internal void Abort()
		{
			m_aborted = true;
			m_extensionDone.Set();
		}

		/// <summary>Runs the discovery on the calling thread; the discovery manager calls it.</summary>
		internal void Run()
		{
			m_results = new DiscoveryResults();
			// Product extensions discover first; the extensions of a product's features then discover
			// below what the products found, and those that work across products (the knowledge base)
			// last, below what the features found too.
			for (int pass = 0; pass < 3; pass++)
			{
				foreach (ICmiExtension extension in m_request.Extensions)
				{
					bool isFeature = extension.ProductFeatureLocalisedName != null;
					if (m_aborted)
					{
						break;
					}
					if ((isFeature ? (extension is Obrotro.CMI.CmiLib.DiscoveryManager.ICrossProductDiscoveryFactory ? 2 : 1) : 0) != pass)
					{
						continue;
					}
					m_current = extension;
					m_extensionDone.Reset();
					if (Start(extension, isFeature))
					{
						m_extensionDone.WaitOne();
					}
				}
			}
			m_current = null;
			foreach (DictionaryEntry started in m_localDiscoveries)
			{
				((IContextBasedDiscoveryHandler)started.Key).LocalDiscoveryCompleted((ILocalDiscoveryContext)started.Value);
			}

			DiscoveryCompletedEventHandler handler = DiscoveryCompleted;
			if (handler != null)
			{
				handler(this, new DiscoveryCompletedEventArgs(m_results.NumberDiscovered, m_results));
			}
		}

		private bool Start(ICmiExtension extension, bool isFeature)
		{
			DiscoveryProgressCallback progress = new DiscoveryProgressCallback(OnProgress);
			DiscoveryCallback discovered = new DiscoveryCallback(OnDiscovered);
			DiscoveryCompleteCallback complete = new DiscoveryCompleteCallback(OnComplete);
			string productName = isFeature ? m_request.Framework.ProductNameOfExtension(extension) : null;
			if (m_request.IsGlobal)
			{
				return isFeature
					? extension.StartFeatureDiscovery(progress, discovered, complete, productName, m_results.TopNodesTree(m_request.Framework))
					: extension.StartDiscovery(progress, discovered, complete);
			}
			IContextBasedDiscoveryHandler contextBased = extension as IContextBasedDiscoveryHandler;
			if (contextBased != null)
			{
				LocalDiscoveryContext context = new LocalDiscoveryContext(productName, m_request.Path, LocalDiscoveryOperations.Discover);
				bool started = isFeature
					? contextBased.StartContextBasedFeatureLocalDiscovery(this, context)
					: contextBased.StartContextBasedLocalDiscovery(this, context);
				if (started)
				{
					m_localDiscoveries[contextBased] = context;
				}
				return started;
			}
			ICmiExtension2 extension2 = extension as ICmiExtension2;
			if (extension2 == null)
			{
				return false;
			}
			return isFeature
				? extension2.StartFeatureLocalDiscovery(progress, discovered, complete, productName, m_request.Path, m_results.TopNodesTree(m_request.Framework))
				: extension2.StartLocalDiscovery(progress, discovered, complete, m_request.Path);
		}

		DiscoveryProgressCallback ILocalDiscoveryCallbacks.DiscoveryProgressCallback
		{
			get { return new DiscoveryProgressCallback(OnProgress); }
		}

		DiscoveryCallback ILocalDiscoveryCallbacks.DiscoveryCallback
		{
			get { return new DiscoveryCallback(OnDiscovered); }
		}

		DiscoveryCompleteCallback ILocalDiscoveryCallbacks.DiscoveryCompleteCallback
		{
			get { return new DiscoveryCompleteCallback(OnComplete); }
		}

		private void OnProgress(int percentComplete)
		{
			ReportStatus(percentComplete);
		}

		private void OnDiscovered(CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos)
		{
			if (m_aborted)
			{
				return;
			}
			m_results.Add(m_current, parentNode, structuredNodes, unstructuredCmos);
			ReportStatus(0);
		}

		private void OnComplete(int errorLevel, bool cancelled)
		{
			if (cancelled)
			{
				m_aborted = true;
			}
			m_extensionDone.Set();
		}

		private void ReportStatus(int percentComplete)
		{
			DiscoveryStatusCallback callback = m_request.DiscoveryStatusCallback;
			if (callback != null)
			{
				callback(m_results.NumberDiscovered, percentComplete);
			}
		}
	}

	/// <summary>
	/// Runs queued discovery transactions one after another, in the order they were queued, on a
	/// thread of its own.
	/// </summary>
	internal class DiscoveryManager
	{
		private readonly Queue m_queue = new Queue();
		private bool m_running;

		internal void QueueDiscovery(DiscoveryTransaction transaction)
		{
			lock (m_queue)
			{
				m_queue.Enqueue(transaction);
				if (m_running)
				{
					return;
				}
				m_running = true;
			}
			Thread worker = new Thread(new ThreadStart(RunQueue));
			worker.IsBackground = true;
			worker.Start();
		}

		private void RunQueue()
		{
			while (true)
			{
				DiscoveryTransaction next;
				lock (m_queue)
				{
					if (m_queue.Count == 0)
					{
						m_running = false;
						return;
					}
					next = (DiscoveryTransaction)m_queue.Dequeue();
				}
				next.Run();
			}
		}
	}
}
