/*
 * Builds a fixed-size 340 by 100 dialog in code, centred on its parent and kept off the taskbar,
 * showing a localised success message and a single OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	/// <summary>
	/// Tells the administrator that the test connection to the knowledge database succeeded.
	/// </summary>
	public class TestDBConnectionOK : BaseForm
	{
		public TestDBConnectionOK(CMIExtension extension) : base(extension)
		{
			Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 100);

			Label message = new Label();
			message.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$TestConnectionSucceeded");
			message.SetBounds(12, 12, 316, 40);

			Button ok = new Button();
			ok.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$OKButton");
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(253, 64, 75, 23);

			Controls.Add(message);
			Controls.Add(ok);
			AcceptButton = ok;
			// With the one button as both accept and cancel button, Enter and Escape each close
			// the dialog with DialogResult.OK.
			CancelButton = ok;
		}
	}
}
