using System;
using System.Collections;
using System.Drawing;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// A view the user saved under My Views: its name, description, columns and the objects placed in
	/// it, each kept by its global object so the view finds them again after a new discovery.
	/// </summary>
	public class MyViewExplorerNode : ExplorerNode
	{
		private string m_description;
		private IColumnConfig m_columnConfiguration;
		private readonly CmoTypes.MyViewsObject.Cmo m_myViewsCmo;

		public MyViewExplorerNode(string localisedName, string description) : base(localisedName)
		{
			m_description = description;
			m_myViewsCmo = new CmoTypes.MyViewsObject.Cmo(this);
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>The object that stands for the view in the console.</summary>
		public CmoTypes.MyViewsObject.Cmo MyViewsCmo
		{
			get { return m_myViewsCmo; }
		}

		public IColumnConfig ColumnConfiguration
		{
			get { return m_columnConfiguration; }
			set { m_columnConfiguration = value; }
		}

		public override CollectionOfICmo ScopeCmos
		{
			get { return new CollectionOfICmo(new ICmo[] { m_myViewsCmo }); }
		}

		/// <summary>The saved objects as discovery knows them now; those no longer discovered are left out.</summary>
		public override CollectionOfICmo ContentCmos
		{
			get
			{
				CollectionOfICmo content = new CollectionOfICmo();
				foreach (GoglOptions gogl in ViewTreeNodeCustomisation.CollectionOfGoglOptions)
				{
					IGlobalObject go = Framework == null ? gogl.GlobalObject : Framework.GetGlobalObject(gogl.GlobalObject.GlobalObjectIdentifier);
					if (go != null && go.Cmos.Count > 0)
					{
						content.Add(go.Cmos[0]);
					}
				}
				return content;
			}
		}

		/// <summary>A copy of the view: same name, description, columns and objects.</summary>
		public override ExplorerNode CloneView()
		{
			MyViewExplorerNode copy = new MyViewExplorerNode(LocalisedName, m_description);
			copy.ViewTreeNodeCustomisation = (ViewTreeNodeCustomisation)ViewTreeNodeCustomisation.Clone();
			ICloneable columns = m_columnConfiguration as ICloneable;
			copy.m_columnConfiguration = columns != null ? (IColumnConfig)columns.Clone() : m_columnConfiguration;
			return copy;
		}
	}

	/// <summary>How a view is laid out, and the objects placed in it.</summary>
	[Serializable]
	public class ViewTreeNodeCustomisation : ICloneable
	{
		private CollectionOfGoglOptions m_gogls = new CollectionOfGoglOptions();
		private bool m_autoArrangeOnDisplay = true;

		public CollectionOfGoglOptions CollectionOfGoglOptions
		{
			get { return m_gogls; }
		}

		/// <summary>Whether the view arranges its icons itself rather than keeping their saved places.</summary>
		public bool AutoArrangeOnDisplay
		{
			get { return m_autoArrangeOnDisplay; }
			set { m_autoArrangeOnDisplay = value; }
		}

		public object Clone()
		{
			ViewTreeNodeCustomisation copy = (ViewTreeNodeCustomisation)MemberwiseClone();
			copy.m_gogls = new CollectionOfGoglOptions();
			foreach (GoglOptions gogl in m_gogls)
			{
				copy.m_gogls.Add(gogl.Clone());
			}
			return copy;
		}
	}

	/// <summary>
	/// An object placed in a saved view: its global object, its type and where its icon sits.
	/// </summary>
	[Serializable]
	public class GoglOptions
	{
		private readonly IGlobalObject m_globalObject;
		private readonly string m_typeName;
		private readonly string m_typeLocalisedName;
		private Point m_location;

		public GoglOptions(IGlobalObject globalObject, string typeName, string typeLocalisedName)
		{
			m_globalObject = globalObject;
			m_typeName = typeName;
			m_typeLocalisedName = typeLocalisedName;
		}

		public IGlobalObject GlobalObject
		{
			get { return m_globalObject; }
		}

		public string TypeName
		{
			get { return m_typeName; }
		}

		public string TypeLocalisedName
		{
			get { return m_typeLocalisedName; }
		}

		public Point Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

		public GoglOptions Clone()
		{
			return (GoglOptions)MemberwiseClone();
		}
	}

	[Serializable]
	public class CollectionOfGoglOptions : CollectionBase
	{
		public GoglOptions this[int index]
		{
			get { return (GoglOptions)List[index]; }
		}

		public int Add(GoglOptions item) { return List.Add(item); }
	}
}
