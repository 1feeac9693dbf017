// This provides the dialog for a user to add a new configuration server to the
// local farm.

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Discovery;
    using Obrotro.CMI.WIExt.Util;
   
    // This dialog is shared by the AddConfigSource and EditConfigSource tasks.  It has ok/cancel buttons
    // depending on whether user wants to add or edit a configuration server.
    public class AddConfigSource : BasicForm
    {
        #region Control Variables
        /// <summary>
        /// Hosts already configured. ValidateInput rejects a typed name that matches any of them,
        /// ignoring case, unless it is also the host being edited. Only the three-argument
        /// constructor sets this field.
        /// </summary>
        private IList<String> m_ExistingHosts;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The host the dialog opened with. ValidateInput compares it without regard to case, so
        /// keeping the same name during an edit is not reported as a duplicate.
        /// </summary>
        private String m_Host;
        private ComboBox u_ServerTextBox;
        #endregion

        public AddConfigSource()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public AddConfigSource(String host,
                               String[] possibleHosts,
                               IList<String> existingHosts)
            : this()
        {
            // The original host is kept for the duplicate check and is also shown as the starting
            // text.
            m_Host = host;
            u_ServerTextBox.Text = host;
            
            // A null possibleHosts leaves the drop-down list empty, but typing a name still works.
            if (possibleHosts != null)
            {
                u_ServerTextBox.Items.AddRange(possibleHosts);
            }

            m_ExistingHosts = existingHosts;
        }

        void MaintainAccessibility()
        {
            // The accessible name comes from the form description because InitializeComponent adds
            // no label for the combo box.
            this.u_ServerTextBox.AccessibleName = Obrotro.CMI.WIExt.Util.UIStringsHelper.TrimAccessibleName(this.FormDescription);
        }


        /// <summary>
        /// Returns the trimmed text with its case unchanged. ValidateInput upper-cases its own copy
        /// only for checking.
        /// </summary>
        public String ConfigServer
        {
            get
            {
                return u_ServerTextBox.Text.Trim();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddConfigSource));
            this.u_ServerTextBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ServerTextBox
            // 
            resources.ApplyResources(this.u_ServerTextBox, "u_ServerTextBox");
            this.u_ServerTextBox.Name = "u_ServerTextBox";
            this.u_ServerTextBox.Sorted = true;
            // 
            // AddConfigSource
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ServerTextBox);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddConfigSource";
            this.Tag = "";
            this.Activated += new System.EventHandler(this.AddConfigSource_Focus);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ServerTextBox, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Starts from the controller's configuration servers, upper-cased, then removes every
        /// listed host except hostToKeep. For example, servers "a" and "b" with the list showing
        /// "A" and "B" and hostToKeep "B" give ["B"]. A null controller gives an empty result.
        /// </summary>
        internal static String[] GetPossibleHosts(DiscoveryController controller,
                                                  ListView.ListViewItemCollection hostsToRemove,
                                                  String hostToKeep)
        {
            List<String> possibleHosts = new List<string>();

            if (controller != null) // If controller is not null, we know a csm node is selected.
            {
                IList<String> allHosts = controller.DiscoveryConfiguration.PersistInfo.ConfigurationServers;
                foreach (String host in allHosts)
                {
                    possibleHosts.Add(host.ToUpper());
                }
            }
            foreach (ListViewItem item in hostsToRemove)
            {
                String itemHost = item.Text;
                // Removal uses exact case and drops only the first match, so list text must
                // already be upper case to remove anything.
                if (!itemHost.Equals(hostToKeep))
                {
                    possibleHosts.Remove(itemHost);                   
                }
            }
            String[] possibleHostsArray = new String[possibleHosts.Count];
            possibleHosts.CopyTo(possibleHostsArray, 0);

            return possibleHostsArray;
        }


        /// <summary>
        /// Runs the name-format check first, then the duplicate check. The first failure shows its
        /// own warning and makes the result false.
        /// </summary>
        private bool ValidateInput()
        {
            bool result = true;
            String confServer = this.u_ServerTextBox.Text.Trim().ToUpper();

            // Don't allow weird host names. Even "Localhost" will be accepted.
            if (!Validator.IsValidServerName(confServer))
            {
                MessageBoxHelper.WarningBox("$LocalSiteTask_InvalidServerName");
                result = false;
            }

            if (result)
            {
                foreach (String partialCCName in this.m_ExistingHosts)
                {
                    // Both comparisons ignore case. A name equal to the edited host is skipped, so
                    // an unchanged edit passes.
                    if (String.Compare(partialCCName, confServer, true) == 0
                        && (String.Compare(confServer, m_Host, true) != 0) )
                    {
                        MessageBoxHelper.WarningBox("$LocalSiteTask_ServerAlreadyExists");
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Runs on every Activated event, so the combo box takes focus each time the dialog comes
        /// to the front.
        /// </summary>
        private void AddConfigSource_Focus(Object sender, EventArgs e)
        {
            u_ServerTextBox.Focus();
        }

        /// <summary>
        /// Only an OK close is validated; Cancel closes freely. A failed check sets e.Cancel, which
        /// keeps the dialog open so the user can correct the name.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if(DialogResult == DialogResult.OK)
            {
                e.Cancel = !ValidateInput();
            }
        }
    }
}
