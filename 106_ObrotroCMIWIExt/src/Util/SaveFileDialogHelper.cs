/*
 * Asks the user for a destination file and writes the given text to it in the requested encoding.
 * The dialog prompts before overwriting, and any failure to open or write the file is reported
 * through a localized error box instead of being thrown.
 */
using Obrotro.CMI.WIExt.Resources;
using System.IO;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Util
{
	public class SaveFileDialogHelper
	{
		public static void Launch(string title, string fileName, string filter, string fileText,
			System.Text.Encoding fileEncoding)
		{
			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.AddExtension = true;
			saveDialog.FileName = fileName;
			saveDialog.Filter = filter;
			saveDialog.OverwritePrompt = true;
			saveDialog.Title = title;
			saveDialog.ValidateNames = true;

			DialogResult result = saveDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				try
				{
					Stream stream = saveDialog.OpenFile();
					StreamWriter sw = new StreamWriter(stream, fileEncoding);
					sw.Write(fileText);
					sw.Close();
				}
				catch
				{
					// The error box loads the "$ExportFile_Message" text under the MESSAGEBOX
					// prefix.
					MessageBoxHelper.ErrorBox("$ExportFile");
				}
			}
		}
	}
}
