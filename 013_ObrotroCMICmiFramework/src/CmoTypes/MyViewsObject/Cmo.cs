/*
 * Presents a My Views tree node as a console object. Name and icons are read from and written to
 * the node. The description is stored on the node when it is a saved view (MyViewExplorerNode) and
 * in this object otherwise. Renames go to the node, while the alarm state, tasks and roll-over
 * controls are fixed, empty or absent. MyViewsCboType is the single shared type that every such
 * object reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.CmoTypes.MyViewsObject
{
	/// <summary>
	/// The object that stands for a My Views folder or saved view: its name is the node's, and it
	/// keeps the description the user gave.
	/// </summary>
	public class Cmo : ICmo
	{
		private readonly ViewTreeNode m_viewTreeNode;
		/// <summary>
		/// A new GUID is made for each instance, so two objects wrapping the same node have
		/// different identifiers.
		/// </summary>
		private readonly string m_globalObjectIdentifier = "MyViews:" + Guid.NewGuid().ToString();
		private string m_rawDescription;

		public Cmo(ViewTreeNode viewTreeNode)
		{
			m_viewTreeNode = viewTreeNode;
			MyViewExplorerNode view = viewTreeNode as MyViewExplorerNode;
			// For other nodes, such as folders, the description starts as null and is kept only in
			// this object.
			m_rawDescription = view == null ? null : view.Description;
		}

		public ViewTreeNode ViewTreeNode
		{
			get { return m_viewTreeNode; }
		}

		public string Name
		{
			get { return m_viewTreeNode.LocalisedName; }
			set { m_viewTreeNode.LocalisedName = value; }
		}

		/// <summary>The description as the user wrote it; a saved view keeps it as its own description.</summary>
		public string RawDescription
		{
			get
			{
				MyViewExplorerNode view = m_viewTreeNode as MyViewExplorerNode;
				// Reads a view's description from the node, so changes made on the node itself
				// show up here.
				return view != null ? view.Description : m_rawDescription;
			}
			set
			{
				MyViewExplorerNode view = m_viewTreeNode as MyViewExplorerNode;
				if (view != null)
				{
					view.Description = value;
				}
				// The field is updated for views as well, which keeps it in step with the node.
				m_rawDescription = value;
			}
		}

		public string LocalisedDescription
		{
			get { return RawDescription; }
		}

		public ICboType CboType
		{
			get { return MyViewsCboType.Instance; }
		}

		public CollectionOfICmiTask Tasks
		{
			get { return new CollectionOfICmiTask(); }
		}

		public Image SmallIcon
		{
			get { return m_viewTreeNode.SmallIcon; }
		}

		public Image LargeIcon
		{
			get { return m_viewTreeNode.LargeIcon; }
		}

		public Image SmallIcon16Colors
		{
			get { return m_viewTreeNode.SmallIcon; }
		}

		public Image LargeIcon16Colors
		{
			get { return m_viewTreeNode.LargeIcon; }
		}

		public object FrameworkObject
		{
			get { return m_viewTreeNode; }
			// Assignments are ignored, so this stays the wrapped node.
			set { }
		}

		public string GlobalObjectIdentifier
		{
			get { return m_globalObjectIdentifier; }
		}

		public AlarmState AlarmState
		{
			get { return AlarmState.Normal; }
			set { }
		}

		public bool IsTransient
		{
			get { return false; }
		}

		public bool CanBeRenamed
		{
			get { return true; }
		}

		public bool OnRename(string newName)
		{
			// The rename succeeds or fails as the node's OnRename decides, and its result is
			// passed back unchanged.
			return m_viewTreeNode.OnRename(newName, false);
		}

		public void OnRenameRollback()
		{
		}

		public CollectionOfIRollOverControl RollOverControls
		{
			get { return new CollectionOfIRollOverControl(); }
		}

		public bool HasRollOverControl(out string LocalisedName)
		{
			LocalisedName = null;
			return false;
		}

		public UserControl CreateRollOverControl(ICmiExtension extension)
		{
			return null;
		}
	}

	/// <summary>The type of the My Views objects.</summary>
	public sealed class MyViewsCboType : ICboType
	{
		/// <summary>
		/// The constructor is private, so this is the only instance and the type can be compared by
		/// reference.
		/// </summary>
		public static readonly MyViewsCboType Instance = new MyViewsCboType();

		private MyViewsCboType()
		{
		}

		public string Name
		{
			get { return "MyViewsObject"; }
		}

		public string LocalisedName
		{
			// The resource is loaded again on every read.
			get { return Localisation.LocalisedString.Load("MyViews_", "$MyViewsObject_TypeName"); }
		}

		public bool IsCollection
		{
			get { return false; }
		}

		public CollectionOfICmiTask Tasks
		{
			get { return new CollectionOfICmiTask(); }
		}

		public Type Type
		{
			get { return typeof(Cmo); }
		}
	}
}
