using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>
	/// Property grid of the console. ReadOnly turns the whole grid read-only: every property of
	/// the selected objects is shown but none can be edited.
	/// </summary>
	public class CtxPropertyGrid : System.Windows.Forms.PropertyGrid
	{
		private bool m_readOnly;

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
			ApplyReadOnly();
			base.OnSelectedObjectsChanged(e);
		}

		private void ApplyReadOnly()
		{
			object[] selected = SelectedObjects;
			if (selected == null || selected.Length == 0)
			{
				return;
			}
			bool wrapped = selected[0] is ReadOnlyWrapper;
			if (m_readOnly && !wrapped)
			{
				object[] wrappers = new object[selected.Length];
				for (int i = 0; i < selected.Length; i++)
				{
					wrappers[i] = new ReadOnlyWrapper(selected[i]);
				}
				SelectedObjects = wrappers;
			}
			else if (!m_readOnly && wrapped)
			{
				object[] inner = new object[selected.Length];
				for (int i = 0; i < selected.Length; i++)
				{
					inner[i] = ((ReadOnlyWrapper)selected[i]).Inner;
				}
				SelectedObjects = inner;
			}
		}

		/// <summary>Shows an object's properties, each marked read-only.</summary>
		private sealed class ReadOnlyWrapper : CustomTypeDescriptor
		{
			private readonly object m_inner;

			internal ReadOnlyWrapper(object inner)
				: base(TypeDescriptor.GetProvider(inner).GetTypeDescriptor(inner))
			{
				m_inner = inner;
			}

			internal object Inner
			{
				get { return m_inner; }
			}

			public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
			{
				PropertyDescriptorCollection properties = base.GetProperties(attributes);
				PropertyDescriptor[] readOnly = new PropertyDescriptor[properties.Count];
				for (int i = 0; i < properties.Count; i++)
				{
					readOnly[i] = TypeDescriptor.CreateProperty(properties[i].ComponentType, properties[i], ReadOnlyAttribute.Yes);
				}
				return new PropertyDescriptorCollection(readOnly);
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
