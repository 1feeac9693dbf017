/*
 * Wizard page that wraps an AGESettingsCtrl and keeps the wizard's Next and Finish buttons in step
 * with whether that control's required fields are filled. It validates the control when the user
 * moves back or forward and writes its settings into the configuration. The control is populated
 * for the version passed to the constructor, and every URL change it raises re-runs the button
 * check.
 */
namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    using System;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Wizard;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.WIForms;
    using Obrotro.WI.Configuration;

    public class AGEPage : PageBase, IPageSummary
    {
        private Obrotro.CMI.WIExt.WIForms.AGEURL.AGESettingsCtrl u_AGESettings;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Version used both to populate the settings control and to write it back; it stays WI45
        /// unless the second constructor replaces it, and the parameterless constructor does not
        /// populate the control.
        /// </summary>
        private IMajorMinorVersion m_Version = Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45;

        #region Constructor / Destructor
        public AGEPage()
        {
            InitializeComponent();
            u_AGESettings.UpdateURL += new AGEURL.AGESettingsCtrl.URLChanged(UpdateControlStates);
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the control exists and the URL event is
        /// hooked before it is populated for this version.
        /// </summary>
        public AGEPage(IMajorMinorVersion version) : this()
        {
            m_Version = version;
            u_AGESettings.PopulateFromData(m_Version);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGEPage));
            this.u_AGESettings = new Obrotro.CMI.WIExt.WIForms.AGEURL.AGESettingsCtrl();
            this.SuspendLayout();
            //
            // u_AGESettings
            //
            resources.ApplyResources(this.u_AGESettings, "u_AGESettings");
            this.u_AGESettings.Name = "u_AGESettings";
            this.Controls.Add(this.u_AGESettings);
            this.Name = "AGEPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region PageBase overrides
        public override void PageActivate(EditorNavigation navigation)
        {
            // Refreshes the buttons for the current input each time the page is shown, then
            // focuses the settings control.
            this.UpdateControlStates();
            this.u_AGESettings.Focus();
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            bool bSuccess = true;
            // Only Previous and Next run validation; any other navigation value passes unchecked.
            switch (navigation)
            {
                case EditorNavigation.PreviousPage:
                case EditorNavigation.NextPage:
                    bSuccess = ValidateInput();
                    break;
            }
            return bSuccess;
        }
        #endregion

        #region Private Methods
        private void UpdateControlStates()
        {
            // Does nothing unless hosted by a WizardDialog; one flag drives both Next and Finish,
            // so both stay disabled until the required fields are filled.
            WizardDialog wizDialog = this.HostDialog as WizardDialog;
            if (wizDialog != null)
            {
                bool fPageFilled = u_AGESettings.RequiredFieldsFilled();

                wizDialog.EnableButton(EditorButton.Finish, fPageFilled);
                wizDialog.EnableButton(EditorButton.Next, fPageFilled);
            }
        }
        #endregion

        #region Input Validation

        /// <summary>
        /// Validates input.
        /// Some fields are validated to help guide the user to make 
        /// correct selections and produce valid configuration.
        /// </summary>
        private bool ValidateInput()
        {
            return this.u_AGESettings.ValidateInput();
        }

        #endregion

        #region IPageSummary Members

        // Add Summary
        public void AddPageSummary(SummaryBox box)
        {
            // Smart access adds two entries, the mode and the service URL; direct mode adds only
            // the mode.
            if (u_AGESettings.IsSmartAccess)
            {
                box.AddEntry("$CreateSiteSummary_SmartAccessMode", Localizer.Load("WIForms_", "$CreateSiteSummary_UsingAGE"));
                box.AddEntry("$CreateSiteSummary_AGEURL", u_AGESettings.ServiceURL);
            }
            else
            {
                box.AddEntry("$CreateSiteSummary_SmartAccessMode", Localizer.Load("WIForms_", "$CreateSiteSummary_Direct"));
            }
        }

        // update configuration
        public void UpdateConfiguration(Obrotro.WI.Configuration.IConfiguration config)
        {
            IWIConfiguration wiConfig = config as IWIConfiguration;
            // Writes nothing unless config is an IWIConfiguration at version WI41 or later; the
            // page's own m_Version, not the config's version, is passed to the control.
            if ((wiConfig != null) && (wiConfig.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI41)))
            {
                this.u_AGESettings.UpdateConfiguration(m_Version, wiConfig);
            }
        }
        #endregion
    }
}
