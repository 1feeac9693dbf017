/*
 * Adds a task that opens IIS hosting management for one selected site and rediscovers the tree
 * from the parent path if the form's DialogResult is OK. It keeps the base visibility rules and is
 * exposed as one shared instance.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.WIForms.LocalSiteTasks;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.LocalSiteTasks
{
	/// <summary>
	/// Summary description for ManageIISHostingTask.
	/// </summary>
	public class ManageIISHostingTask : AbstractDeploymentTask
	{
        private ManageIISHostingTask() : base("$ManageIISHosting_Name", "$ManageIISHosting_Desc", 
            new[] { "$LocalSiteTasks_Name" })
        {
            TaskPriority = 5125;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
		{
			// This is called on right mouse click
			if (theObjects != null && theObjects.Count == 1)
			{
				// Null, multiple or non-site selections fall through to return null without
				// building a form.
				Cmo.Site.SiteCmo cmo = theObjects[0] as Cmo.Site.SiteCmo;
				if (cmo != null)
				{
				    ManageIISHostingForm form = new ManageIISHostingForm(cmo, framework);
					// As in the configuration-source task, the result is read from DialogResult
					// after the constructor has run.
					if (form.DialogResult == DialogResult.OK)
					{
						// Refresh tree
						framework.DiscoverCmoTree(GetParentPath(path));
					}
				}
			}
			return null;
        }

        public static ManageIISHostingTask Instance
		{
			get { return s_instance; }
		}

        private static ManageIISHostingTask s_instance = new ManageIISHostingTask();
	}
}
