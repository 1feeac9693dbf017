/*
 * Lets the user choose the application deployment type of a PNAgent site; the task is offered only
 * at WI45 or later. Activate resolves one site and its configuration and shows the chooser over
 * the configuration's ApplicationDeployment. On OK it applies the changes and refreshes the site's
 * tasks.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Management;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    public class PNAAppTypeTask : AbstractSettingsTask
    {
        private static PNAAppTypeTask s_instance = new PNAAppTypeTask();

        private PNAAppTypeTask()
            : base("$PNA_AppType_Name", "$PNA_AppType_Desc")
        {
            CommonTask = true;
            TaskPriority = 2145;
        }

        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context, ICmiExtension extension,
          CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IPNAConfiguration config;
            bool success = ConvertToSinglePNASite(theObjects, out configCmo, out config);
            if (!success) return null;

            DialogResult result;

            AppTypeChooser dlg = new AppTypeChooser(configCmo.Name, config.ApplicationDeployment);
            HelpExtender<HelpTopic>.RegisterActiveForm(dlg, framework);

            result = dlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                configCmo.ApplyChanges();
                // UpdateTasks runs after the changes are applied, refreshing the site's task list.
                configCmo.UpdateTasks();
            }

            return null;
        }


        /// <summary>
        /// Instance for PNAAppTypeTask.
        /// </summary>
        public static PNAAppTypeTask Instance
        {
            get { return s_instance; }
        }

        public override bool IsVisible(IConfigurable configurable)
        {
            // Adds a version gate to the base rule. The base test is evaluated first, and a site
            // below WI45 is hidden even when the base rule would show it.
            return base.IsVisible(configurable) && configurable.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
        }
    }
}
