/*
 * Removes a deployed site after a yes/no confirmation that names the site. The removal runs
 * through RemoveForm's progress dialog, and then the tree is rediscovered from the parent path.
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
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Cmo.LocalSiteTasks
{
	/// <summary>
	/// Summary description for RemoveTask.
	/// </summary>
	public class RemoveTask : AbstractDeploymentTask
	{
        private RemoveTask() : base("$Remove_Name", "$Remove_Desc", 
            new[] { "$LocalSiteTasks_Name" })
        {
            TaskPriority = 5085;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{
			// This is called on right mouse click
			Cmo.Site.SiteCmo cmo = (Cmo.Site.SiteCmo) theObjects[0];
            // The first selected object must be a SiteCmo, or the cast above throws. The form is
            // built before the user confirms; if they decline, nothing further happens.
            RemoveForm form = new RemoveForm(cmo);
			CtxButton confirmationResult = MessageBoxHelper.YesNoBox("$LocalSiteTask_RemoveSite", cmo.Name);

			if (confirmationResult == CtxButton.Yes)
			{
                // Rediscovery runs after DisplayProgressDialog returns, so the tree is rebuilt
                // once the removal display ends.
                form.DisplayProgressDialog();

                // Refresh tree
				framework.DiscoverCmoTree(GetParentPath(path));
			}

			return null;
		}

        public static RemoveTask Instance
        {
            get { return s_instance; }
        }

        private static RemoveTask s_instance = new RemoveTask();


	}
}
