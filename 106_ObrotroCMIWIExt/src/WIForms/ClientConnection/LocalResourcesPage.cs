/*
 * Edits how a remote client handles local resources: where Windows key combinations apply, PDA
 * synchronisation over virtual COM, special folder redirection, and whether users may customise
 * each one. The two-argument constructor stores the transaction, hides controls by version and
 * site type, then loads values through PopulateFromData. Each activation re-reads the site-wide
 * customisation flag to enable or disable the 'allow customize' boxes. On OK, Apply or Finish,
 * PageValidate writes every control back into the client connection configuration, provided
 * ValidateInput passes.
 */
using System.Windows.Forms;
using UITests.Support;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class LocalResourcesPage : BasicPropertyPage
    {
        /// <summary>
        /// Identifier handed to the base page by both constructors.
        /// </summary>
        private const string PAGE_ID = "WIEXT:CLIENTCONNECTION:LOCALRESOURCESPAGE";

        /// <summary>
        /// Set only by the two-argument constructor; Config, ClientConfig and Is50OrLater all read
        /// through it.
        /// </summary>
        private ITransaction m_ConfigTransaction;
        /// <summary>
        /// Cached once in the constructor; PopulateFromData reads it to decide whether the Windows
        /// keys customise box is shown.
        /// </summary>
        private SiteType m_SiteType;


        /// <summary>
        /// Builds the controls and the accessible name only; no configuration is loaded.
        /// </summary>
        public LocalResourcesPage()
            : base(PAGE_ID)
        {
            InitializeComponent();

            MaintainAccessibility();
        }

        private void MaintainAccessibility()
        {
            // The combo box takes its screen-reader name from the label beside it, trimmed by the
            // helper.
            u_ApplyKeysWhen.AccessibleName = 
                UIStringsHelper.TrimAccessibleName(u_WindowsKeysLabel.Text);
        }

        public
            LocalResourcesPage(Obrotro.CMI.WIExt.Forms.Property.CategoryPage parent,
                               ITransaction configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            m_ConfigTransaction = configTransaction;

            // The ICA-only notice appears only when the configuration implements
            // IWIConfiguration45.
            u_IcaSettingOnlyMessage.Visible = Config is IWIConfiguration45;
            m_SiteType = m_ConfigTransaction.Configuration.Type;
            // Before 5.0 the folder redirection group is hidden, but PopulateFromData and
            // UpdateConfiguration still load and save its two checkboxes.
            if (!Is50OrLater)
            {
                grpSFRSettings.Visible = false;
                u_ProvideToAll.Visible = false;
                u_AllowCustom.Visible = false;
            }
            // Must run after the transaction and site type are stored, since it reads both.
            PopulateFromData();
        }

        bool Is50OrLater
        {
            get
            {
                // True for 5.0 itself and for any later major/minor version.
                return m_ConfigTransaction.Configuration.Version.MajorMinor
                    .GreaterThanOrEqual(MajorMinorVersion.WI50);
            }
        }

        /// <summary>
        /// On a Web Interface site each 'allow customize' checkbox follows the site-wide
        /// AllowCustomizeSettings flag (an MCM site has none). This runs on every activation, so the
        /// page reflects the current configuration value.
        /// </summary>
        void UpdateControlStates()
        {
            // Any other configuration type leaves the Enabled states exactly as the designer set
            // them.
            if (Config is IWIConfiguration)
            {
                u_AllowCustomWindowsKeys.Enabled = ((IWIConfiguration)Config).AllowCustomizeSettings;
                u_AllowCustomPDA.Enabled = ((IWIConfiguration)Config).AllowCustomizeSettings;

                bool e = ((IWIConfiguration)Config).AllowCustomizeSettings;
                u_AllowCustom.Enabled = e;
                u_ProvideToAll.Enabled = e;
            }
        }

        void PopulateFromData()
        {
            // On a SecureICA site the user cannot be offered the Windows keys customisation.
            if (m_SiteType == SiteType.SecureICA)
            {
                u_AllowCustomWindowsKeys.Visible = false;
            }

            // 'Windows Key combinations'
            u_ApplyKeysWhen.Items.Clear();
            // Items are cleared first, so a repeated call does not add duplicates. The selection
            // set just below shows only if the object returned by FromKeyPassthroughOption is one
            // of these three items or equal to one.
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Local);
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Remote);
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Fullscreen);

            // Read from the client connection configuration reached through ClientConfig.
            KeyboardPassthroughOption setting = ClientConfig.KeyPassthrough;
            u_ApplyKeysWhen.SelectedItem = KeyPassthroughLocation.FromKeyPassthroughOption(setting);
            u_AllowCustomWindowsKeys.Checked = ClientConfig.AllowCustomizeKeyPassthrough;

            // 'PDA sync'
            u_EnablePDASync.Checked = ClientConfig.VirtualCOMEnabled;
            // Each customise checkbox is loaded here, but whether it is enabled is decided later,
            // in PageActivate.
            u_AllowCustomPDA.Checked = ClientConfig.AllowCustomizeVirtualCOM;

            // 'FolderRedirection'
            u_AllowCustom.Checked = ClientConfig.AllowCustomizeSpecialFolderRedirection;
            // Loaded from the configuration even when the group is hidden for versions before 5.0.
            u_ProvideToAll.Checked = ClientConfig.SpecialFolderRedirection;
        }


        /// <summary>
        /// Reads the transaction on every access, so it always reflects the current configuration
        /// object.
        /// </summary>
        IConfiguration Config
        {
            get
            {
                return m_ConfigTransaction.Configuration;
            }
        }

        IClientConnectionConfiguration ClientConfig
        {
            get
            {
                // Walks application deployment, then remote client deployment, down to the client
                // connection settings that this page reads and writes.
                return Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            }
        }


        public override void PageActivate(EditorNavigation navigation)
        {
            // Runs before the base activation, so the enabled states already match the current
            // flag when the page appears.
            UpdateControlStates();
            base.PageActivate(navigation);
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            bool rc = true;
            // Only OK, Apply and Finish commit changes; any other navigation returns true and
            // saves nothing.
            switch (navigation)
            {
                case EditorNavigation.OK:
                case EditorNavigation.Apply:
                case EditorNavigation.Finish:
                    {
                        // The assignment keeps ValidateInput's result in rc, so a failed
                        // validation both skips the update and returns false.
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

        protected override void UpdateConfiguration()
        {
            // The selected item is the KeyPassthroughLocation object added in PopulateFromData;
            // its option is stored back.
            KeyPassthroughLocation current =
                (KeyPassthroughLocation)u_ApplyKeysWhen.SelectedItem;
            ClientConfig.KeyPassthrough = current.KeyPassthroughOption;
            ClientConfig.AllowCustomizeKeyPassthrough = u_AllowCustomWindowsKeys.Checked;
            ClientConfig.VirtualCOMEnabled = u_EnablePDASync.Checked;
            ClientConfig.AllowCustomizeVirtualCOM = u_AllowCustomPDA.Checked;
            ClientConfig.AllowCustomizeSpecialFolderRedirection = u_AllowCustom.Checked;
            ClientConfig.SpecialFolderRedirection = u_ProvideToAll.Checked;
        }

        /// <summary>
        /// The designer attaches this handler to the combo box and to all five checkboxes, so any
        /// edit marks the page as changed.
        /// </summary>
        void anyControl_Changed(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
    }
}
