using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Groups;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Cmo.Group.Task
{
	// Starter task should do the complicated stuff first as it
	// doesn't durably alter anything
    public class UnGroupTask : AbstractBasicTask
	{
        private UnGroupTask() : base("$UnGroup_Name", "$UnGroup_Desc",
            new[] { "$LoadBalancing_Name" })
        {
            TaskPriority = 5165;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{	
			// This is called on right mouse click
			WIExtension WIExt = extension as WIExtension;

			// Acts only on exactly one selected object under a WIExtension.
			if (WIExt != null && theObjects.Count == 1)
			{
				// Starter task should do the complicated stuff first as it
				// doesn't durably alter anything. The second stage is harder to
				// back out of any errors caused
				GroupCmo g = theObjects[0] as GroupCmo;
				if (g != null && g.Configurable != null)
				{
					// Nothing is changed until the user confirms with Yes.
					CtxButton result = MessageBoxHelper.YesNoBox("$Group_UngroupYN", g.Name);
					if (result == CtxButton.Yes)
					{
						// A GroupCmo's configurable is used here as an IConfigurableGroup.
						IConfigurableGroup cg = g.Configurable as IConfigurableGroup;
						System.Collections.Generic.List<IConfigurableSite> sitesInGroup = new System.Collections.Generic.List<IConfigurableSite>(System.Linq.Enumerable.Cast<IConfigurableSite>(cg.Sites));
					
						// Every site is taken out of the group before the group's provider is
						// deleted below.
						foreach (IConfigurableSite configSite in sitesInGroup)
						{
							cg.RemoveSite(configSite);
							// Each removed site is flagged to reload its configuration, now that
							// it stands on its own.
							configSite.PendingReloadConfiguration = true;
						}		

						// The binding should be pulled off by now anyway, but
						// to be safe.  Currently, MA does not retouch sites in a group,
						// but CCU will. Hence, we should not send HTTPS requests from MA.
						cg.Provider.Delete();
						
						// Note to the provider that it should reenumerate
						// That's a little harsh but the most efficient way to get the
						// list with new sites in there
						// We could get smarter here and go through the list of added site
						// compare it against list of sites in the group and just add
						//  then to the group to avoid the speed hit of reenumerating

						framework.DiscoverCmoTree(GetParentPath(path));
					}
				}
			}

			return null;
		}

        public override bool IsVisible(IConfigurable configurable)
        {
			// Visible for any non-null configurable; the base visibility check is not consulted.
			return configurable != null;
        }


        public static UnGroupTask Instance
		{
			get { return s_instance; }
		}

        private static UnGroupTask s_instance = new UnGroupTask();
	}
}
