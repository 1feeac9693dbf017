/*
 * Edits kiosk mode and, on Web Interface sites, whether users may customise their settings. The
 * constructor checks the configuration's runtime type and calls the matching PopulateFromData
 * overload. UpdateConfiguration uses the same check when PageValidate commits on OK, Apply or
 * Finish. IMCMConfiguration is tested first, so an object implementing both interfaces takes the
 * MCM path. Only u_EnableKiosk is read and written; when it is false, u_DisableKiosk keeps its
 * designer default of checked.
 */
using System.Windows.Forms;
using UITests.Support;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    [UITestsIgnoreMember("u_KioskLabel", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_SettingsLabel", IgnoreCategory.TabOrder)]
    public partial class UserCustomizations : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:CLIENTCONNECTION:USERCUSTOMIZATIONS";

        /// <summary>
        /// Set only by the two-argument constructor; Config reads through it.
        /// </summary>
        private ITransaction m_ConfigTransaction;

        /// <summary>
        /// Builds the controls only; no configuration is loaded.
        /// </summary>
        public UserCustomizations()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        public
            UserCustomizations(Obrotro.CMI.WIExt.Forms.Property.CategoryPage parent,
                               ITransaction configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            m_ConfigTransaction = configTransaction;

            // A configuration of neither type leaves the designer defaults in place, and
            // UpdateConfiguration then saves nothing.
            if (Config is IMCMConfiguration)
            {
                PopulateFromData(Config as IMCMConfiguration);
            }
            else if (Config is IWIConfiguration)
            {
                PopulateFromData(Config as IWIConfiguration);
            }
        }

        /// <summary>
        /// Only OK, Apply and Finish commit; ValidateInput's result is both the gate and the return
        /// value.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool rc = true;
            switch (navigation)
            {
                case EditorNavigation.OK:
                case EditorNavigation.Apply:
                case EditorNavigation.Finish:
                    {
                        if (rc = ValidateInput())
                        {
                            UpdateConfiguration();
                        }
                    }
                    break;

                default:
                    // Asked to Validate for an unknown reason...
                    break;
            }

            return rc;
        }


        private void PopulateFromData(IMCMConfiguration mcmConfig)
        {
            u_EnableKiosk.Checked = mcmConfig.KioskMode;

            // MCM has no AllowCustomizeSettings flag, so the settings label and checkbox are
            // hidden and never saved.
            u_SettingsLabel.Visible = false;
            u_DisplaySettings.Visible = false;
        }

        private void PopulateFromData(IWIConfiguration wiConfig)
        {
            u_EnableKiosk.Checked = wiConfig.KioskMode;

            // Kiosk Mode not applicable to Access Suite Console
            if (!wiConfig.ApplicationDeployment.RemoteEnabled)
            {
                u_KioskLabel.Visible = false;
                u_DisableKiosk.Visible = false;
                u_EnableKiosk.Visible = false;
            }

            // This flag is also read by LocalResourcesPage on each activation to enable its
            // customise checkboxes.
            u_DisplaySettings.Checked = wiConfig.AllowCustomizeSettings;
        }

        protected override void UpdateConfiguration()
        {
            // Same type dispatch as the constructor, so data is saved in the form it was loaded.
            if (Config is IMCMConfiguration)
            {
                UpdateConfiguration(Config as IMCMConfiguration);
            }
            else if (Config is IWIConfiguration)
            {
                UpdateConfiguration(Config as IWIConfiguration);
            }
        }

        private void UpdateConfiguration(IMCMConfiguration mcmConfig)
        {
            mcmConfig.KioskMode = u_EnableKiosk.Checked;
        }

        private void UpdateConfiguration(IWIConfiguration wiConfig)
        {
            wiConfig.KioskMode = u_EnableKiosk.Checked;
            // Saving this flag changes which customise boxes LocalResourcesPage enables the next
            // time it is activated.
            wiConfig.AllowCustomizeSettings = u_DisplaySettings.Checked;
        }


        IConfiguration Config
        {
            get
            {
                return m_ConfigTransaction.Configuration;
            }
        }

        /// <summary>
        /// Wired to both radio buttons and the checkbox, so a radio switch may raise it twice, with
        /// the same result.
        /// </summary>
        void anyControl_CheckedChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
    }
}
