using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.AGEURL;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// The new site wizard's page for sign-in at the Access Gateway, shown when AuthenticationPoint
    /// chose it: the gateway's authentication service URL (AGESettingsCtrl, as the guided
    /// configuration's AGE page) and whether users are prompted for their password. On Next both go
    /// into the wizard's gateway authentication point.
    /// </summary>
    public class AccessGatewaySSO : PageBase
    {
        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard40 m_WizBase;
        private AGESettingsCtrl u_AGESettings;
        private CheckBox u_promptPassword;

        public AccessGatewaySSO()
        {
            this.u_AGESettings = new AGESettingsCtrl();
            this.u_promptPassword = new CheckBox();
            this.SuspendLayout();
            this.u_AGESettings.Dock = DockStyle.Top;
            this.u_AGESettings.Name = "u_AGESettings";
            this.u_promptPassword.Dock = DockStyle.Top;
            this.u_promptPassword.Name = "u_promptPassword";
            this.u_promptPassword.Text = Localizer.Load("WIForms_", "$NewSite_AGPromptPassword");
            this.Controls.Add(this.u_promptPassword);
            this.Controls.Add(this.u_AGESettings);
            this.Name = "AccessGatewaySSO";
            this.ResumeLayout(false);
            this.u_AGESettings.UpdateURL += new AGESettingsCtrl.URLChanged(UpdateControlStates);
        }

        public AccessGatewaySSO(NewSiteWizard40 parent)
            : this()
        {
            m_WizBase = parent;
            m_WizInfo = parent.NewSiteWizardInfo;
            u_AGESettings.PopulateFromData(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            IAuthPointAG45 authPoint = m_WizInfo.AuthPoint as IAuthPointAG45;
            if (authPoint != null)
            {
                u_promptPassword.Checked = authPoint.PromptPassword;
            }
            UpdateControlStates();
        }

        /// <summary>
        /// Next needs a valid URL, which is then stored; Back leaves the authentication point as it was.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            if (navigation != EditorNavigation.NextPage)
            {
                return true;
            }
            if (!u_AGESettings.ValidateInput())
            {
                return false;
            }
            IAuthPointAG45 authPoint = m_WizInfo.AuthPoint as IAuthPointAG45;
            if (authPoint != null)
            {
                authPoint.AuthServiceURL = u_AGESettings.ServiceURL;
                authPoint.PromptPassword = u_promptPassword.Checked;
            }
            return true;
        }

        private void UpdateControlStates()
        {
            if (m_WizBase != null)
            {
                m_WizBase.EnableButton(EditorButton.Next, u_AGESettings.RequiredFieldsFilled());
            }
        }
    }
}
