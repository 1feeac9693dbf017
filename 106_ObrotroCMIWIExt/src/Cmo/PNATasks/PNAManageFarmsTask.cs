/*
 * Opens the farm management dialog for a PNAgent site and applies the site's changes on OK. It
 * uses ManageFarmsForm for configurations below WI42 and PNAManageFarmsForm42 otherwise.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.PNATasks
{
    public class PNAManageFarmsTask : AbstractSettingsTask
    {
        private static PNAManageFarmsTask s_instance = new PNAManageFarmsTask();

        private PNAManageFarmsTask()
            : base("$PNA_ManageFarms_Name", "$PNA_ManageFarms_Desc")
        {
            CommonTask = true;
            TaskPriority = 2285;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IPNAConfiguration config;
            bool success = ConvertToSinglePNASite(theObjects, out configCmo, out config);
            if (!success) return null;

            BasicForm dialog;
            // The version is read from the site configuration rather than the CMO, and only its
            // major and minor parts are compared.
            IVersion version = config.Version;

            // Both forms receive the same site name and configuration, so only the dialog class
            // depends on the version.
            if (version.MajorMinor.LessThan(MajorMinorVersion.WI42))
                dialog = new ManageFarmsForm(configCmo.Name, config);
            else
                dialog = new PNAManageFarmsForm42(configCmo.Name, config);

            HelpExtender<HelpTopic>.RegisterActiveForm(dialog, framework);
            if (dialog.ShowDialog() == DialogResult.OK)
                configCmo.ApplyChanges();
            return null;
        }

        /// <summary>
        /// Instance for PNAManageFarmsTask.
        /// </summary>
        public static PNAManageFarmsTask Instance
        {
            get { return s_instance; }
        }
    }
}
