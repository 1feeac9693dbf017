/*
 * Provides a drop-down UITypeEditor that lets the user pick one of a property's standard values
 * from a list. It returns the incoming value unchanged when there is no context, instance,
 * provider or editor service, or when nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	public class StandardValueEditor : UITypeEditor
	{
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			if ( null == context || null == context.Instance || null == provider )
			{
				return value;
			}
			IWindowsFormsEditorService edSvc = ( IWindowsFormsEditorService ) provider.GetService( typeof( IWindowsFormsEditorService ) );
			if ( null == edSvc )
			{
				return value;
			}

			StandardValueListControl ctrl = new StandardValueListControl( edSvc );
			ctrl.Name = "enumListControl1";
			ctrl.Size = new System.Drawing.Size( 120, 95 );
			ctrl.Context = context;
			ctrl.SelectedItem = value;
			// DropDownControl returns only after the drop-down closes, so SelectedItem holds the
			// user's choice when it is read.
			edSvc.DropDownControl( ctrl );

			if ( null != ctrl.SelectedItem )
			{
				value = ctrl.SelectedItem;
			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
