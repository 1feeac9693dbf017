/*
 * Shows a four-page property dialog for a PNAgent client's session options: display, color and
 * sound, local resources, and workspace control. Each page is given both the client model and the
 * site model. Activate stores the site in the shared instance, and the dialog applies changes by
 * calling Commit. IsVisible adds the ICA-only test from AbstractSettingsTask to the base
 * visibility rule.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    public class PNASessionOptionsTask : AbstractClientConfigTask
    {
        private static PNASessionOptionsTask s_instance = new PNASessionOptionsTask();
        /// <summary>
        /// Assigned by each Activate and read by Commit, so it must be set before the dialog can
        /// commit anything.
        /// </summary>
        private IConfigurableCmo site;

        private PNASessionOptionsTask() : base("$PNA_SessionOptions_Name", "$PNA_SessionOptions_Desc")
        {
            CommonTask = true;
            TaskPriority = 2145;
        }

        /// <summary>
        /// Applies the stored site's changes and returns true, or returns false when no site has
        /// been stored.
        /// </summary>
        private bool Commit()
        {
            bool result = false;

            if (site != null)
            {
                site.ApplyChanges();
                result = true;
            }

            return result;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IPNAConfiguration sconfig;
            IPNAClientConfiguration cconfig;
            bool success = ConvertToSinglePNASite(theObjects, out this.site, out sconfig, out cconfig);
            if (!success) return null;

            // The list keeps insertion order, and that is the order handed to the dialog.
            IList<BasicPropertyPage> pages = new List<BasicPropertyPage>();
            pages.Add(new DisplayPage(cconfig, sconfig));
            pages.Add(new ColorAndSoundPage(cconfig, sconfig));
            pages.Add(new LocalResourcesPage(cconfig, sconfig));
            pages.Add(new WorkspaceControlPage(cconfig, sconfig));

            PropertyDialog dialog = new PNASessionOptionsForm(new PropertyDialog.CommitDelegate(Commit), pages);
            // The title is rebuilt from the form's own title and the client configuration's name.
            dialog.Title = UIStringsHelper.CreateWindowTitle(dialog.Title, cconfig.Name);
            HelpExtender<HelpTopic>.RegisterActiveForm(dialog, framework);
            dialog.ShowDialog();

            return null;
        }

        public override bool IsVisible(IConfigurable configurable, string clientConfigName)
        {
            // Both tests must pass; the ICA-only check is evaluated only when the base rule allows
            // the task.
            return base.IsVisible(configurable, clientConfigName) && AbstractSettingsTask.ShowICAOnlyTasks(configurable);
        }


        /// <summary>
        /// Instance for PNASessionOptionsTask.
        /// </summary>
        public static PNASessionOptionsTask Instance
        {
            get { return s_instance; }
        }
	}
}
