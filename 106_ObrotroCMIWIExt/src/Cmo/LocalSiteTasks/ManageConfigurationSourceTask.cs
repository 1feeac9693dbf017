/*
 * Shows a task only for sites whose configuration source is remote. It builds a
 * ManageConfigurationSourceForm for the selected site and rediscovers the tree from the parent
 * path when that form reports OK. The constructor files the task under "$LocalSiteTasks_Name" with
 * priority 5145.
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
	/// Summary description for ManageConfigurationSourceTask.
	/// </summary>
	public class ManageConfigurationSourceTask : AbstractDeploymentTask
	{
        private ManageConfigurationSourceTask() : base("$ManageConfigurationSource_Name", "$ManageConfigurationSource_Desc", 
            new[] { "$LocalSiteTasks_Name" })
        {
            TaskPriority = 5145;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{
			// This is called on right mouse click

			WIExtension WIExt = extension as WIExtension;
			// Precondition: theObjects is non-empty and its first entry is a SiteCmo, since the
			// direct cast throws otherwise.
			Cmo.Site.SiteCmo cmo = (Cmo.Site.SiteCmo) theObjects[0];
            ManageConfigurationSourceForm form = new ManageConfigurationSourceForm(cmo, WIExt, framework);
            // The outcome is read from the form's DialogResult property once the constructor
            // returns.
            if (form.DialogResult == DialogResult.OK)
            {
                // Refresh tree
                framework.DiscoverCmoTree(GetParentPath(path));
            }

			return null;
		}

		public override bool IsVisible(IConfigurable configurable)
		{
			bool retVal = base.IsVisible(configurable);
			if (retVal && configurable != null) 
			{
				// Only sites with a remote configuration source show the task. A null configurable
				// keeps the base result unchanged.
				retVal = configurable.ConfigurationSource.Remote;
			}
			return retVal; 
		}

        public static ManageConfigurationSourceTask Instance
		{
			get { return s_instance; }
		}

        private static ManageConfigurationSourceTask s_instance = new ManageConfigurationSourceTask();
    }
}
