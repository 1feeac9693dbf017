/*
 * Provides a single-site task that opens the client proxy settings form for a site's configuration
 * and applies the changes only when the user confirms. It is shown where the settings-task rules
 * allow it and where ShowICAOnlyTasks does not hide ICA-only tasks.
 */
#region Using Clauses

using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.WIForms.ClientProxy;

using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

#endregion

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Client proxy settings task.
    /// </summary>
    public class ClientProxyTask : AbstractSettingsTask
    {
        private static ClientProxyTask s_instance = new ClientProxyTask();

        /// <summary>
        /// Marked as a common task with its own fixed priority.
        /// </summary>
        private ClientProxyTask()
            : base("$ClientProxy_Name", "$ClientProxy_Desc")
        {
            this.CommonTask = true;
            TaskPriority = 2125;
        }



        #region ICmiTask Members

        public override ICmiTask Activate(
            object context, 
            ICmiExtension extension, 
            CollectionOfICmo theObjects,
            StringCollection path, 
            ICmiFramework2 framework)
        {
            IConfiguration conf;
            IConfigurableCmo cmo;
            // Selections that do not resolve to one site with a configuration end the task without
            // showing a form.
            bool isSingle = ConvertToSingleSite(theObjects, out cmo, out conf);
            if (!isSingle)
            {
                return null;
            }


            // The form gets the node's name and edits the configuration it was given.
            ClientProxyForm form = new ClientProxyForm(cmo.Name, conf);
            Forms.Controls.HelpExtender<WIForms.HelpTopic>.RegisterActiveForm(form, framework);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Changes are applied only after OK, so cancelling leaves the site as it was.
                cmo.ApplyChanges();
            }

            return null;
        }
        #endregion

        public override bool IsVisible(IConfigurable site)
        {
            // For configurations at or above the WI45 major-minor version this also requires
            // remote launching to be enabled; for older versions only the base rules apply.
            return base.IsVisible(site) && AbstractSettingsTask.ShowICAOnlyTasks(site);
        }

        public static ClientProxyTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
