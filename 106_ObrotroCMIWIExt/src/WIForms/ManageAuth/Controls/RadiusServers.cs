/*
 * List view of RADIUS servers with an address column and a port column; resizing the control
 * stretches the address column.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    public partial class RadiusServers : AERUDManagedListView
    {
        public RadiusServers()
        {
            InitializeComponent();

            u_ListView.Columns.Clear();
            u_ListView.Columns.Add(u_address);
            u_ListView.Columns.Add(u_port);

            UseShortcutKeySet = (int)AERUDManagedListView.ShortcutKeys.NoChanges;
        }

        private void RadiusServers_Resize(object sender, EventArgs e)
        {
            // Example: with a list 300 wide and a port column 80 wide, the address column gets
            // 216.
            u_address.Width = u_ListView.Width - (u_port.Width + 4);
        }
    }
}
