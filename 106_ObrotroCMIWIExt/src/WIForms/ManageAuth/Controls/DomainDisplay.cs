/*
 * Edits whether the logon page hides its domain field, and whether the login domain list offers
 * choices to the user or restricts logons to those domains. PopulateFromData and
 * UpdateConfiguration copy these two settings between the explicit authentication configuration
 * and the controls, and hand the domain list itself to the embedded LoginDomains control. Changes
 * to the list, the hide button or the purpose combo all rerun UpdateControlStates. That method
 * keeps a hidden domain field with the selection purpose down to at most one domain, then raises
 * UpdateDomainDisplay for the host.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class DomainDisplay : UserControl
    {
        internal delegate void DomainDisplayChanged();
        /// <summary>
        /// Raised at the end of every UpdateControlStates run, after the warning label and add
        /// button have been updated.
        /// </summary>
        internal event DomainDisplayChanged UpdateDomainDisplay;

        public DomainDisplay()
        {
            InitializeComponent();
            MaintainAccessibility();

            u_loginDomains.Title = "";
            u_loginDomains.UpdateDomains += UpdateControlStates;
            // Hiding the domain field or changing the purpose re-evaluates them as well.
            u_hideDomain.CheckedChanged += delegate { UpdateControlStates(); };
            // SelectionChangeCommitted fires only for user picks, so the programmatic selection in
            // PopulateFromData does not rerun the checks.
            u_options.SelectionChangeCommitted += delegate { UpdateControlStates(); };
       
        }

        private void MaintainAccessibility()
        {
            u_options.AccessibleName = UIStringsHelper.TrimAccessibleName(u_applyLabel.Text);
        }

        #region UserControl overrides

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

        #endregion

        #region Windows Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainDisplay));
            this.u_displayDomain = new System.Windows.Forms.RadioButton();
            this.u_hideDomain = new System.Windows.Forms.RadioButton();
            this.u_applyLabel = new System.Windows.Forms.Label();
            this.u_options = new System.Windows.Forms.ComboBox();
            this.u_warningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_domainSeparator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_loginDomains = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.LoginDomains();
            this.SuspendLayout();
            // 
            // u_displayDomain
            // 
            resources.ApplyResources(this.u_displayDomain, "u_displayDomain");
            this.u_displayDomain.Checked = true;
            this.u_displayDomain.Name = "u_displayDomain";
            this.u_displayDomain.TabStop = true;
            this.u_displayDomain.UseVisualStyleBackColor = true;
            // 
            // u_hideDomain
            // 
            resources.ApplyResources(this.u_hideDomain, "u_hideDomain");
            this.u_hideDomain.Name = "u_hideDomain";
            this.u_hideDomain.UseVisualStyleBackColor = true;
            // 
            // u_applyLabel
            // 
            resources.ApplyResources(this.u_applyLabel, "u_applyLabel");
            this.u_applyLabel.Name = "u_applyLabel";
            // 
            // u_options
            // 
            this.u_options.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_options.FormattingEnabled = true;
            resources.ApplyResources(this.u_options, "u_options");
            this.u_options.Name = "u_options";
            // 
            // u_warningLabel
            // 
            this.u_warningLabel.AccessibleName = null;
            this.u_warningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_warningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_warningLabel, "u_warningLabel");
            this.u_warningLabel.MultiLine = true;
            this.u_warningLabel.Name = "u_warningLabel";
            this.u_warningLabel.TruncatedToolTipText = null;
            this.u_warningLabel.UnTruncatedToolTipText = null;
            // 
            // u_domainSeparator
            // 
            resources.ApplyResources(this.u_domainSeparator, "u_domainSeparator");
            this.u_domainSeparator.Name = "u_domainSeparator";
            this.u_domainSeparator.TabStop = false;
            // 
            // u_loginDomains
            // 
            resources.ApplyResources(this.u_loginDomains, "u_loginDomains");
            this.u_loginDomains.Name = "u_loginDomains";
            // 
            // DomainDisplay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_domainSeparator);
            this.Controls.Add(this.u_warningLabel);
            this.Controls.Add(this.u_options);
            this.Controls.Add(this.u_loginDomains);
            this.Controls.Add(this.u_applyLabel);
            this.Controls.Add(this.u_hideDomain);
            this.Controls.Add(this.u_displayDomain);
            this.Name = "DomainDisplay";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_domainSeparator;
        private System.Windows.Forms.RadioButton u_displayDomain;
        private System.Windows.Forms.RadioButton u_hideDomain;
        private System.Windows.Forms.Label u_applyLabel;
        private System.Windows.Forms.ComboBox u_options;
        private LoginDomains u_loginDomains;
        private Obrotro.WinFormsControls.Forms.TLabel u_warningLabel;
        private System.ComponentModel.IContainer components;

        internal bool ShowUpDown
        {
            get
            {
                return u_loginDomains.ShowUpDown;
            }
            set
            {
                u_loginDomains.ShowUpDown = value;
            }
        }

        internal bool ValidateInput()
        {
            return true;
        }                

        internal void UpdateConfiguration(IExplicitUDPAuth config)
        {
            config.DomainFieldHidden = u_hideDomain.Checked;
            // Restriction is stored only when that purpose is chosen and the list holds at least
            // one domain; for example, Restriction with an empty list saves as not restricted.
            config.DomainsRestricted = (u_options.SelectedItem as DomainsPurpose) == DomainsPurpose.Restriction && 
                u_loginDomains.Domains.Items.Count > 0;
            u_loginDomains.UpdateConfiguration(config);
        }

        internal void PopulateFromData(IExplicitUDPAuth config)
        {
            // Changing this button's state raises CheckedChanged, so UpdateControlStates can run
            // here before the combo and list are refilled below.
            u_hideDomain.Checked = config.DomainFieldHidden;
            u_options.Items.Clear();
            u_options.Items.Add(DomainsPurpose.Selection);
            u_options.Items.Add(DomainsPurpose.Restriction);
            u_options.SelectedItem = config.DomainsRestricted ? DomainsPurpose.Restriction : DomainsPurpose.Selection;
            u_loginDomains.PopulateFromData(config);
        }
        
        void UpdateControlStates()
        {
            bool showWarningLabel= false;
            if (u_hideDomain.Checked && ((u_options.SelectedItem as DomainsPurpose) == DomainsPurpose.Selection))
            {
                // With the field hidden and the selection purpose, exactly one domain shows the
                // warning and disables adding, so the list cannot grow past that one domain.
                showWarningLabel = (u_loginDomains.Domains.Items.Count == 1);

                //If the user has already added more than one domains and wants to hide the domain  field 
                //then ask the user if he wants to clear all the domains, if he asnwer no, reset "hide domain field" option
                if (u_loginDomains.Domains.Items.Count > 1)
                {
                    // cr 060616 785760 - hiding the domain asks twice
                    CtxButton result = MessageBoxHelper.YesNoBox("$ManageAuth_HideDomainField");
                    if (result == CtxButton.Yes)
                    {
                        // ClearDomains raises no UpdateDomains event, so the warning and add
                        // button are set by the lines below in this same run.
                        u_loginDomains.ClearDomains();
                    }
                    else
                    {
                        // Declining reverts to showing the domain field; checking this button
                        // clears the hide button, whose CheckedChanged reruns this method with the
                        // hide condition now false.
                        u_displayDomain.Checked = true;
                    }
                }
            }

            u_warningLabel.Visible = showWarningLabel;
            u_loginDomains.EnableAddButton(!showWarningLabel);

            if (UpdateDomainDisplay != null)
            {
                UpdateDomainDisplay();
            }
        }
    }
}
