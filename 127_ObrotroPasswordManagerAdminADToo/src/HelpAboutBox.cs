/*
 * Builds a fixed About dialog with a logo, a bold title and a version line that feeds the running
 * assembly's version into a localized format string. The single OK button is both accept and
 * cancel, so Enter and Escape both close it with OK.
 */
using System.Reflection;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.CommonUI.Data;

namespace Obrotro.PasswordManager.Admin.ADTool
{
	/// <summary>
	/// The Help > About box: the tool's name and version.
	/// </summary>
	public class HelpAboutBox : Form
	{
		public HelpAboutBox()
		{
			Text = Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "About_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 130);
			PictureBox logo = new PictureBox();
			logo.Image = Obrotro.PasswordManager.Admin.CommonControls.IconLibrary.GetLargeImage(CommonControls.IconLibrary.IconId.ADT_TOOL, false);
			logo.SetBounds(12, 12, 32, 32);
			Label name = new Label();
			name.Text = Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "Title");
			// A bold copy of the form's own font, so the title follows the form's font face and
			// size.
			name.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
			name.SetBounds(56, 12, 290, 20);
			Label version = new Label();
			// The version is that of the assembly holding this form.
			version.Text = Globals.LocalizedStrings.Load("PasswordManager_ADTool_", "About_Version", Assembly.GetExecutingAssembly().GetName().Version);
			version.SetBounds(56, 36, 290, 20);
			Button ok = new Button();
			ok.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "OK");
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(273, 95, 75, 23);
			AcceptButton = CancelButton = ok;
			Controls.AddRange(new Control[] { logo, name, version, ok });
		}
	}
}
