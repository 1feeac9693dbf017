/*
 * Property page whose four checkboxes mirror the client connection configuration's AllowCustomize
 * flags for bandwidth, audio, printer mapping and window colour. The constructor copies the stored
 * values into the boxes. Any box change only marks the page dirty. PageValidate copies all four
 * back on Save, Cancel or Reset once ValidateInput succeeds. Each activation enables or disables
 * the boxes and the info message from the configuration's AllowCustomizeSettings flag, which this
 * page reads but never writes.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Properties;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class ConnectionPerformance : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:CLIENTCONNECTION:CONNECTIONPERFORMANCE";
        /// <summary>
        /// Typed to IWIConfiguration, so Config needs no cast; the parameterless constructor leaves
        /// it null.
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;

        public ConnectionPerformance()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        public ConnectionPerformance(CategoryPage parent, ITransaction<IWIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            m_configTransaction = configTransaction;

            // Loads only the checked values. The enabled state is first set when the page is
            // activated.
            PopulateFromData();
        }

        //Overridden: ensures an update of this page's states at activation
        public override void PageActivate(EditorNavigation navigation)
        {
            // Reads AllowCustomizeSettings fresh on every activation rather than once at
            // construction, then lets the base class finish activating.
            this.UpdateControlStates();
            base.PageActivate(navigation);
        }

        #region IWizardPage Members

        /// <summary>
        /// Implementation of IWizardPage.PageValidate.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Cancel, Save and Reset validate and then commit the boxes. Other navigations pass
            // without writing.
            bool success = true;
            switch (navigation)
            {
                case EditorNavigation.Cancel:
                case EditorNavigation.Save:
                case EditorNavigation.Reset:
                    success = ValidateInput();
                    if (success)
                    {
                        UpdateConfiguration();
                    }
                    break;
            }

            return success;
        }
        #endregion

        private void PopulateFromData()
        {
            this.u_EnBandwidth.Checked = ClientConfig.AllowCustomizeBandwidth;
            this.u_AllowCustomAudio.Checked = ClientConfig.AllowCustomizeAudio;
            this.u_AllowCustomPrinting.Checked = ClientConfig.AllowCustomizePrinterMapping;
            this.u_AllowCustColor.Checked = ClientConfig.AllowCustomizeWinColor;
        }

        private void UpdateControlStates()
        {
            // Example: if AllowCustomizeSettings is false, all four boxes and the message are
            // disabled but keep their checked values.
            bool enableSettings = Config.AllowCustomizeSettings;

            u_EnBandwidth.Enabled = enableSettings;
            u_AllowCustomAudio.Enabled = enableSettings;
            u_AllowCustomPrinting.Enabled = enableSettings;
            u_AllowCustColor.Enabled = enableSettings;
            u_IcaSettingOnlyMessage.Enabled = enableSettings;
        }

        protected override void UpdateConfiguration()
        {
            // Writes every box regardless of its enabled state, so disabled boxes still store
            // their current values.
            ClientConfig.AllowCustomizeBandwidth = u_EnBandwidth.Checked;
            ClientConfig.AllowCustomizeAudio = u_AllowCustomAudio.Checked;
            ClientConfig.AllowCustomizePrinterMapping = u_AllowCustomPrinting.Checked;
            ClientConfig.AllowCustomizeWinColor = u_AllowCustColor.Checked;
        }

        private IWIConfiguration Config
        {
            get { return m_configTransaction.Configuration; }
        }

        /// <summary>
        /// Resolved through the transaction on each access, so reads and writes always hit the
        /// transaction's current configuration.
        /// </summary>
        private IClientConnectionConfiguration ClientConfig
        {
            get 
            {
                return Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            }
        }

        /// <summary>
        /// Shared handler for all four boxes; no control state depends on their values.
        /// </summary>
        private void anyControl_CheckedChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }
    }
}
