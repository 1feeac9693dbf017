/*
 * Extends the add-server dialog so that a listed server can be renamed, rejecting a new name that
 * already appears in the server list it is given.
 */
#region Namespaces and Assemblies

using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
#endregion Namespaces and Assemblies

namespace Obrotro.CMI.WIExt.WIForms.Discovery
{
    public class EditServerForm : AddServerForm
    {
        private IList<string> m_ExistingServers;
        private System.ComponentModel.IContainer components;

        #region Constructors

        public EditServerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The existing name goes to the base constructor, and the list is kept only for the
        /// duplicate test in ValidateInput.
        /// </summary>
        public EditServerForm(IList<string> existingServers, string existingName)
            :base(existingName)
        {
            InitializeComponent();

            m_ExistingServers = existingServers;
        }

        #endregion Constructors


        #region Validation

        /// <summary>
        /// Base checks run first. The entered name is then trimmed and upper-cased, and it passes
        /// if it equals ServerName or is absent from the list: " srv1 " becomes "SRV1" and is
        /// refused when the list contains exactly "SRV1" and that differs from ServerName. A
        /// refusal shows a warning from a resource key.
        /// </summary>
        protected override bool ValidateInput()
        {
            bool valid = base.ValidateInput();
            if (valid)
            {
                string newName = u_ServernameTextbox.Text.Trim().ToUpper();
                valid = (newName == this.ServerName ||
                        !m_ExistingServers.Contains(newName));

                if (!valid)
                {
                    MessageBoxHelper.WarningBox("$Discovery_DuplicateServerAddress");
                }
            }

            return valid;
        }

        #endregion Validation

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(EditServerForm));
            this.SuspendLayout();
            // 
            // EditServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "EditServerForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion InitializeComponent
    }
}
