using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding UPNSuffixes.
    /// </summary>
    public class AddUPNSuffixForm : BasicForm
    {
        /// <summary>
        /// A StringCollection of UPNSuffixes previously configured for a -JSP node.
        /// </summary>
        private StringCollection m_allUPNSuffixes;

        /// <summary>
        /// UPNSuffix that has been added/updated.
        /// </summary>
        private string m_upnSuffix;

        private System.Windows.Forms.Panel u_bodyPanel;
        private System.Windows.Forms.TextBox u_upnValue;
        private System.Windows.Forms.Label u_upnLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddUPNSuffixForm()
        {
            // Required designer variable.
            InitializeComponent();
            
            // Runs after InitializeComponent because it reads the label text that the resources
            // have just applied.
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allUPNSuffixes">A StringCollection of UPNSuffixes previously configured for a -JSP node.</param>
        /// <param name="upnSuffix">UPNSuffix to be updated.</param>
        public AddUPNSuffixForm(StringCollection allUPNSuffixes, string upnSuffix)
            : this()
        {
            // Only this constructor sets the collection, and the duplicate check in ValidateInput
            // reads it. A form built with the default constructor leaves it null.
            m_allUPNSuffixes = allUPNSuffixes;
            // The starting value is kept for two reasons. PopulateFromData shows it, and the
            // duplicate check lets an edit keep its own value.
            m_upnSuffix = upnSuffix;
            PopulateFromData();
        }

        /// <summary>
        /// Accessor for the UPNSuffix added/updated through this form.
        /// </summary>
        internal string UPNSuffix
        {
            get { return m_upnSuffix; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUPNSuffixForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_upnValue = new System.Windows.Forms.TextBox();
            this.u_upnLabel = new System.Windows.Forms.Label();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            //
            // u_bodyPanel
            //
            this.u_bodyPanel.Controls.Add(this.u_upnValue);
            this.u_bodyPanel.Controls.Add(this.u_upnLabel);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_upnValue
            // 
            resources.ApplyResources(this.u_upnValue, "u_upnValue");
            this.u_upnValue.Name = "u_upnValue";
            // 
            // u_upnLabel
            // 
            resources.ApplyResources(this.u_upnLabel, "u_upnLabel");
            this.u_upnLabel.Name = "u_upnLabel";
            // 
            // AddUPNSuffixForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddUPNSuffixForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Assures that controls are accessible.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_upnValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_upnLabel.Text);
        }

        /// <summary>
        /// Populates the form with data.
        /// </summary>
        private void PopulateFromData()
        {
            u_upnValue.Text = UPNSuffix;
        }

        /// <summary>
        /// Validates the UPNSuffix entered by the user.
        /// </summary>
        /// <returns>True if the suffix is valid; else false.</returns>
        private bool ValidateInput()
        {
            bool isValid = true;

            // The entry is trimmed here and again on save, so the checked value and the stored
            // value are the same. For example, " a.com " is checked as "a.com".
            string upnSuffix = u_upnValue.Text.Trim();

            // Check for a valid upnSuffix
            if (!Validator.IsValidUPNSuffix(upnSuffix))
            {
                MessageBoxHelper.WarningBox("$ManageAuth_InvalidUPNSuffix");
                isValid = false;
            }
            // Check for a unique upnSuffix when adding a new upnSuffix
            else if (m_allUPNSuffixes.Contains(upnSuffix) && !upnSuffix.Equals(m_upnSuffix))
            {
                // An unchanged edit is not a duplicate. The match is exact and case-sensitive, so
                // "A.com" does not clash with "a.com".
                MessageBoxHelper.WarningBox("$ManageAuth_UPNSuffixAlreadyExists");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Updates the UPNSuffix value.
        /// </summary>
        private void UpdateConfiguration()
        {
            // Save UPNSuffix
            m_upnSuffix = u_upnValue.Text.Trim();
        }

        /// <summary>
        /// This event is raised when the form is closing.
        /// </summary>
        /// <param name="e">A CancelEventArgs that contains event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Only OK is validated. Any other close leaves UPNSuffix at its starting value.
            if (base.DialogResult == DialogResult.OK)
            {
                // Validate the UPNSuffix entered
                bool isValid = ValidateInput();

                // Cancel the closing operation, if validation fails
                e.Cancel = !isValid;

                // A rejected entry keeps the dialog open and leaves UPNSuffix unchanged.
                if (isValid)
                {
                    // Update UPNSuffix
                    UpdateConfiguration();
                }
            }
        }
    }
}
