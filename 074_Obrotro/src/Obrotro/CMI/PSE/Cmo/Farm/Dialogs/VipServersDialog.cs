/*
 * Edits a cloned VirtualIPRange by dividing its addresses among servers, shown one row per server
 * in a table with the leftover count in a label. The Add, Remove and Count handlers each write to
 * the clone and then call RebuildServers. RebuildServers derives the rows, the unassigned total
 * and the button states again from the clone. The Add and Count handlers read m_unassigned, which
 * is correct only because every edit ends with that rebuild. Farm must be set before Add is
 * clicked, because the server picker reads the framework, the server tree root and the name lookup
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using System.Globalization;
using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Cmo.Server;
using ccl = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;

namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    /// <summary>
    /// Lets the user split a virtual IP range's addresses among servers. The unassigned count is
    /// always the range's AddressCount minus the sum of the per-server counts shown in the table.
    /// </summary>
    internal class VipServersDialog : Form
    {
        /// <summary>
        /// Working copy of the range; it is replaced only through the IPRange setter, and the table
        /// is always derived from it.
        /// </summary>
        private VirtualIPRange m_range;
        private string m_unassignedTemplate;
        /// <summary>
        /// Addresses held by no server, as of the last RebuildServers.
        /// </summary>
        private ulong m_unassigned;
        /// <summary>
        /// Needed only by the Add handler, which reads the framework, the root server folder and
        /// the name-to-server lookup from it.
        /// </summary>
        private FarmCmo m_farm;

        public VipServersDialog()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new Button[] { u_addButton, u_removeButton, u_countButton });
            ButtonHandler.CreateButtonGroup(new Button[] { u_ok, u_cancel });

            // The label's designer text is kept as the format template before RebuildServers
            // replaces it. It is formatted with the unassigned count as {0}.
            m_unassignedTemplate = u_unassignedLabel.UText;
        }

        public FarmCmo Farm
        {
            get { return m_farm; }
            set { m_farm = value; }
        }

        public VirtualIPRange IPRange
        {
            get { return m_range; }
            set
            {
                // Edits go to the object Clone returns, not to the one passed in, so read IPRange
                // back after OK to get them. The table is rebuilt at once.
                m_range = (VirtualIPRange)value.Clone();

                RebuildServers();
            }
        }

        /// <summary>
        /// Clears and refills the table from the range while summing the per-server counts. It then
        /// sets the unassigned count and label, and enables Add only while addresses remain.
        /// </summary>
        private void RebuildServers()
        {
            ulong total = 0;
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(u_table))
            {
                u_table.Items.Clear();
                foreach (string serverName in IPRange.ServerNames)
                {
                    // Column 0 holds the name, which the Remove and Count handlers use as the key
                    // through item.Text. Column 1 holds the count, which the Count handler parses
                    // back.
                    ulong serverCount = IPRange.GetAddressCountFor(serverName);
                    ListViewItem item = new ListViewItem(new string[] 
                    {
                        serverName,
                        serverCount.ToString(CultureInfo.CurrentCulture)
                    });

                    total += serverCount;
                    u_table.Items.Add(item);
                }
            }

            // Items.Clear drops the selection, so the Remove and Count buttons are refreshed here
            // by hand.
            u_table_SelectedIndexChanged(null, null);

            // Example: a range of 10 with servers holding 3 and 4 leaves 3 unassigned.
            m_unassigned = m_range.AddressCount - total;
            u_unassignedLabel.UText = string.Format(CultureInfo.CurrentCulture, m_unassignedTemplate, m_unassigned);            

            // When nothing is unassigned there is nothing left to split, so Add stays disabled
            // until a removal or a lower count frees addresses.
            if (m_unassigned == 0)
            {
                u_addButton.Enabled = false;
                return;
            }

            u_addButton.Enabled = true;
        }

        /// <summary>
        /// Lets the user pick servers licensed for virtual IP addresses, then splits all currently
        /// unassigned addresses among them.
        /// </summary>
        private void u_addButton_Click(object sender, EventArgs e)
        {
            ServerMultiSelectDialog dlg = new ServerMultiSelectDialog();
            // Throws if Farm was never set.
            ccl.ICmiFramework2 framework = Farm.Extension.Framework;
            dlg.Selector.Initialize(framework, LicensableFeature.VirtualIPAddress);

            ccl.CollectionOfCmoTreeNode nodes = new ccl.CollectionOfCmoTreeNode();
            nodes.Add(Farm.RootServerFolder.Node);
            dlg.Selector.RootNodes = nodes;

            foreach (string serverName in IPRange.ServerNames)
            {
                // Servers already in the range are hidden from the picker so none is added twice.
                dlg.ServersToSkip.Add(Farm.Servers[serverName]);
            }

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ReadOnlyCollection<Obrotro.CMI.PSE.Cmo.Server.ServerCmo> servers = dlg.SelectedServers;

                int newServerCount = servers.Count;
                // Unassigned addresses are split evenly, and the last selected server also takes
                // the remainder. For example, 10 among 3 servers gives 3, 3 and 4.
                ulong shareAmount = m_unassigned / (ulong)newServerCount;
                ulong remainder = m_unassigned % (ulong)newServerCount;

                // The last server is found by reference, so only that one instance gets the
                // remainder, even if two servers compare equal.
                ServerCmo lastServer = servers[newServerCount - 1];
                foreach (ServerCmo server in servers)
                {
                    if (!Object.ReferenceEquals(server, lastServer))
                    {
                        IPRange.SetAddressCountFor(server.Name, shareAmount);
                        continue;
                    }

                    IPRange.SetAddressCountFor(server.Name, shareAmount + remainder);
                }

                // The shares plus the remainder add up to exactly the old unassigned count, so the
                // rebuild shows 0 unassigned and disables Add.
                RebuildServers();
            }
        }

        /// <summary>
        /// Each removed server's addresses return to the unassigned count when the table is
        /// rebuilt.
        /// </summary>
        private void u_removeButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in u_table.SelectedItems)
            {
                IPRange.Remove(item.Text);
            }

            RebuildServers();
        }

        /// <summary>
        /// Sets one count for every selected server, capped by the value computed below. Nothing
        /// happens with an empty selection.
        /// </summary>
        private void u_countButton_Click(object sender, EventArgs e)
        {
            if (u_table.SelectedItems.Count == 0)
            {
                return;
            }

            // This is the cap per server if all selected servers get the same count: the
            // unassigned addresses plus their current counts, divided by how many are selected.
            // Example: 4 unassigned with selected servers holding 3 and 5 gives 6. Counts are
            // parsed in the current culture, the same culture RebuildServers wrote them in.
            ulong rangeMax = m_unassigned;
            foreach (ListViewItem item in u_table.SelectedItems)
            {
                rangeMax += ulong.Parse(item.SubItems[1].Text, CultureInfo.CurrentCulture);
            }

            // Integer division drops the remainder: 9 shared by 2 servers gives a cap of 4.
            rangeMax /= (ulong)u_table.SelectedItems.Count;

            VipCountDialog dialog = new VipCountDialog();
            dialog.AvailableAddresses = rangeMax;
            // With more than one server selected, the count box keeps its default.
            if (u_table.SelectedItems.Count == 1)
            {
                // With a single server selected, the box starts at that server's current count.
                dialog.Count = IPRange.GetAddressCountFor(u_table.SelectedItems[0].Text);
            }

            if (DialogResult.OK == dialog.ShowDialog(this))
            {
                foreach (ListViewItem item in u_table.SelectedItems)
                {
                    // Every selected server gets the same count.
                    IPRange.SetAddressCountFor(item.Text, dialog.Count);
                }
                RebuildServers();
            }
        }

        /// <summary>
        /// RebuildServers calls this with null arguments, so it must not use sender or e.
        /// </summary>
        private void u_table_SelectedIndexChanged(object sender, EventArgs e)
        {
            u_removeButton.Enabled = u_table.SelectedIndices.Count > 0;
            u_countButton.Enabled = u_table.SelectedIndices.Count > 0;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container when managed resources are released, then
        /// lets the base Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VipServersDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.u_table = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.u_unassignedLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_removeButton = new System.Windows.Forms.Button();
            this.u_countButton = new System.Windows.Forms.Button();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_table
            // 
            resources.ApplyResources(this.u_table, "u_table");
            this.u_table.AllowColumnReorder = true;
            this.u_table.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.u_table.FullRowSelect = true;
            this.u_table.Name = "u_table";
            this.u_table.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_table.UseCompatibleStateImageBehavior = false;
            this.u_table.View = System.Windows.Forms.View.Details;
            this.u_table.SelectedIndexChanged += new System.EventHandler(this.u_table_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // u_unassignedLabel
            // 
            this.u_unassignedLabel.AccessibleName = null;
            resources.ApplyResources(this.u_unassignedLabel, "u_unassignedLabel");
            this.u_unassignedLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_unassignedLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_unassignedLabel.Name = "u_unassignedLabel";
            this.u_unassignedLabel.TruncatedToolTipText = null;
            this.u_unassignedLabel.UnTruncatedToolTipText = null;
            // 
            // u_addButton
            // 
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.UseVisualStyleBackColor = true;
            this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);
            // 
            // u_removeButton
            // 
            resources.ApplyResources(this.u_removeButton, "u_removeButton");
            this.u_removeButton.Name = "u_removeButton";
            this.u_removeButton.UseVisualStyleBackColor = true;
            this.u_removeButton.Click += new System.EventHandler(this.u_removeButton_Click);
            // 
            // u_countButton
            // 
            resources.ApplyResources(this.u_countButton, "u_countButton");
            this.u_countButton.Name = "u_countButton";
            this.u_countButton.UseVisualStyleBackColor = true;
            this.u_countButton.Click += new System.EventHandler(this.u_countButton_Click);
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            // 
            // VipServersDialog
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_countButton);
            this.Controls.Add(this.u_removeButton);
            this.Controls.Add(this.u_addButton);
            this.Controls.Add(this.u_unassignedLabel);
            this.Controls.Add(this.u_table);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VipServersDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView u_table;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Its designer text is the format template that the constructor saves, so changes to that
        /// text must keep a {0} placeholder.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.TLabel u_unassignedLabel;
        private System.Windows.Forms.Button u_addButton;
        private System.Windows.Forms.Button u_removeButton;
        private System.Windows.Forms.Button u_countButton;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;

        #endregion

    }
}
