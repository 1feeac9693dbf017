/*
 * Fills a dropdown with the client kinds that a configuration allows and shows the localized
 * description of the chosen kind in a label. PopulateFromData clears the list, then adds entries
 * according to RemoteEnabled, StreamingEnabled and the ADFS check, and selects the first entry.
 * Selecting an entry raises SelectedIndexChanged, which copies that entry's Description into
 * u_DescLabel. The entries are shared static ClientDescription values. Their text is looked up
 * through Resources.Localizer each time it is read.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.View
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.ConfigLibraryImpl;
    using Obrotro.WI.ConfigLibraryImpl.Authentication;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Authentication;
    using Obrotro.WI.Configuration.Client;
    using Obrotro.WinFormsControls.Forms;

    public class ClientDescriptionPicker : UserControl
    {

        /// <summary>
        /// Each instance holds only a resource key fragment, and its display name and description
        /// are loaded on every read rather than cached, so they always reflect what the localizer
        /// currently returns.
        /// </summary>
        private class ClientDescription
        {
            private static String PREFIX = "$ClientDesc_";
            private static String DESC_POSTFIX = "_Description";

            private readonly String m_nameKey;

            private ClientDescription(String nameKey)
            {
                m_nameKey = nameKey;
            }

            public override String ToString()
            {
                // The combo box renders items through ToString, so LOCAL is displayed as the text
                // loaded for key "$ClientDesc_LocalClient".
                return Resources.Localizer.Load("WIForms_", PREFIX + m_nameKey);
            }

            public String Description
            {
                get
                {
                    // For LOCAL the key becomes "$ClientDesc_LocalClient_Description", which is
                    // the display key plus the postfix.
                    return Resources.Localizer.Load("WIForms_", PREFIX + m_nameKey + DESC_POSTFIX);
                }
            }

            /// <summary>
            /// The constructor is private, so these five fields are the only instances and can be
            /// compared by reference.
            /// </summary>
            internal static readonly ClientDescription LOCAL = new ClientDescription("LocalClient");
            internal static readonly ClientDescription EMBED = new ClientDescription("EmbeddedClient");
            internal static readonly ClientDescription JAVA = new ClientDescription("JavaClient");
            internal static readonly ClientDescription RDP = new ClientDescription("RDPClient");
            internal static readonly ClientDescription RADE = new ClientDescription("RADEClient");
        }
        private System.Windows.Forms.GroupBox u_GroupBox;
        private TLabel u_DescLabel;
        private ResultPaneComboBox u_ClientsDropDown;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ClientDescriptionPicker()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        private void MaintainAccessibility()
        {
            // This runs after InitializeComponent because the group box caption is only set once
            // ApplyResources has run; before that the accessible name would be built from empty
            // text.
            u_ClientsDropDown.AccessibleName = UIStringsHelper.TrimAccessibleName(u_GroupBox.Text);
        }

        internal void PopulateFromData(IWIConfiguration m_Config)
        {
            IApplicationDeploymentConfiguration configApp = m_Config.ApplicationDeployment;
            // Clearing first makes repeated calls replace the list instead of appending duplicate
            // entries.
            u_ClientsDropDown.Items.Clear();

            if (configApp.RemoteEnabled)
            {
                u_ClientsDropDown.Items.Add(ClientDescription.LOCAL);
                u_ClientsDropDown.Items.Add(ClientDescription.EMBED);
                // When the authentication point is ADFS, remote delivery offers only the local and
                // embedded entries.
                if (!ADFS(m_Config))
                {
                    u_ClientsDropDown.Items.Add(ClientDescription.JAVA);
                    u_ClientsDropDown.Items.Add(ClientDescription.RDP);
                }
            }

            if (configApp.StreamingEnabled)
            {
                u_ClientsDropDown.Items.Add(ClientDescription.RADE);
            }

            // If neither remote nor streaming is enabled, the list stays empty and the label keeps
            // whatever text it had; otherwise setting SelectedItem raises SelectedIndexChanged,
            // which fills the label.
            if (u_ClientsDropDown.Items.Count > 0)
            {
                u_ClientsDropDown.SelectedItem = u_ClientsDropDown.Items[0];
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDescriptionPicker));
            this.u_GroupBox = new System.Windows.Forms.GroupBox();
            this.u_DescLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientsDropDown = new Obrotro.WinFormsControls.Forms.ResultPaneComboBox();
            this.u_GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_GroupBox
            // 
            resources.ApplyResources(this.u_GroupBox, "u_GroupBox");
            this.u_GroupBox.BackColor = System.Drawing.SystemColors.Window;
            this.u_GroupBox.Controls.Add(this.u_DescLabel);
            this.u_GroupBox.Controls.Add(this.u_ClientsDropDown);
            this.u_GroupBox.Name = "u_GroupBox";
            this.u_GroupBox.TabStop = false;
            // 
            // u_DescLabel
            // 
            this.u_DescLabel.AccessibleName = null;
            resources.ApplyResources(this.u_DescLabel, "u_DescLabel");
            this.u_DescLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_DescLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_DescLabel.MultiLine = true;
            this.u_DescLabel.Name = "u_DescLabel";
            this.u_DescLabel.TruncatedToolTipText = null;
            this.u_DescLabel.UnTruncatedToolTipText = null;
            // 
            // u_ClientsDropDown
            // 
            resources.ApplyResources(this.u_ClientsDropDown, "u_ClientsDropDown");
            this.u_ClientsDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_ClientsDropDown.Name = "u_ClientsDropDown";
            this.u_ClientsDropDown.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
            // 
            // ClientDescriptionPicker
            // 
            this.Controls.Add(this.u_GroupBox);
            this.Name = "ClientDescriptionPicker";
            resources.ApplyResources(this, "$this");
            this.u_GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 根据通过下拉框选择的description动态改变label的文本。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The as-cast yields null when nothing is selected, and in that case the label is left
            // unchanged.
            ClientDescription desc = u_ClientsDropDown.SelectedItem as ClientDescription;
            if (desc != null)
            {
                u_DescLabel.Text = desc.Description;
            }
        }

        private bool ADFS(IWIConfiguration m_Config)
        {
            bool _isADFS = false;

            // Configurations older than WI45, or ones that do not implement IWIConfiguration45,
            // are reported as non-ADFS.
            if (m_Config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                IWIConfiguration45 _WIConfig = m_Config as IWIConfiguration45;
                if (_WIConfig != null)
                {
                    // The explicit cast throws InvalidCastException if the authentication
                    // configuration does not implement IAuthenticationConfiguration41.
                    _isADFS = AuthPoint.IsADFS(((Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41)_WIConfig.AuthenticationConfiguration).AuthPoint);
                }
            }

            return _isADFS;
        }
    }
}
