/*
 * A rich text box that keeps the arrow, Home and End keys for itself, instead of letting the
 * surrounding dialog use them to move focus.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers
{
	/// <summary>
	/// Rich text box that keeps the arrow and navigation keys for itself.
	/// </summary>
	public class ResultPaneRTFBox : RichTextBox
	{
		private const int WM_GETDLGCODE = 0x0087;
		private const int DLGC_WANTARROWS = 0x0001;
		private const int DLGC_WANTALLKEYS = 0x0004;

		public ResultPaneRTFBox()
		{
			// Lets the box take focus.
			SetStyle(ControlStyles.Selectable, true);
		}

		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected override void WndProc(ref Message msg)
		{
			if (msg.Msg == 0x100)
			{
				// For the arrow, Home and End keys, the base handling runs first and the message
				// result is then set to 1. Every other key gets only the base handling.
				switch ((int)msg.WParam)
				{
					case (int)Keys.Up:
					case (int)Keys.Down :
					case (int)Keys.Left :
					case (int)Keys.Right :
					case (int)Keys.End:
					case (int)Keys.Home:
						base.WndProc(ref msg);
						msg.Result = new System.IntPtr(1);
						break;

					default:
						base.WndProc(ref msg);
						break;
				}
			}
			else if (msg.Msg == WM_GETDLGCODE)
			{
				base.WndProc(ref msg);

				// Adds the want-arrows flag to whatever codes the base returned, keeping the other
				// flags, so the dialog manager passes arrow keys to the box instead of moving
				// focus.
				int iValue = msg.Result.ToInt32() | DLGC_WANTARROWS;
				msg.Result = new System.IntPtr(iValue);
			}
			else
			{
				base.WndProc(ref msg);
			}
		}
	}
}
