/*
 * Defines a shared group-creation task, with three singleton subclasses that each fix a site type
 * and a task priority. On activation it asks the WIExtension for that type's ungrouped remote
 * sites and shows a modal group-creation form for them. When the form closes with OK, the
 * framework rediscovers the tree under the given path so the new group appears. An extension that
 * is not a WIExtension, or an empty site list, does nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.WIForms.Groups;

using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.AppAccess.Task
{
    public abstract class CreateNewGroupTask : AbstractBasicTask
    {
        /// <summary>
        /// Selects which site type's ungrouped remote sites the dialog offers.
        /// </summary>
        private SiteType m_SiteType;

        /// <summary>
        /// Every group task is placed under the submenu named by "$LoadBalancing_Name" and is
        /// marked as not common.
        /// </summary>
        protected CreateNewGroupTask(String name, String desc, SiteType siteType)
            : base(name, desc, new String[] { "$LoadBalancing_Name" })
        {
            this.CommonTask = false;
            m_SiteType = siteType;
        }

        #region ICmiTask Members

        /// <summary>
        /// The context and selected objects are not used, and the method returns null on every
        /// path.
        /// </summary>
        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            WIExtension wiExtension = extension as WIExtension;

            if (wiExtension != null)
            {
                List<IConfigurableSite> sites = wiExtension.GetUngroupedRemoteSites(m_SiteType);

                // No form is shown when there are no ungrouped sites, so the dialog never opens
                // with an empty list.
                if (sites.Count > 0)
                {                    
                    CreateNewGroupForm form = new CreateNewGroupForm(wiExtension, sites);
                    // Registers the form with the framework's help support before it is shown
                    // modally.
                    Forms.Controls.HelpExtender<WIForms.HelpTopic>.RegisterActiveForm(form, framework);
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Rediscovery runs only after OK, so a cancelled dialog leaves the tree
                        // untouched.
                        framework.DiscoverCmoTree(path);
                    }
                }
            }                

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Task to create a new MCM Group
    /// </summary>
    public class CreateNewMCMGroupTask : CreateNewGroupTask
    {
        private static CreateNewMCMGroupTask s_instance = new CreateNewMCMGroupTask();

        private CreateNewMCMGroupTask()
            : base("$CreateNewMCMGroup_Name", "$CreateNewMCMGroup_Desc", SiteType.MCM)
        {
            // Each subclass sets its own priority value, so the three group tasks differ from one
            // another in priority.
            TaskPriority = 5205;
        }

        public static CreateNewMCMGroupTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    /// <summary>
    /// Task to create a new PNA Group
    /// </summary>
    public class CreateNewPNAGroupTask : CreateNewGroupTask
    {
        private static CreateNewPNAGroupTask s_instance = new CreateNewPNAGroupTask();

        private CreateNewPNAGroupTask()
            : base("$CreateNewPNAGroup_Name", "$CreateNewPNAGroup_Desc", SiteType.PNAgent)
        {
            TaskPriority = 5225;
        }

        public static CreateNewPNAGroupTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    /// <summary>
    /// Task to create a new WI Group
    /// </summary>
    public class CreateNewWIGroupTask : CreateNewGroupTask
    {
        private static CreateNewWIGroupTask s_instance = new CreateNewWIGroupTask();

        private CreateNewWIGroupTask()
            : base("$CreateNewWIGroup_Name", "$CreateNewWIGroup_Desc", SiteType.WI)
        {
            TaskPriority = 5245;
        }

        public static CreateNewWIGroupTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
