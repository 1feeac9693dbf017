using System;
using System.Collections;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Discovery
{
	/// <summary>
	/// A node of the discovered tree that joins the tree nodes of every extension that stand for the
	/// same global object. Its children are built when it is first opened: the children of all its
	/// tree nodes, one node per global object identifier, ordered by name. Where the product's own
	/// tree holds an object, the other extensions' nodes of it join the product's node, wherever
	/// their own copies of the tree put them (see <see cref="JoinedNodes"/>).
	/// </summary>
	internal class RationalisedViewTreeNode : ExplorerNode, IComparable
	{
		private readonly CollectionOfCmoTreeNode m_cmoTreeNodes;
		private readonly IGlobalObject m_globalObject;
		private readonly IDictionary m_globalObjects;
		private readonly IDictionary m_joined;

		internal RationalisedViewTreeNode(CollectionOfCmoTreeNode cmoTreeNodes, IDictionary globalObjects, IDictionary joined)
			: base(cmoTreeNodes[0].Cmo.Name)
		{
			m_cmoTreeNodes = cmoTreeNodes;
			m_globalObjects = globalObjects;
			m_joined = joined;
			string goid = cmoTreeNodes[0].Cmo.GlobalObjectIdentifier;
			m_globalObject = globalObjects[goid] as IGlobalObject;
			if (m_globalObject == null)
			{
				GlobalObject go = new GlobalObject(goid);
				foreach (CmoTreeNode node in cmoTreeNodes)
				{
					go.Cmos.Add(node.Cmo);
				}
				m_globalObject = go;
			}
		}

		/// <summary>The extensions' tree nodes that this node joins.</summary>
		internal CollectionOfCmoTreeNode CmoTreeNodes
		{
			get { return m_cmoTreeNodes; }
		}

		public override CollectionOfICmo ScopeCmos
		{
			get
			{
				CollectionOfICmo cmos = new CollectionOfICmo();
				foreach (CmoTreeNode node in m_cmoTreeNodes)
				{
					cmos.Add(node.Cmo);
				}
				// The objects of the same identifier that other extensions found elsewhere are this node's too.
				foreach (ICmo cmo in m_globalObject.Cmos)
				{
					if (!cmos.Contains(cmo))
					{
						cmos.Add(cmo);
					}
				}
				return cmos;
			}
		}

		public override CollectionOfIGlobalObject GlobalObjectsForNode
		{
			get
			{
				CollectionOfIGlobalObject objects = new CollectionOfIGlobalObject();
				objects.Add(m_globalObject);
				return objects;
			}
		}

		public override Image SmallIcon
		{
			get
			{
				Image icon = m_cmoTreeNodes[0].Cmo.SmallIcon;
				return icon != null ? icon : base.SmallIcon;
			}
		}

		public override Image LargeIcon
		{
			get
			{
				Image icon = m_cmoTreeNodes[0].Cmo.LargeIcon;
				return icon != null ? icon : base.LargeIcon;
			}
		}

		public override void OnExpand()
		{
			if (!Expanded)
			{
				// Marked first, so that building the children never builds them twice.
				base.OnExpand();
				CollectionOfCmoTreeNode childSources = new CollectionOfCmoTreeNode();
				foreach (CmoTreeNode node in m_cmoTreeNodes)
				{
					childSources.AddRange(node.Children);
				}
				AddRationalisedChildren(this, childSources, m_globalObjects, m_joined);
			}
		}

		/// <summary>
		/// The other extensions' nodes of each object that the product's own trees (the top nodes that the product's
		/// extension found) hold, by global object identifier: they stand where the product's own node stands.
		/// </summary>
		internal static IDictionary JoinedNodes(CollectionOfCmoTreeNode topNodes, IDictionary cmoExtensions, ICmiExtension product)
		{
			Hashtable owned = new Hashtable();
			Hashtable joined = new Hashtable();
			foreach (CmoTreeNode top in topNodes)
			{
				if (cmoExtensions[top.Cmo] == product)
				{
					owned[top.Cmo.GlobalObjectIdentifier] = top;
					foreach (CmoTreeNode node in top.Descendents)
					{
						owned[node.Cmo.GlobalObjectIdentifier] = node;
					}
				}
			}
			foreach (CmoTreeNode top in topNodes)
			{
				if (cmoExtensions[top.Cmo] != product)
				{
					JoinOwned(top, owned, joined);
				}
			}
			return joined;
		}

		private static void JoinOwned(CmoTreeNode node, Hashtable owned, Hashtable joined)
		{
			string goid = node.Cmo == null ? null : node.Cmo.GlobalObjectIdentifier;
			if (goid != null && owned.ContainsKey(goid))
			{
				if (joined[goid] == null)
				{
					joined[goid] = new CollectionOfCmoTreeNode();
				}
				((CollectionOfCmoTreeNode)joined[goid]).Add(node);
			}
			foreach (CmoTreeNode child in node.Children)
			{
				JoinOwned(child, owned, joined);
			}
		}

		/// <summary>
		/// Adds to the parent one node per global object identifier of the tree nodes, ordered by name;
		/// nodes whose objects are all transient collections become transient folders. Another extension's
		/// node of an object of the product's own tree joins the product's node instead (see <see cref="JoinedNodes"/>).
		/// </summary>
		internal static void AddRationalisedChildren(ViewTreeNode parent, CollectionOfCmoTreeNode sources, IDictionary globalObjects, IDictionary joined)
		{
			Hashtable groups = new Hashtable();
			ArrayList order = new ArrayList();
			foreach (CmoTreeNode source in sources)
			{
				if (source.Cmo == null)
				{
					continue;
				}
				string goid = source.Cmo.GlobalObjectIdentifier;
				CollectionOfCmoTreeNode joining = (CollectionOfCmoTreeNode)joined[goid];
				if (joining != null && joining.Contains(source))
				{
					continue;
				}
				CollectionOfCmoTreeNode group = (CollectionOfCmoTreeNode)groups[goid];
				if (group == null)
				{
					group = new CollectionOfCmoTreeNode();
					groups[goid] = group;
					order.Add(goid);
				}
				group.Add(source);
			}

			CollectionOfRationalisedViewTreeNode children = new CollectionOfRationalisedViewTreeNode();
			foreach (string goid in order)
			{
				CollectionOfCmoTreeNode group = (CollectionOfCmoTreeNode)groups[goid];
				if (joined[goid] != null)
				{
					group.AddRange((CollectionOfCmoTreeNode)joined[goid]);
				}
				children.Add(IsTransientCollection(group)
					? new ViewTreeTransientFolderNode(group, globalObjects, joined)
					: new RationalisedViewTreeNode(group, globalObjects, joined));
			}
			children.Sort();
			foreach (RationalisedViewTreeNode child in children)
			{
				parent.AddChild(child);
			}
		}

		private static bool IsTransientCollection(CollectionOfCmoTreeNode group)
		{
			foreach (CmoTreeNode node in group)
			{
				if (!node.Cmo.IsTransient || node.Cmo.CboType == null || !node.Cmo.CboType.IsCollection)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Orders nodes by name, ignoring case.</summary>
		public int CompareTo(object obj)
		{
			ViewTreeNode other = obj as ViewTreeNode;
			return string.Compare(LocalisedName, other == null ? null : other.LocalisedName, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}

namespace Obrotro.CMI.CmiFramework.Types
{
	using Obrotro.CMI.CmiFramework.Discovery;

	/// <summary>
	/// A discovered folder whose objects are all transient collections: it is shown but can not be picked.
	/// </summary>
	internal class ViewTreeTransientFolderNode : RationalisedViewTreeNode
	{
		internal ViewTreeTransientFolderNode(CollectionOfCmoTreeNode cmoTreeNodes, IDictionary globalObjects, IDictionary joined)
			: base(cmoTreeNodes, globalObjects, joined)
		{
		}
	}

	/// <summary>
	/// The node of one extension's product at the top of the discovered tree: below it, the joined
	/// tree nodes that the extension discovered.
	/// </summary>
	internal class ViewTreeProductNode : ExplorerNode
	{
		private readonly ICmiExtension m_extension;
		private readonly CollectionOfCmoTreeNode m_topNodes;
		private readonly IDictionary m_globalObjects;
		private readonly IDictionary m_joined;

		internal ViewTreeProductNode(string productName, ICmiExtension extension, CollectionOfCmoTreeNode topNodes, IDictionary globalObjects, IDictionary cmoExtensions)
			: base(productName)
		{
			m_extension = extension;
			m_topNodes = topNodes;
			m_globalObjects = globalObjects;
			m_joined = RationalisedViewTreeNode.JoinedNodes(topNodes, cmoExtensions, extension);
			SmallIcon = extension.SmallIcon;
			LargeIcon = extension.LargeIcon;
		}

		internal ICmiExtension Extension
		{
			get { return m_extension; }
		}

		/// <summary>The product's large icon with the alarm state drawn over it.</summary>
		internal Image GetLargeIcon(AlarmState alarmState)
		{
			return CmiIconLibrary.SuperImposeLargeAlarmState(alarmState, LargeIcon, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
		}

		public override CollectionOfICmo ScopeCmos
		{
			get
			{
				if (m_extension.ProductLevelExtensionCmo == null)
				{
					return null;
				}
				CollectionOfICmo cmos = new CollectionOfICmo();
				cmos.Add(m_extension.ProductLevelExtensionCmo);
				return cmos;
			}
		}

		public override void OnExpand()
		{
			if (!Expanded)
			{
				base.OnExpand();
				RationalisedViewTreeNode.AddRationalisedChildren(this, m_topNodes, m_globalObjects, m_joined);
			}
		}
	}
}
