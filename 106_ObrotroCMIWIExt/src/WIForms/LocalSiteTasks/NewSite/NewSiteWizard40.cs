using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// The class inherits from WizardBase interface and provides the implementation
    /// to help the users in creating a Local Web Interface Site by collecting all
    /// the properties of the Web Interface site.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class NewSiteWizard40 : Obrotro.CMI.WIExt.Forms.WizardBase
    {
        /// <summary>
        /// This enumeration defines all Web Interface Site wizard pages.
        /// </summary>
        internal enum PageKey
        {
            /// <summary>
            /// Each value is a key into AllPagesList. RemoveAllPages walks every value, so a new
            /// value needs a page stored under it in CreateWizard.
            /// </summary>
            SiteType = 0,
            IISHosting,
            AuthLocation,
            AccessGatewaySSO,
            Summary,
            Progress,
        }
        private NewSiteWizardInfo m_NewSiteWizardInfo;       
        private WIExtension m_Extension;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer support constructor for NewSiteWizard, Do not use this constructor
        /// </summary>
        private NewSiteWizard40()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The class constructor which takes WIExtension as a parameter so that it can be passed to
        /// other pages of Web Interface Site wizard.
        /// </summary>
        /// <param name="ext">WIExtension object</param>
        public NewSiteWizard40(WIExtension ext)
        {
            InitializeComponent();

            // Set before CreateWizard, which hands m_Extension (not ext) to the progress page.
            m_Extension = ext;
            // Builds the info object and all pages. The pages read NewSiteWizardInfo when they are
            // constructed.
            CreateWizard(ext);

            // When the type changes, the page list is rebuilt so that AuthLocation can appear or
            // disappear.
            NewSiteWizardInfo.TypeChanged
                += new InfoChangedArgs(ResetWizardPageList);
        }

        /// <summary>
        /// This function makes sure that the current instance of
        /// WI Site Wizard is populated with necessary information to get the
        /// Web Interface site up and running
        /// </summary>
        /// <param name="ext">WIExtension object</param>
        private void CreateWizard(WIExtension ext)
        {
            // Must come before the pages are built, because page constructors keep a reference to
            // this instance. Assigning a new info later would leave them writing to the old one.
            NewSiteWizardInfo = new NewSiteWizardInfo();

            AllPagesList[PageKey.SiteType] = new NewSiteWizPage1(this);
            AllPagesList[PageKey.IISHosting] = new NewSiteWizPage2(this);
            AllPagesList[PageKey.AuthLocation] = new AuthenticationPoint(this);
            AllPagesList[PageKey.AccessGatewaySSO] = new AccessGatewaySSO(this);
            AllPagesList[PageKey.Summary] = new NewSiteWizPage4(this);
            AllPagesList[PageKey.Progress] = new NewSiteWizPage5(this, m_Extension);

            // At first only the four mandatory pages are shown. AuthLocation is added only by
            // ResetWizardPageList.
            AddMandatoryPages();
        }

        /// <summary>
        /// Overridden method to dispose the resources used by this control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizard40));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.gettingStarted);
            this.Name = "NewSiteWizard40";
            this.ShowSteps = false;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Error Display method
        /// </summary>
        /// <param name="error">LocalSiteManagerError instance</param>
        internal void ErrorHappened(LocalSiteManagerError error)
        {
            string myMessage = Localizer.Localize(error);
            String LocalSiteTask_Error = "$LocalSiteTask_Error";
            MessageBoxHelper.ErrorBox(LocalSiteTask_Error, myMessage);
            EnableButton(EditorButton.Next, true);
            this.Close();
        }

        /// <summary>
        /// Property which holds the NewSiteInfo for the Web Interface site
        /// </summary>
        internal NewSiteWizardInfo NewSiteWizardInfo
        {
            get
            {
                return m_NewSiteWizardInfo;
            }
            set
            {
                m_NewSiteWizardInfo = value;
            }
        }
        /// <summary>
        /// Get the version of local management engine.
        /// </summary>
        /// <returns></returns>
        internal IMajorMinorVersion GetSiteManagerVersion()
        {
            // Uses the latest deployed manager version, not the version of any particular site. It
            // is queried again on every call.
            IVersion managerVersion = WIManagement.GetInstance().DeploymentManager.LatestVersion;
            return managerVersion.MajorMinor;
        }

        /// <summary>
        /// Use this method to find the installed version of WI Server Version is 4.5 or after
        /// </summary>
        /// <returns>True if installed version is later than 4.5</returns>
        internal bool IsVersion45orLater()
        {
            // Inclusive comparison, so exactly 4.5 counts as true.
            return GetSiteManagerVersion().GreaterThanOrEqual(MajorMinorVersion.WI45);
        }
        /// <summary>
        /// Use this method to find the installed version of WI Server Version is 5.0 or after
        /// </summary>
        /// <returns>True if installed version is later than 5.0</returns>
        internal bool IsVersion50orLater()
        {
            return GetSiteManagerVersion().GreaterThanOrEqual(MajorMinorVersion.WI50);
        }
        /// <summary>
        /// This method finds whether the current site is a Web Interface site and WIVersion is 4.5 or later
        /// </summary>
        /// <returns></returns>
        internal bool IncludeAuthenticationSettings()
        {
            //Authentication Settings only Stores for WI Sites and NOT for PNA sites
            return IsVersion45orLater() && (NewSiteWizardInfo.Type == SiteType.WebInterface);
        }

        /// <summary>
        /// This function is called when either site type or web server type is changed
        /// Once it is changed, validaity of the wizard pages also updated
        /// </summary>
        private void ResetWizardPageList()
        {
            // Clears and re-adds so the page order is rebuilt from scratch rather than patched.
            RemoveAllPages();
            AddMandatoryPages();
            // AuthLocation is included only when the manager is 4.5 or later and the type is
            // WebInterface. PNAgent and MyObrotro sites never get it.
            UpdateOptionalPage(PageKey.AuthLocation, IncludeAuthenticationSettings());
        }

        /// <summary>
        /// Remove all the pages from the wizard
        /// </summary>
        private void RemoveAllPages()
        {
            // Passes pages that may not currently be in the wizard, such as an AuthLocation page
            // that was never added.
            foreach (PageKey key in Enum.GetValues(typeof(PageKey)))
            {
                RemovePage(AllPagesList[key]);
            }
        }

        /// <summary>
        /// Add all common Web Interface Site wizard pages
        /// </summary>
        private void AddMandatoryPages()
        {
            AddPage(AllPagesList[PageKey.SiteType]);
            AddPage(AllPagesList[PageKey.IISHosting]);
            AddPage(AllPagesList[PageKey.Summary]);
            AddPage(AllPagesList[PageKey.Progress]);
        }
    }
}
