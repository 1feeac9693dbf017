/*
 * Shows the appearance customization form for one selected MCM site. The site's configuration is
 * wrapped in a transaction that the form receives, and the site's changes are applied only when
 * the form closes with OK. Any other result returns without applying them.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;

namespace Obrotro.CMI.WIExt.Cmo.MCMTasks
{
	public class MCMCustomAppearanceTask : AbstractSettingsTask
	{
		private MCMCustomAppearanceTask() : base("$MCM_CustomAppearance_Name", "$MCM_CustomAppearance_Desc")
		{
			CommonTask = true;
			TaskPriority = 2245;
		}

		public static MCMCustomAppearanceTask Instance
		{
			get
			{
				return s_instance;
			}
		}

		private static MCMCustomAppearanceTask s_instance = new MCMCustomAppearanceTask();

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
		StringCollection path, ICmiFramework2 framework)
		{
			IConfigurableCmo site;
			IMCMConfiguration config;
			bool success = ConvertToSingleMCMSite(theObjects, out site, out config);
			if (!success)
				return null;

			// No checkpoint is created here, and the transaction is a local, so nothing is kept on
			// the singleton between activations.
			ITransaction<IMCMConfiguration> transaction = new Transaction<IMCMConfiguration>(config);
			CustomiseAppearanceForm customiseAppearanceDlg = new CustomiseAppearanceForm(site.Name, transaction);
			HelpExtender<HelpTopic>.RegisterActiveForm(customiseAppearanceDlg, framework);
			DialogResult r = customiseAppearanceDlg.ShowDialog();
			if (r == DialogResult.OK) {
				site.ApplyChanges();
			}

			return null;
		}
	}
}
