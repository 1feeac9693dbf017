/*
 * Repairs a deployed site. It takes the deployer from the selected site's configurable, builds a
 * RepairForm around it and asks for confirmation with the site name. On Yes, it shows the repair
 * progress and rediscovers the tree from the parent path.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.LocalSiteTasks;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Cmo.LocalSiteTasks
{
	/// <summary>
	/// Summary description for RepairTask.
	/// </summary>
	public class RepairTask : AbstractDeploymentTask
	{
        private RepairTask() : base("$RepairSite_Name", "$RepairSite_Desc", 
            new[] { "$LocalSiteTasks_Name" })
        {
            TaskPriority = 5105;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
		{
			// This is called on right mouse click
			Cmo.Site.SiteCmo cmo = (Cmo.Site.SiteCmo) theObjects[0];
			// Both casts assume the first selection is a SiteCmo whose configurable is a site. The
			// deployer is fetched before the user confirms.
			ISiteDeployment deployment = ((IConfigurableSite)cmo.Configurable).Deployer;
            RepairForm form = new RepairForm(deployment);

			CtxButton confirmationResult = MessageBoxHelper.YesNoBox("$LocalSiteTask_RepairSite", cmo.Name);

			if (confirmationResult == CtxButton.Yes)
			{
				// Rediscovery from the parent path follows the progress dialog, so the node is
				// rebuilt once the repair display returns.
				form.DisplayProgressDialog();

				// Refresh tree
				framework.DiscoverCmoTree(GetParentPath(path));
			}

			return null;
		}

        public static RepairTask Instance
		{
			get { return s_instance; }
		}

        private static RepairTask s_instance = new RepairTask();
    }
}
