using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Cmo.WITasks;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.ConfigLibraryImpl.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.View
{
    /// <summary>
    /// Summary description for ClientDeploymentView.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class ClientDeploymentView : UserControl
    {
        private IWIConfiguration m_Config;
        private ICmiFramework m_Framework;

        /// <summary>
        /// Creates a new Client Deployment View.
        /// </summary>
        public ClientDeploymentView()
        {
            // m_Config and m_Framework stay null here. PopulateFromData and both link handlers
            // dereference them.
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new Client Deployment View.
        /// Performs a PopulateFromData.
        /// </summary>
        public ClientDeploymentView(ICmiFramework framework, Cmo.IConfigurableCmo site)
        {
            InitializeComponent();

            m_Framework = framework;

            // Get the config specified
            m_Config = site.GetConfiguration(true) as IWIConfiguration;

            // With no IWIConfiguration, the view keeps its designer defaults and never refreshes
            // on save. m_Framework is still set, so both links keep working.
            if (m_Config != null)
            {
                // Pretty much all of the really dynamic stuff happens here
                PopulateFromData();
                // Attach the site updated event so we can refresh the data when it is saved
                site.SiteUpdated += new EventHandler(OnSiteUpdated);
            }
        }
        /// <summary>
        /// Populates the view with data from the NFuse Configuration
        /// </summary>
        private void PopulateFromData()
        {
            // Shown only for WI45 and later. The other controls do not depend on the version.
            this.u_ManageAppTypesLink.Visible = m_Config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
            
            IApplicationDeploymentConfiguration appDeployConfig = m_Config.ApplicationDeployment;

            // Layout is suspended so all the Enabled and Visible changes cause a single layout
            // pass at ResumeLayout.
            this.SuspendLayout();
            /* This section deals with the overall layout of Application Deployment Types (as opposed to individual clients)*/

            // Enable the remote elements of the UI if RemoteEnabled is true.
            this.u_RemoteEnabledLabel.Enabled = appDeployConfig.RemoteEnabled;
            // The remote client group box is hidden rather than greyed, so the whole remote client
            // section disappears when remote delivery is off.
            this.u_RClientsBox.Visible = appDeployConfig.RemoteEnabled;
            this.u_ArrowLeftIcon.Enabled = appDeployConfig.RemoteEnabled;
            this.u_RemoteServerIcon.Enabled = appDeployConfig.RemoteEnabled;

            // Enable the streaming elements of the UI if StreamingEnabled is true.
            this.u_StreamingEnabledLabel.Enabled = appDeployConfig.StreamingEnabled;
            this.u_RadeServerIcon.Enabled = appDeployConfig.StreamingEnabled;
            this.u_ArrowRightIcon.Enabled = appDeployConfig.StreamingEnabled;
            this.u_SClientsBox.Visible = appDeployConfig.StreamingEnabled;


            /* This section determines if each individual client type is visible. This also sets sub-icons and labels to be enabled or disabled */
            IRemoteClientDeploymentConfiguration RCDC = appDeployConfig.RemoteClientDeploymentConfiguration;

            // For ICA:
            this.u_IcaClientIcon.Enabled = RCDC.LocalICAClientConfig.Enabled;
            this.u_LocalLabel.Enabled = RCDC.LocalICAClientConfig.Enabled;

            // For Embedded:
            this.u_EmbedClientIcon.Enabled = RCDC.ICAWebClientConfig.Enabled;
            this.u_EmbeddedLabel.Enabled = RCDC.ICAWebClientConfig.Enabled;

            // For Java:
            this.u_JavaClientIcon.Enabled = RCDC.JavaClientConfig.Enabled;
            this.u_JavaLabel.Enabled = RCDC.JavaClientConfig.Enabled;

            // For RDP:
            this.u_RdpClientIcon.Enabled = RCDC.RDPWebClientConfig.Enabled;
            this.u_RDPLabel.Enabled = RCDC.RDPWebClientConfig.Enabled;

            // Only the Java and RDP rows are hidden for ADFS. The local and embedded rows stay
            // visible, and their enabled state above still applies.
            if (ADFS)
            {
                u_JavaClientIcon.Visible = false;
                u_JavaLabel.Visible = false;
                u_RdpClientIcon.Visible = false;
                u_RDPLabel.Visible = false;
            }
            else
            {
                u_JavaClientIcon.Visible = true;
                u_JavaLabel.Visible = true;
                u_RdpClientIcon.Visible = true;
                u_RDPLabel.Visible = true;
            }

            this.u_clientDescriptionPicker.PopulateFromData(m_Config);

            this.ResumeLayout();
        }

        #region UI Events
        private void ManageAppTypesClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            m_Framework.ExecuteICmiTask(WIExt.Cmo.WITasks.WIAppTypeTask.Instance);
        }
        
        private void ManageClientTypesClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            m_Framework.ExecuteICmiTask(WIClientDeployTask.Instance);
        }
        #endregion

        #region CmiEvents
        /// <summary>
        /// Handles the SiteUpdated Event from the CMO and refreshes the view with the updated data.
        /// </summary>
        private void OnSiteUpdated(object sender, EventArgs e)
        {
            // Each Enabled value and each Visible value above is assigned again from the saved
            // configuration.
            m_Config = ((Cmo.IConfigurableCmo)sender).GetConfiguration(true) as IWIConfiguration ?? m_Config;
            PopulateFromData();
        }
        #endregion

        private bool ADFS
        {
            get
            {
                bool bADFS = false;

                // Configurations that are not IWIConfiguration45 always give false, so older sites
                // never hide any client rows.
                IWIConfiguration45 wiConfig45 = m_Config as IWIConfiguration45;
                if (wiConfig45 != null)
                {
                    // A direct cast, which throws InvalidCastException if the authentication
                    // configuration is not IAuthenticationConfiguration45.
                    bADFS = AuthPoint.IsADFS(((IAuthenticationConfiguration45)wiConfig45.AuthenticationConfiguration).AuthPoint);
                }

                return bADFS;
            }
        }
    }   
}
