/*
 * Edits a site's client proxy policy: an ordered list of address/mask rules plus a default proxy
 * specification. PopulateFromData loads each rule that has a condition into the AERUDMapping list
 * and appends the default as the last row. The Add and Edit events open AddMappingForm,
 * EditMappingForm or EditDefaultMapping for a ClientProxyListViewItem. When the form closes with
 * OK, UpdateConfiguration rebuilds the policy from the list rows in display order.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Routing.Client;
    using Obrotro.WinFormsControls.Forms;

    public class ClientProxyForm : BasicForm
    {
        /// <summary>
        /// Only the two-argument constructor sets these; the parameterless constructor leaves them
        /// null and does not call PopulateFromData.
        /// </summary>
        private IConfiguration           m_Config        = null;
        private IClientProxyPolicy       m_ProxyPolicy   = null;
        private System.Windows.Forms.Panel u_bodyPanel;
        private AERUDMapping u_mapping;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_ButtonSepBar;
        private IconMessage        u_icaOnlySettingsMsg = null;
        private System.ComponentModel.IContainer components;

        #region Constructors and destructor

        public ClientProxyForm()
        {
            InitializeComponent();
            u_icaOnlySettingsMsg.Message = Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
        }

        public ClientProxyForm(
            string siteName,
            IConfiguration config)
            : this()
        {
            // The window title is built from the existing title and the site name.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_ProxyPolicy = config.ClientProxyPolicy;
            m_Config = config;
            PopulateFromData();
        }
        #endregion

        #region Controls code
        private void PopulateFromData()
        {
            ListView lv = u_mapping.ManagedList;
            IProxySpecification         proxySpec   = m_ProxyPolicy.Default;
            ClientProxyListViewItem     lvi         = new ClientProxyListViewItem(proxySpec, true);

            ArrayList                   ar          = new ArrayList();
            System.Windows.Forms.ListViewItem item;

            foreach (IClientProxyRule rule in m_ProxyPolicy.Rules)
            {
                // Rules without a condition are not listed, and because UpdateConfiguration
                // replaces Rules with the listed rows only, saving with OK drops them from the
                // policy.
                if (rule.Condition != null)
                {
                    item = new ClientProxyListViewItem(rule, false);
                    ar.Add(item);
                }
            }

            // The ArrayList is converted to a ListViewItem array so the rows can be added in one
            // AddRange call.
            lv.Items.AddRange((ListViewItem[])ar.ToArray(typeof(ListViewItem)));
            // The default row goes last, which is the row AERUDMapping locks.
            lv.Items.Add(lvi);

            // The note that the settings apply to ICA only is shown only when streaming is
            // enabled.
            u_icaOnlySettingsMsg.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
        }

        private bool ValidateInput()
        {
            // This always returns true, so closing with OK always saves.
            return true;
        }

        private void UpdateConfiguration()
        {
            ListView lv = u_mapping.ManagedList;
            ArrayList m_PolicySpecs = new ArrayList();
            IClientProxyRule rule;

            // The foreach cast throws if any row is not a ClientProxyListViewItem. Row order
            // becomes rule order: for example, rows A, B and the default yield Rules [A, B], and
            // Default is set from the default row.
            foreach (ClientProxyListViewItem lvi in lv.Items)
            {
                if (lvi.IsDefault)
                {
                    // If several rows were flagged as default the last one would win; if there
                    // were none, Default would be left as it was.
                    m_ProxyPolicy.Default = CreateProxySpec(lvi);
                }
                else
                {
                    rule = CreateRule(lvi);
                    m_PolicySpecs.Add(rule);
                }
            }
            m_ProxyPolicy.Rules = m_PolicySpecs;
        }

        private IProxySpecification CreateProxySpec(ClientProxyListViewItem lvi)
        {
            IProxySpecification spec;
            ProxyType type = lvi.Method.Type;

            // Only HTTP and Secure specifications carry an address and port; every other type is
            // created from the type alone, so any address or port on the row is not used.
            if ((type == ProxyType.HTTP) ||
                 (type == ProxyType.Secure))
            {
                spec = m_ProxyPolicy.CreateProxySpecification(type, lvi.ProxyAddress, lvi.ProxyPort);
            }
            else
            {
                spec = m_ProxyPolicy.CreateProxySpecification(type);
            }

            return spec;
        }

        private IClientProxyRule CreateRule(ClientProxyListViewItem lvi)
        {
            IClientProxyRule rule = m_ProxyPolicy.CreateRule();
            // The rule's condition is built from the row's subnet address and mask, and its result
            // is the proxy specification from the same row.
            Obrotro.WI.Configuration.Routing.Server.IAddressMaskCondition condition = rule.CreateMaskCondition(lvi.Address, lvi.Mask);
            rule.Condition = condition;
            rule.Result = CreateProxySpec(lvi);
            return rule;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                bool valid = ValidateInput();
                if (valid)
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientProxyForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_mapping = new Obrotro.CMI.WIExt.WIForms.ClientProxy.AERUDMapping();
            this.u_ButtonSepBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_icaOnlySettingsMsg = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_mapping);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_mapping
            // 
            this.u_mapping.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.u_mapping, "u_mapping");
            this.u_mapping.Name = "u_mapping";
            this.u_mapping.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditClientRoute);
            this.u_mapping.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddClientRoute);
            // 
            // u_ButtonSepBar
            // 
            resources.ApplyResources(this.u_ButtonSepBar, "u_ButtonSepBar");
            this.u_ButtonSepBar.Name = "u_ButtonSepBar";
            this.u_ButtonSepBar.TabStop = false;
            // 
            // u_icaOnlySettingsMsg
            // 
            resources.ApplyResources(this.u_icaOnlySettingsMsg, "u_icaOnlySettingsMsg");
            this.u_icaOnlySettingsMsg.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_icaOnlySettingsMsg.Name = "u_icaOnlySettingsMsg";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_icaOnlySettingsMsg);
            this.Controls.Add(this.u_ButtonSepBar);
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.clientSideProxy);
            this.Name = "ClientProxyForm";
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ButtonSepBar, 0);
            this.Controls.SetChildIndex(this.u_icaOnlySettingsMsg, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 添加按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddClientRoute(Object sender, ItemManagementEventArgs e)
        {
            ListView lv = u_mapping.ManagedList;
            // The new row is created as non-default and is added to the list only if the dialog
            // returns OK; a cancelled dialog discards it.
            ClientProxyListViewItem lvi = new ClientProxyListViewItem(false);
            AddMappingForm f = new AddMappingForm(lv, lvi, m_Config);
            AddOwnedForm(f);
            if (f.ShowDialog() == DialogResult.OK)
            {
                u_mapping.AddItem(lvi);
            }
        }


        /// <summary>
        /// 编辑按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditClientRoute(Object sender, ItemManagementEventArgs e)
        {
            ListView lv = u_mapping.ManagedList;
            // Editing acts only when exactly one row is selected; zero or several selected rows do
            // nothing.
            if (lv.SelectedItems.Count == 1)
            {
                ClientProxyListViewItem lvi = (ClientProxyListViewItem)lv.SelectedItems[0];
                BasicForm f;
                // The default row has no address or mask, so it gets its own dialog. The
                // ShowDialog result is not checked here, so any change has to come through the
                // dialog acting on lvi itself.
                if (lvi.IsDefault)
                {
                    f = new EditDefaultMapping(lvi, m_Config);
                }
                else
                {
                    f = new EditMappingForm(lv, lvi, m_Config);
                }
                AddOwnedForm(f);
                f.ShowDialog();
            }
        }
    }
}
