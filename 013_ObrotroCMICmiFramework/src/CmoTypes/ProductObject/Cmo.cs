/*
 * Presents a product extension as a console object with a fixed display name. Icons come from the
 * extension. The identifier is built from the extension's Guid, so objects made for the same
 * extension share it. The name, framework object and alarm state cannot be changed, and renaming
 * is refused. ProductCboType is the single shared type that every such object reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.CmoTypes.ProductObject
{
	/// <summary>
	/// The object that stands for a product in the tree handed to feature discovery: its identifier is
	/// "CMIEXT:" and the product extension's guid, and the product's top nodes are its children.
	/// </summary>
	public class Cmo : ICmo
	{
		private readonly ICmiExtension m_extension;
		private readonly string m_name;

		public Cmo(ICmiExtension extension, string name)
		{
			m_extension = extension;
			m_name = name;
		}

		/// <summary>The product's extension.</summary>
		public ICmiExtension Extension
		{
			get { return m_extension; }
		}

		public string Name
		{
			get { return m_name; }
			// The value is discarded, so the name set at construction is kept, matching
			// CanBeRenamed being false.
			set { }
		}

		public string LocalisedDescription
		{
			get { return m_name; }
		}

		public ICboType CboType
		{
			get { return ProductCboType.Instance; }
		}

		public CollectionOfICmiTask Tasks
		{
			get { return new CollectionOfICmiTask(); }
		}

		public Image SmallIcon
		{
			get { return m_extension.SmallIcon; }
		}

		public Image LargeIcon
		{
			get { return m_extension.LargeIcon; }
		}

		public Image SmallIcon16Colors
		{
			get { return m_extension.SmallIcon; }
		}

		public Image LargeIcon16Colors
		{
			get { return m_extension.LargeIcon; }
		}

		public object FrameworkObject
		{
			// There is no framework object, and assignments are ignored.
			get { return null; }
			set { }
		}

		public string GlobalObjectIdentifier
		{
			// Rebuilt on each read as "CMIEXT:" followed by the Guid in its default hyphenated
			// form.
			get { return "CMIEXT:" + m_extension.Guid.ToString(); }
		}

		public AlarmState AlarmState
		{
			get { return AlarmState.Normal; }
			// Reports Normal whatever is assigned.
			set { }
		}

		public bool IsTransient
		{
			get { return false; }
		}

		public bool CanBeRenamed
		{
			get { return false; }
		}

		public bool OnRename(string newName)
		{
			// Always refused, so callers will not apply a new name.
			return false;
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

	/// <summary>The type of the product objects.</summary>
	public sealed class ProductCboType : ICboType
	{
		public static readonly ProductCboType Instance = new ProductCboType();

		private ProductCboType()
		{
		}

		public string Name
		{
			get { return "CMIEXT"; }
		}

		public string LocalisedName
		{
			// Not localised: it returns the fixed name "CMIEXT".
			get { return Name; }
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
