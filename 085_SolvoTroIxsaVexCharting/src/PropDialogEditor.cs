/*
 * Design-time editor that opens the chart's own property sheet from a designer property grid,
 * instead of editing the value inline. GetEditStyle offers the modal button only when a component
 * instance exists, and EditValue then shows the sheet.
 */
namespace SolvoTro.IxsaVex.Charting
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Drawing.Design;

	public class PropDialogEditor : UITypeEditor
	{
		public PropDialogEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The editor service is only checked for presence and is never called; the sheet opens
			// itself. The same value object is always returned, so changes happen to the existing
			// Chart in place.
			if(context != null && context.Instance != null && provider != null)
			{
				IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
					// Get the IWindowsFormsEditorService object from
					// the provider parameter.
					provider.GetService( typeof( IWindowsFormsEditorService ) );

				// If it was obtained, display the chart property sheet.
				if( edSvc != null )
				{
					Chart sampleChart = (Chart) value;
					// Wrapping the dialog in changing/changed notifications tells the designer
					// host that the component was modified.
					context.OnComponentChanging();
					sampleChart.DisplayChartPropertySheet(true);
					context.OnComponentChanged();
				}
			}
			return value;
		}
	}
}
