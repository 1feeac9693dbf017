/*
 * Builds a resizable report with one row per failed object. An object that implements IErrorString
 * gives its component name and error text; any other object gives its own name and a blank error.
 * A null title or message falls back to the start-trace failure strings, and one OK button both
 * accepts and cancels.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.Resources;

namespace Obrotro.CMI.CdfExtension.Dialog
{
	/// <summary>
	/// Lists the servers an operation failed on, each with its last error. A null title or
	/// message takes the start-trace failure text.
	/// </summary>
	public class WarnSomeNotStarted : Form
	{
		public WarnSomeNotStarted(string title, string message, CollectionOfICmo failed)
		{
			Text = title ?? Localizer.Load("CDF_DIALOG_BOX_", "$ERROR_TRACE_START_TITLE");
			FormBorderStyle = FormBorderStyle.Sizable;
			ShowInTaskbar = false;
			MinimizeBox = MaximizeBox = false;
			Width = 480;
			Height = 300;

			Label label = new Label();
			label.Text = message ?? Localizer.Load("CDF_DIALOG_BOX_", "$ERROR_TRACE_START");
			label.Dock = DockStyle.Top;
			label.Height = 40;

			ListView list = new ListView();
			list.View = View.Details;
			list.Dock = DockStyle.Fill;
			list.Columns.Add(Localizer.Load("CDF_DIALOG_BOX_", "$COLUMN_SERVER"), 140, HorizontalAlignment.Left);
			list.Columns.Add(Localizer.Load("CDF_DIALOG_BOX_", "$COLUMN_ERROR"), 300, HorizontalAlignment.Left);
			foreach (ICmo cmo in failed)
			{
				IErrorString error = cmo as IErrorString;
				ListViewItem item = new ListViewItem(error != null ? error.GetErrorComponentName() : cmo.Name);
				// A null error string is shown as an empty cell.
				item.SubItems.Add(error != null ? error.GetErrorString() ?? "" : "");
				list.Items.Add(item);
			}

			Button ok = new Button();
			ok.Text = Localizer.Load("CDF_DIALOG_BOX_", "$BUTTON_OK");
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			AcceptButton = CancelButton = ok;

			// The Fill list is added before the docked label and button, so under WinForms docking
			// it takes only the space they leave.
			Controls.Add(list);
			Controls.Add(label);
			Controls.Add(ok);
		}
	}
}
