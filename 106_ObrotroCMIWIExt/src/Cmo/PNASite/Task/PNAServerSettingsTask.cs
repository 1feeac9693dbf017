/*
 * Opens the server settings dialog for a PNAgent client configuration and applies the site's
 * changes on OK. It uses the older form for sites below WI45 and the 45 form otherwise.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.PNAServerSettings;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    public class PNAServerSettingsTask : AbstractClientConfigTask
    {
        private static PNAServerSettingsTask s_instance = new PNAServerSettingsTask();

        private PNAServerSettingsTask()
            : base("$PNA_ServerSettings_Name", "$PNA_ServerSettings_Desc")
        {
            CommonTask = true;
            TaskPriority = 2105;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IPNAConfiguration siteConfig;
            IPNAClientConfiguration clientConfig;
            bool success = ConvertToSinglePNASite(theObjects, out configCmo, out siteConfig, out clientConfig);
            if (!success) return null;
            PNAClientConfigCmo cmo = theObjects[0] as PNAClientConfigCmo;
            IPNAClientConfiguration pnaClientConfig = cmo.ClientConfiguration;

            BasicForm form;
            // The version comes from the site CMO, wrapped in MajorMinorVersion so that only its
            // major and minor parts decide the form. Below WI45 gets ServerSettingsForm; WI45 or
            // later gets ServerSettingsForm45, with the same site and client models.
            MajorMinorVersion version = new MajorMinorVersion(configCmo.Version);
            if (version.LessThan(MajorMinorVersion.WI45))
                form = new ServerSettingsForm(siteConfig, clientConfig);
            else
                form = new ServerSettingsForm45(siteConfig, clientConfig);

            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);
            // Only OK applies changes through the site CMO.
            if (form.ShowDialog() == DialogResult.OK)
                configCmo.ApplyChanges();
            return null;
        }


        /// <summary>
        /// Instance for PNAServerSettingsTask.
        /// </summary>
        public static PNAServerSettingsTask Instance
        {
            get { return s_instance; }
        }
    }
}
