using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>
	/// Property grid of the console, which shows a displayable property under its attribute's name, description and
	/// category. ReadOnly turns the whole grid read-only: every property of
	/// the selected objects is shown but none can be edited.
	/// </summary>
	public class CtxPropertyGrid : System.Windows.Forms.PropertyGrid
	{
		private bool m_readOnly;
		private bool m_applying;

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_readOnly; }
			set
			{
				m_readOnly = value;
				ApplyReadOnly();
			}
		}

		protected override void OnSelectedObjectsChanged(System.EventArgs e)
		{
			// The wrappers set here change the selection again; Mono's grid hands back their owners, which are not wrapped.
			if (!m_applying)
			{
				ApplyReadOnly();
			}
			base.OnSelectedObjectsChanged(e);
		}

		/// <summary>
		/// Wraps the selected objects that need it: every one when ReadOnly, and each
		/// IDynamicPropertyInfo, which chooses its own properties for one or several selected objects.
		/// </summary>
		private void ApplyReadOnly()
		{
			object[] selected = SelectedObjects;
			if (selected == null || selected.Length == 0)
			{
				return;
			}
			PropertyDisplayContext context = selected.Length > 1 ? PropertyDisplayContext.Multi : PropertyDisplayContext.Single;
			object[] shown = new object[selected.Length];
			bool changed = false;
			for (int i = 0; i < selected.Length; i++)
			{
				ReadOnlyWrapper wrapper = selected[i] as ReadOnlyWrapper;
				object inner = wrapper == null ? selected[i] : wrapper.Inner;
				bool wrap = m_readOnly || inner is IDynamicPropertyInfo;
				if (wrap && (wrapper == null || wrapper.ReadOnly != m_readOnly || wrapper.Context != context))
				{
					shown[i] = new ReadOnlyWrapper(inner, m_readOnly, context);
					changed = true;
				}
				else if (!wrap && wrapper != null)
				{
					shown[i] = inner;
					changed = true;
				}
				else
				{
					shown[i] = selected[i];
				}
			}
			if (changed)
			{
				m_applying = true;
				try
				{
					SelectedObjects = shown;
				}
				finally
				{
					m_applying = false;
				}
			}
		}

		/// <summary>Shows an object's properties (those it chooses when it is an IDynamicPropertyInfo), each marked read-only when asked.</summary>
		private sealed class ReadOnlyWrapper : CustomTypeDescriptor
		{
			private readonly object m_inner;
			private readonly bool m_readOnly;
			private readonly PropertyDisplayContext m_context;

			internal ReadOnlyWrapper(object inner, bool readOnly, PropertyDisplayContext context)
				: base(TypeDescriptor.GetProvider(inner).GetTypeDescriptor(inner))
			{
				m_inner = inner;
				m_readOnly = readOnly;
				m_context = context;
			}

			internal bool ReadOnly
			{
				get { return m_readOnly; }
			}

			internal PropertyDisplayContext Context
			{
				get { return m_context; }
			}

			internal object Inner
			{
				get { return m_inner; }
			}

			public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
			{
				IDynamicPropertyInfo dynamic = m_inner as IDynamicPropertyInfo;
				PropertyDescriptorCollection properties = dynamic != null ? dynamic.GetProperties(m_context) : base.GetProperties(attributes);
				PropertyDescriptor[] shown = new PropertyDescriptor[properties.Count];
				for (int i = 0; i < properties.Count; i++)
				{
					// A displayable property is shown under its attribute's localised name, description and category.
					List<Attribute> added = new List<Attribute>();
					foreach (Attribute attribute in properties[i].Attributes)
					{
						GalretiaDisplayablePropertyAttribute displayable = attribute as GalretiaDisplayablePropertyAttribute;
						if (displayable != null && displayable.LocalizedPropertyNameID.Length > 0)
						{
							added.Add(new DisplayNameAttribute(displayable.Name));
							added.Add(new DescriptionAttribute(displayable.Description));
							added.Add(new CategoryAttribute(displayable.Category));
						}
					}
					if (m_readOnly)
					{
						added.Add(ReadOnlyAttribute.Yes);
					}
					shown[i] = added.Count == 0 ? properties[i] : TypeDescriptor.CreateProperty(properties[i].ComponentType, properties[i], added.ToArray());
				}
				return new PropertyDescriptorCollection(shown);
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			public override object GetPropertyOwner(PropertyDescriptor pd)
			{
				return m_inner;
			}
		}
	}
}
