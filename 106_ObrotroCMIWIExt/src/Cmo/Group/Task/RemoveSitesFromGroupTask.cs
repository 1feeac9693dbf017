/*
 * Lets the user pick sites to take out of one selected group through a dialog. On OK, it asks the
 * framework to rediscover the tree from the parent path, because group membership has changed. One
 * shared instance is exposed through Instance.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Groups;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.Group.Task
{
	public class RemoveSitesFromGroupTask : AbstractBasicTask
    {
        private RemoveSitesFromGroupTask() : base("$RemoveSitesFromGroup_Name", "$RemoveSitesFromGroup_Desc",
            new[] { "$LoadBalancing_Name" })
        {
            TaskPriority = 5185;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // Runs only for a single selection whose object is a GroupCmo. Any other selection
            // returns null without showing a dialog.
            if (theObjects.Count == 1)
            {
                if (theObjects[0] is GroupCmo group)
                {
                    RemoveSitesForm removeSitesForm = new RemoveSitesForm(group);

                    // Register the form for context sensitive help
                    HelpExtender<HelpTopic>.RegisterActiveForm(removeSitesForm, framework);

                    DialogResult result = removeSitesForm.ShowDialog();

                    // Rediscovery starts from the parent of the group's path rather than from the
                    // group node itself.
                    if (result == DialogResult.OK)
                    {
                        // Note to the provider that it should reenumerate
                        framework.DiscoverCmoTree(GetParentPath(path));
                    }
                }
            }

            return null;
        }

        public override bool IsVisible(IConfigurable configurable)
        {
            // Visibility here skips the base check and only requires a configurable to be present.
            return (configurable != null);
        }

        public static RemoveSitesFromGroupTask Instance
        {
            get { return s_instance; }
        }

        private static RemoveSitesFromGroupTask s_instance = new RemoveSitesFromGroupTask();
    }
}
