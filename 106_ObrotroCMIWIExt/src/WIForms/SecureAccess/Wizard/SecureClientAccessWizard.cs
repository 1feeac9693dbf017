/*
 * Runs the secure client access wizard over one configuration transaction. It builds all four
 * pages up front, starts with only the connection type page, and lets that page switch the Secure
 * Gateway, STA and address translation pages on or off. Every page reads and writes the DMZ
 * routing policy taken from the transaction's configuration. On finish, each page still in the
 * wizard copies its edits into the policy before the commit delegate runs.
 */
using UITests.Support;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	[UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public partial class SecureClientAccessWizard : WizardBase
    {
        #region Constants
        /// <summary>
        /// Keys into AllPagesList; each page object is stored under its key for the wizard's
        /// lifetime.
        /// </summary>
        internal enum PageKey
        {
            ConnectionType,
            AddressTranslations,
            SecureGateway,
            STA
        }
        #endregion

        #region Constructors
        private SecureClientAccessWizard()
            : base()
        {
            InitializeComponent();
        
        }

        public SecureClientAccessWizard(String nodeName, ITransaction<IConfiguration> configTransaction,
            PropertyDialog.CommitDelegate commitDelegate)
            : this()
        {
            // Both fields must be set before CreateWizard, because every page constructor reads
            // DMZRoutingPolicy, which goes through ConfigurationTransaction.
            m_configTransaction = configTransaction;
            m_commitDelegate = commitDelegate;
            CreateWizard();
            Title = UIStringsHelper.CreateWindowTitle(Title, nodeName);
        }
        #endregion
        #region Instance properties and methods

        /// <summary>
        /// All pages exist from the start so that validity checks and OnFinish can reach them even
        /// when they are not shown; only ConnectionType is added here, and the others are handed to
        /// UpdateOptionalPage later.
        /// </summary>
        private void CreateWizard()
        {
            // Don't wait around for the system to give us these, create them early
            AllPagesList[PageKey.AddressTranslations] = new AddressTranslations(this);
            AllPagesList[PageKey.SecureGateway] = new SecureGateway(this);
            AllPagesList[PageKey.STA] = new STA(this);
            AllPagesList[PageKey.ConnectionType] = new ConnectionType(this);

            // Add the remaining pages the wizard will show
            AddPage(AllPagesList[PageKey.ConnectionType]);
        }
        
        #region Overrides

        /// <summary>
        /// Pages not currently in the wizard are skipped, so their untouched controls cannot
        /// overwrite the policy with empty lists.
        /// </summary>
        protected override bool OnFinish(EventArgs e)
        {
            // Make sure all readonly controls do not cause
            //  configuration to be overwritten with empty list
            foreach (PageBase p in AllPagesList.Values)
            {
                BasicWizardPage basicWizardPage = p as BasicWizardPage;
                if (basicWizardPage != null &&
                    ContainsPage(basicWizardPage))
                {
                    basicWizardPage.UpdateConfiguration();
                }
            }

            // Commits once, after every included page has saved, so the committed policy holds all
            // of their edits.
            m_commitDelegate();
            
            return base.OnFinish(e);
        }
        #endregion
       
        #region Support methods
        /// <summary>
        /// Secure Gateway and STA receive the same flag, so this method switches them together.
        /// </summary>
        internal void UpdateSecureGatewayPages(bool enable)
        {
            UpdateOptionalPage(PageKey.SecureGateway, enable);
            UpdateOptionalPage(PageKey.STA, enable);
        }

        internal void UpdateAddressTranslationsPage(bool enable)
        {
            UpdateOptionalPage(PageKey.AddressTranslations, enable);
        }

        /// <summary>
        /// Returns false if either page is missing or is not a BasicWizardPage. Validation is
        /// silent, and &amp;&amp; skips STA when Secure Gateway fails. ConnectionType turns these
        /// pages on when a Secure Gateway rule exists or when this check fails.
        /// </summary>
        internal bool IsSecureGatewayPagesValid()
        {
            bool isValid = false;
            BasicWizardPage SGPage = AllPagesList[PageKey.SecureGateway] as BasicWizardPage;
            BasicWizardPage STAPage = AllPagesList[PageKey.STA] as BasicWizardPage;
            if (SGPage != null &&
                STAPage != null)
            {
                isValid = SGPage.ValidateInput(true) &&
                    STAPage.ValidateInput(true);
            }
            return isValid;
        }

        /// <summary>
        /// Same silent check for the translations page; false if the page is absent.
        /// </summary>
        internal bool IsAddressTranslationPageValid()
        {
            bool isValid = false;
            BasicWizardPage translationsPage = AllPagesList[PageKey.AddressTranslations] as BasicWizardPage;
            if (translationsPage != null)
            {
                isValid = translationsPage.ValidateInput(true);
            }
            return isValid;
        }

        #endregion
        #endregion

		#region Properties

        internal ITransaction<IConfiguration> ConfigurationTransaction
        {
            get
            {
                return m_configTransaction;
            }
        }

        /// <summary>
        /// Picks the policy from whichever of the three configuration interfaces the transaction's
        /// configuration implements, tested in order; returns null if it matches none.
        /// </summary>
        internal IConnectionRoutingPolicy DMZRoutingPolicy
        {
            get
            {
                IConnectionRoutingPolicy leafConfig = null;
                if (ConfigurationTransaction.Configuration is IWIConfiguration)
                {
                    leafConfig = ((IWIConfiguration)ConfigurationTransaction.Configuration).DMZRoutingPolicy;
                }
                else if (ConfigurationTransaction.Configuration is IPNAConfiguration)
                {
                    leafConfig = ((IPNAConfiguration)ConfigurationTransaction.Configuration).DMZRoutingPolicy;
                }
                else if (ConfigurationTransaction.Configuration is IMCMConfiguration)
                {
                    leafConfig = ((IMCMConfiguration)ConfigurationTransaction.Configuration).DMZRoutingPolicy;
                }
                return leafConfig;
            }
        }

        /// <summary>
        /// Recomputed from the current policy on each read; nothing is cached.
        /// </summary>
        internal bool HasSGRule
        {
            get
            {
                return SecureClientAccessConfigHelpers.HasSGRule(DMZRoutingPolicy);
            }
        }

        internal bool HasTranslationRule
        {
            get
            {
                return SecureClientAccessConfigHelpers.HasTranslationRule(DMZRoutingPolicy);
            }
        }
        #endregion
        #region Instance variables
        private ITransaction<IConfiguration> m_configTransaction;
        /// <summary>
        /// Invoked once from OnFinish with no arguments, after the pages have saved.
        /// </summary>
        private PropertyDialog.CommitDelegate m_commitDelegate;
        private System.ComponentModel.IContainer components;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureClientAccessWizard));
            this.SuspendLayout();
            // 
            // SecureClientAccessWizard
            // 
            resources.ApplyResources(this, "$this");
            u_helpExtender.SetHelpTopic(this, HelpTopic.secureClientAccess);
            this.Name = "SecureClientAccessWizard";
            this.ShowSteps = false;

            this.ResumeLayout(false);
        }
        #endregion

    }
}
