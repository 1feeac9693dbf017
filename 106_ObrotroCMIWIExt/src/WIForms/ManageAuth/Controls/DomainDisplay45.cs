/*
 * Edits the 4.5 domain settings of explicit authentication: whether the domain field is hidden and
 * whether a list of display domains is pre-populated. It embeds LoginDomains in display-list mode,
 * so the list it edits is the configuration's display domains. PopulateFromData loads the list
 * first and picks the combo entry from the list's size. ValidateInput rejects a pre-populated
 * choice with no domains, and UpdateConfiguration writes either an empty list or the edited one.
 * Every radio, combo and list change reruns UpdateControlStates to keep the list's enabled state,
 * the warning label and the add button in step.
 */
using System;
using System.Collections.Generic;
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
    public class DomainDisplay45 : UserControl
    {
        public DomainDisplay45()
        {
            InitializeComponent();
            MaintainAccessibility();

            u_loginDomains.Title = "";
            // Must be set before PopulateFromData, since LoginDomains reads it to choose between
            // display domains and login domains.
            u_loginDomains.IsDisplayList = true;
            u_loginDomains.UpdateDomains += UpdateControlStates;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainDisplay45));
            this.u_hideDomain = new System.Windows.Forms.RadioButton();
            this.u_displayDomain = new System.Windows.Forms.RadioButton();
            this.u_options = new System.Windows.Forms.ComboBox();
            this.u_warningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_optionsLabel = new System.Windows.Forms.Label();
            this.u_loginDomains = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.LoginDomains();
            this.u_domainSeparator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_hideDomain
            // 
            resources.ApplyResources(this.u_hideDomain, "u_hideDomain");
            this.u_hideDomain.Name = "u_hideDomain";
            this.u_hideDomain.UseVisualStyleBackColor = true;
            this.u_hideDomain.CheckedChanged += new System.EventHandler(this.u_displayDomainCheckedChanged);
            // 
            // u_displayDomain
            // 
            resources.ApplyResources(this.u_displayDomain, "u_displayDomain");
            this.u_displayDomain.Checked = true;
            this.u_displayDomain.Name = "u_displayDomain";
            this.u_displayDomain.TabStop = true;
            this.u_displayDomain.UseVisualStyleBackColor = true;
            this.u_displayDomain.CheckedChanged += new System.EventHandler(this.u_displayDomainCheckedChanged);
            // 
            // u_options
            // 
            this.u_options.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_options.FormattingEnabled = true;
            resources.ApplyResources(this.u_options, "u_options");
            this.u_options.Name = "u_options";
            this.u_options.SelectedIndexChanged += new System.EventHandler(this.u_optionsValueChanged);
            this.u_options.SelectedValueChanged += new System.EventHandler(this.u_optionsValueChanged);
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
            // u_optionsLabel
            // 
            resources.ApplyResources(this.u_optionsLabel, "u_optionsLabel");
            this.u_optionsLabel.Name = "u_optionsLabel";
            // 
            // u_loginDomains
            // 
            resources.ApplyResources(this.u_loginDomains, "u_loginDomains");
            this.u_loginDomains.Name = "u_loginDomains";
            // 
            // u_domainSeparator
            // 
            resources.ApplyResources(this.u_domainSeparator, "u_domainSeparator");
            this.u_domainSeparator.Name = "u_domainSeparator";
            this.u_domainSeparator.TabStop = false;
            // 
            // DomainDisplay45
            // 
            this.Controls.Add(this.u_optionsLabel);
            this.Controls.Add(this.u_warningLabel);
            this.Controls.Add(this.u_loginDomains);
            this.Controls.Add(this.u_options);
            this.Controls.Add(this.u_displayDomain);
            this.Controls.Add(this.u_hideDomain);
            this.Controls.Add(this.u_domainSeparator);
            this.Name = "DomainDisplay45";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_domainSeparator;
        private System.Windows.Forms.RadioButton u_hideDomain;
        private System.Windows.Forms.RadioButton u_displayDomain;
        private System.Windows.Forms.ComboBox u_options;
        private LoginDomains u_loginDomains;
        private Obrotro.WinFormsControls.Forms.TLabel u_warningLabel;
        private System.Windows.Forms.Label u_optionsLabel;
        private System.ComponentModel.IContainer components;

        internal bool ValidateInput()
        {
            bool isValid = true;

            // Only the PrePopulated choice requires entries; an empty list under Empty passes.
            if ((DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated && 
                u_loginDomains.Domains.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_NoDomainSpecified");
                isValid = false;
            }

            return isValid;
        }

        internal void UpdateConfiguration(IExplicitUDPAuth config)
        {
            config.DomainFieldHidden = u_hideDomain.Checked;
            // The (object) cast makes this a reference comparison, which holds when the selected
            // item is the same DomainsPurpose.Empty object added in PopulateFromData. In that case
            // any entries still in the list are discarded and an empty display list is saved.
            if (u_options.SelectedItem == (object)DomainsPurpose.Empty)
                ((IExplicitUDPAuth45)config).DisplayDomains = new List<string>();
            else
                u_loginDomains.UpdateConfiguration(config);
        }

        internal void PopulateFromData(IExplicitUDPAuth config)
        {
            u_hideDomain.Checked = config.DomainFieldHidden;
            u_displayDomain.Checked = !config.DomainFieldHidden;

            u_options.Items.Clear();
            u_options.Items.Add(DomainsPurpose.Empty);
            u_options.Items.Add(DomainsPurpose.PrePopulated);

            // The list is loaded before the combo selection because the choice is derived from its
            // size: no display domains selects Empty, and one or more selects PrePopulated.
            u_loginDomains.PopulateFromData(config);
            u_options.SelectedItem = (u_loginDomains.Domains.Items.Count == 0) ?
                DomainsPurpose.Empty : DomainsPurpose.PrePopulated;
            u_loginDomains.Enabled = ((DomainsPurpose)u_options.SelectedItem) == DomainsPurpose.PrePopulated;
        }

        private void MaintainAccessibility()
        {
            u_options.AccessibleName = UIStringsHelper.TrimAccessibleName(u_optionsLabel.Text);
        }

        void UpdateControlStates()
        {
            // Disabling LoginDomains also makes its inner list report disabled, so
            // LoginDomains.UpdateConfiguration collects no entries.
            u_loginDomains.Enabled = ((DomainsPurpose)u_options.SelectedItem) == DomainsPurpose.PrePopulated;
            bool showWarningLabel = false;
            if (u_hideDomain.Checked)
            {
                u_options.Enabled = true;
                if ((DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated)
                    showWarningLabel = (u_loginDomains.Domains.Items.Count == 1);

                //If the user has already added more than one domains and wants to hide the domain  field 
                //then ask the user if he wants to clear all the domains, if he answers no, reset "hide domain field" option
                if (u_loginDomains.Domains.Items.Count > 1)
                {
                    CtxButton result = MessageBoxHelper.YesNoBox("$ManageAuth_HideDomainField");
                    if (result == CtxButton.Yes)
                    {
                        u_loginDomains.ClearDomains();
                    }
                    else
                    {
                        // Declining reverts to showing the domain field; that check raises
                        // CheckedChanged on both radio buttons, and both route back into this
                        // method.
                        u_displayDomain.Checked = true;
                    }
                }
            }

            u_warningLabel.Visible = showWarningLabel;
            u_loginDomains.EnableAddButton(!showWarningLabel);
        }

        /// <summary>
        /// Wired to both SelectedIndexChanged and SelectedValueChanged, so one combo change can run
        /// UpdateControlStates more than once.
        /// </summary>
        private void u_optionsValueChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_displayDomainCheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
