using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    /// <summary>
    /// The "Kerberos" PNA page, a child of the "Authentication" category of WI.
    /// 
    /// <P>
    /// This class is responsible for the "ManageAuth"
    /// feature.  It will manage the "Kerberos" tab related to
    /// Authentication configuration.  It will supply the required GUI 
    /// components to the CMI, upon request to do so.
    /// </P>
    /// </summary>
    public class PNAKerberosPage : BasicPropertyPage
    {
        #region Fields
        const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.PNAKERBEROSPAGE";

        IPNATransaction m_configTransaction;


        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// The default constructor is needed for the code security analize tool
        /// to initialize the object
        /// </summary>
        public PNAKerberosPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PNAKerberosPage constructor
        /// </summary>
        /// <param name="parentPage">the parent category string</param>
        /// <param name="configTransaction">Transaction Manager interface reference</param>
        public PNAKerberosPage(CategoryPage parentPage, IPNATransaction configTransaction)
            : base(parentPage, c_PageID)
        {
            // InitializeComponent must come first because it creates u_KerberosOnly and wires its
            // CheckedChanged handler before PopulateFromData sets it.
            InitializeComponent();
            m_configTransaction = configTransaction;

            PopulateFromData();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Is existing data valid for this page or needs to be overwritten?
        /// Note that Validation is done on the fly, so always return true.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            // Validation commits the checkbox to the transaction and never fails.
            UpdateConfiguration();
            return true;
        }

        protected override void UpdateConfiguration()
        {
            // Targets the client configuration's logon SingleSignOn.EnforceKerberos. This is a
            // different setting from the UseKerberos flag edited on KerberosPage.
            m_configTransaction.ClientConfiguration.LogonConfig.SingleSignOn.EnforceKerberos = u_KerberosOnly.Checked;
        }

        /// <summary>
        /// Populate the editor from the passed in data
        /// </summary>
        void PopulateFromData()
        {
            // Loading true raises CheckedChanged, and so PageDataChanged, while the page is still
            // being constructed. Loading false, the checkbox default, raises nothing.
            u_KerberosOnly.Checked = m_configTransaction.ClientConfiguration.LogonConfig.SingleSignOn.EnforceKerberos;
        }
        #endregion

        #region Event handling methods

        /// <summary>
        /// Notes that data has changed. 
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }
        #endregion

        #region Auto-generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAKerberosPage));
            this.u_KerberosOnly = new System.Windows.Forms.CheckBox();
            this.u_XenAppOnlyMsg = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_KerberosOnly
            // 
            resources.ApplyResources(this.u_KerberosOnly, "u_KerberosOnly");
            this.u_KerberosOnly.Name = "u_KerberosOnly";
            this.u_KerberosOnly.UseVisualStyleBackColor = true;
            this.u_KerberosOnly.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_XenAppOnlyMsg
            // 
            this.u_XenAppOnlyMsg.AccessibleName = null;
            this.u_XenAppOnlyMsg.BackColor = System.Drawing.SystemColors.Control;
            this.u_XenAppOnlyMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_XenAppOnlyMsg, "u_XenAppOnlyMsg");
            this.u_XenAppOnlyMsg.MultiLine = true;
            this.u_XenAppOnlyMsg.Name = "u_XenAppOnlyMsg";
            this.u_XenAppOnlyMsg.TruncatedToolTipText = null;
            this.u_XenAppOnlyMsg.UnTruncatedToolTipText = null;
            // 
            // PNAKerberosPage
            // 
            this.Controls.Add(this.u_XenAppOnlyMsg);
            this.Controls.Add(this.u_KerberosOnly);
            this.Name = "PNAKerberosPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Obrotro.WinFormsControls.Forms.TLabel u_XenAppOnlyMsg;
        private System.Windows.Forms.CheckBox u_KerberosOnly;
        #endregion


    }
}
