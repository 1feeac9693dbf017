/*
 * Builds the client deployment property dialog. The three-argument constructor stores the
 * configuration and fills the four clients in a shared ClientsCollection from the remote
 * deployment settings. It then adds General, Remote and Streaming category pages with their
 * property pages, depending on whether remote and streaming deployment are enabled and whether the
 * server version is at least 4.6. The parameterless constructor only lays out the designer
 * controls: it sets no configuration and builds no pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.Controls;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.ConfigLibraryImpl;

using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    /// <summary>
    /// WebInterface snap-in's ClientDeploy property dialog
    /// </summary>
    [UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class WIClientDeployProperty : PropertyDialog
    {
        #region Private Data Members

        /// <summary>
        /// Current configuration
        /// </summary>
        IConfiguration m_Config;

        /// <summary>
        /// Container for designer components such as the help extender; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private WIHelpExtender u_helpExtender;
        
        /// <summary>
        /// Category pages
        /// </summary>
        CategoryPage m_generalPage;
        /// <summary>
        /// m_remotePage stays null unless remote deployment is enabled, and m_streamingPage stays
        /// null unless streaming is enabled.
        /// </summary>
        CategoryPage m_remotePage;
        CategoryPage m_streamingPage;

        /// <summary>
        /// Tree nodes
        /// </summary>
		private string c_General = "General";
		private string c_Remote = "Remote";
		private string c_Streaming = "Streaming";

        #endregion Private Data Members

        /// <summary>
        /// Created at declaration, so it already exists when the constructor body calls
        /// PopulateFromData.
        /// </summary>
        private ClientsCollection allClientsCollection = new ClientsCollection();

        #region Constructor & Destructor

        /// <summary>
        /// Constructor for WebInterface snap-in's ClientDeploy property dialog
        /// </summary>
        public WIClientDeployProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for WebInterface snap-in's ClientDeploy property dialog
        /// NET35 version includes the parameter "string siteName", which will allow us to 
        /// override the title with the site name.
        /// </summary>
        /// <param name="commitDelegate">Commit method delegate</param>
        /// <param name="siteName"> Site name being used</param>
        /// <param name="config">Configuration being passed in</param>
        public WIClientDeployProperty(CommitDelegate commitDelegate, string siteName, IConfiguration config) :
            base(commitDelegate)
        {
            InitializeComponent();

            ExpandPages = CmiInterface.ExpandPropertyPages.dontexpand; 

            // Builds the window title from the current Title and the site name.
            this.Title = UIStringsHelper.CreateWindowTitle(this.Title, siteName);
            ShowNavBarTitle = false;

            EditorSize = CmiInterface.EditorSize.medium;
            
            // Must be assigned before PopulateFromData and CreatePages, because both read the
            // configuration through AppDeployConfig.
            m_Config = config;
            PopulateFromData();
            CreatePages();
        }
        #endregion Constructor & Destructor

        #region Data Manipulation Methods

        /// <summary>
        /// Populates all of the Types with data
        /// </summary>
        private void PopulateFromData()
        {
            IRemoteClientDeploymentConfiguration config = AppDeployConfig.RemoteClientDeploymentConfiguration;

            // Each client entry loads its own section of the remote deployment settings. Because
            // this runs before CreatePages, pages given this dialog can read an already filled
            // collection.
            AllClientsCollection.LocalClient.PopulateFromData(config.LocalICAClientConfig);
            AllClientsCollection.EmbeddedClient.PopulateFromData(config.ICAWebClientConfig);
            AllClientsCollection.JavaClient.PopulateFromData(config.JavaClientConfig);
            AllClientsCollection.RdpClient.PopulateFromData(config.RDPWebClientConfig);
        }

        /// <summary>
        /// Create the property pages.
        /// </summary>
        private void CreatePages()
        {
            // Get our blank data so we only have to check configuration and check versions once
            bool streamingEnabled = AppDeployConfig.StreamingEnabled;
            // Both flags are read once here and reused for every page decision below.
            bool remoteEnabled = AppDeployConfig.RemoteEnabled;

            m_generalPage = new CategoryPage(c_General);
            AddCategoryPage("", m_generalPage.PageID, m_generalPage.PageTitle);

            // Picks the General page's content by version: 4.6 or later gets the client detection
            // page, and earlier versions get the install caption page.
            if (IsVersion46OrLater)
            {
                BasicPropertyPage generalPage = new ClientDetectionPage46((IApplicationDeploymentConfiguration46)AppDeployConfig);
                AddPage(m_generalPage.PageID, generalPage);

            }
            else
            {
                // old pre-4.6 sites used to have InstallCaptionPage.
                BasicPropertyPage generalPage = new InstallCaptionPage(AppDeployConfig.InstallCaptionConfig);
                AddPage(m_generalPage.PageID, generalPage);
            }

            // For example, with remote on and streaming off, General holds only the detection or
            // caption page.
            if (remoteEnabled)
            {
                if (streamingEnabled)
                {
                    // DefaultLaunchMethodPage should be enabled only when 
                    // both remote and streaming tabs are visible
                    BasicPropertyPage launchMethodPage = new DefaultLaunchMethodPage((IWIConfiguration)m_Config);
                    AddPage(m_generalPage.PageID, launchMethodPage);
                }
            }

            if (remoteEnabled)
            {
                m_remotePage = new CategoryPage(c_Remote);
                AddCategoryPage("", m_remotePage.PageID, m_remotePage.PageTitle);

                IRemoteClientDeploymentConfiguration remoteConfig = AppDeployConfig.RemoteClientDeploymentConfiguration;

                BasicPropertyPage remotePage = new RemoteClientPage(this, m_Config);
                AddPage(m_remotePage.PageID, remotePage);

                // The client updates page is added only for a PNAgent site older than 4.6 with
                // streaming off. A 4.6 PNAgent site, or any site with streaming on, skips it.
                if (!streamingEnabled && m_Config.Type == SiteType.PNAgent && !IsVersion46OrLater)
                {
                    BasicPropertyPage clientUpdatesPage = new ClientUpdatesPage(remoteConfig.LocalICAClientConfig);
                    AddPage(m_remotePage.PageID, clientUpdatesPage);
                }

                // Added after the optional client updates page, so within Remote it comes last.
                BasicPropertyPage versionSupportPage = new VersionSupportPage(this, remoteConfig);
                AddPage(m_remotePage.PageID, versionSupportPage);
            }

            // Streaming gets its own category independently of remote; with both flags off, only
            // General is built.
            if (streamingEnabled)
            {
                m_streamingPage = new CategoryPage(c_Streaming);
                AddCategoryPage("", m_streamingPage.PageID, m_streamingPage.PageTitle);

                BasicPropertyPage streamingPage = new StreamingClientPage(AppDeployConfig.StreamingClientDeploymentConfiguration, m_Config.Technology);
                AddPage(m_streamingPage.PageID, streamingPage);
            }

        }

        #endregion Data Manipulation Methods


        #region Properties

        /// <summary>
        /// Gives Property Pages access to static local client configuration.
        /// </summary>
        internal ClientsCollection AllClientsCollection
        {
            // Internal so that property pages built with this dialog can reach the filled client
            // data.
            get { return allClientsCollection; }
        }


        /// <summary>
        /// Current App Deployment configuration
        /// </summary>
        IApplicationDeploymentConfiguration AppDeployConfig
        {
            // Valid only after the three-argument constructor sets m_Config; the parameterless
            // constructor leaves it null.
            get { return m_Config.ApplicationDeployment; }
        }

        /// <summary>
        /// Whether server major:minor version is >= 4.6
        /// </summary>
        bool IsVersion46OrLater
        {
            // Compares only major and minor parts against the 4.6 constant; for example, a 4.5
            // server yields false.
            get { return m_Config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46); }
        }
        #endregion Properties

        #region Disposal

	    /// <summary>
	    /// Designer components are released only on an explicit dispose. The base dispose always
	    /// runs.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
		    if( disposing )
		    {
			    if( components != null )
                    components.Dispose();
		    }
		    base.Dispose( disposing );
	    }

	    #region Designer generated code
	    /// <summary>
	    /// Layout is suspended while the resources are applied, then resumed at the end, so the
	    /// panels lay out once. It also attaches the client deployment help topic to the dialog.
	    /// </summary>
	    private void InitializeComponent()
	    {
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIClientDeployProperty));
		    this.u_helpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
		    this.u_topPanel.SuspendLayout();
		    this.u_navPanel.SuspendLayout();
		    this.u_rightPanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // u_bottomPanel
		    // 
		    resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
		    // 
		    // u_topPanel
		    // 
		    resources.ApplyResources(this.u_topPanel, "u_topPanel");
		    // 
		    // u_navPanel
		    // 
		    resources.ApplyResources(this.u_navPanel, "u_navPanel");
		    // 
		    // u_rightPanel
		    // 
		    resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
		    // 
		    // u_pageDescriptionPanel
		    // 
		    resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
		    // 
		    // u_pagePanel
		    // 
		    resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
		    // 
		    // u_treeView
		    // 
            // Hide the tree-view by removing the default look and feel.
		    this.u_treeView.LineColor = System.Drawing.Color.Black;
		    this.u_treeView.ShowLines = false;
		    this.u_treeView.ShowPlusMinus = false;
		    this.u_treeView.ShowRootLines = false;
		    resources.ApplyResources(this.u_treeView, "u_treeView");
		    // 
		    // WIClientDeployProperty
		    // 
		    resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageClientDeployment);
		    this.Name = "WIClientDeployProperty";
		    this.u_topPanel.ResumeLayout(false);
		    this.u_navPanel.ResumeLayout(false);
		    this.u_rightPanel.ResumeLayout(false);
		    this.ResumeLayout(false);

	    }
	    #endregion Designer generated code

	#endregion Disposal
    }
}
