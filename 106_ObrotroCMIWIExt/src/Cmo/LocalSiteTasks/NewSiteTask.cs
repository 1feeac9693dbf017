/*
 * Creates a new site through a wizard. If the user chose to configure it immediately, a guided
 * configuration wizard follows, and all configurations are saved when that wizard returns OK.
 * Every activation through a WIExtension ends by rediscovering the tree at the current path.
 */
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.GuidedConfiguration;
using Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;


using System.Collections.Specialized;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Cmo.LocalSiteTasks
{
	/// <summary>
	/// Summary description for NewSiteTask.
	/// </summary>
	public class NewSiteTask : AbstractDeploymentTask
	{
        private NewSiteTask() : base("$NewSite_Name", "$NewSite_Desc")
        {
            // Unlike the other local site tasks here, no category array is passed; the task is
            // instead flagged common with priority 2305.
            CommonTask = true;
            TaskPriority = 2305;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{	
			// This is called on right mouse click

			WIExtension WIExt = extension as WIExtension;
			if (WIExt != null)
			{
				// Without a deployment manager no wizard is shown, but the tree is still
				// rediscovered below.
				IDeploymentManager deploymentManager = WIManagement.GetInstance().DeploymentManager;
				if (deploymentManager != null)
				{
					NewSiteWizard40 pg = new NewSiteWizard40(WIExt);

                    // Register the form for context sensitive help
                    HelpExtender<HelpTopic>.RegisterActiveForm(pg, framework);

					DialogResult dialogResult = pg.ShowDialog();

					if (DialogResult.OK == dialogResult)
					{
						NewSiteWizardInfo newSiteWizardInfo = pg.NewSiteWizardInfo;
						// Guided configuration runs only when the wizard asked for it and produced
						// a site with a provider, because the save below goes through that
						// provider.
						if (newSiteWizardInfo.ConfigureNow && newSiteWizardInfo.ConfigurableSite != null && newSiteWizardInfo.ConfigurableSite.Provider != null)
						{
							GuideWizard gw = new GuideWizard(newSiteWizardInfo.ConfigurableSite);
							gw.UpdateWelcomePage(false);

							// Register the form for context sensitive help
                            HelpExtender<HelpTopic>.RegisterActiveForm(gw, framework);

							DialogResult guidedDialogResult = gw.ShowDialog();

							if (guidedDialogResult == DialogResult.OK)
							{
								// Configurations are saved only when the guided wizard returns OK.
								newSiteWizardInfo.ConfigurableSite.Provider.SaveAllConfigurations();
							}
						}
					}
				}

				// Rediscovery uses path itself rather than its parent. It runs even when either
				// wizard was cancelled.
				framework.DiscoverCmoTree(path);
			}
			return null;
		}


		public static NewSiteTask Instance
		{
			get { return s_instance; }
		}

        private static NewSiteTask s_instance = new NewSiteTask();
	}
}
