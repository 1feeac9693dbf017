/*
 * Edits two-factor settings for explicit authentication by handing the work to one
 * ASPExplicitSettingsCtrl. The constructor that takes a transaction loads that control from the
 * configuration's explicit UDP settings. Validation always succeeds and asks the control to write
 * the same settings back, together with the whole authentication configuration. Changes raised by
 * the control reach the base page through PageDataChanged.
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
    public class WIASP2FactorPage : WI2FactorPage
    {
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.WIASP2FACTORPAGE";
        /// <summary>
        /// Supplies the authentication configuration for both loading and saving; null when the
        /// parameterless constructor is used.
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;
        private Obrotro.WinFormsControls.Forms.TLabel u_PageDesc;
        private ASPExplicitSettingsCtrl u_2FactorCtrl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls only; no data is loaded and no transaction is stored.
        /// </summary>
        public WIASP2FactorPage()
        {
            InitializeComponent();
        }

        public WIASP2FactorPage(CategoryPage categoryPage, ITransaction<IWIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;
            // Must follow the assignment above, since loading reads the configuration through the
            // transaction.
            PopulateFromData();
        }

        protected override bool ValidateInput()
        {
            // No checks are made here: input is written through and the page always reports itself
            // valid.
            UpdateConfiguration();
            return true;
        }

        protected override void UpdateConfiguration()
        {
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            // The control receives both the whole authentication configuration and its explicit
            // UDP section.
            u_2FactorCtrl.UpdateConfiguration(authConfig, authConfig.ExplicitUDP);
        }

        #region Data Population

        private void PopulateFromData()
        {
            IAuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            u_2FactorCtrl.PopulateFromData(authConfig.ExplicitUDP);
        }

        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIASP2FactorPage));
            this.u_PageDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_2FactorCtrl = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.ASPExplicitSettingsCtrl();
            this.SuspendLayout();
            // 
            // u_PageDesc
            // 
            this.u_PageDesc.AccessibleName = null;
            this.u_PageDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_PageDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PageDesc, "u_PageDesc");
            this.u_PageDesc.MultiLine = true;
            this.u_PageDesc.Name = "u_PageDesc";
            this.u_PageDesc.TruncatedToolTipText = null;
            this.u_PageDesc.UnTruncatedToolTipText = null;
            resources.ApplyResources(this.u_2FactorCtrl, "u_2FactorCtrl");
            this.u_2FactorCtrl.Name = "u_2FactorCtrl";
            this.u_2FactorCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // WIASP2FactorPage
            // 
            this.Controls.Add(this.u_2FactorCtrl);
            this.Controls.Add(this.u_PageDesc);
            this.Name = "WIASP2FactorPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Normal;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Only forwards to the base page; this page has no control states to recompute.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }
    }
}
