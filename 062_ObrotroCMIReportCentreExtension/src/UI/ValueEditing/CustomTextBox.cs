using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	/// <summary>
	/// The text part of a property box. A value that is picked through the editor makes the box
	/// read-only, yet it is still the value being edited: the box keeps the window colour.
	/// </summary>
	internal class CustomTextBox : TextBox
	{
		protected override void OnReadOnlyChanged( EventArgs e )
		{
			BackColor = SystemColors.Window;
			base.OnReadOnlyChanged( e );
		}
	}
}
