/*
 * Wizard page where the user picks which of five authentication methods a site offers, each a
 * check box tagged with its AuthMethod. Any check change re-evaluates whether at least one method
 * is selected and enables Next and Finish only then. On Next it tells the GuideWizard whether
 * explicit authentication is chosen and whether the domain restriction page applies. The summary
 * lists the checked methods, and UpdateConfiguration turns each box into the Enabled flag of the
 * matching setting in a WI or PNA configuration.
 */
namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Wizard;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.WIForms.ManageAuth;
    using Obrotro.CMI.WIExt.WIForms;
    using Obrotro.CMI.WIExt.WIForms.Controls;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WinFormsControls.Forms;

    public class DefineAuthMethodPage : PageBase, IPageSummary
    {
        #region Page Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox u_explicit;
        private System.Windows.Forms.CheckBox u_passThrough;
        private System.Windows.Forms.CheckBox u_passThroughWithSmartCard;
        private System.Windows.Forms.CheckBox u_smartCard;
        private System.Windows.Forms.CheckBox u_anonymous;
        private TLabel u_notSuppDesktop;
        private TLabel u_Label;
        private Obrotro.WinFormsControls.Forms.AssistiveText assistiveText;
        protected WIHelpExtender u_HelpExtender;

        #endregion

        #region Constructors / Destructor

        public DefineAuthMethodPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it labels and tags the designer-created check
            // boxes; explicit authentication starts checked from the designer.
            PopulateFromData();

            // Help links in the assistive text are handled by the page's help extender.
            assistiveText.HelpLinkClicked += new Obrotro.WinFormsControls.Forms.AssistiveTextLinkClickedHandler(u_HelpExtender.AssistiveTextHelpLinkClicked);
        }


        #endregion

        #region Private Methods

        private void SetupCheckbox(System.Windows.Forms.CheckBox checkBox, AuthMethod authMethod)
        {
            // The Tag carries the AuthMethod so AddPageSummary can use its clean text instead of
            // the hot-key label.
            checkBox.Tag = authMethod;
            checkBox.Text = authMethod.ToStringWithHotKey();
        }
        private void PopulateFromData()
        {
            // setup the auth checkboxes
            AuthsCollection authCollection = new AuthsCollection();
            SetupCheckbox(u_explicit, authCollection.Explicit);
            SetupCheckbox(u_passThrough, authCollection.Passthru);
            SetupCheckbox(u_passThroughWithSmartCard, authCollection.PassthruSmartcard);
            SetupCheckbox(u_smartCard, authCollection.Smartcard);
            SetupCheckbox(u_anonymous, authCollection.Anonymous);

            // Applies button state for the initial selection; it does nothing while the page has
            // no host dialog.
            UpdateControlStates();
        }

        #endregion

        #region PageBase overrides

        public override bool PageValidate(EditorNavigation navigation)
        {
            GuideWizard dialog = this.HostDialog as GuideWizard;
            // Only forward navigation with a GuideWizard host updates the wizard; the page never
            // blocks navigation, since Next is already disabled while nothing is checked.
            if ((dialog != null) && (navigation == EditorNavigation.NextPage))
            {
                // save whether or not explicit authentication is selected for the next page
                dialog.IsExplicitAuth = u_explicit.Checked;

                // also update the optional next pages based on the current input
                bool fIsExplicitOrPassthroughAuth = u_explicit.Checked | u_passThrough.Checked | u_passThroughWithSmartCard.Checked;
                // The flag is false when only smart card and/or anonymous are checked, e.g. smart
                // card alone passes false for the domain restriction page.
                dialog.UpdateOptionalPage(
                    GuideWizard.PageKey.DomainRestriction,
                    fIsExplicitOrPassthroughAuth
                );

            }
            return true;
        }

        #endregion

        #region AuthMethod Utility Routines

        private Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration AuthConfig(Obrotro.WI.Configuration.IConfiguration config)
        {
            Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration authConfig;
            // Anything that is not an IWIConfiguration is cast to IPNAConfiguration, so another
            // configuration type throws InvalidCastException and a null config throws when its
            // property is read.
            if (config is IWIConfiguration)
            {
                authConfig = ((IWIConfiguration)config).AuthenticationConfiguration;
            }
            else
            {
                authConfig = ((IPNAConfiguration)config).AuthenticationConfiguration;
            }

            return authConfig;
        }

        #endregion

        #region Control Event Handlers

        private void UpdateControlStates()
        {

            if (HostDialog != null)
            {
                // Show/Hide Summary Next step controls
                bool bOneAuthMethodSelected = false;
                // Next and Finish are enabled only while at least one of the five boxes is
                // checked; clearing the last one disables both.
                if (u_explicit.Checked || u_passThrough.Checked || u_passThroughWithSmartCard.Checked ||
                    u_smartCard.Checked || u_anonymous.Checked)
                {
                    bOneAuthMethodSelected = true;
                }

                HostDialog.EnableButton(EditorButton.Next, bOneAuthMethodSelected);
                HostDialog.EnableButton(EditorButton.Finish, bOneAuthMethodSelected);
            }
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            // Shared by all five boxes; the smart card box is wired through CheckStateChanged,
            // which also fires when its check changes.
            this.UpdateControlStates();
        }

        #endregion

        #region IPageSummary Members

        // Add property sheet page summary
        public void AddPageSummary(SummaryBox box)
        {
            StringBuilder summaryValue = new StringBuilder();
            // The localized separator gets a trailing space, so two methods read like "A, B" when
            // the separator is a comma.
            string listSeparator = Localizer.Load("WIForms_", "$SummaryPage_ListSeparatorStyle");
            listSeparator += " ";

            bool fFirst = true;
            // Walks the page's child controls in collection order, which follows the add order in
            // InitializeComponent, so checked methods appear from explicit to anonymous; controls
            // that are not check boxes are skipped.
            foreach (Control control in this.Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null)
                {
                    if (checkBox.Checked)
                    {
                        if (!fFirst)
                        {
                            summaryValue.Append(listSeparator);
                        }
                        AuthMethod authMethod = checkBox.Tag as AuthMethod;
                        if (authMethod != null)
                        {
                            summaryValue.Append(authMethod.CleanString());
                        }
                        else
                        {
                            // Fallback for a box whose Tag holds no AuthMethod.
                            summaryValue.Append(checkBox.Text);
                        }
                        fFirst = false;
                    }
                }
            }
            // With nothing checked the entry value is an empty string.
            box.AddEntry("$CreateSiteSummary_AuthenticationMethods", summaryValue.ToString());
        }

        // update the configuration
        public void UpdateConfiguration(Obrotro.WI.Configuration.IConfiguration config)
        {
            Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration authConfig = AuthConfig(config);
            // Every method is written, so unchecked boxes explicitly disable their setting rather
            // than leaving it as it was.
            authConfig.ExplicitUDP.Enabled = u_explicit.Checked;
            authConfig.SingleSignOn.Enabled = u_passThrough.Checked;
            authConfig.SmartCardSingleSignOn.Enabled = u_passThroughWithSmartCard.Checked;
            authConfig.SmartCard.Enabled = u_smartCard.Checked;
            authConfig.Anonymous.Enabled = u_anonymous.Checked;
        }

        #endregion

        #region Component Designer generated code

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineAuthMethodPage));
            this.u_explicit = new System.Windows.Forms.CheckBox();
            this.u_passThrough = new System.Windows.Forms.CheckBox();
            this.u_passThroughWithSmartCard = new System.Windows.Forms.CheckBox();
            this.u_smartCard = new System.Windows.Forms.CheckBox();
            this.u_anonymous = new System.Windows.Forms.CheckBox();
            this.u_notSuppDesktop = new TLabel();
            this.u_Label = new TLabel();
            this.assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_explicit
            // 
            resources.ApplyResources(this.u_explicit, "u_explicit");
            this.u_explicit.Checked = true;
            this.u_explicit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_explicit.Name = "u_explicit";
            this.u_explicit.UseVisualStyleBackColor = true;
            this.u_explicit.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_passThrough
            // 
            resources.ApplyResources(this.u_passThrough, "u_passThrough");
            this.u_passThrough.Name = "u_passThrough";
            this.u_passThrough.UseVisualStyleBackColor = true;
            this.u_passThrough.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_passThroughWithSmartCard
            // 
            resources.ApplyResources(this.u_passThroughWithSmartCard, "u_passThroughWithSmartCard");
            this.u_passThroughWithSmartCard.Name = "u_passThroughWithSmartCard";
            this.u_passThroughWithSmartCard.UseVisualStyleBackColor = true;
            this.u_passThroughWithSmartCard.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_smartCard
            // 
            resources.ApplyResources(this.u_smartCard, "u_smartCard");
            this.u_smartCard.Name = "u_smartCard";
            this.u_smartCard.UseVisualStyleBackColor = true;
            this.u_smartCard.CheckStateChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_anonymous
            // 
            resources.ApplyResources(this.u_anonymous, "u_anonymous");
            this.u_anonymous.Name = "u_anonymous";
            this.u_anonymous.UseVisualStyleBackColor = true;
            this.u_anonymous.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_notSuppDesktop
            // 
            this.u_notSuppDesktop.AccessibleName = null;
            this.u_notSuppDesktop.BackColor = System.Drawing.SystemColors.Control;
            this.u_notSuppDesktop.LinkArea = new LinkArea(0, ((int)(0)));
            resources.ApplyResources(this.u_notSuppDesktop, "u_notSuppDesktop");
            this.u_notSuppDesktop.MultiLine = true;
            this.u_notSuppDesktop.Name = "u_notSuppDesktop";
            this.u_notSuppDesktop.TruncatedToolTipText = null;
            this.u_notSuppDesktop.UnTruncatedToolTipText = null;
            // 
            // u_Label
            // 
            this.u_Label.AccessibleName = null;
            this.u_Label.BackColor = System.Drawing.SystemColors.Control;
            this.u_Label.LinkArea = new LinkArea(0, ((int)(0)));
            resources.ApplyResources(this.u_Label, "u_Label");
            this.u_Label.MultiLine = true;
            this.u_Label.Name = "u_Label";
            this.u_Label.TruncatedToolTipText = null;
            this.u_Label.UnTruncatedToolTipText = null;
            // 
            // assistiveText
            // 
            resources.ApplyResources(this.assistiveText, "assistiveText");
            this.assistiveText.Name = "assistiveText";
            // 
            // DefineAuthMethodPage
            // 
            this.Controls.Add(this.assistiveText);
            this.Controls.Add(this.u_Label);
            this.Controls.Add(this.u_notSuppDesktop);
            this.Controls.Add(this.u_explicit);
            this.Controls.Add(this.u_passThrough);
            this.Controls.Add(this.u_passThroughWithSmartCard);
            this.Controls.Add(this.u_smartCard);
            this.Controls.Add(this.u_anonymous);
            this.Name = "DefineAuthMethodPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion//Component Designer generated code

    }

}
