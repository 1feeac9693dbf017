/*
 * Lets the user pick the site layout mode, with a thumbnail that previews the chosen mode. The
 * thumbnail is refreshed when the page is built and whenever the selection changes. The choice is
 * reported for the summary. When finishing, it is written into the UI settings only for a
 * configuration that implements IWIConfiguration50.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Wizard;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;

using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Site Layout Page within the Configure Site Wizard
    /// </summary>
    public partial class SiteLayoutPage : PageBase, IPageSummary
    {
        public SiteLayoutPage()
        {
            InitializeComponent();
            // Called once here so the thumbnail matches the layout option selected by default
            // before any change event fires.
            UpdateControlStates();
        }

        #region Private Methods

        #region ValidateInput

        private bool ValidateInput()
        {
            bool validEntry = true;

            return validEntry;
        }
        #endregion

        #region UpdateControlStates

        private void UpdateControlStates()
        {
            // Only FullAdvanced and FullSimple change the image. Any other mode leaves the
            // previous thumbnail in place.
            if (u_fullMinimalLayout.SelectedOption == LayoutMode.FullAdvanced)
            {
                u_previewThumbnail.Image = IconLibrary.GetImage(IconLibrary.ImageID.FullAdvancedLogin);
            }
            else if (u_fullMinimalLayout.SelectedOption == LayoutMode.FullSimple)
            {
                u_previewThumbnail.Image = IconLibrary.GetImage(IconLibrary.ImageID.FullSimpleLogin);
            }
        }

        #endregion

        #region EventHandling

        private void u_fullMinimalLayout_SelectedOptionChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion
        
        #endregion

        #region IPageSummary Members

        public void AddPageSummary(SummaryBox box)
        {
            string value = string.Empty;
            // A mode other than FullAdvanced or FullSimple leaves the summary value as an empty
            // string.
            if (u_fullMinimalLayout.SelectedOption == LayoutMode.FullAdvanced)
            {
                value = Localizer.Load("WIForms_", "$CreateSiteSummary_FullSiteLayout");
            }
            else if (u_fullMinimalLayout.SelectedOption == LayoutMode.FullSimple)
            {
                value = Localizer.Load("WIForms_", "$CreateSiteSummary_MinimalSiteLayout");
            }
            box.AddEntry("$CreateSiteSummary_SiteLayoutType", value);
        }

        public void UpdateConfiguration(IConfiguration config)
        {
            // Configurations that do not implement IWIConfiguration50 are left unchanged. For one
            // that does, its UIConfiguration is cast to IWIUIConfiguration50 before the layout
            // mode is set.
            if (config is IWIConfiguration50)
            {
                IWIConfiguration50 newConfig = (IWIConfiguration50)config;
                Obrotro.WI.Configuration.UI.IWIUIConfiguration50 newUISettings 
                    = (Obrotro.WI.Configuration.UI.IWIUIConfiguration50) newConfig.UIConfiguration;
                
                newUISettings.SiteLayoutMode = u_fullMinimalLayout.SelectedOption;
            }
        }
        
        #endregion
    }
}
