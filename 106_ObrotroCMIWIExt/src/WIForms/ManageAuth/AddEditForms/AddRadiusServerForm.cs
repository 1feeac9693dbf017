/*
 * Collects a host and port for one RADIUS server in a modal dialog. The second constructor fills
 * the text boxes from the item being added or edited, and keeps the list view for the duplicate
 * check. When the dialog closes with OK, OnClosing runs ValidateInput. If the input fails, the
 * close is cancelled. If it passes, the trimmed host and parsed port are written back into that
 * same item, which Host and Port then return. The parameterless constructor only builds the
 * layout, so the validation-and-write path depends on the second constructor's item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding RadiusServers: a host and a port. On a valid OK the entry is written into
    /// the item handed in (so an edit updates its row) and is read back through Host and Port.
    /// </summary>
    public class AddRadiusServerForm : BasicForm
    {
        /// <summary>
        /// May be null, in which case ValidateInput skips the duplicate check entirely.
        /// </summary>
        private ListView m_allServers;
        /// <summary>
        /// Shared with the caller and changed in place by OnClosing, so Host and Port hold the
        /// entered values only after a valid OK.
        /// </summary>
        private RadiusServerListViewItem m_server;
        private Panel u_bodyPanel;
        private Label u_hostLabel;
        private TextBox u_hostValue;
        private Label u_portLabel;
        private TextBox u_portValue;

        public AddRadiusServerForm()
        {
            this.u_bodyPanel = new Panel();
            this.u_hostLabel = new Label();
            this.u_hostValue = new TextBox();
            this.u_portLabel = new Label();
            this.u_portValue = new TextBox();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            this.u_hostLabel.AutoSize = true;
            this.u_hostLabel.Dock = DockStyle.Top;
            this.u_hostLabel.Name = "u_hostLabel";
            this.u_hostValue.Dock = DockStyle.Top;
            this.u_hostValue.Name = "u_hostValue";
            this.u_portLabel.AutoSize = true;
            this.u_portLabel.Dock = DockStyle.Top;
            this.u_portLabel.Name = "u_portLabel";
            this.u_portValue.Dock = DockStyle.Top;
            this.u_portValue.Name = "u_portValue";
            // With DockStyle.Top the control added last docks first and sits highest, so adding in
            // reverse gives host label, host box, port label, port box from top to bottom.
            this.u_bodyPanel.Controls.Add(this.u_portValue);
            this.u_bodyPanel.Controls.Add(this.u_portLabel);
            this.u_bodyPanel.Controls.Add(this.u_hostValue);
            this.u_bodyPanel.Controls.Add(this.u_hostLabel);
            this.u_bodyPanel.Dock = DockStyle.Fill;
            this.u_bodyPanel.Name = "u_bodyPanel";
            this.Controls.Add(this.u_bodyPanel);
            // Index 0 puts the fill panel at the front of the z-order, so it docks last and takes
            // only the space the other docked controls leave.
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddRadiusServerForm";
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <param name="allServers">The RADIUS servers already in the list.</param>
        /// <param name="server">The server being added or edited.</param>
        public AddRadiusServerForm(ListView allServers, RadiusServerListViewItem server)
            : this()
        {
            m_allServers = allServers;
            m_server = server;
            u_hostValue.Text = server.Host;
            // The port is shown as decimal text, so an edited entry opens with its current values.
            u_portValue.Text = Convert.ToString(server.Port);
        }

        internal string Host
        {
            get { return m_server.Host; }
        }

        internal int Port
        {
            get { return m_server.Port; }
        }

        /// <summary>
        /// The host must be a server name and the port a port number; the pair must not match another
        /// row of the list.
        /// </summary>
        private bool ValidateInput(out string host, out int port)
        {
            // Trimmed before both the check and the write, so surrounding spaces never reach the
            // item.
            host = u_hostValue.Text.Trim();
            if (!Validator.IsValidServerName(host))
            {
                MessageBoxHelper.WarningBox("$ManageAuth_InvalidRadiusServer");
                // An out parameter must be assigned on every return, and the port text is never
                // parsed on this path.
                port = 0;
                return false;
            }
            // Both checks the text and sets port, which the duplicate test below then compares
            // against.
            if (!Validator.IsValidPortNumber(u_portValue.Text, out port))
            {
                MessageBoxHelper.WarningBox("$ManageAuth_InvalidRadiusPort");
                return false;
            }
            if (m_allServers != null)
            {
                foreach (ListViewItem item in m_allServers.Items)
                {
                    RadiusServerListViewItem other = item as RadiusServerListViewItem;
                    // Skipping m_server lets an edit be saved unchanged without matching itself.
                    // Hosts compare ignoring case and ports exactly: "Srv1" with 1812 matches an
                    // existing "srv1" with 1812 but not "srv1" with 1813.
                    if (other != null && other != m_server && other.Port == port
                        && string.Equals(other.Host, host, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBoxHelper.WarningBox("$ManageAuth_RadiusServerAlreadyExists");
                        return false;
                    }
                }
            }
            return true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Only OK is validated, so Cancel or closing the window leaves m_server untouched.
            if (base.DialogResult == DialogResult.OK)
            {
                string host;
                int port;
                bool isValid = ValidateInput(out host, out port);
                // A cancelled close keeps the dialog open after the warning, so the user can
                // correct the entry.
                e.Cancel = !isValid;
                if (isValid)
                {
                    m_server.Host = host;
                    m_server.Port = port;
                }
            }
        }
    }
}
