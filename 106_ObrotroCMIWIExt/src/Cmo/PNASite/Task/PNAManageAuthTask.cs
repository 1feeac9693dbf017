/*
 * Opens the authentication methods dialog for a PNAgent client configuration. On OK it applies
 * changes through the site CMO held in the instance's site field.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
	/// <summary>
	/// Edit the list of credential methods available for use.
	/// </summary>
	public class PNAManageAuthTask : AbstractClientConfigTask
	{
        private static PNAManageAuthTask s_instance = new PNAManageAuthTask();
        /// <summary>
        /// Set by each Activate through the out argument; the shared instance keeps the site from
        /// the last activation.
        /// </summary>
        private IConfigurableCmo site;

        private PNAManageAuthTask() : base("$PNA_ManageAuth_Name", "$PNA_ManageAuth_Desc")
        {
            CommonTask = true;
            TaskPriority = 2165;
        }


        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IPNAConfiguration config;
            IPNAClientConfiguration client;
            bool success = ConvertToSinglePNASite(theObjects, out this.site, out config, out client);
            // The form works on this transaction, which wraps both the site model and the client
            // model.
            IPNATransaction transaction = new PNATransaction(config, client);
            if (!success)
                return null;

            // The client's name, not the site's, is passed to the form.
            PNAAuthMethodsForm form = new PNAAuthMethodsForm(client.Name, transaction);
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            DialogResult result= form.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only an OK result applies changes, through the site stored by this Activate.
                site.ApplyChanges();
            }
            return null;
        }
        
        
        /// <summary>
        /// Instance for PNAManageAuthTask.
        /// </summary>
        public static PNAManageAuthTask Instance
        {
            get { return s_instance; }
        }

	}
}
