/*
 * Opens the client connection property dialog for one selected MCM site and edits its
 * configuration through a transaction. Activate resolves the site, wraps its configuration in a
 * transaction and builds property pages over that transaction before showing the dialog. The
 * dialog's commit calls Commit, which commits, applies and checkpoints, and Rollback is called
 * once the dialog closes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientConnection;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;

namespace Obrotro.CMI.WIExt.Cmo.MCMTasks
{
	public class MCMClientConnectionTask : AbstractSettingsTask
	{
		/// <summary>
		/// Kept in fields because Commit runs as a delegate from the dialog. As the task is a
		/// singleton, each Activate overwrites them.
		/// </summary>
		private IConfigurableCmo m_site = null;
		private ITransaction<IMCMConfiguration> m_configTransaction = null;

		private MCMClientConnectionTask() : base("$MCMWI_ClientConnection_Name", "$MCMWI_ClientConnection_Desc")
		{
			CommonTask = true;
			TaskPriority = 2105;
		}

		public static MCMClientConnectionTask Instance
		{
			get
			{
				return s_instance;
			}
		}

		public override ICmiTask Activate(object context, ICmiExtension cmiextension, CollectionOfICmo theObjects,
  StringCollection origPath, ICmiFramework2 framework)
		{
			IMCMConfiguration config = null;
			bool success = ConvertToSingleMCMSite(theObjects, out m_site, out config);
			if (!success)
				return null;

			m_configTransaction = new Transaction<IMCMConfiguration>(config);
			// This first checkpoint is taken before any page can change the configuration.
			m_configTransaction.CreateCheckpoint();

			System.Collections.Generic.IList<BasicPropertyPage> pages = new Obrotro.CMI.WIExt.WIForms.ClientConnection.MCMClientConnectionPageBuilder(m_configTransaction).BuildPages();
			
			ClientConnectionProperties prop = new ClientConnectionProperties(new PropertyDialog.CommitDelegate(Commit), pages, m_site.Name);
			HelpExtender<HelpTopic>.RegisterActiveForm(prop, framework);
			prop.ShowDialog();

			// Runs however the dialog was closed. Because Commit takes a new checkpoint after each
			// commit, the newest checkpoint at this point is either this one or the one from the
			// last commit.
			m_configTransaction.Rollback();

			return null;
		}

		private bool Commit()
		{
			bool result = false;
			if (m_configTransaction != null) {
				result = m_configTransaction.Commit();
				m_site.ApplyChanges();
				// ApplyChanges runs whatever the transaction's Commit returned. Commit itself
				// returns false when no transaction has been set up or when the transaction's
				// Commit returns false.
				m_configTransaction.CreateCheckpoint();
			}

			return result;
		}

		private static MCMClientConnectionTask s_instance = new MCMClientConnectionTask();
	}
}
