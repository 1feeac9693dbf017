using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Groups;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.Group.Task
{
	public class AddSitesToGroupTask : AbstractBasicTask
	{
        private AddSitesToGroupTask() : base("$AddSitesToGroup_Name", "$AddSitesToGroup_Desc",
            new[] { "$LoadBalancing_Name" })
        {
            TaskPriority = 5205;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{	
			// This is called on right mouse click
			WIExtension WIExt = extension as WIExtension;

			// Acts only on exactly one selected object under a WIExtension; otherwise nothing
			// happens.
			if (WIExt != null && theObjects.Count == 1)
			{
				GroupCmo g = theObjects[0] as GroupCmo;
				if (g != null && g.Configurable != null)
				{
					System.Collections.Generic.List<IConfigurableSite> compatibleSites = g.Configurable.GetGroupCompatibleSites();
					// With no compatible sites, a warning is shown instead of an empty form.
					if (compatibleSites.Count > 0)
					{
                        AddSitesToExistingGroupForm form = new AddSitesToExistingGroupForm(compatibleSites, g);

                        // Register the form for context sensitive help
                        HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

						DialogResult result = form.ShowDialog();

						// Cancel leaves the tree as it is. OK rediscovers from the parent path so
						// the group's new members appear.
						if (result == DialogResult.OK)
						{
							// Note to the provider that it should reenumerate
							// That's a little harsh but the most efficient way to get the
							// list with new sites in there
							// We could get smarter here and go through the list of added site
							// compare it against list of sites in the group and just add
							//  then to the group to avoid the speed hit of reenumerating

							framework.DiscoverCmoTree(GetParentPath(path));
						}
					}
					else
					{
						MessageBoxHelper.WarningBox("$Group_NoSitesToAdd");
					}
				}
			}

			// Always returns null; no follow-on task is chained.
			return null;
		}

        public static AddSitesToGroupTask Instance
		{
			get { return s_instance; }
		}

		private static AddSitesToGroupTask s_instance = new AddSitesToGroupTask();


	}
}
