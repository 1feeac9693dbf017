/*
 * Single shared task that opens the application refresh dialog for a PNAgent site's client
 * configuration and applies the site's changes when the dialog returns OK.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.PNAAppRefresh;
using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiLib;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
	public class PNAAppRefreshTask : AbstractClientConfigTask
	{
        private static PNAAppRefreshTask s_instance = new PNAAppRefreshTask();

        private PNAAppRefreshTask() : base("$PNA_AppRefresh_Name", "$PNA_AppRefresh_Desc")
        {
            this.TaskPriority = 5065;
        }

        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context, ICmiExtension extension, 
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IPNAConfiguration siteConfig;
            IPNAClientConfiguration clientConfig;
            // The four-argument ConvertToSinglePNASite supplies the site CMO, the site model and
            // the client model together; if it fails, nothing is shown.
            bool success = ConvertToSinglePNASite(theObjects, out configCmo, out siteConfig, out clientConfig);
            if (!success) return null;

            AppRefreshForm form = new AppRefreshForm(clientConfig);
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            // Only OK commits through ApplyChanges; any other dialog result returns without
            // applying.
            if (form.ShowDialog() == DialogResult.OK)
                configCmo.ApplyChanges();
            return null;
        }


        /// <summary>
        /// Instance for PNAAppRefreshTask.
        /// </summary>
        public static PNAAppRefreshTask Instance
        {
            get { return s_instance; }
        }
	}
}
