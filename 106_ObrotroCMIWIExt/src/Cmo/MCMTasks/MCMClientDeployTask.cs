/*
 * Shows the client deployment property dialog for one selected MCM site. The dialog receives the
 * site's configuration directly, not through a transaction, and the site's changes are applied
 * when the dialog commits or closes with OK.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.Cmo.MCMTasks
{
	public class MCMClientDeployTask : AbstractSettingsTask
	{
		private IConfigurableCmo m_site;

		private MCMClientDeployTask() : base("$MCM_ClientDeploy_Name", "$MCM_ClientDeploy_Desc")
		{
			CommonTask = true;
			TaskPriority = 2140;
		}

		public static MCMClientDeployTask Instance
		{
			get
			{
				return s_instance;
			}
		}

		/// <summary>
		/// Passed to the dialog as its commit delegate. It reads m_site, which Activate sets before
		/// the dialog opens, and returns false only if no site has been resolved yet.
		/// </summary>
		private bool Commit()
		{
			bool result = false;
			if (m_site != null) {
				m_site.ApplyChanges();
				result = true;
			}
			return result;
		}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
		StringCollection path, ICmiFramework2 framework)
		{
			IMCMConfiguration config;
			bool success = ConvertToSingleMCMSite(theObjects, out m_site, out config);
			if (!success)
				return null;

			WIClientDeployProperty property = new WIClientDeployProperty(new PropertyDialog.CommitDelegate(Commit), m_site.Name, config);
			HelpExtender<HelpTopic>.RegisterActiveForm(property, framework);
			DialogResult dr = property.ShowDialog();
			// An OK result calls ApplyChanges even if Commit has already done so. Because there is
			// no transaction, any other result leaves earlier commits in place.
			if (dr == DialogResult.OK) {
				m_site.ApplyChanges();
			}

			return null;
		}

		private static MCMClientDeployTask s_instance = new MCMClientDeployTask();
	}
}
