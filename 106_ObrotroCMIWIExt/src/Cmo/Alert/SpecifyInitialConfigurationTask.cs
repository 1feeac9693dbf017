/*
 * Runs the guided first-time configuration for a single site that is still unconfigured. Activate
 * resolves the selection through GetEffectiveCmos, so choosing an alert acts on the site that
 * raised it. It then opens a modal GuideWizard, and only on OK does it apply changes, clear the
 * unconfigured alert and rediscover the tree. IsVisible decides which configurables offer the
 * task, and one shared instance is used everywhere.
 */
namespace Obrotro.CMI.WIExt.Cmo.Alert
{
    using System;
    using System.Timers;
    using System.Windows.Forms;
    using System.Collections.Specialized;

    using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.WIExt;
	using Obrotro.CMI.WIExt.Cmo;
	using Obrotro.WI.Management;
    using Obrotro.WI.Configuration;

    using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
    using Obrotro.CMI.WIExt.Cmo.AppAccess.Task;
    using Obrotro.CMI.WIExt.Cmo.PNASite.Task;
    using Obrotro.CMI.WIExt.Cmo.Site.Task;
    using Obrotro.CMI.WIExt.Cmo.Group.Task;
    using Obrotro.CMI.WIExt.WIForms;
    using Obrotro.CMI.WIExt.WIForms.GuidedConfiguration;
    using Obrotro.CMI.WIExt.Forms.Controls;


    //
    // Specify Initial Configuration
    // 
    public class SpecifyInitialConfigurationTask : AbstractBasicTask 
    {         
       const int TASK_PRIORITY = 2290;
        
       static SpecifyInitialConfigurationTask s_Instance =
            new SpecifyInitialConfigurationTask();

       /// <summary>
       /// Private, so the static s_Instance is the only instance.
       /// </summary>
       SpecifyInitialConfigurationTask() : base("$SpecifyInitialConfiguration_Name", "$SpecifyInitialConfiguration_Desc")
      {
         TaskPriority = TASK_PRIORITY;

         CommonTask = true;
      }

      public static SpecifyInitialConfigurationTask Instance
      {
         get
         {
            return s_Instance;
         }
      }


       public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, 
          StringCollection path, ICmiFramework2 framework)
       {
            // This is null for an empty selection; for alerts it holds each alert's AlertRaisedBy
            // object.
            CollectionOfICmo siteCmos = GetEffectiveCmos(extension, theObjects);
            // If more than one site is selected, nothing is opened and the method just returns
            // null.
            if (siteCmos != null && siteCmos.Count == 1)
            {
                // A direct cast, so an effective object that is not an IConfigurableCmo throws
                // InvalidCastException.
                IConfigurableCmo site = (IConfigurableCmo)siteCmos[0];
                if (site != null)
                {
                    IConfigurable configurable = site.Configurable;
                    if (configurable != null)
                    {
                        // open GuideWizard each time as user clicks the task
                        Form guideWizard = new GuideWizard(configurable);
                        HelpExtender<HelpTopic>.RegisterActiveForm(guideWizard, framework);
                        // Modal call; Cancel or any result other than OK leaves the site
                        // untouched.
                        DialogResult result = guideWizard.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            // Changes are applied before the alert is cleared and the tree
                            // refreshed, so rediscovery sees the new state; a path {A,B,C} is
                            // rediscovered at {A,B}.
                            site.ApplyChanges();

                            // clear existing task if it's still unconfigured
                            site.ClearUnconfiguredAlert();
                            // refresh tree view
                            framework.DiscoverCmoTree(GetParentPath(path));
                        }
                    }
                }
            }

            // this task doesn't have child.
            return null;
        }


       /// <summary>
       /// Replaces the base rule (PresentOnServer) with NotFound, and also requires a provider and
       /// no parent group.
       /// </summary>
       public override bool IsVisible(IConfigurable configurable)
       {
           return configurable != null &&
                  configurable.State == State.NotFound &&
                  Obrotro.WI.ConfigLibraryImpl.Management.WIManagement.IsSupportedVersion(configurable.Version) &&
                  configurable.Provider != null && configurable.ParentGroup == null;
       }
    }
}
