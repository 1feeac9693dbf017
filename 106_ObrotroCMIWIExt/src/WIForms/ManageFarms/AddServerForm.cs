using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using System.Collections.Specialized;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    /// <summary>
    /// Class to provide Add/Edit server UI.
    /// </summary>
    public class AddServerForm : BasicForm
    {
        #region private member variables
        private string m_Address;
        private System.Windows.Forms.TextBox u_ServerName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Collections.Specialized.StringCollection m_ServersList;
        private System.Windows.Forms.Label u_ServerNameLabel;
        #endregion

        #region constructor and destructor
        /// <summary>
        /// Constructor for form to Add a server to a farm.
        /// </summary>
        public AddServerForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Constructor for form to add a server to a farm.
        /// </summary>
        /// <param name="otherServers">List of servers</param>
        /// <param name="address">Address of the server</param>
        public AddServerForm(StringCollection otherServers, string address)
            :
            this()
        {
            // ValidateInput enumerates this list, so it must be non-null before the dialog closes
            // with OK.
            m_ServersList = otherServers;
            // Kept as the original address. The duplicate check compares against it so an edited
            // entry may keep its own name.
            m_Address = address;
            PopulateFromData();
        }
        #endregion

        #region public accessors
        /// <summary>
        /// Gets/Sets address of the server.
        /// </summary>
        internal string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
                // Reloads the text box, so any unsaved typing is replaced by the new value.
                PopulateFromData();
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Maintains accessibility names.
        /// </summary>
        private void MaintainAccessibility()
        {
            this.u_ServerName.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_ServerNameLabel.Text);
        }

        /// <summary>
        /// Populates the controls with the data.
        /// </summary>
        private void PopulateFromData()
        {
            u_ServerName.Text = Address;
        }

        /// <summary>
        /// Performs validation of user input.
        /// </summary>
        /// <returns>True if the input is valid, false otherwise</returns>
        protected virtual bool ValidateInput()
        {
            bool isInputValid = true;
            // Surrounding whitespace is ignored, so a whitespace-only entry counts as empty.
            string newAddress = u_ServerName.Text.Trim();

            //Check for empty name
            if (newAddress.Length == 0)
            {
                MessageBoxHelper.WarningBox("$ManageFarms_ServerNameRequired");
                isInputValid = false;
            }
            //check for invalid hostname
            else if (!Validator.IsValidServerName(newAddress))
            {
                MessageBoxHelper.WarningBox("$ManageFarms_InvalidServerName");
                isInputValid = false;
            }
            if (isInputValid)
            {
                // Runs only after the name passes the empty and format checks, so at most one
                // warning is shown.
                foreach (string serverName in m_ServersList)
                {
                    //NOTE culture settings not taken in to account but should not matter in this case
                    //since we only want to detect a case insensitive exact match
                    if (string.Compare(serverName, newAddress, true) == 0 &&
                        string.Compare(newAddress, Address, true) != 0)
                    {
                        // A case-insensitive match with a listed server is rejected unless the new
                        // address equals the original Address ignoring case. For example, editing
                        // "web1" to "WEB1" is accepted even when the list holds "web1".
                        MessageBoxHelper.WarningBox("$ManageFarms_ServerNameAlreadyExists");
                        isInputValid = false;
                        break;
                    }
                }
            }
            return isInputValid;

        }

        /// <summary>
        /// Updates the configuration with the user input.
        /// </summary>
        internal void UpdateConfiguration()
        {
            // Address changes only here, after validation has passed on OK. A cancelled dialog
            // leaves the original value.
            m_Address = u_ServerName.Text.Trim();
        }

        /// <summary>
        /// Dispose managed resources.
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddServerForm));
            this.u_ServerName = new System.Windows.Forms.TextBox();
            this.u_ServerNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ServerName
            // 
            resources.ApplyResources(this.u_ServerName, "u_ServerName");
            this.u_ServerName.Name = "u_ServerName";
            // 
            // u_ServerNameLabel
            // 
            resources.ApplyResources(this.u_ServerNameLabel, "u_ServerNameLabel");
            this.u_ServerNameLabel.Name = "u_ServerNameLabel";
            // 
            // AddServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ServerNameLabel);
            this.Controls.Add(this.u_ServerName);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
            this.Name = "AddServerForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ServerName, 0);
            this.Controls.SetChildIndex(this.u_ServerNameLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Handler called when the form is closed.
        /// </summary>
        /// <param name="e">Reason for cancelling</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Checks run only when closing with OK. Any other close skips them and keeps
                // Address unchanged.
                bool isInputValid = ValidateInput();
                // Cancelling the close keeps the dialog open, so the user can correct the entry
                // after the warning.
                e.Cancel = !isInputValid;
                if (isInputValid)
                {
                    UpdateConfiguration();
                }
            }
            base.OnClosing(e);
        }
        #endregion
    }
}
