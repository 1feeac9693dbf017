using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Management;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// Summary description for NewSiteWizPage4.
    /// </summary>
    public class NewSiteWizPage4 : PageBase
    {
        #region Constants.

        private const String PREFIX	= "$CreateSiteSummary_";				// Resource ID prefix.

        #endregion // Constants.

        #region Member variables.

        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard40 m_WizBase;	

        private Obrotro.CMI.WIExt.Forms.Controls.SummaryBox u_SummaryBox;

        #endregion //Member variables.

        private NewSiteWizPage4()
        {
            InitializeComponent();
        }

        public NewSiteWizPage4( NewSiteWizard40 parent)
        {
            InitializeComponent();
            
            m_WizBase = parent;
            m_WizInfo = parent.NewSiteWizardInfo;

            // the site will be created on the local machine. setup the ConfigSource for deployment.
            ConfigurationSource cs = new ConfigurationSource();
            cs.Local = true;
            m_WizInfo.ConfigSource = cs;
        }
        public override void PageActivate(EditorNavigation navigation)
        {
            // Runs on every activation, so changes made after going Back are shown. It must come
            // first because it clears values the summary reads.
            BuildFinalWizardInfo();
            UpdateWizardInfo();
        }

        /// <summary>
        /// Ensures that the wizard info is sane. This needs extra work because our control states
        /// are not accurately setting the wizard info. Additionally, we want to reset the info in case it has been
        /// changed since it was set on another panel using the wizard.
        /// </summary>
        private void BuildFinalWizardInfo()
        {
            // Clears the auth point when authentication settings are excluded, so an earlier
            // choice is neither summarised nor carried forward.
            m_WizInfo.AuthPoint = (m_WizBase.IncludeAuthenticationSettings() ? m_WizInfo.AuthPoint : null);
            // Version 5.0 or later has no apply URL; page 2 hides its group box for those
            // versions.
            m_WizInfo.ApplyChangesURL = (m_WizBase.IsVersion50orLater() ? null : m_WizInfo.ApplyChangesURL);
        }

        /// <summary>
        /// Updates the summary page with the information values that have been provided on the earlier panels.
        /// </summary>
        private void UpdateWizardInfo()
        {
            // Clear the summary of all settings.
            u_SummaryBox.ClearBox();

            // Update the summary box with the values contained within the NewSiteWizInfo class.
            string type = new LocalizedSiteType( m_WizInfo.Type ).ToString();
            u_SummaryBox.AddEntry( PREFIX + "SiteType", type );
            u_SummaryBox.AddEntry( PREFIX + "IISSite", m_WizInfo.WebSite.Description );
            string isDefault = m_WizInfo.MakeDefault ? Localizer.Load("WIForms_", "$SummaryPage_Yes") : Localizer.Load("WIForms_", "$SummaryPage_No");
            u_SummaryBox.AddEntry(PREFIX + "IsDefault", isDefault);

            // this is the example URL that would have log in.
            
            u_SummaryBox.AddEntry( PREFIX + "ExampleSiteURL", m_WizInfo.LoginURL );

            // Consistent with BuildFinalWizardInfo, which nulls the URL for these versions.
            if (!m_WizBase.IsVersion50orLater())
            {
                u_SummaryBox.AddEntry( PREFIX + "ApplyChangesURL", m_WizInfo.ApplyChangesURL );
            }

            if (m_WizBase.IncludeAuthenticationSettings())
            {
                AddAuthenticationDetails();
            }
        }

        private void AddAuthenticationDetails()
        {
            u_SummaryBox.StartSection(PREFIX + "Authentication");

            IAuthPointADFS ADFSAuthPoint = null;
            IAuthPointAG45 AGAuthPoint = null;
            string authPointType = null;
            // Checked in this order, so an auth point matching several interfaces gets the first
            // label. If none matches, the type text stays null.
            if (m_WizInfo.AuthPoint is IAuthPointWI)
            {                                                                                             
                authPointType = Localizer.Load("WIForms_", "$CreateSiteSummary_AuthPoint_WI");
            }
            else if (m_WizInfo.AuthPoint is IAuthPointADFS)
            {                                                                                             
                authPointType = Localizer.Load("WIForms_", "$CreateSiteSummary_AuthPoint_ADFS");
                ADFSAuthPoint = (IAuthPointADFS) m_WizInfo.AuthPoint;
            }
            else if (m_WizInfo.AuthPoint is IAuthPointAG45)
            {                                                                                             
                authPointType = Localizer.Load("WIForms_", "$CreateSiteSummary_AuthPoint_AG");
                AGAuthPoint = (IAuthPointAG45) m_WizInfo.AuthPoint;
            }
            else if (m_WizInfo.AuthPoint is IAuthPoint3rdParty)
            {                                                                                             
                authPointType = Localizer.Load("WIForms_", "$CreateSiteSummary_AuthPoint_3rdParty");
            }

            u_SummaryBox.AddSubHeading(PREFIX + "AuthenticationPoint", authPointType);

            if (ADFSAuthPoint != null)
            {
                u_SummaryBox.AddSubHeading(PREFIX + "FederationReturnURL", ADFSAuthPoint.ReturnURL);

                // the service URL only applies to site managers from 4.5 up to, but not including, 5.0.
                IMajorMinorVersion siteManagerVersion = m_WizBase.GetSiteManagerVersion();

                if (siteManagerVersion.GreaterThanOrEqual(MajorMinorVersion.WI45)
                    && siteManagerVersion.LessThan(MajorMinorVersion.WI50))
                {
                    u_SummaryBox.AddSubHeading(PREFIX + "FederationServiceURL", ADFSAuthPoint.ServiceURL);
                }
            }
            else if (AGAuthPoint != null)
            {
                string prompt = AGAuthPoint.PromptPassword ? "$SummaryPage_Yes" : "$SummaryPage_No";
                u_SummaryBox.AddSubHeading(PREFIX + "AGPromptPassword", Localizer.Load("WIForms_", prompt));
                // AuthServiceURL is read through IAuthPointAG; the cast throws if the object does
                // not implement it.
                u_SummaryBox.AddSubHeading(PREFIX + "AuthServiceURL", AGAuthPoint.AuthServiceURL);
            }

            // Closes the section opened by StartSection. Every entry added in between belongs to
            // it.
            u_SummaryBox.WriteSection();
        }
        #region WindowsFormDesignerGenerated
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (NewSiteWizPage4));
            this.u_SummaryBox = new Obrotro.CMI.WIExt.Forms.Controls.SummaryBox();
            this.SuspendLayout();
            //
            // u_SummaryBox
            //
            resources.ApplyResources(this.u_SummaryBox, "u_SummaryBox");
            this.u_SummaryBox.Name = "u_SummaryBox";
            //
            // NewSiteWizPage4
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SummaryBox);
            this.Name = "NewSiteWizPage4";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
