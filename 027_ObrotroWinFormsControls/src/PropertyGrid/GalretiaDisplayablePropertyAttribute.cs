/*
 * An attribute that marks a property for display and carries resource IDs for its name,
 * description and category, along with expandable and dynamic flags. Name, Description and
 * Category pass their IDs through the virtual GetLocalisedString, whose base form only wraps the
 * ID in parentheses, so a derived attribute can supply the real lookup. GetEditor likewise returns
 * null unless overridden.
 */
using System;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>
	/// Used to supply help strings for a PropertyPage
	/// </summary>
	[System.AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class GalretiaDisplayablePropertyAttribute : System.Attribute
	{
		private String m_localizedPropertyNameID = string.Empty;
		private String m_localizedDescriptionID = string.Empty;
		private String m_localizedCategoryID = string.Empty;
		private bool m_isDynamic = true;

		/// <summary>
		/// Chains to the full constructor, so the initializer that sets m_isDynamic to true is
		/// always replaced. A default-constructed attribute has empty IDs and is neither expandable
		/// nor dynamic.
		/// </summary>
		public GalretiaDisplayablePropertyAttribute() : this(string.Empty, string.Empty, string.Empty, IsExpandable.No, IsDynamicProperty.No)
		{
		}

		public GalretiaDisplayablePropertyAttribute(string localizedPropertyNameID, string localizedDescriptionID, string localizedCategoryID, IsExpandable isExpandable, IsDynamicProperty isDynamicProperty)
		{
			// Only the Yes members set the flags; any other value gives false.
			this.m_isExpandable = isExpandable == IsExpandable.Yes;
			m_localizedPropertyNameID = localizedPropertyNameID;
			m_localizedDescriptionID = localizedDescriptionID;
			m_localizedCategoryID = localizedCategoryID;
			this.m_isDynamic = isDynamicProperty == IsDynamicProperty.Yes;
		}

		#region Public Methods and Properties
		public virtual string GetLocalisedString(string localizedStringID)
		{
			// A leading "$" is dropped, so "$Title" and "Title" both give "(Title)". An empty ID
			// gives "()".
			if (localizedStringID.Length > 0 && localizedStringID.StartsWith("$"))
				return "(" + localizedStringID.Substring(1) + ")";
			else
				return "(" + localizedStringID + ")";
		}

		public virtual string GetLocalisedString(Type type, PropertyDisplayPart part, string curPartValue)
		{
			// Fallback text that names the display part and its current value; curPartValue "Size"
			// gives "(<part>:Size)". The type argument is not used here.
			return "(" + part + ":" + curPartValue + ")";
		}

		public virtual object GetEditor(Type editorBaseType)
		{
			return null;
		}

		public bool IsDynamic
		{
			get 
			{
				return m_isDynamic;
			}
			set
			{
				m_isDynamic = value;
			}
		}

		private bool m_isExpandable = false;
		public bool Expandable 
		{
			get {return m_isExpandable;}
			set {this.m_isExpandable = value;}
		}

		public string Name
		{
			get
			{
				return this.GetLocalisedString(this.LocalizedPropertyNameID);
			}
		}

		public string Description
		{
			get
			{
				return this.GetLocalisedString(this.LocalizedDescriptionID);
			}
		}

		public string Category
		{
			get
			{
				return this.GetLocalisedString(this.LocalizedCategoryID);
			}
		}

		public string LocalizedPropertyNameID
		{
			get
			{
				return m_localizedPropertyNameID;
			}
			set
			{
				m_localizedPropertyNameID = value;
			}

		}

		public string LocalizedDescriptionID
		{
			get
			{
				return m_localizedDescriptionID;
			}
			set
			{
				m_localizedDescriptionID = value;
			}
		}

		public string LocalizedCategoryID
		{
			get
			{
				return m_localizedCategoryID;
			}
			set
			{
				m_localizedCategoryID = value;
			}

		}

		/// <summary>
		/// Attribute.TypeId defaults to the runtime type. Returning a fixed string gives every
		/// instance, including those of derived classes, one shared identity, so TypeDescriptor
		/// attribute collections treat them as a single attribute kind and keep only one.
		/// </summary>
		public override object TypeId
		{
			get { return "Obrotro.WinFormsControls.PropertyGrid.GalretiaDisplayablePropertyAttribute"; }
		}
		#endregion
	}
}
