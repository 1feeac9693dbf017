/*
 * Builds a guided site-configuration wizard for one site. The constructor records the site and
 * whether its authentication point is ADFS, then creates every page object in AllPagesList under
 * its PageKey and adds to the wizard only the pages that the site's authentication point, version
 * and site type call for. Pages can later show or hide the optional AGE and welcome pages through
 * UpdateOptionalAGEPage and UpdateWelcomePage. On finish, a new configuration is created from the
 * site's provider. Each listed page that implements IPageSummary and is currently in the wizard
 * writes its settings into it before the base finish runs.
 */
using System;
using System.Windows.Forms;

using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Wizard;

namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
    public partial class GuideWizard : WizardBase
    {
        private IConfigurable m_Site;
        private bool m_EnableADFS = false;
        internal bool m_isExplicitAuth = false;

        // Intended only for GUI designer
        private GuideWizard()
        {
            InitializeComponent();
        }

        public GuideWizard(IConfigurable site)
        {
            m_Site = site;
            // Stored once here and read by UpdateOptionalAGEPage, so an ADFS site never gets the
            // AGE page.
            m_EnableADFS = AuthPoint.IsADFS(site.AuthPoint);

            InitializeComponent();
            // Combines the current Title with the site's CompoundDisplayName, so each wizard
            // window names the site it configures.
            this.Title = UIStringsHelper.CreateWindowTitle(this.Title, site.CompoundDisplayName);
            CreateWizard();

        }

        internal bool IsExplicitAuth
        {
            get { return m_isExplicitAuth; }
            set { m_isExplicitAuth = value; }
        }

        // Create the wizard pages
        private void CreateWizard()
        {
            AllPagesList[PageKey.WELCOME] = new WelcomePage();
            AllPagesList[PageKey.PrimaryFarm] = new PrimaryFarmPage(m_Site.Provider.ConfigurationSource, m_Site.Type);
            AllPagesList[PageKey.AuthenticationMethod] = new DefineAuthMethodPage();
            AllPagesList[PageKey.DomainRestriction] = new DomainRestrictionPage();
            AllPagesList[PageKey.SiteLayout] = new SiteLayoutPage();
            AllPagesList[PageKey.RADE] = new RADEPage();
            // The AGE page is built but not added here. It appears only if UpdateOptionalAGEPage
            // is later called with a true result.
            AllPagesList[PageKey.AGE] = new AGEPage(m_Site.Version.MajorMinor);

            // Select all the mandatory pages
            AddPage(AllPagesList[PageKey.WELCOME]);
            AddPage(AllPagesList[PageKey.PrimaryFarm]);

            // Authentication method and domain restriction pages are added only when the site's
            // authentication point is an IAuthPointWI.
            if (m_Site.AuthPoint is IAuthPointWI)
            {
                AddPage(AllPagesList[PageKey.AuthenticationMethod]);
                AddPage(AllPagesList[PageKey.DomainRestriction]);
            }

            // For example, a 5.0 XenApp site gets the layout page, while a 4.5 XenApp site or a
            // 5.0 XenDesktop site does not.
            if (m_Site.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50) &&
                    m_Site.Type == SiteType.XenApp)
            {
                AddPage(AllPagesList[PageKey.SiteLayout]);
            }

            // The RADE page needs version 4.5 or later and a XenApp or XenDesktop site. A 4.5
            // XenDesktop site gets it, and a 4.1 XenApp site does not.
            if (m_Site.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                if (m_Site.Type == SiteType.XenApp || m_Site.Type == SiteType.XenDesktop)
                {
                    AddPage(AllPagesList[PageKey.RADE]);
                }
            }

            // Summary is created and added after every conditional page, so it is the last page
            // added.
            AllPagesList[PageKey.Summary] = new SummaryPage();
            AddPage(AllPagesList[PageKey.Summary]);
        }

        internal void UpdateOptionalAGEPage(bool show)
        {
            // A caller's true is kept only for versions from 4.1 up to, but not including, 5.0, on
            // XenApp, without ADFS. For example, true on a 4.5 XenApp non-ADFS site shows the
            // page, while true on a 5.0 site hides it.
            show = show &&
                m_Site.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI41) &&
                m_Site.Version.MajorMinor.LessThan(MajorMinorVersion.WI50) &&
                this.m_Site.Type == SiteType.XenApp &&
                m_EnableADFS == false;

            UpdateOptionalPage(PageKey.AGE, show);
        }

        internal void UpdateWelcomePage(bool show)
        {
            UpdateOptionalPage(PageKey.WELCOME, show);
        }

        // Update config for pages that are in the selected pages list
        protected override bool OnFinish(EventArgs e)
        {
            IConfiguration configuration = null;
            // With no provider there is no configuration, so no page writes anything, but the base
            // finish still runs.
            if (m_Site.Provider != null)
            {
                configuration = CreateDefaultConfiguration(m_Site.Provider);
            }
            if (configuration != null)
            {
                foreach (PageBase page in AllPagesList.Values)
                {
                    IPageSummary pageSummary = page as IPageSummary;
                    // ContainsPage skips pages that were built but never added or were hidden,
                    // such as an AGE page never shown.
                    if (pageSummary != null && ContainsPage(page))
                    {
                        pageSummary.UpdateConfiguration(configuration);
                    }
                }
            }
            return base.OnFinish(e);
        }

        private IConfiguration CreateDefaultConfiguration(IConfigurableProvider provider)
        {
            IConfiguration config = provider.CreateConfiguration();
            IConfigurablePNAProvider pnaProvider = provider.PNAProvider;
            // A client configuration named config.xml is created only when the PNA provider exists
            // and has none. Existing client configurations are left alone.
            if (pnaProvider != null && IEnumerableHelper.IsEmpty(pnaProvider.ClientConfigurations))
            {
                pnaProvider.CreateClientConfig("config.xml");
            }
            return config;
        }
        #region Dispose implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
