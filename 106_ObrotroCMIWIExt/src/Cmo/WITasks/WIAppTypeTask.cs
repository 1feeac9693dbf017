/*
 * Lets the user choose application types for one WI site. Activate resolves the site and its
 * configuration and opens AppTypeChooser on the ApplicationDeployment section. On OK it applies
 * the changes and refreshes the site's tasks. IsVisible limits the task to sites at WI45 or later.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIAppTypeTask : AbstractSettingsTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIAppTypeTask() :
            base("$WI_AppType_Name", "$WI_AppType_Desc", new string[] { "$AppDeploy_Name" })
        {
            this.CommonTask = true;
            this.TaskPriority = 2145;
        }
        #endregion

        #region Override Activate Method...
        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(Object context, Obrotro.CMI.CmiInterface.ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, Obrotro.CMI.CmiInterface.ICmiFramework2 framework)
        {
            //get the site and its configuration
            IConfigurableCmo wiSite;
            IWIConfiguration wiConfiguration;
            // When this returns false, nothing is shown and null is returned.
            bool result = ConvertToSingleWISite(theObjects, out wiSite, out wiConfiguration);

            if (!result)
            {
                return (null);
            }

            //new the form for Apptype page
            System.Windows.Forms.DialogResult ret;
            // Only ApplicationDeployment is handed to the chooser. WIAGEURLTask.GetFormType also
            // reads ApplicationDeployment.RemoteEnabled when it picks a form.
            AppTypeChooser form = new AppTypeChooser(wiSite.Name, wiConfiguration.ApplicationDeployment);

            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            //show the form
            ret = form.ShowDialog();
            if (ret == DialogResult.OK)
            {
                wiSite.ApplyChanges();
                // Tasks are refreshed after applying because another task's visibility can depend
                // on these settings, as WIAGEURLTask's does.
                wiSite.UpdateTasks();
            }

            return (null);
        }

        /// <summary>
        /// Static WIAppTypeTask instance
        /// </summary>
        private static WIAppTypeTask s_instance = new WIAppTypeTask();

        public static WIAppTypeTask Instance
        {
            get
            {
                return (s_instance);
            }
        }

        public override Boolean IsVisible(IConfigurable configurable)
        {
            // Reads Version from the configurable itself. Example: a WI41 site fails this check,
            // so the task is hidden whatever the base check returns.
            return base.IsVisible(configurable) && configurable.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
        }
        #endregion
    }
}
