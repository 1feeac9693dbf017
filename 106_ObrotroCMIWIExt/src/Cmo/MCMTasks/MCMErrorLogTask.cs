/*
 * Shows the error log settings form for one selected MCM site. The form receives only the
 * diagnostic logging section of the site's configuration, and the site's changes are applied when
 * it closes with OK.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ErrorLog;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Logging;

namespace Obrotro.CMI.WIExt.Cmo.MCMTasks
{
	public class MCMErrorLogTask : AbstractSettingsTask
	{
		private MCMErrorLogTask()
			: base("$MCM_ErrorLog_Name", "$MCM_ErrorLog_Desc")
		{
			// This constructor does not set CommonTask, so it keeps whatever value the base class
			// gives it.
			TaskPriority = 5225;
		}

		public static MCMErrorLogTask Instance
		{
			get
			{
				return s_instance;
			}
		}

		private static MCMErrorLogTask s_instance = new MCMErrorLogTask();

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
		StringCollection path, ICmiFramework2 framework)
		{
			IConfigurableCmo site;
			IMCMConfiguration config;
			bool success = ConvertToSingleMCMSite(theObjects, out site, out config);
			if (!success)
				return null;

			IDiagnosticLogging diagLogging = config.DiagnosticLogging;
			ErrorLogForm errorLogForm = new ErrorLogForm(site.Name, diagLogging);
			HelpExtender<HelpTopic>.RegisterActiveForm(errorLogForm, framework);
			DialogResult r = errorLogForm.ShowDialog();
			if (r == DialogResult.OK) {
				site.ApplyChanges();
			}

			return null;
		}
	}
}
