/*
 * Shows the farm management form for one selected MCM site. The form receives the site's display
 * name and its configuration directly, and the site's changes are applied when it closes with OK.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.Cmo.MCMTasks
{
    public class MCMManageFarmsTask : AbstractSettingsTask
    {
        private MCMManageFarmsTask() : base("$MCM_ManageFarms_Name", "$MCM_ManageFarms_Desc")
        {
            CommonTask = true;
            TaskPriority = 2285;
        }

        public static MCMManageFarmsTask Instance
        {
            get
            {
                return s_instance;
            }
        }

        private static MCMManageFarmsTask s_instance = new MCMManageFarmsTask();

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
        StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo cmo;
            IMCMConfiguration config;
            // When the selection does not resolve to one MCM site with its configuration, the task
            // returns without showing anything.
            bool success = base.ConvertToSingleMCMSite(theObjects, out cmo, out config);
            if (!success)
                return null;

            MCMManageFarmsForm managefarmsForm = new MCMManageFarmsForm(cmo.Name, config);
            HelpExtender<HelpTopic>.RegisterActiveForm(managefarmsForm, framework);

            DialogResult result = managefarmsForm.ShowDialog();
            // Every exit returns null, whether the form was accepted, cancelled or never shown.
            if (result == DialogResult.OK)
            {
                cmo.ApplyChanges();
            }
            return null;
        }
    }
}
