/*
 * Lets the user pick a proxy type and, for types with an address, enter its host and port, reading
 * from and writing to a ClientProxyListViewItem. The expected order is PopulateFromData, then
 * ValidateInput, then UpdateConfiguration. Validation parses the port into m_ValidatedPort, which
 * the update reads, so the update must follow a validation that succeeded. Changing the type only
 * enables or disables the address and port boxes.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Routing.Client;

    /// <summary>
    /// The proxy part of a mapping: the proxy type, and for HTTP and Secure proxies the proxy's
    /// address and port. It reads from and writes to a ClientProxyListViewItem.
    /// </summary>
    public class ProxySpecCtrl : UserControl
    {
        private ComboBox u_typeCombo;
        private Label u_addressLabel;
        private TextBox u_addressValue;
        private Label u_portLabel;
        private TextBox u_portValue;
        /// <summary>
        /// Set only by ValidateInput, which parses the port text into it for UpdateConfiguration to
        /// write.
        /// </summary>
        private int m_ValidatedPort;

        public ProxySpecCtrl()
        {
            u_typeCombo = new ComboBox();
            u_addressLabel = new Label();
            u_addressValue = new TextBox();
            u_portLabel = new Label();
            u_portValue = new TextBox();
            SuspendLayout();
            u_typeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            u_typeCombo.Dock = DockStyle.Top;
            u_typeCombo.Name = "u_typeCombo";
            u_typeCombo.SelectedIndexChanged += new EventHandler(u_typeCombo_SelectedIndexChanged);
            u_addressLabel.Dock = DockStyle.Top;
            u_addressLabel.Name = "u_addressLabel";
            u_addressLabel.Text = Localizer.Load(Localizer.CLIENTPROXY, "$ProxyAddress");
            u_addressValue.Dock = DockStyle.Top;
            u_addressValue.Name = "u_addressValue";
            u_portLabel.Dock = DockStyle.Top;
            u_portLabel.Name = "u_portLabel";
            u_portLabel.Text = Localizer.Load(Localizer.CLIENTPROXY, "$ProxyPort");
            u_portValue.Dock = DockStyle.Top;
            u_portValue.Name = "u_portValue";
            // Added from bottom to top: with Dock Top the last added control docks first, so the
            // combo ends up at the top and the port box at the bottom.
            Controls.Add(u_portValue);
            Controls.Add(u_portLabel);
            Controls.Add(u_addressValue);
            Controls.Add(u_addressLabel);
            Controls.Add(u_typeCombo);
            Name = "ProxySpecCtrl";
            ResumeLayout(false);
            foreach (ProxyType type in Enum.GetValues(typeof(ProxyType)))
            {
                // Aliased names give the same value more than once; each proxy is listed once.
                if (u_typeCombo.FindStringExact(new ProxyMethod(type).ToString()) < 0)
                {
                    u_typeCombo.Items.Add(new ProxyMethod(type));
                }
            }
        }

        private ProxyMethod SelectedMethod
        {
            get { return (ProxyMethod)u_typeCombo.SelectedItem; }
        }

        public void PopulateFromData(ClientProxyListViewItem lvi, IConfiguration config)
        {
            // Items are matched by type rather than by object, since the row holds its own
            // ProxyMethod instance. If nothing matches, the selection stays as it was.
            foreach (ProxyMethod method in u_typeCombo.Items)
            {
                if (method.Type == lvi.Method.Type)
                {
                    u_typeCombo.SelectedItem = method;
                }
            }
            u_addressValue.Text = lvi.ProxyAddress;
            // For types without an address the port text is blank, while the stored host still
            // appears in a disabled box.
            u_portValue.Text = lvi.Method.HasAddress ? lvi.ProxyPort.ToString() : "";
            UpdateControlStates();
        }

        /// <summary>
        /// A proxy with an address needs a valid server name and port; other types need nothing.
        /// </summary>
        public bool ValidateInput()
        {
            if (!SelectedMethod.HasAddress)
            {
                return true;
            }
            // The host is trimmed before the check, and UpdateConfiguration writes the same
            // trimmed text. The port text is passed without trimming.
            if (!Validator.IsValidServerName(u_addressValue.Text.Trim()))
            {
                MessageBoxHelper.WarningBox("$ClientProxy_InvalidProxyAddress");
                return false;
            }
            if (!Validator.IsValidPortNumber(u_portValue.Text, out m_ValidatedPort))
            {
                MessageBoxHelper.WarningBox("$ClientProxy_InvalidProxyPort");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the proxy into the row; call after ValidateInput succeeded.
        /// </summary>
        public void UpdateConfiguration(ClientProxyListViewItem lvi)
        {
            lvi.Method = SelectedMethod;
            // For types without an address only the type is written, and the row keeps its old
            // host and port.
            if (SelectedMethod.HasAddress)
            {
                lvi.ProxyAddress = u_addressValue.Text.Trim();
                lvi.ProxyPort = m_ValidatedPort;
            }
        }

        private void UpdateControlStates()
        {
            // SelectedMethod is null until an item is selected, and in that case both boxes are
            // disabled.
            bool hasAddress = SelectedMethod != null && SelectedMethod.HasAddress;
            u_addressValue.Enabled = hasAddress;
            u_portValue.Enabled = hasAddress;
        }

        private void u_typeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
