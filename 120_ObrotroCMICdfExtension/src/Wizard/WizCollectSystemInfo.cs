using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo;

namespace Obrotro.CMI.CdfExtension.Wizard
{
	/// <summary>
	/// Runs the chosen information scripts against each server; each script's output goes to
	/// DataPath\server\script.log, where the package wizard finds it.
	/// </summary>
	public class WizCollectSystemInfo : WizardBase
	{
		private Extension m_extension;
		private CollectionOfICmo m_servers;
		private SortedList m_scriptFiles = new SortedList();

		public WizCollectSystemInfo(Extension extension, CollectionOfICmo servers)
		{
			m_extension = extension;
			m_servers = servers;
			Title = Localizer.Load("CDF_COLLECT_INFO_", "$TITLE");
			AddWizardPage(new CollectInfo_SelectTasks());
		}

		/// <summary>The folder of the information scripts, beside the extension's assembly.</summary>
		public static string GetScriptFilePath()
		{
			return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Scripts");
		}

		public Extension CdfExtension { get { return m_extension; } }

		public CollectionOfICmo Servers { get { return m_servers; } }

		/// <summary>File name to ScriptFile, for the scripts chosen to run.</summary>
		public IDictionary ScriptFiles { get { return m_scriptFiles; } }

		/// <summary>
		/// Next on the last page runs the chosen scripts and closes the wizard.
		/// </summary>
		protected override void u_nextButton_Click(object sender, EventArgs e)
		{
			if (Current < Pages.Count - 1)
			{
				base.u_nextButton_Click(sender, e);
			}
			else if (CurrentPage.OnWizardNext())
			{
				Cursor = Cursors.WaitCursor;
				RunScripts();
				Cursor = Cursors.Default;
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Runs each chosen script once for each server, with the server's name and its log file as arguments; a script
		/// that fails is reported with its own message for its exit code.
		/// </summary>
		private void RunScripts()
		{
			string dataPath = m_extension.PersistInfo.DataPath;
			ManualResetEvent cancelPressed = new ManualResetEvent(false);
			foreach (ICmo server in m_servers)
			{
				foreach (DictionaryEntry de in m_scriptFiles)
				{
					ScriptFile script = (ScriptFile)de.Value;
					string log = Path.Combine(Path.Combine(dataPath, server.Name), script.FileName + ".log");
					try
					{
						bool canceled;
						int exitCode = script.Run(server.Name, log, cancelPressed, out canceled);
						if (exitCode != 0)
						{
							Obrotro.CMI.CdfExtension.Dialog.CtxMsgBox.ShowError(this,
								"CDF_COLLECT_INFO_", "$ERROR_SCRIPT_RUN", script.FileName, server.Name, script.GetErrorString(exitCode));
						}
					}
					catch (Exception ex)
					{
						Obrotro.CMI.CdfExtension.Dialog.CtxMsgBox.ShowError(this,
							"CDF_COLLECT_INFO_", "$ERROR_SCRIPT_RUN", script.FileName, server.Name, ex.Message);
					}
				}
			}
			cancelPressed.Close();
		}
	}
}
