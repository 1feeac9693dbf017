/*
 * Dialog for editing one client-subnet-to-proxy mapping held in a ClientProxyListViewItem. The
 * three-argument constructor fills the address and mask boxes from the item and passes the proxy
 * fields to ProxySpecCtrl. When the dialog closes with OK, it validates the address, then the
 * mask, then the proxy settings, and stops at the first failure. Only if all three pass are the
 * values written back into the same item object, so the caller sees the changes through its own
 * reference. Any failure cancels the close.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Routing.Client;
    using Obrotro.WinFormsControls.Forms;

    public class AddMappingForm : BasicForm
    {
        /// <summary>
        /// These hold the parsed results between ValidateInput and UpdateConfiguration and are only
        /// meaningful after a successful validation.
        /// </summary>
        private IPAddress m_ValidatedAddress;
        private IPAddress m_ValidatedMask;
        private ClientProxyListViewItem m_LVI;
        private ListView m_View;
        private IConfiguration m_config;
        private System.ComponentModel.IContainer components;
        private Obrotro.CMI.WIExt.Forms.Controls.TextBoxIpAddress u_MaskValue;
        private Obrotro.CMI.WIExt.Forms.Controls.TextBoxIpAddress u_AddressValue;
        private GroupBox u_clientSubnet;
        private System.Windows.Forms.Label u_maskLabel;
        private System.Windows.Forms.GroupBox u_proxyGroup;
        private ProxySpecCtrl u_ProxySpecCtrl;
        private System.Windows.Forms.Label u_addressLabel;

        #region Constructors and destructor

        public AddMappingForm()
        {
            InitializeComponent();
            // These assignments replace the SpecialAddresses lists set in InitializeComponent, so
            // both boxes end up with empty lists.
            u_AddressValue.SpecialAddresses = new String[] { };
            u_MaskValue.SpecialAddresses = new String[] { };
            MaintainAccessibility();
        }

        public AddMappingForm(
            ListView view,
            ClientProxyListViewItem lvi,
            IConfiguration config)
            : this()
        {
            m_LVI = lvi;
            m_View = view;
            m_config = config;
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

        #endregion

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMappingForm));
            this.u_clientSubnet = new System.Windows.Forms.GroupBox();
            this.u_MaskValue = new Obrotro.CMI.WIExt.Forms.Controls.TextBoxIpAddress();
            this.u_AddressValue = new Obrotro.CMI.WIExt.Forms.Controls.TextBoxIpAddress();
            this.u_maskLabel = new System.Windows.Forms.Label();
            this.u_addressLabel = new System.Windows.Forms.Label();
            this.u_proxyGroup = new System.Windows.Forms.GroupBox();
            this.u_ProxySpecCtrl = new Obrotro.CMI.WIExt.WIForms.ClientProxy.ProxySpecCtrl();
            this.u_clientSubnet.SuspendLayout();
            this.u_proxyGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_clientSubnet
            // 
            this.u_clientSubnet.Controls.Add(this.u_MaskValue);
            this.u_clientSubnet.Controls.Add(this.u_AddressValue);
            this.u_clientSubnet.Controls.Add(this.u_maskLabel);
            this.u_clientSubnet.Controls.Add(this.u_addressLabel);
            resources.ApplyResources(this.u_clientSubnet, "u_clientSubnet");
            this.u_clientSubnet.Name = "u_clientSubnet";
            this.u_clientSubnet.TabStop = false;
            // 
            // u_MaskValue
            // 
            resources.ApplyResources(this.u_MaskValue, "u_MaskValue");
            this.u_MaskValue.Name = "u_MaskValue";
            this.u_MaskValue.SpecialAddresses = new string[] {
        "0.0.0.0",
        "10.0.0.0",
        "14.0.0.0",
        "24.0.0.0",
        "39.0.0.0",
        "127.0.0.0",
        "128.0.0.0",
        "169.254.0.0",
        "172.16.0.0",
        "191.255.0.0",
        "192.0.0.0",
        "192.0.2.0",
        "192.88.99.0",
        "192.168.0.0",
        "198.18.0.0",
        "223.255.255.0",
        "224.0.0.0",
        "240.0.0.0"};
            this.u_MaskValue.TabStop = true;
            // 
            // u_AddressValue
            // 
            resources.ApplyResources(this.u_AddressValue, "u_AddressValue");
            this.u_AddressValue.Name = "u_AddressValue";
            this.u_AddressValue.SpecialAddresses = new string[] {
        "0.0.0.0",
        "10.0.0.0",
        "14.0.0.0",
        "24.0.0.0",
        "39.0.0.0",
        "127.0.0.0",
        "128.0.0.0",
        "169.254.0.0",
        "172.16.0.0",
        "191.255.0.0",
        "192.0.0.0",
        "192.0.2.0",
        "192.88.99.0",
        "192.168.0.0",
        "198.18.0.0",
        "223.255.255.0",
        "224.0.0.0",
        "240.0.0.0"};
            this.u_AddressValue.TabStop = true;
            // 
            // u_maskLabel
            // 
            resources.ApplyResources(this.u_maskLabel, "u_maskLabel");
            this.u_maskLabel.Name = "u_maskLabel";
            // 
            // u_addressLabel
            // 
            resources.ApplyResources(this.u_addressLabel, "u_addressLabel");
            this.u_addressLabel.Name = "u_addressLabel";
            // 
            // u_proxyGroup
            // 
            this.u_proxyGroup.Controls.Add(this.u_ProxySpecCtrl);
            resources.ApplyResources(this.u_proxyGroup, "u_proxyGroup");
            this.u_proxyGroup.Name = "u_proxyGroup";
            this.u_proxyGroup.TabStop = false;
            // 
            // u_ProxySpecCtrl
            // 
            resources.ApplyResources(this.u_ProxySpecCtrl, "u_ProxySpecCtrl");
            this.u_ProxySpecCtrl.Name = "u_ProxySpecCtrl";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_clientSubnet);
            this.Controls.Add(this.u_proxyGroup);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.clientSideProxy);
            this.Name = "AddMappingForm";
            this.Controls.SetChildIndex(this.u_proxyGroup, 0);
            this.Controls.SetChildIndex(this.u_clientSubnet, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.u_clientSubnet.ResumeLayout(false);
            this.u_proxyGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void MaintainAccessibility()
        {
            u_AddressValue.AccessibleName =
                UIStringsHelper.TrimAccessibleName(u_addressLabel.Text);

            u_MaskValue.AccessibleName =
                UIStringsHelper.TrimAccessibleName(u_maskLabel.Text);
        }

        #region Protected members
        protected void PopulateFromData()
        {
            // Concatenating with "" turns a null address into an empty string instead of throwing;
            // a non-null IPAddress is rendered through ToString.
            u_AddressValue.SafeText = "" + m_LVI.Address;
            u_MaskValue.SafeText = "" + m_LVI.Mask;

            u_ProxySpecCtrl.PopulateFromData(m_LVI, m_config);
        }

        private bool ValidateInput()
        {
            bool valid = true;

            try
            {				       
                // A false IsValid is turned into an exception so that invalid text and a Parse
                // failure both reach the same warning.
                if (u_AddressValue.IsValid)
                {
                    m_ValidatedAddress = System.Net.IPAddress.Parse(u_AddressValue.Text);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                MessageBoxHelper.WarningBox("$ClientProxy_InvalidAddress");
                valid = false;
            }

            // The mask is checked only when the address passed, so each attempt shows at most one
            // warning.
            if (valid)
            {
                try
                {				       
                    if (u_MaskValue.IsValid)
                    {
                        m_ValidatedMask = System.Net.IPAddress.Parse(u_MaskValue.Text);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    MessageBoxHelper.WarningBox("$ClientProxy_InvalidMask");
                    valid = false;
                }
            }

            if (valid)
            {
                valid = u_ProxySpecCtrl.ValidateInput();
            }

            return valid;
        }

        /// <summary>
        /// This relies on the fields filled by a successful ValidateInput, so it must not be called
        /// before that.
        /// </summary>
        private void UpdateConfiguration()
        {
            m_LVI.Address = m_ValidatedAddress;
            m_LVI.Mask = m_ValidatedMask;
            u_ProxySpecCtrl.UpdateConfiguration(m_LVI);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK result triggers validation and write-back; any other close leaves the
            // item untouched. Setting e.Cancel keeps the dialog open so the user can correct the
            // input.
            if (this.DialogResult == DialogResult.OK)
            {
                bool valid = ValidateInput();
                if (!valid)
                {
                    e.Cancel = true;
                }
                else
                {
                    UpdateConfiguration();
                }
            }
            base.OnClosing(e);
        }
        #endregion
    }
}
