using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Drawing.Design;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// This strings editor uses a RichTextbox to display the string value, this way
	/// multi-line strings can be shown without any problems.
	/// </summary>
	public class StringEditor : UITypeEditor
	{

		private IWindowsFormsEditorService edSvc = null;

		/// <summary>
		/// Gets the editing style used by the EditValue method.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that indicates context information about a data type.</param>
		///<returns>A UitypeEditorEditStyle enumeration value that indicates the style of editor used by the EditValue method.
		///If the UITypeEditor does not support this method, then GetEditStyle will return UITypeEditorEditStyle.NONE</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The modal dialog is offered only when editing a real instance; otherwise the base
			// style applies.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle (context);
		}


		/// <summary>
		/// Edits the specified object's value using the editor style indicated by the GetEditStyle() method.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without an instance, a provider or an editor service, the value is returned
			// unchanged.
			if (context != null && context.Instance != null && provider != null)
			{

				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc != null)
				{
					StringEditorDialog m_EditorDialog = new StringEditorDialog();
					// A value that is not a string throws InvalidCastException here; null passes
					// through as an empty editor.
					m_EditorDialog.StringValue = (string)value;

					// Cancel or closing the dialog keeps the original value.
					if (edSvc.ShowDialog(m_EditorDialog) == DialogResult.OK)
					{
		  				value = m_EditorDialog.StringValue;
					}
				}
			}

			return value;
		}
	}
}
