/*
 * Provides the property page with two check boxes bound to a WI site's auto-login settings.
 * PopulateFromData copies AllowCustomizeAutoLogin and AutoLogin from the transaction into the
 * boxes, and UpdateConfiguration writes them back. Both paths cast the configuration to
 * IWIConfiguration and its authentication settings to IAuthenticationConfiguration50, so the page
 * only works for configurations implementing those interfaces.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages
{
    public class AutoLoginPage : BasicPropertyPage
    {
        /// <summary>
        /// Record the page ID for this property page. 
        /// </summary>
        private const string c_PageID = "WIEXT:MANAGEAUTH.PAGES.AUTOLOGINPAGE"; // not localized

        /// <summary>
        /// Transaction read on population and written on update; it stays null with the designer
        /// constructor.
        /// </summary>
        private ITransaction m_configTransaction;

        #region Constructors, Destructors

        public AutoLoginPage()
        {
            InitializeComponent();
        }

        public AutoLoginPage(CategoryPage categoryPage, ITransaction configTransaction)
            : base(categoryPage, c_PageID)
        {
            // The transaction is assigned before InitializeComponent, so any CheckedChanged raised
            // during population sees it set.
            m_configTransaction = configTransaction;
            InitializeComponent();
            PopulateFromData();
        }

        #endregion

        /// <summary>
        /// Updates the configuration with the user-entered data.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // Set the data fields.
            IConfiguration config = m_configTransaction.Configuration;
            // Both casts throw InvalidCastException if the configuration or its authentication
            // settings don't implement these interfaces.
            IAuthenticationConfiguration50 auth = (IAuthenticationConfiguration50)((IWIConfiguration)config).AuthenticationConfiguration;

            // The two check boxes map one-to-one onto the two configuration flags, with no
            // dependency between them.
            auth.AllowCustomizeAutoLogin = u_AllowCustomizeAutoLogin.Checked;
            auth.AutoLogin = u_AutoLoginDefault.Checked;
        }

        /// <summary>
        /// Set the page components from the configuration data.
        /// </summary>
        private void PopulateFromData()
        {
            // Set the displayed data.
            IConfiguration config = m_configTransaction.Configuration;
            IAuthenticationConfiguration50 auth = (IAuthenticationConfiguration50)((IWIConfiguration)config).AuthenticationConfiguration;

            // Setting Checked here raises CheckedChanged, which is routed to PageDataChanged.
            u_AllowCustomizeAutoLogin.Checked = auth.AllowCustomizeAutoLogin;
            u_AutoLoginDefault.Checked = auth.AutoLogin;

            UpdateControlStates();
        }

        /// <summary>
        /// Update the control states based on the current user input.  Called when the user changes the value
        /// of one of the controls on this page.
        /// </summary>
        private void UpdateControlStates()
        {
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoLoginPage));
            this.u_pageDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_AutoLoginDefault = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomizeAutoLogin = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_pageDescription
            // 
            this.u_pageDescription.AccessibleName = null;
            this.u_pageDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_pageDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_pageDescription, "u_pageDescription");
            this.u_pageDescription.MultiLine = true;
            this.u_pageDescription.Name = "u_pageDescription";
            this.u_pageDescription.TruncatedToolTipText = null;
            this.u_pageDescription.UnTruncatedToolTipText = null;
            // 
            // u_AutoLoginDefault
            // 
            resources.ApplyResources(this.u_AutoLoginDefault, "u_AutoLoginDefault");
            this.u_AutoLoginDefault.Name = "u_AutoLoginDefault";
            this.u_AutoLoginDefault.UseVisualStyleBackColor = true;
            this.u_AutoLoginDefault.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AllowCustomizeAutoLogin
            // 
            resources.ApplyResources(this.u_AllowCustomizeAutoLogin, "u_AllowCustomizeAutoLogin");
            this.u_AllowCustomizeAutoLogin.Name = "u_AllowCustomizeAutoLogin";
            this.u_AllowCustomizeAutoLogin.UseVisualStyleBackColor = true;
            this.u_AllowCustomizeAutoLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // AutoLoginPage
            // 
            this.Controls.Add(this.u_AllowCustomizeAutoLogin);
            this.Controls.Add(this.u_AutoLoginDefault);
            this.Controls.Add(this.u_pageDescription);
            this.Name = "AutoLoginPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Obrotro.WinFormsControls.Forms.TLabel u_pageDescription;
        private System.Windows.Forms.CheckBox u_AutoLoginDefault;
        private System.Windows.Forms.CheckBox u_AllowCustomizeAutoLogin;
        private System.ComponentModel.IContainer components;

        #endregion
        #region Event Handlers

        /// <summary>
        /// Adds nothing to the base handler; both check boxes are wired here.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }

        #endregion
    }
}
