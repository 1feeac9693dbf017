using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for editing RestrictedDomains.
    /// </summary>
    public class EditRestrictedDomainForm : BasicForm
    {
        /// <summary>
        /// Domains available for selection.
        /// </summary>
        private StringCollection m_domainsAvailable;

        /// <summary>
        /// Domain that has been selected by the user.
        /// </summary>
        private string m_domainSelected;
        private System.Windows.Forms.Label u_domainLabel;
        private System.Windows.Forms.ComboBox u_domainSelection;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private SeparatorBar u_separator;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRestrictedDomainForm() 
        {            
            // Required designer variable.
            InitializeComponent();

            // Runs after InitializeComponent because the accessible name is taken from the label
            // text set by the resources.
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="availableDomains">List of domain names available for selection.</param>
        public EditRestrictedDomainForm(StringCollection availableDomains)
            : this()
        {
            m_domainsAvailable = availableDomains;
            // Starts empty, so Domain returns an empty string rather than null when nothing is
            // saved.
            m_domainSelected = String.Empty;
            PopulateFromData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRestrictedDomainForm));
            this.u_domainLabel = new System.Windows.Forms.Label();
            this.u_domainSelection = new System.Windows.Forms.ComboBox();
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_separator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_domainLabel
            // 
            resources.ApplyResources(this.u_domainLabel, "u_domainLabel");
            this.u_domainLabel.Name = "u_domainLabel";
            // 
            // u_domainSelection
            // 
            resources.ApplyResources(this.u_domainSelection, "u_domainSelection");
            this.u_domainSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_domainSelection.FormattingEnabled = true;
            this.u_domainSelection.Name = "u_domainSelection";
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_domainLabel);
            this.u_bodyPanel.Controls.Add(this.u_domainSelection);
            this.u_bodyPanel.Controls.Add(this.u_separator);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_separator
            // 
            resources.ApplyResources(this.u_separator, "u_separator");
            this.u_separator.Name = "u_separator";
            // 
            // EditRestrictedDomainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditRestrictedDomainForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Validators

        /// <summary>
        /// Assures that controls are accessible.
        /// </summary>
        private void MaintainAccessibility()
        {   
            u_domainSelection.AccessibleName = UIStringsHelper.TrimAccessibleName(u_domainLabel.Text);
        }

        #endregion

        #region Data methods

        /// <summary>
        /// Accessor for the domain that the user selects.
        /// </summary>
        internal string Domain
        {
            get { return m_domainSelected; }
        }

        /// <summary>
        /// Populates the form with data.
        /// </summary>        
        private void PopulateFromData()
        {
            // Populate the domains combobox
            string[] domains = new string[m_domainsAvailable.Count];
            // The names are copied into the combo box once. Later changes to the collection do not
            // show in the list.
            m_domainsAvailable.CopyTo(domains, 0);
            u_domainSelection.Items.AddRange(domains);
            // At least one domain is required. With an empty collection, setting index 0 throws
            // ArgumentOutOfRangeException.
            u_domainSelection.SelectedIndex = 0;
        }

        /// <summary>
        /// Updates the selected domain.
        /// </summary>
        private void UpdateConfiguration()
        {
            // With no selection (index -1), Domain stays empty. The DropDownList style allows only
            // listed names to be picked.
            if (u_domainSelection.SelectedIndex >= 0)
            {
                // Save the selected domain
                m_domainSelected = u_domainSelection.SelectedItem as string;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// This event is raised when the form is closing.
        /// </summary>
        /// <param name="e">A CancelEventArgs that contains event data.</param>        
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // There is no validation, so closing with OK always succeeds and saves the current
            // choice.
            if (this.DialogResult == DialogResult.OK)
            {
                // Update the domains
                UpdateConfiguration();
            }
        }

        #endregion
   
    }
}
