using System;
using System.Collections;
using System.IO;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Wizard.Page.PackageCollectedInfo;

namespace Obrotro.CMI.CdfExtension.Wizard
{
	/// <summary>
	/// Packages the logs collected from the servers (every file in DataPath\server\) into a
	/// cabinet named after the support number, and sends it on as the last page sets.
	/// </summary>
	public class WizPackageCollectedInfo : WizardBase
	{
		private Extension m_extension;
		private Hashtable m_selectedLogs = new Hashtable();
		private string m_supportNumber = DateTime.Now.ToString("yyyyMMddHHmmss");

		public WizPackageCollectedInfo(Extension extension, CollectionOfICmo servers)
		{
			m_extension = extension;
			Title = Localizer.Load("CDF_PACKAGE_INFO_", "$TITLE");
			foreach (ICmo server in servers)
			{
				DirectoryInfo dir = new DirectoryInfo(Path.Combine(extension.PersistInfo.DataPath, server.Name));
				if (!dir.Exists)
					continue;
				foreach (FileInfo file in dir.GetFiles())
					m_selectedLogs[server.Name + "_" + file.Name] = new LogFile(this, file);
			}
			AddWizardPage(new PackageInfo_Finish());
		}

		public Extension CdfExtension { get { return m_extension; } }

		/// <summary>Internal name to LogFile, for each log put in the package.</summary>
		public IDictionary SelectedLogs { get { return m_selectedLogs; } }

		/// <summary>Names the package: the support case number, by default the time of creation.</summary>
		public string SupportNumber
		{
			get { return m_supportNumber; }
			set { m_supportNumber = value; }
		}

		/// <summary>Next on the last page finishes, as Finish does.</summary>
		protected override void u_nextButton_Click(object sender, EventArgs e)
		{
			if (Current < Pages.Count - 1)
				base.u_nextButton_Click(sender, e);
			else
				u_finishButton_Click(sender, e);
		}
	}
}
