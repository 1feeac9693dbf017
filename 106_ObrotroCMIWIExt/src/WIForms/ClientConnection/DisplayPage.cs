/*
 * Property page for two display options. One is the customizable window size from the client
 * connection configuration. The other is font smoothing from a ClearType remoting configuration
 * that only an IWIConfiguration50 exposes. The constructor loads both, hiding the font smoothing
 * box when the configuration lacks it. PageActivate enables controls from AllowCustomizeSettings,
 * and PageValidate writes the values back on Save, Cancel or Reset.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.Properties;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class DisplayPage : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:CLIENTCONNECTION:DISPLAYPAGE";
        /// <summary>
        /// Set only by the second constructor; every configuration property reads through it.
        /// </summary>
        private ITransaction<IWIConfiguration> m_ConfigTransaction;

        public DisplayPage()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        public DisplayPage(CategoryPage parent, ITransaction<IWIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            m_ConfigTransaction = configTransaction;

            PopulateFromData();
        }

        //Overridden: ensures an update of this page's states at activation
        public override void PageActivate(EditorNavigation navigation)
        {
            // Only the window-size box and the message follow AllowCustomizeSettings; the font
            // smoothing box keeps its enabled state.
            this.UpdateControlStates();
            base.PageActivate(navigation);
        }

        #region IWizardPage Members

        /// <summary>
        /// Cancel, Save and Reset run ValidateInput and commit only on success. Other navigations
        /// return true untouched.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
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
            this.u_AllowCustomWindowSize.Checked = ClientConfig.AllowCustomizeWinSize;
            // Example: for a plain IWIConfiguration the property returns null, so the box is
            // hidden and its value is never read here.
            if (FontSmoothingConfiguration != null)
            {
                this.u_AllowFontSmoothing.Checked = FontSmoothingConfiguration.AllowFontSmoothing;
            }
            else
            {
                u_AllowFontSmoothing.Visible = false;
            }
        }

        private void UpdateControlStates()
        {
            // Re-read on each activation, since this page never edits the flag itself.
            bool enableSettings = Config.AllowCustomizeSettings;

            this.u_AllowCustomWindowSize.Enabled = enableSettings;
            this.u_IcaSettingOnlyMessage.Enabled = enableSettings;
        }

        protected override void UpdateConfiguration()
        {
            // Window size is always written. Font smoothing is written only when the configuration
            // offers it, matching PopulateFromData, so a hidden box writes nothing.
            ClientConfig.AllowCustomizeWinSize = u_AllowCustomWindowSize.Checked;
            if (FontSmoothingConfiguration != null)
            {
                FontSmoothingConfiguration.AllowFontSmoothing = u_AllowFontSmoothing.Checked;
            }
        }

        private IWIConfiguration Config
        {
            get { return m_ConfigTransaction.Configuration; }
        }

        private IClientConnectionConfiguration ClientConfig
        {
            get
            {
                return Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            }
        }

        /// <summary>
        /// Type-tests the configuration on every access and returns null unless it implements
        /// IWIConfiguration50.
        /// </summary>
        private IClearTypeRemotingConfiguration FontSmoothingConfiguration
        {
            get
            {
                if (Config is IWIConfiguration50)
                {
                    return ((IWIConfiguration50)Config).ClearTypeRemotingConfiguration;
                }
                return null;
            }
        }

        /// <summary>
        /// Shared by both boxes; it only marks the page dirty.
        /// </summary>
        private void anyControl_CheckedChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }
    }
}
