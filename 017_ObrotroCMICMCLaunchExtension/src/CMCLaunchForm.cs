/*
 * Offers recently used servers, optionally filtered by farm, and starts the external management
 * console for the chosen one. Recent entries come from the owning Extension's shared list, stored
 * as "FARM:SERVER" or ":SERVER". On OK, the choice is moved to the front of that list under a lock
 * and then the process is started. The OK button is enabled only while the combo box holds
 * non-blank text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;
using System.Security.Permissions;

namespace Obrotro.CMI.CMCLaunchExtension
{
    public class CMCLaunchForm : Form
    {
        #region Private member variables
        private Obrotro.WinFormsControls.Forms.TLabel InstructionsLabel;
        private System.Windows.Forms.Label MPSLabel;
        private System.Windows.Forms.ComboBox ServerComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private Container components;
        #endregion

        #region Private member variables
        private Extension extension;
        #endregion

        #region Protected Member Variables
        /// <summary>
        /// Farm taken from the selected tree, or null. It filters the listed entries and prefixes
        /// the entry saved on OK.
        /// </summary>
        private string m_farm;
        #endregion

        #region Constructors and Destructors

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public CMCLaunchForm(Extension ex, string farm, string server)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            InitializeComponent();
            extension = ex;
            m_farm = farm;

            int serverCount = 0;
            // The list is shared with the extension's persistence and with other dialogs, so both
            // reading and writing lock on it.
            lock (extension.RecentServers)
            {
                char[] colonChars = { ':' };
                foreach (String server1 in extension.RecentServers)
                {
                    string[] pieces = server1.Split(colonChars);
                    // An entry is listed only if it splits into exactly two parts, and the farm is
                    // unknown, the stored farm part is empty, or the farm matches ignoring case.
                    // For example, "FARM1:SRV2" is listed for farm "farm1", while "SRV2" alone
                    // never is.
                    if (pieces != null && pieces.Length == 2 &&
                         (farm == null || pieces[0].Length <= 0 ||
                         farm.Equals(pieces[0], StringComparison.CurrentCultureIgnoreCase)))
                    {
                        // add the server only if belongs to the farm.
                        ServerComboBox.Items.Add(pieces[1]);
                        // Stops once more than ten entries have been added, so at most eleven are
                        // listed.
                        if (++serverCount > 10)
                        {
                            break;
                        }
                    }
                }

            }
            // The most recent matching entry is preselected. If none matched, the server found in
            // the tree is used; with neither, the box is empty and OK is disabled.
            if (serverCount > 0)
            {
                ServerComboBox.Text = (String)ServerComboBox.Items[0];
                okButton.Enabled = true;
            }
            else
            {
                if (server != null)
                {
                    ServerComboBox.Text = server;
                    okButton.Enabled = true;
                }
                else
                {
                    ServerComboBox.Text = String.Empty;
                    okButton.Enabled = false;
                }
            }
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMCLaunchForm));
            this.InstructionsLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.MPSLabel = new System.Windows.Forms.Label();
            this.ServerComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InstructionsLabel
            // 
            this.InstructionsLabel.AccessibleName = null;
            this.InstructionsLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.InstructionsLabel, "InstructionsLabel");
            this.InstructionsLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.InstructionsLabel.MultiLine = true;
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.TruncatedToolTipText = null;
            this.InstructionsLabel.UnTruncatedToolTipText = null;
            // 
            // MPSLabel
            // 
            resources.ApplyResources(this.MPSLabel, "MPSLabel");
            this.MPSLabel.Name = "MPSLabel";
            // 
            // ServerComboBox
            // 
            this.ServerComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            resources.ApplyResources(this.ServerComboBox, "ServerComboBox");
            this.ServerComboBox.Name = "ServerComboBox";
            this.ServerComboBox.TextChanged += new System.EventHandler(this.ServerComboBox_TextChanged);
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // CMCLaunchForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.ServerComboBox);
            this.Controls.Add(this.MPSLabel);
            this.Controls.Add(this.InstructionsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMCLaunchForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }


        private void ServerComboBox_TextChanged(object sender, System.EventArgs e)
        {
            okButton.Enabled = ServerComboBox.Text.Trim().Length > 0;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // The leading colon matches the stored format, so an entry saved without a farm reads
            // ":SERVER".
            string server = ":" + ServerComboBox.Text.Trim();

            Close();

            // Remove followed by Insert at 0 moves an existing copy to the front instead of adding
            // a duplicate. For example, farm "F" with text " S1 " stores "F:S1".
            lock (extension.RecentServers)
            {
                if (m_farm == null)
                {
                    extension.RecentServers.Remove(server);
                    extension.RecentServers.Insert(0, server);
                }
                else
                {
                    extension.RecentServers.Remove(m_farm + server);
                    extension.RecentServers.Insert(0, m_farm + server);
                }
            }
            // Spaces, tabs and quotes are stripped from the argument, so text "my srv" becomes
            // "-pta:mysrv". The working directory is the install path found when the extension was
            // built.
            ProcessStartInfo startInfo = new ProcessStartInfo(Extension.CmcExe, "-pta" + String.Concat(server.Split(new char[] { ' ', '\t', '"' })));
            startInfo.WorkingDirectory = Extension.CmcPath;
            Process.Start(startInfo);
        }
        #endregion
    }
}
