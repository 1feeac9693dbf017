/*
 * A property-grid editor that opens RotationDialog as a modal window for a Rotation value. The
 * dialog edits that object in place, so EditValue returns the same reference it was given. Without
 * a designer context, an instance or the editor service, no dialog appears.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace SolvoTro.IxsaVex.Charting
{
	public class RotationEditor : System.Drawing.Design.UITypeEditor
	{
		public RotationEditor()
		{
		}
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService es = null;
			if (context != null && context.Instance != null && provider != null) 
			{
				es = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (es != null) 
				{
					Rotation prop = (Rotation)value;
					RotationDialog rotationProp = new RotationDialog(prop);
					es.ShowDialog(rotationProp);
				}
			}
			return value;
		}
	}
}
