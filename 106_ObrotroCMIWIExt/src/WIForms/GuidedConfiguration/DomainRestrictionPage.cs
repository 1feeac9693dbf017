/*
 * Wizard page that chooses between allowing any login domain and restricting logins to a list kept
 * in a LoginDomains control. Radio button and list changes both re-run UpdateControlStates. It
 * enables the list only for the restricted choice and blocks Next while the restricted list is
 * empty. When the authentication page reported explicit authentication, it also shows a note
 * matching the choice. The summary and UpdateConfiguration write the choice and the domains into
 * the explicit authentication settings of a WI or PNA configuration.
 */
namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Wizard;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.WIForms;
    using Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WinFormsControls.Forms;

    public class DomainRestrictionPage : PageBase, IPageSummary
    {
        #region Page Fields
        /// <summary>
        /// Copied from GuideWizard.IsExplicitAuth on activation; false until then, which keeps the
        /// note hidden.
        /// </summary>
        bool m_isExplicitAuth = false;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RadioButton u_allowAnyDomains;
        private System.Windows.Forms.RadioButton u_restrictDomains;
        private LoginDomains u_domainList;
        private TLabel u_assistiveText;

        #endregion

        #region Constructors / Destructor

        public DomainRestrictionPage()
        {
            InitializeComponent();

            // Hides the list control's up/down buttons and re-evaluates the page whenever its
            // domains change.
            u_domainList.ShowUpDown = false;
            u_domainList.UpdateDomains += new LoginDomains.DomainsChanged(this.UpdateControlStates);
        }


        #endregion

        #region PageBase overrides

        public override void PageActivate(EditorNavigation navigation)
        {
            GuideWizard dialog = this.HostDialog as GuideWizard;
            if (dialog != null)
            {
                // Refreshed on every activation because the user can go back and change the
                // authentication choice.
                m_isExplicitAuth = dialog.IsExplicitAuth;
            }
            UpdateControlStates();
        }

        #endregion

        #region Control Event Handlers

        private void UpdateControlStates()
        {
            // The list is usable only while restricting, and the note is shown only for explicit
            // authentication.
            this.u_domainList.Enabled = this.u_restrictDomains.Checked;

            // Explicit auth message
            this.u_assistiveText.Visible = m_isExplicitAuth;

            // Validation
            WizardDialog wizDialog = this.HostDialog as WizardDialog;
            if (wizDialog != null)
            {
                // At this point, if we "Restrict to the following", we should require
                // at least one domain to be listed...
                bool pageFilled = true;
                // Restricting with an empty list disables Next; allowing any domain leaves it
                // enabled.
                if (this.u_restrictDomains.Checked && (this.u_domainList.Domains.Items.Count == 0))
                {
                    pageFilled = false;
                }
                wizDialog.EnableButton(EditorButton.Next, pageFilled);

                // Note text by case: restricting with one domain, with two or more, or allowing
                // any domain; with zero domains the text is left as it was, while Next is
                // disabled.
                if (m_isExplicitAuth)
                {
                    if (this.u_restrictDomains.Checked)
                    {
                        if (this.u_domainList.Domains.Items.Count == 1)
                        {
                            // restrict single domain
                            this.u_assistiveText.Text = Localizer.Load("WIForms_", "$CreateSite_DomainRestrictionNote_RestrictSingleDomain");
                        }
                        else if (this.u_domainList.Domains.Items.Count > 1)
                        {
                            // restrict multi domain
                            this.u_assistiveText.Text = Localizer.Load("WIForms_", "$CreateSite_DomainRestrictionNote_RestrictMultipleDomains");
                        }
                    }
                    else
                    {
                        // no domain restriction
                        this.u_assistiveText.Text = Localizer.Load("WIForms_", "$CreateSite_DomainRestrictionNote_AllowAnyDomains");
                    }
                }
            }
        }

        private IExplicitUDPAuth ExplicitUDP(Obrotro.WI.Configuration.IConfiguration iConfig)
        {
            IExplicitUDPAuth explicitUDP;
            // Same lookup as on the authentication page: anything that is not an IWIConfiguration
            // must be an IPNAConfiguration or the cast throws.
            if (iConfig is Obrotro.WI.Configuration.IWIConfiguration)
            {
                explicitUDP = ((Obrotro.WI.Configuration.IWIConfiguration)iConfig).AuthenticationConfiguration.ExplicitUDP;
            }
            else
            {
                explicitUDP = ((Obrotro.WI.Configuration.IPNAConfiguration)iConfig).AuthenticationConfiguration.ExplicitUDP;
            }
            return explicitUDP;
        }

        private void u_restrictDomains_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the restrict button is wired, because toggling either radio button changes its
            // Checked state, so one handler sees both choices.
            this.UpdateControlStates();
        }

        #endregion

        #region IPageSummary Members

        // Add property sheet page summary
        public void AddPageSummary(SummaryBox box)
        {
            // Restricting adds two entries, the mode and the domains joined with the localized
            // separator plus a space, e.g. "a, b" for a comma; allowing any domain adds only the
            // mode.
            if (this.u_restrictDomains.Checked)
            {
                box.AddEntry("$CreateSiteSummary_DomainRestriction", Localizer.Load("WIForms_", "$CreateSiteSummary_RestrictDomains"));

                string listSeparator = Localizer.Load("WIForms_", "$SummaryPage_ListSeparatorStyle");
                listSeparator += " ";

                bool fFirst = true;
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                foreach (ListViewItem item in this.u_domainList.Domains.Items)
                {
                    if (!fFirst)
                    {
                        stringBuilder.Append(listSeparator);
                    }
                    stringBuilder.Append(item.Text);
                    fFirst = false;
                }
                // An empty list yields an empty value here.
                box.AddEntry("$CreateSiteSummary_Domains", stringBuilder.ToString());
            }
            else
            {
                box.AddEntry("$CreateSiteSummary_DomainRestriction", Localizer.Load("WIForms_", "$CreateSiteSummary_AllowAnyDomains"));
            }
        }

        // update the configuration
        public void UpdateConfiguration(Obrotro.WI.Configuration.IConfiguration config)
        {
            IExplicitUDPAuth explicitUDP = ExplicitUDP(config);
            // The flag is always written and the list control saves its own data; the display
            // fields below change only when restricting, so allowing any domain leaves them as
            // they were.
            explicitUDP.DomainsRestricted = this.u_restrictDomains.Checked;
            this.u_domainList.UpdateConfiguration(explicitUDP);

            if (this.u_restrictDomains.Checked)
            {
                // save only the meaningful ones
                List<string> displayDomains = new List<string>(u_domainList.Domains.Items.Count);
                foreach (ListViewItem item in u_domainList.Domains.Items)
                {
                    displayDomains.Add(item.Text);
                }
                ((IExplicitUDPAuth45)explicitUDP).DisplayDomains = displayDomains;
                // A single listed domain sets DomainFieldHidden to true, while two set it false;
                // the casts of explicitUDP to IExplicitUDPAuth45 throw if the object does not
                // implement it.
                explicitUDP.DomainFieldHidden = (displayDomains.Count == 1);
                ((IExplicitUDPAuth45)explicitUDP).CredentialFormatPolicy = CredentialFormat.DomainFirst;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainRestrictionPage));
            this.u_allowAnyDomains = new System.Windows.Forms.RadioButton();
            this.u_restrictDomains = new System.Windows.Forms.RadioButton();
            this.u_assistiveText = new TLabel();
            this.u_domainList = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.LoginDomains();
            this.SuspendLayout();
            // 
            // u_allowAnyDomains
            // 
            resources.ApplyResources(this.u_allowAnyDomains, "u_allowAnyDomains");
            this.u_allowAnyDomains.Checked = true;
            this.u_allowAnyDomains.Name = "u_allowAnyDomains";
            this.u_allowAnyDomains.TabStop = true;
            this.u_allowAnyDomains.UseVisualStyleBackColor = true;
            // 
            // u_restrictDomains
            // 
            resources.ApplyResources(this.u_restrictDomains, "u_restrictDomains");
            this.u_restrictDomains.Name = "u_restrictDomains";
            this.u_restrictDomains.UseVisualStyleBackColor = true;
            this.u_restrictDomains.CheckedChanged += new System.EventHandler(this.u_restrictDomains_CheckedChanged);
            // 
            // u_assistiveText
            // 
            this.u_assistiveText.AccessibleName = null;
            this.u_assistiveText.BackColor = System.Drawing.SystemColors.Control;
            this.u_assistiveText.CausesValidation = false;
            this.u_assistiveText.LinkArea = new LinkArea(0, ((int)(0)));
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.MultiLine = true;
            this.u_assistiveText.Name = "u_assistiveText";
            this.u_assistiveText.TruncatedToolTipText = null;
            this.u_assistiveText.UnTruncatedToolTipText = null;
            // 
            // u_domainList
            // 
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.Name = "u_domainList";
            // 
            // DomainRestrictionPage
            // 
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_domainList);
            this.Controls.Add(this.u_restrictDomains);
            this.Controls.Add(this.u_allowAnyDomains);
            this.Name = "DomainRestrictionPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion//Component Designer generated code

    }

}
