/*
 * Shows a dialog that combines one selected site, if it can be grouped, with other sites in a new
 * group. When the dialog is accepted, the console tree is refreshed. The static field creates the
 * only instance, which Instance exposes, and Activate does all the work. Activate returns null on
 * every path, so the caller never gets a follow-up task.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Groups;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.Cmo.Site.Task
{

    /// <summary>
    /// This class defines the CreateNewGroup Action, which combines the selected site with other sites in a new group container 
    /// </summary>
    public class CreateNewGroupFromSitesTask : AbstractRemoteSiteTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private  CreateNewGroupFromSitesTask() : base("$CreateNewGroupFromSite_Name", "$CreateNewGroupFromSite_Desc", new string[] { "$LoadBalancing_Name" })
        {
            TaskPriority = 5165;
        }
        #endregion


        #region Implementation of abstract base members ...
        public override ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects
                                          , System.Collections.Specialized.StringCollection path, ICmiFramework2 framework)
        {
            WIExtension ext = extension as WIExtension;

            // Nothing happens unless the extension is a WIExtension and exactly one object is
            // selected; zero or several objects make the task a no-op.
            if (ext != null && theObjects.Count == 1)
            {
                IConfigurableSite Configurable = null;
                SiteCmo siteCmo = theObjects[0] as SiteCmo;

                if (siteCmo != null)
                {
                    Configurable = siteCmo.Configurable as IConfigurableSite;
                }

                // A non-SiteCmo object, or a configurable that is not an IConfigurableSite, leaves
                // Configurable null, and a false CanBeGrouped also stops here; in each case no
                // dialog opens.
                if (Configurable != null && Configurable.CanBeGrouped)
                {
                    // Called before the form is built; its return value is not kept.
                    Configurable.GetGroupCompatibleSites();
                    CreateNewGroupForm form = new CreateNewGroupForm(ext, Configurable);
                    HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Rediscovery starts at the parent of the current path, so the tree level
                        // that holds the site is reloaded; on Cancel the tree is left alone.
                        framework.DiscoverCmoTree(GetParentPath(path));
                    }
                }
            }

            return (null);
        }

        /// <summary>
        /// The instance of CreateNewGroupFromSitesTask class
        /// </summary>
        private static CreateNewGroupFromSitesTask s_instance = new CreateNewGroupFromSitesTask();

        public static CreateNewGroupFromSitesTask Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion


    }
}
