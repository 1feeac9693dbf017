/*
 * Opens the farm management dialog for one Web Interface site and applies its changes to the site
 * when the user presses OK. Activate resolves the selection to a single site and its
 * configuration, returning early when that fails. It then passes the site name and configuration
 * to the form. Every path returns null. One shared instance is exposed through Instance.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIManageFarmsTask : AbstractSettingsTask
    {
        /// <summary>
        /// The only instance, created when the class is first used; the private constructor keeps
        /// other code from making more.
        /// </summary>
        static private WIManageFarmsTask s_instance = new WIManageFarmsTask();

        private WIManageFarmsTask() : base("$WI_ManageFarms_Name", "$WI_ManageFarms_Desc")
        {
            // Marked as a common task, with an ordering value of 2285.
            this.CommonTask = true;
            this.TaskPriority = 2285;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IWIConfiguration wiconfig;

            bool ok = ConvertToSingleWISite(theObjects, out configCmo, out wiconfig);

            // Precondition: this task is not available for application object
            if (!ok)
            {
                return null;
            }

            ManageFarmsForm form = new ManageFarmsForm(configCmo.Name, wiconfig);
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Skipped on any result other than OK, so a cancelled dialog changes nothing on
                // the site.
                configCmo.ApplyChanges();                
            }
        
            return null;
        }

        static public WIManageFarmsTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
