/*
 * Lets the user pick which application types the site delivers, using the embedded
 * ApplicationTypeCtrl. When moving forward, it tells a hosting GuideWizard whether remote
 * applications are enabled, which decides whether the optional AGE page is shown. It reports the
 * choice for the summary and hands the configuration's ApplicationDeployment to the control to
 * update.
 */
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Wizard;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Remote Application and Desktop Enabled Page within the Configure Site Wizard
    /// </summary>
    public partial class RADEPage : PageBase, IPageSummary
    {
        public RADEPage()
        {
            InitializeComponent();
        }

        public void UpdateConfiguration(IConfiguration config)
        {
            IApplicationDeploymentConfiguration clientDeployment = config.ApplicationDeployment;
            u_applicationTypeCtrl1.UpdateConfiguration(clientDeployment);
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            GuideWizard guideDlg = HostDialog as GuideWizard;
            // Only forward navigation in a GuideWizard updates the AGE page. The page itself
            // always validates as true.
            if (guideDlg != null && navigation == EditorNavigation.Forward)
            {
                guideDlg.UpdateOptionalAGEPage(u_applicationTypeCtrl1.RemoteEnabled);
            }
            return true;
        }


        #region IPageSummary Members

        public void AddPageSummary(SummaryBox box)
        {
            string value = string.Empty;
            // Remote plus streaming, or remote alone, picks its own text. Any other state,
            // including both types off, is reported as streaming applications.
            if (u_applicationTypeCtrl1.RemoteEnabled && u_applicationTypeCtrl1.StreamingEnabled)
            {
                value = Localizer.Load("WIForms_", "$CreateSiteSummary_RemoteAndStreamingApplications");
            }
            else if (u_applicationTypeCtrl1.RemoteEnabled)
            {
                value = Localizer.Load("WIForms_", "$CreateSiteSummary_RemoteApplications");
            }
            else
            {
                value = Localizer.Load("WIForms_", "$CreateSiteSummary_StreamingApplications");
            }
            box.AddEntry("$CreateSiteSummary_ApplicationType", value);
        }

        #endregion
    }
}
