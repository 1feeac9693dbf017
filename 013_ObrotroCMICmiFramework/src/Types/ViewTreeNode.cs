using System;
using System.Collections;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// A node of the console's view tree: its name, icons, parent and children, the managed objects
	/// it stands for (its scope) and their global objects.
	/// </summary>
	public abstract class ViewTreeNode
	{
		private static Image c_blankIcon;

		private string m_localisedName;
		private ViewTreeNode m_parent;
		private readonly CollectionOfViewTreeNode m_children = new CollectionOfViewTreeNode();
		private Image m_smallIcon;
		private Image m_largeIcon;
		private bool m_expanded;
		private CmiFramework m_framework;

		protected ViewTreeNode(string localisedName)
		{
			m_localisedName = localisedName;
		}

		public virtual string LocalisedName
		{
			get { return m_localisedName; }
			set { m_localisedName = value; }
		}

		/// <summary>The name the node was given, as renaming sets it.</summary>
		public string BaseLocalisedName
		{
			get { return m_localisedName; }
			set { LocalisedName = value; }
		}

		/// <summary>The framework the node's tree belongs to: set on the top node, found from any node below.</summary>
		public CmiFramework Framework
		{
			get { return m_framework != null || m_parent == null ? m_framework : m_parent.Framework; }
			set { m_framework = value; }
		}

		public ViewTreeNode Parent
		{
			get { return m_parent; }
		}

		public bool HasParent
		{
			get { return m_parent != null; }
		}

		/// <summary>The node's children, built when they are first asked for (see <see cref="OnExpand"/>).</summary>
		public CollectionOfViewTreeNode Children
		{
			get
			{
				OnExpand();
				return m_children;
			}
		}

		/// <summary>Whether the children have been built (see <see cref="OnExpand"/>).</summary>
		public bool Expanded
		{
			get { return m_expanded; }
		}

		/// <summary>The node's icon; a node without one shows a blank image.</summary>
		public virtual Image SmallIcon
		{
			get { return m_smallIcon != null ? m_smallIcon : BlankIcon; }
			set { m_smallIcon = value; }
		}

		public virtual Image LargeIcon
		{
			get { return m_largeIcon != null ? m_largeIcon : BlankIcon; }
			set { m_largeIcon = value; }
		}

		/// <summary>The managed objects the node stands for; null for a node that stands for none.</summary>
		public virtual CollectionOfICmo ScopeCmos
		{
			get { return null; }
		}

		/// <summary>The global objects of the node's own managed objects.</summary>
		public virtual CollectionOfIGlobalObject GlobalObjectsForNode
		{
			get { return new CollectionOfIGlobalObject(); }
		}

		/// <summary>The global objects of the node and of every node below it, each once.</summary>
		public CollectionOfIGlobalObject GlobalObjectsForTree
		{
			get
			{
				CollectionOfIGlobalObject objects = new CollectionOfIGlobalObject();
				AddGlobalObjects(objects);
				return objects;
			}
		}

		/// <summary>Adds the node as the last child; a node that had another parent leaves it.</summary>
		public void AddChild(ViewTreeNode child)
		{
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}
			if (child.m_parent != null)
			{
				child.m_parent.m_children.Remove(child);
			}
			child.m_parent = this;
			m_children.Add(child);
		}

		public void RemoveChild(ViewTreeNode child)
		{
			if (child != null && child.m_parent == this)
			{
				m_children.Remove(child);
				child.m_parent = null;
			}
		}

		/// <summary>Drops the children, so the next <see cref="OnExpand"/> builds them again.</summary>
		public void ClearChildren()
		{
			foreach (ViewTreeNode child in m_children)
			{
				child.m_parent = null;
			}
			m_children.Clear();
			m_expanded = false;
		}

		/// <summary>Whether a child of the parent other than the excluded node has the name, ignoring case.</summary>
		public bool NameExists(ViewTreeNode parent, ViewTreeNode excluded, string name)
		{
			foreach (ViewTreeNode child in parent.Children)
			{
				if (child != excluded && string.Compare(child.LocalisedName, name.Trim(), StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return true;
				}
			}
			return false;
		}

		public bool OnRename(string newName)
		{
			return OnRename(newName, true);
		}

		/// <summary>
		/// Renames the node unless the name is empty or a sibling has it (the user is told why); with
		/// select, the console then shows the node.
		/// </summary>
		public virtual bool OnRename(string newName, bool select)
		{
			if (newName == null || newName.Trim().Length == 0)
			{
				DisplayNoNameError();
				return false;
			}
			if (m_parent != null && NameExists(m_parent, this, newName))
			{
				DisplayDuplicateNameError(newName);
				return false;
			}
			BaseLocalisedName = newName.Trim();
			if (select)
			{
				SelectNode();
			}
			return true;
		}

		public void DisplayDuplicateNameError(string name)
		{
			CtxMessageBox.Show(LocalisedString.Load("MyViews_", "$DuplicateName_Error", name), LocalisedString.Load("Framework_", "$Dialog_Caption"), CtxButton.OK, System.Windows.Forms.MessageBoxIcon.Error);
		}

		public void DisplayNoNameError()
		{
			CtxMessageBox.Show(LocalisedString.Load("MyViews_", "$NoName_Error"), LocalisedString.Load("Framework_", "$Dialog_Caption"), CtxButton.OK, System.Windows.Forms.MessageBoxIcon.Error);
		}

		/// <summary>Opens the node: its children are built.</summary>
		public void Expand()
		{
			OnExpand();
		}

		/// <summary>Makes the node the one the console shows.</summary>
		public void SelectNode()
		{
			CmiFramework framework = Framework;
			if (framework != null)
			{
				framework.SelectNode(this);
			}
		}

		/// <summary>Builds the node's children when it is first opened.</summary>
		public virtual void OnExpand()
		{
			m_expanded = true;
		}

		private void AddGlobalObjects(CollectionOfIGlobalObject objects)
		{
			foreach (IGlobalObject go in GlobalObjectsForNode)
			{
				if (!objects.Contains(go))
				{
					objects.Add(go);
				}
			}
			OnExpand();
			foreach (ViewTreeNode child in m_children)
			{
				child.AddGlobalObjects(objects);
			}
		}

		private static Image BlankIcon
		{
			get
			{
				if (c_blankIcon == null)
				{
					c_blankIcon = new Bitmap(16, 16);
				}
				return c_blankIcon;
			}
		}
	}

	/// <summary>A folder of the view tree that holds the nodes added to it.</summary>
	public class ViewTreeFolderNode : ViewTreeNode
	{
		private ICmo m_scopeCmo;

		public ViewTreeFolderNode(string localisedName) : base(localisedName)
		{
		}

		/// <summary>The object that stands for the folder (a My Views folder has one); none by default.</summary>
		public ICmo ScopeCmo
		{
			get { return m_scopeCmo; }
			set { m_scopeCmo = value; }
		}

		public override CollectionOfICmo ScopeCmos
		{
			get { return m_scopeCmo == null ? null : new CollectionOfICmo(new ICmo[] { m_scopeCmo }); }
		}
	}

	/// <summary>
	/// A node that shows its content in an explorer view: the objects of its children.
	/// </summary>
	public abstract class ExplorerNode : ViewTreeNode
	{
		private ViewTreeNodeCustomisation m_customisation = new ViewTreeNodeCustomisation();

		protected ExplorerNode(string localisedName) : base(localisedName)
		{
		}

		/// <summary>How the node's view is laid out, and the objects placed in it.</summary>
		public ViewTreeNodeCustomisation ViewTreeNodeCustomisation
		{
			get { return m_customisation; }
			set { m_customisation = value; }
		}

		/// <summary>
		/// The view as a My View: a node of the same name and layout that holds the objects the view shows now.
		/// </summary>
		public virtual ExplorerNode CloneView()
		{
			MyViewExplorerNode copy = new MyViewExplorerNode(LocalisedName, null);
			copy.ViewTreeNodeCustomisation = (ViewTreeNodeCustomisation)m_customisation.Clone();
			copy.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Clear();
			foreach (ICmo cmo in ContentCmos)
			{
				IGlobalObject go = Framework == null ? null : Framework.GetGlobalObject(cmo.GlobalObjectIdentifier);
				if (go != null)
				{
					copy.ViewTreeNodeCustomisation.CollectionOfGoglOptions.Add(new GoglOptions(go, cmo.CboType.Name, cmo.CboType.LocalisedName));
				}
			}
			return copy;
		}

		/// <summary>A node whose objects are all transient: it is rebuilt every time and can not be picked.</summary>
		public virtual bool IsTransientNode
		{
			get
			{
				CollectionOfICmo cmos = ScopeCmos;
				if (cmos == null || cmos.Count == 0)
				{
					return false;
				}
				foreach (ICmo cmo in cmos)
				{
					if (!cmo.IsTransient)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>The objects shown in the node's view: those of its children.</summary>
		public virtual CollectionOfICmo ContentCmos
		{
			get
			{
				OnExpand();
				CollectionOfICmo content = new CollectionOfICmo();
				foreach (ViewTreeNode child in Children)
				{
					CollectionOfICmo cmos = child.ScopeCmos;
					if (cmos != null)
					{
						content.AddRange(cmos);
					}
				}
				return content;
			}
		}
	}

	/// <summary>
	/// A typed collection of view tree nodes.
	/// </summary>
	[Serializable]
	public class CollectionOfViewTreeNode : CollectionBase
	{
		public ViewTreeNode this[int index]
		{
			get { return (ViewTreeNode)List[index]; }
			set { List[index] = value; }
		}

		public int Add(ViewTreeNode item) { return List.Add(item); }
		public void Remove(ViewTreeNode item) { List.Remove(item); }
		public bool Contains(ViewTreeNode item) { return List.Contains(item); }
		public int IndexOf(ViewTreeNode item) { return List.IndexOf(item); }
	}
}
