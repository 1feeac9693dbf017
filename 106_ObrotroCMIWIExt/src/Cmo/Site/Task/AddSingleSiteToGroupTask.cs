/*
 * Lets the user add one site to a group chosen from the groups the site reports as compatible.
 * IsVisible and Activate both ask the site for its compatible groups. The task is offered only
 * when that list is non-empty and the base rule allows it. Activate shows the chooser dialog, or,
 * if the list is now empty, a warning naming the site. After OK, the parent path is rediscovered.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Management;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Groups;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.Site.Task
{
	/// <summary>
	/// Allows a site to be added to one of whatever groups are both compatible and available.
	/// </summary>
	/// <remarks>
	/// A group (and hence its managed sites) is compatible if it is the same configuration type
	/// as the site.
	/// </remarks>
	public class AddSingleSiteToGroupTask : AbstractRemoteSiteTask
	{
        private static AddSingleSiteToGroupTask s_instance = new AddSingleSiteToGroupTask();

        private AddSingleSiteToGroupTask()
            : base("$AddSitesToGroup_Name", "$AddSitesToGroup_Desc", new string[] { "$LoadBalancing_Name" })
        {
            TaskPriority = 5205;
        }

        public override ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects,
            StringCollection path, ICmiFramework2 framework)
        {
            // Acts only on exactly one selected object; a null collection, zero objects or several
            // objects return without any dialog.
            if ((theObjects != null) && (theObjects.Count == 1))
            {
                // A direct cast, so a selected object that is not a SiteCmo throws here; a
                // configurable that is not an IConfigurableSite is skipped by the null test below.
                SiteCmo cmo = (SiteCmo)theObjects[0];
                IConfigurableSite site = cmo.Configurable as IConfigurableSite;

                if (site != null)
                {
                    // Groups are queried again at activation rather than reused from IsVisible, so
                    // the list reflects the moment the dialog opens.
                    IEnumerable availableGroups = site.GetCompatibleGroups();
                    if (IEnumerableHelper.IsEmpty(availableGroups) == false)
                    {
                        AddSingleSiteToGroupForm dialog = new AddSingleSiteToGroupForm(availableGroups, cmo);

                        HelpExtender<HelpTopic>.RegisterActiveForm(dialog, framework);

                        // frame it for displaying the dialog box
                        DialogResult result = dialog.ShowDialog();

                        // Rediscovery starts from the parent of the selection path, not from the
                        // site itself, and happens only after OK.
                        if (result == DialogResult.OK)
                            // rediscover the parent group
                            framework.DiscoverCmoTree(GetParentPath(path));
                    }
                    else
                    {
                        string message = "$Group_NoGroupsAvailableForSite";
                        MessageBoxHelper.WarningBox(message, cmo.Name);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The compatible-group query runs first, and the base rule is consulted only when groups
        /// exist; a non-site configurable or an empty list gives false.
        /// </summary>
        public override bool IsVisible(IConfigurable csite)
        {
            bool visible = false;
            IConfigurableSite site = csite as IConfigurableSite;
            if (site != null)
            {
                IEnumerable availableGroups = site.GetCompatibleGroups();
                if (IEnumerableHelper.IsEmpty(availableGroups) == false)
                    visible = base.IsVisible(csite);
            }
            return visible;
        }


        /// <summary>
        /// Instance for AddSingleSiteToGroupTask.
        /// </summary>
        public static AddSingleSiteToGroupTask Instance
        {
            get { return s_instance; }
        }
	}
}
