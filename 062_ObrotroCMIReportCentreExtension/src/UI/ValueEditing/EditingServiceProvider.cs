/*
 * Lets a UITypeEditor edit a value from a plain control outside a designer, by answering the
 * IWindowsFormsEditorService request with itself. DropDownControl hosts the editor's control in a
 * borderless form placed under the owner and blocks until CloseDropDown or loss of focus closes
 * it; modal dialogs are shown owned by the same control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	/// <summary>
	/// Gives a UITypeEditor the editor service of a property box: drop-down editors open under
	/// the box, modal editors open as dialogs owned by it.
	/// </summary>
	internal class EditingServiceProvider : IServiceProvider, IWindowsFormsEditorService
	{
		private Control m_Owner;
		private Form m_DropDown;

		public EditingServiceProvider( Control owner )
		{
			m_Owner = owner;
		}

		public object GetService( Type serviceType )
		{
			if ( serviceType == typeof( IWindowsFormsEditorService ) )
			{
				return this;
			}
			// Every other service is refused, so editors needing more than this service see null.
			return null;
		}

		public void DropDownControl( Control control )
		{
			m_DropDown = new Form();
			m_DropDown.FormBorderStyle = FormBorderStyle.None;
			m_DropDown.ShowInTaskbar = false;
			m_DropDown.StartPosition = FormStartPosition.Manual;
			// Places the form's corner at the owner's bottom-left in screen coordinates, so it
			// opens just below it.
			m_DropDown.Location = m_Owner.PointToScreen( new Point( 0, m_Owner.Height ) );
			m_DropDown.ClientSize = control.Size;
			control.Dock = DockStyle.Fill;
			m_DropDown.Controls.Add( control );
			// Clicking anywhere outside the drop-down closes it, just as choosing a value does.
			m_DropDown.Deactivate += new EventHandler( OnDropDownDeactivate );
			try
			{
				// Blocks until Close, so the editor reads its value only after this returns.
				m_DropDown.ShowDialog( m_Owner );
			}
			finally
			{
				// The editor's control is taken out before Dispose so it is not disposed with the
				// form and can be shown again.
				m_DropDown.Controls.Remove( control );
				m_DropDown.Dispose();
				m_DropDown = null;
			}
		}

		public void CloseDropDown()
		{
			if ( m_DropDown != null )
			{
				m_DropDown.Close();
			}
		}

		public DialogResult ShowDialog( Form dialog )
		{
			return dialog.ShowDialog( m_Owner );
		}

		private void OnDropDownDeactivate( object sender, EventArgs e )
		{
			CloseDropDown();
		}
	}
}
