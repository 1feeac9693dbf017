/*
 * Opens the error log dialog for a single PNAgent site, passing the site's name and the
 * DiagnosticLogging object from its configuration. The site's changes are applied only when the
 * dialog returns OK.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Logging;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ErrorLog;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.PNATasks
{
    public class PNAErrorLogTask : AbstractSettingsTask
    {
        private static PNAErrorLogTask s_instance = new PNAErrorLogTask();

        private PNAErrorLogTask()
            : base("$PNA_ErrorLog_Name", "$PNA_ErrorLog_Desc")
        {
            TaskPriority = 5225;
        }

        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IPNAConfiguration config;
            // The three-argument ConvertToSinglePNASite resolves only the site CMO and the site
            // configuration; this task needs no client configuration.
            bool success = ConvertToSinglePNASite(theObjects, out configCmo, out config);
            if (!success) return null;

            // The form receives this logging object from the site configuration together with the
            // site's name.
            IDiagnosticLogging log = config.DiagnosticLogging;
            ErrorLogForm form = new ErrorLogForm(configCmo.Name, log);
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            DialogResult result =  form.ShowDialog();
            if(result == DialogResult.OK)
            {
                configCmo.ApplyChanges();
            }
            return null;
        }


        /// <summary>
        /// Instance for PNAErrorLogTask.
        /// </summary>
        public static PNAErrorLogTask Instance
        {
            get { return s_instance; }
        }
    }
}
