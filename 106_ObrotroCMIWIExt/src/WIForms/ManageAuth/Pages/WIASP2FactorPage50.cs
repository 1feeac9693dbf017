/*
 * Lets the user choose the two-factor method for explicit authentication from a drop-down of
 * Disable, SecurID, SafeWord, RADIUS and, when the configuration names one, a custom method.
 * PopulateFromData fills the list, selects the option derived from the explicit UDP settings and
 * loads the SecurID and RADIUS sub-controls. UpdateControlStates shows only the description label,
 * and sub-control if any, that match the selection. Every combo or sub-control change goes through
 * PageDataChanged so visibility follows the selection. ValidateInput always succeeds and writes
 * the choice and both sub-controls back to the configuration.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    public class WIASP2FactorPage50 : WI2FactorPage
    {
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.WIASP2FACTORPAGE50";

        /// <summary>
        /// Supplies the authentication configuration read when loading, saving and updating states;
        /// null when the parameterless constructor is used.
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;

        #region Control Members
        private ComboBox u_2factorCombo;
        private System.Windows.Forms.Label u_2factorLabel;
        private System.Windows.Forms.FlowLayoutPanel u_flowPanel;
        private ASPSecurIDCtrl u_SecurID;
        private RadiusServersCtrl50 u_Radius;
        private Obrotro.WinFormsControls.Forms.TLabel u_l_disabled;
        private Obrotro.WinFormsControls.Forms.TLabel u_l_radius;
        private Obrotro.WinFormsControls.Forms.TLabel u_l_securid;
        private Obrotro.WinFormsControls.Forms.TLabel u_l_custom;
        private Obrotro.WinFormsControls.Forms.TLabel u_l_safeword;
        private System.ComponentModel.IContainer components;
        #endregion

        public WIASP2FactorPage50()
        {
            InitializeComponent();
            MaintainAccessibility();
        }


        public WIASP2FactorPage50(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            // Controls are built first, the accessible name is set from the label next, and data
            // is loaded last, after the transaction is stored.
            InitializeComponent();
            m_configTransaction = configTransaction;
            MaintainAccessibility();
            PopulateFromData();
        }

        protected override bool ValidateInput()
        {
            UpdateConfiguration();
            return true;
        }

        protected override void UpdateConfiguration()
        {
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            IExplicitAuth explicitUDPAuthConfig = authConfig.ExplicitUDP;

            TwoFactorAuthOption currentSelection = (TwoFactorAuthOption)u_2factorCombo.SelectedItem;
            // Matters only when the selection is not SafeWord, SecurID or RADIUS; for example, a
            // custom entry whose text is cleared to spaces turns two-factor off instead of saving
            // a blank name.
            bool customComboBoxItemsIsEmpty = UIStringsHelper.IsTrimmedEmpty(u_2factorCombo.Text);
            if (currentSelection == TwoFactorAuthOption.SafeWord)
            {
                // Only the chosen method's Enabled flag is set in each branch.
                explicitUDPAuthConfig.SafeWord.Enabled = true;
            }
            else if (currentSelection == TwoFactorAuthOption.SecurID)
            {
                explicitUDPAuthConfig.SecurID.Enabled = true;
            }
            else if (currentSelection == TwoFactorAuthOption.RADIUS)
            {
                explicitUDPAuthConfig.RADIUS.Enabled = true;
            }
            else if (currentSelection == TwoFactorAuthOption.Disable || customComboBoxItemsIsEmpty)
            {
                explicitUDPAuthConfig.DisableTwoFactor();
            }
            else
            {
                // The custom name is taken from the combo text, which is editable only when a
                // custom entry was added and the style switched to DropDown.
                explicitUDPAuthConfig.CustomTwoFactor.Name = u_2factorCombo.Text;
                explicitUDPAuthConfig.CustomTwoFactor.Enabled = true;
            }

            // Both sub-controls write their settings whatever method is selected.
            u_SecurID.UpdateConfiguration(authConfig, authConfig.ExplicitUDP);
            u_Radius.UpdateConfiguration(authConfig, authConfig.ExplicitUDP);
        }

        #region Auto-Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIASP2FactorPage50));
            this.u_2factorCombo = new System.Windows.Forms.ComboBox();
            this.u_2factorLabel = new System.Windows.Forms.Label();
            this.u_flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_l_disabled = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_l_radius = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_l_securid = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_l_custom = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_l_safeword = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SecurID = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.ASPSecurIDCtrl();
            this.u_Radius = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.RadiusServersCtrl50();
            this.u_flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_2factorCombo
            // 
            resources.ApplyResources(this.u_2factorCombo, "u_2factorCombo");
            this.u_2factorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_2factorCombo.Name = "u_2factorCombo";
            this.u_2factorCombo.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_2factorLabel
            // 
            this.u_2factorLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_2factorLabel, "u_2factorLabel");
            this.u_2factorLabel.Name = "u_2factorLabel";
            this.u_2factorLabel.UseCompatibleTextRendering = true;
            // 
            // u_flowPanel
            // 
            resources.ApplyResources(this.u_flowPanel, "u_flowPanel");
            this.u_flowPanel.Controls.Add(this.u_l_disabled);
            this.u_flowPanel.Controls.Add(this.u_l_radius);
            this.u_flowPanel.Controls.Add(this.u_l_securid);
            this.u_flowPanel.Controls.Add(this.u_l_custom);
            this.u_flowPanel.Controls.Add(this.u_l_safeword);
            this.u_flowPanel.Controls.Add(this.u_SecurID);
            this.u_flowPanel.Controls.Add(this.u_Radius);
            this.u_flowPanel.Name = "u_flowPanel";
            // 
            // u_l_disabled
            // 
            this.u_l_disabled.AccessibleName = null;
            this.u_l_disabled.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_disabled.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_disabled, "u_l_disabled");
            this.u_l_disabled.Name = "u_l_disabled";
            this.u_l_disabled.TruncatedToolTipText = null;
            this.u_l_disabled.UnTruncatedToolTipText = null;
            // 
            // u_l_radius
            // 
            this.u_l_radius.AccessibleName = null;
            this.u_l_radius.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_radius.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_radius, "u_l_radius");
            this.u_l_radius.Name = "u_l_radius";
            this.u_l_radius.TruncatedToolTipText = null;
            this.u_l_radius.UnTruncatedToolTipText = null;
            // 
            // u_l_securid
            // 
            this.u_l_securid.AccessibleName = null;
            this.u_l_securid.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_securid.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_securid, "u_l_securid");
            this.u_l_securid.Name = "u_l_securid";
            this.u_l_securid.TruncatedToolTipText = null;
            this.u_l_securid.UnTruncatedToolTipText = null;
            // 
            // u_l_custom
            // 
            this.u_l_custom.AccessibleName = null;
            this.u_l_custom.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_custom.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_custom, "u_l_custom");
            this.u_l_custom.Name = "u_l_custom";
            this.u_l_custom.TruncatedToolTipText = null;
            this.u_l_custom.UnTruncatedToolTipText = null;
            // 
            // u_l_safeword
            // 
            this.u_l_safeword.AccessibleName = null;
            this.u_l_safeword.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_safeword.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_safeword, "u_l_safeword");
            this.u_l_safeword.Name = "u_l_safeword";
            this.u_l_safeword.TruncatedToolTipText = null;
            this.u_l_safeword.UnTruncatedToolTipText = null;
            // 
            // u_SecurID
            // 
            resources.ApplyResources(this.u_SecurID, "u_SecurID");
            this.u_SecurID.Name = "u_SecurID";
            this.u_SecurID.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Radius
            // 
            resources.ApplyResources(this.u_Radius, "u_Radius");
            this.u_Radius.Name = "u_Radius";
            this.u_Radius.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // WIASP2FactorPage50
            // 
            this.Controls.Add(this.u_flowPanel);
            this.Controls.Add(this.u_2factorCombo);
            this.Controls.Add(this.u_2factorLabel);
            this.Name = "WIASP2FactorPage50";
            resources.ApplyResources(this, "$this");
            this.u_flowPanel.ResumeLayout(false);
            this.u_flowPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region Data Population
        /// <summary>
        /// Populate the UI with the configuration data
        /// </summary>
        private void PopulateFromData()
        {
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            IExplicitAuth explicitAuth = authConfig.ExplicitUDP;
            // Clearing first keeps repeated loads from duplicating entries.
            u_2factorCombo.Items.Clear();
            u_2factorCombo.Items.Add(TwoFactorAuthOption.Disable);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SecurID);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SafeWord);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.RADIUS);
            TwoFactorAuthOption authOption = TwoFactorAuthOption.FromExplicitAuth(authConfig.ExplicitUDP);
            if (explicitAuth.CustomTwoFactor.Name != null)
            {
                // TwoFactorAuthOption.Custom is reached through the type, so its Text is shared by
                // every use of that option.
                TwoFactorAuthOption.Custom.Text = explicitAuth.CustomTwoFactor.Name;
                u_2factorCombo.Items.Add(TwoFactorAuthOption.Custom);
                // The editable style lets the user rename the custom method; without a custom name
                // the list stays DropDownList.
                u_2factorCombo.DropDownStyle = ComboBoxStyle.DropDown;
            }

            u_2factorCombo.SelectedItem = authOption;
            u_Radius.PopulateFromData(authConfig.ExplicitUDP);
            u_SecurID.PopulateFromData(authConfig.ExplicitUDP);
            // Visibility is set once the selection and sub-controls are loaded.
            UpdateControlStates();
        }
        #endregion

        #region Event Handlers

        #region Control State Handling

        /// <summary>
        /// Each label and sub-control is visible only when the selection equals its option; for
        /// example, RADIUS shows u_l_radius and u_Radius and hides the rest, while Disable shows
        /// only u_l_disabled.
        /// </summary>
        private void UpdateControlStates()
        {
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            u_l_disabled.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.Disable);
            u_l_custom.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.Custom);
            u_l_radius.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.RADIUS);
            u_l_safeword.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SafeWord);
            u_l_securid.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);

            u_SecurID.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);
            u_Radius.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.RADIUS);

        }
   
        #endregion

        private void MaintainAccessibility()
        {
            // The combo takes its accessible name from the label's text, trimmed by
            // UIStringsHelper.
            u_2factorCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_2factorLabel.Text);
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Visibility is recomputed before the base page is told of the change.
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }
        #endregion
    }
}
