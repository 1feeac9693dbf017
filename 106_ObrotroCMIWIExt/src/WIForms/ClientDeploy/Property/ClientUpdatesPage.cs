/*
 * Shows a property page that edits a local client's auto-deploy flag and its version string. The
 * config constructor fills the checkbox and the text box, then enables the version box only if
 * auto-deploy is checked. Each later edit raises CheckedChanged or TextChanged, which runs
 * PageDataChanged: it first refreshes that enabled state and then notifies the base page. Before
 * saving, ValidateInput rejects a version that the custom text box marks invalid.
 * UpdateConfiguration then writes both values back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    public class ClientUpdatesPage : BasicPropertyPage
    {
        #region Constants
        private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:CLIENTUPDATESPAGE";
        #endregion

        #region Private Members
        private ILocalICAClient m_Config = null;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label u_VersionLabel;
        private ClientVersionTextBox u_VersionTextBox;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_PageDescription;
        private System.Windows.Forms.CheckBox u_autoDeploy;
        #endregion
        
        #region Constructors
        public ClientUpdatesPage() : base(PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must run after InitializeComponent, because the label text it copies is applied
            // there from resources.
            MaintainAccessibility();
        }

        public ClientUpdatesPage(ILocalICAClient config) : this()
        {
            this.m_Config = config;

            //Populate the UI
            PopulateFromData();

            UpdateControlStates();
        }
        #endregion
        
        #region Private Methods
        private void MaintainAccessibility()
        {
            // Gives the version box an accessible name built from its visible label, passed
            // through the trimming helper.
            u_VersionTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_VersionLabel.Text);
        }

        /// <summary>
        /// Relies only on the text box's own Valid flag. On failure it brings this page into focus
        /// before the warning, so the user sees the field being rejected.
        /// </summary>
        protected override bool ValidateInput()
        {
            bool valid = u_VersionTextBox.Valid;
            if (!valid)
            {
                SetPageFocus();
                MessageBoxHelper.WarningBox("$ClientDeploy_InvalidClientVersion");
            }
            return valid;
        }
        #endregion

        /// <summary>
        /// The version is saved even when auto-deploy is off; the disabled box keeps whatever text
        /// it last held.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            m_Config.AutoDeployWebClient = u_autoDeploy.Checked;
            m_Config.Version = u_VersionTextBox.Text;
        }

        private void PopulateFromData()
        {
            // Setting these values can raise CheckedChanged and TextChanged, which run
            // PageDataChanged while the page is still loading.
            u_autoDeploy.Checked = m_Config.AutoDeployWebClient;
            u_VersionTextBox.Text = m_Config.Version;
        }

        /// <summary>
        /// The version box is enabled only while auto-deploy is checked. For example, unchecking
        /// the box disables it but leaves its text in place.
        /// </summary>
        private void UpdateControlStates()
        {
            // push updates is controlled soley by the autodeploy checkbox
            u_VersionTextBox.Enabled = u_autoDeploy.Checked;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientUpdatesPage));
            this.u_autoDeploy = new System.Windows.Forms.CheckBox();
            this.u_VersionLabel = new System.Windows.Forms.Label();
            this.u_VersionTextBox = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ClientVersionTextBox();
            this.u_PageDescription = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.SuspendLayout();
            // 
            // u_autoDeploy
            // 
            resources.ApplyResources(this.u_autoDeploy, "u_autoDeploy");
            this.u_autoDeploy.Name = "u_autoDeploy";
            this.u_autoDeploy.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_VersionLabel
            // 
            resources.ApplyResources(this.u_VersionLabel, "u_VersionLabel");
            this.u_VersionLabel.Name = "u_VersionLabel";
            // 
            // u_VersionTextBox
            // 
            resources.ApplyResources(this.u_VersionTextBox, "u_VersionTextBox");
            this.u_VersionTextBox.Name = "u_VersionTextBox";
            this.u_VersionTextBox.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PageDescription
            // 
            resources.ApplyResources(this.u_PageDescription, "u_PageDescription");
            this.u_PageDescription.Name = "u_PageDescription";
            // 
            // ClientUpdatesPage
            // 
            this.Controls.Add(this.u_VersionTextBox);
            this.Controls.Add(this.u_VersionLabel);
            this.Controls.Add(this.u_autoDeploy);
            this.Controls.Add(this.u_PageDescription);
            this.Name = "ClientUpdatesPage";
            resources.ApplyResources(this, "$this");
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Big;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Updates the enabled state before notifying the base, so the controls are already
        /// consistent when the base handles the change.
        /// </summary>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }
    }
}
