namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;

    using Obrotro.CMI.WIExt.Util;


    using Obrotro.CMI;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.ConfigLibraryImpl;
    using Obrotro.WI.ConfigLibraryImpl.Authentication;
    using Obrotro.WI.Configuration.Authentication;

    /// <summary>
    /// Summary description for RemoteClientPage.
    /// </summary>
    public class RemoteClientPage : BasicPropertyPage
    {
        private const string PAGE_ID =  "WIEXT:CLIENTDEPLOY:REMOTECLIENTPAGE";


        private RdpClientPrefsForm	m_RdpClientPrefsForm = null;

        private Obrotro.WI.Configuration.IConfiguration m_Config;
        private WIClientDeployProperty m_Parent;

        private ClientsCollection AllClientsCollection;

		private WebClientPrefsForm m_WebClientPrefsForm;
        private JavaClientPrefsForm m_JavaClientPrefsForm;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_assistiveText;
        private System.Windows.Forms.CheckBox u_allowCustomise;
        private System.Windows.Forms.Panel u_bodyPanel;
        private System.Windows.Forms.GroupBox u_FallbackBox;
        private System.Windows.Forms.Panel u_methodsPanel;
        private System.Windows.Forms.Button u_propertiesButton;
        private System.Windows.Forms.Label u_methodsListLabel;
        private System.Windows.Forms.ListView u_methodsList;
        private System.Windows.Forms.Button u_default;
		private Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender u_wiHelpExtender;
		private CommonICACtrl u_FallbackCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
		private Obrotro.WinFormsControls.Forms.TLabel u_RDPDeskWarningFoot;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initialize a new instance of the <see cref="RemoteClientPage"/> class.
        /// </summary>
        public RemoteClientPage()
        {
            // Designer-only path: no configuration is loaded, so PopulateFromData and
            // UpdateControlStates are never run and m_Config stays null.
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Makes sure all settings that are supposed to in accessibility settings, stay in accessibility settings.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_methodsList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_methodsListLabel.Text);
        }


        /// <summary>
        /// Initialize a new instance of the <see cref="RemoteClientPage"/> class.
        /// </summary>
        public RemoteClientPage(WIClientDeployProperty parent, Obrotro.WI.Configuration.IConfiguration config)
            :base(PAGE_ID)
        {
            InitializeComponent();
			u_assistiveText.HelpLinkClicked +=new Obrotro.WinFormsControls.Forms.AssistiveTextLinkClickedHandler(u_wiHelpExtender.AssistiveTextHelpLinkClicked);
            m_Config = config;
            m_Parent = parent;
            // The collection belongs to the parent, so Enabled and IsDefault changes made here are
            // what VersionSupportPage reads when it is activated.
            AllClientsCollection = m_Parent.AllClientsCollection;
            u_FallbackCtrl.OnChange += new EventHandler(PageDataChanged);
            PopulateFromData();
            UpdateControlStates();
        }

        
        /// <summary>
        /// Populates the contens depending on configuration data.
        /// </summary>
        private void PopulateFromData()
        {
            u_methodsList.Items.Clear();
            // PopulateFromData runs once, from the constructor, so this adds the list's only
            // column. In List view its width gives each item a full row.
            u_methodsList.Columns.Add(new System.Windows.Forms.ColumnHeader());
            u_methodsList.Columns[0].Width = u_methodsList.Width;
            ArrayList clientMethodList = new ArrayList();

            foreach (ClientMethod client in AllClientsCollection)
            {
                if (IsSupportedClient(client))
                {
                    clientMethodList.Add(new ClientMethodListViewItem(client));
                }
            }

            ClientMethodListViewItem[] client_array = new ClientMethodListViewItem[clientMethodList.Count] ;
            // ToArray with the element type returns a typed array, which AddRange needs.
            client_array = (ClientMethodListViewItem[])clientMethodList.ToArray(typeof(ClientMethodListViewItem));
            // The next line selects Items[0], so at least one supported client must be in the
            // collection. An empty list throws there.
            u_methodsList.Items.AddRange(client_array);

            // focus on local ICA client in the beginning
            u_methodsList.Items[0].Selected = true;

			// Before 4.6 the selection moves from the first item to the default client. From 4.6
			// on there is no default.
			if (!IsVersion46OrLater)
			{
				foreach (ClientMethodListViewItem item in u_methodsList.Items)
				{
					ClientMethod client = (ClientMethod)item.Tag;
					if (client.IsDefault)
					{
						item.Selected = true;
						break;
					}
				}
			}

            ActiveControl = u_methodsList;

            u_allowCustomise.Checked = RemoteClientConfig.AllowCustomizeClients;

		
            // Before 4.6 only, the default button and the fallback box are shown. The fallback box
            // also needs the Java client to be supported, so it stays hidden under ADFS.
            u_default.Visible = !IsVersion46OrLater;
            u_FallbackBox.Visible = !IsVersion46OrLater && IsSupportedClient(AllClientsCollection.JavaClient);
			if (!IsVersion46OrLater)
			{
				u_FallbackCtrl.PopulateFromData(RemoteClientConfig);
			}
        }


        /// <summary>
        /// Updates widget on the page showing to the user which client method is default, according
        /// to his\her recent selection.
        /// </summary>
        private void UpdateDefaultMethod()
        {
			if (IsVersion46OrLater)
			{
				return; // in version 4.6 there is no default value
			}

            // Update the text of the clients, and make sure there's just one default client (which must be on)
            ClientMethod firstEnabled = null;
            // Despite its name, this ends up as the last enabled default. It is only tested for
            // null, so any enabled default is enough.
            ClientMethod firstDefault = null;
            foreach (ClientMethodListViewItem item in u_methodsList.Items)
            {
                ClientMethod client = (ClientMethod)item.Tag;
                if (firstEnabled == null && client.Enabled)
                {
                    firstEnabled = client;
                }
                if (client.IsDefault)
                {
                    if (client.Enabled)
                    {
                        firstDefault = client; // lv default  and enabled
                    }
                    else
                    {
                        // A disabled client cannot stay default. For example, if Local is default
                        // but unchecked and Embedded is checked, Local loses the flag and Embedded
                        // gains it below.
                        client.IsDefault = false; // lv default but currently disabled 
                    }
                }
            }
            // If nothing is enabled, no client is default.
            if (firstDefault == null && firstEnabled != null) // no lvs have the default bit set (or they're disabled) and lvs are enabled
            {
                firstEnabled.IsDefault = true;
            }
            foreach (ClientMethodListViewItem item in u_methodsList.Items)
            {
                // The item text reflects IsDefault, so it is refreshed after the flags change.
                item.UpdateText();
            }
        }

        /// <summary>
        /// Updates states of various page UI widgets
        /// </summary>
        private void UpdateControlStates()
        {
            UpdateDefaultMethod();

            // With nothing selected, the Properties button keeps its previous state.
            if (u_methodsList.SelectedItems.Count > 0)
            {
                ClientMethod selectedClient = (ClientMethod)u_methodsList.SelectedItems[0].Tag;
                // built-in clients can't be customized (only user-created clients can)
                if (selectedClient == AllClientsCollection.LocalClient
                    || (selectedClient == AllClientsCollection.EmbeddedClient && IsVersion46OrLater))
                {
                    u_propertiesButton.Enabled = false;
                }
                else
                {
                    u_propertiesButton.Enabled = selectedClient.Enabled;
                }
            }

            // "Allow users to customise these choices only on NON-CSG too.
            // This is because, NOT mirroring any CSG changes on NON-CSG would allow user to
            // customize even if the admin chooses to disable on CSG. Enabling it always on NON-CSG
            // would save the hassel of complicated code.
            // We need "disable customization" on csg if single client is selected
            bool enabled = EnabledMethodsCount() > 1;
            // Customization can be offered only when at least two methods are enabled. On Csg the
            // site's AllowCustomizeSettings must also be on. Only Enabled changes here, never
            // Checked.
            if (m_Config.Type == SiteType.Csg)
            {
                u_allowCustomise.Enabled = ((IWIConfiguration)m_Config).AllowCustomizeSettings && enabled;
            }
            else
            {
                u_allowCustomise.Enabled = enabled;
            }

			if (!IsVersion46OrLater)
			{
				// Enable/disable the std and embedded fallback checkbox.
				// The java client should not be the only selection.
				bool fallbackEnabled = true;
				// && binds tighter than ||, so this reads as "Java off, or both Local and Embedded
				// off". Fallback is available only when Java and at least one of Local or Embedded
				// are enabled.
				if (AllClientsCollection.JavaClient.Enabled == false ||
					AllClientsCollection.LocalClient.Enabled == false &&
					AllClientsCollection.EmbeddedClient.Enabled == false)
				{
					fallbackEnabled = false;
				}

				u_FallbackCtrl.Enabled = fallbackEnabled;
				u_FallbackCtrl.UpdateEnabledState(fallbackEnabled);
			}
        }


        /// <summary>
        /// A reference helper to quickly get access to RemoteClientDeploymentConfiguration
        /// </summary>
        private Obrotro.WI.Configuration.Client.IRemoteClientDeploymentConfiguration RemoteClientConfig
        {
            get
            {
                return m_Config.ApplicationDeployment.RemoteClientDeploymentConfiguration;
            }
        }


        /// <summary>
        /// A helper to simplify access to csg version checks
        /// </summary>
        private bool IsVersion46OrLater
        {
            // Every "4.6 or later" branch on this page depends on this check.
            get { return m_Config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46); }
        }

		/// <summary>
		/// true if we are deployed on a CSG with ADFS authentication point.
		/// Uses version 4.5 API.
		/// </summary>
		private bool ADFS
		{
			get
			{
				bool adfs = false;
				// A configuration that does not implement IWIConfiguration45 reports false. The
				// same holds for Federated and WebServer.
				IWIConfiguration45 config45 = m_Config as IWIConfiguration45;
				if (config45 != null)
				{
					adfs = AuthPoint.IsADFS(((Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41)config45.AuthenticationConfiguration).AuthPoint);
				}
				return adfs;
			}
		}


		/// <summary>
		/// true if we are deployed on a CSG with the authentication point "Third_Party"
		/// Uses version 4.5 API.
		/// </summary>
		private bool Federated
		{
			get
			{
				bool federated = false;
				IWIConfiguration45 config45 = m_Config as IWIConfiguration45;
				if (config45 != null)
				{
					federated = AuthPoint.IsFederated(((Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41)config45.AuthenticationConfiguration).AuthPoint);
				}
				return federated;
			}
		}


		/// <summary>
		/// true if we are deployed on a CSG with the authentication point "WebServer"
		/// Uses version 4.5 API.
		/// </summary>
		private bool WebServer
		{
			get
			{
				bool webserver = false;
				IWIConfiguration45 config45 = m_Config as IWIConfiguration45;
				if (config45 != null)
				{
					webserver = AuthPoint.IsWebServer(((Obrotro.WI.Configuration.Authentication.IAuthenticationConfiguration41)config45.AuthenticationConfiguration).AuthPoint);
				}
				return webserver;
			}
		}


        /// <summary>
        /// Determines whether client is supported for the config type (e.g. CSG).
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns></returns>
        private bool IsSupportedClient(ClientMethod client)
        {
            // ADFS is tested first and hides both Java and RDP. Federated or WebServer hides only
            // RDP. Any other auth point supports every client.
            bool support = true;

			// Do not display legacy clients if AD FS or Federated authentication or WebServer authentication is used.
			if (ADFS)
            {
                // The java client and MMC are not supported.
                if (client == AllClientsCollection.JavaClient ||
                    client == AllClientsCollection.RdpClient)
                {
                    support = false;
                }
            }
			else if (Federated || WebServer)
			{
				// MMC is not supported.
                if (client == AllClientsCollection.RdpClient)
                {
                    support = false;
                }
			}

            return support;
        }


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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteClientPage));
            this.u_assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_FallbackBox = new System.Windows.Forms.GroupBox();
            this.u_FallbackCtrl = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.CommonICACtrl();
            this.u_allowCustomise = new System.Windows.Forms.CheckBox();
            this.u_methodsPanel = new System.Windows.Forms.Panel();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_default = new System.Windows.Forms.Button();
            this.u_propertiesButton = new System.Windows.Forms.Button();
            this.u_methodsList = new System.Windows.Forms.ListView();
            this.u_methodsListLabel = new System.Windows.Forms.Label();
            this.u_wiHelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.u_RDPDeskWarningFoot = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bodyPanel.SuspendLayout();
            this.u_FallbackBox.SuspendLayout();
            this.u_methodsPanel.SuspendLayout();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_assistiveText
            // 
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Name = "u_assistiveText";
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_FallbackBox);
			this.u_bodyPanel.Controls.Add(this.u_allowCustomise);
			this.u_bodyPanel.Controls.Add(this.u_methodsPanel);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_FallbackBox
			// 
			resources.ApplyResources(this.u_FallbackBox, "u_FallbackBox");
			this.u_FallbackBox.Controls.Add(this.u_FallbackCtrl);
			this.u_FallbackBox.Name = "u_FallbackBox";
			this.u_FallbackBox.TabStop = false;
			// 
			// u_FallbackCtrl
			// 
			this.u_FallbackCtrl.Checked = false;
			resources.ApplyResources(this.u_FallbackCtrl, "u_FallbackCtrl");
			this.u_FallbackCtrl.Name = "u_FallbackCtrl";
			// 
			// u_allowCustomise
			// 
			resources.ApplyResources(this.u_allowCustomise, "u_allowCustomise");
			this.u_allowCustomise.Name = "u_allowCustomise";
			this.u_allowCustomise.Click += new System.EventHandler(this.PageDataChanged);
			// 
			// u_methodsPanel
			// 
			this.u_methodsPanel.Controls.Add(this.u_flowLayoutPanel);
			this.u_methodsPanel.Controls.Add(this.u_methodsList);
			this.u_methodsPanel.Controls.Add(this.u_methodsListLabel);
			resources.ApplyResources(this.u_methodsPanel, "u_methodsPanel");
			this.u_methodsPanel.Name = "u_methodsPanel";
			// 
			// u_flowLayoutPanel
			// 
			this.u_flowLayoutPanel.Controls.Add(this.u_default);
			this.u_flowLayoutPanel.Controls.Add(this.u_propertiesButton);
			resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
			this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
			// 
			// u_default
			// 
			resources.ApplyResources(this.u_default, "u_default");
			this.u_default.Name = "u_default";
			this.u_default.Click += new System.EventHandler(this.u_default_Click);
			// 
			// u_propertiesButton
			// 
			resources.ApplyResources(this.u_propertiesButton, "u_propertiesButton");
			this.u_propertiesButton.Name = "u_propertiesButton";
			this.u_propertiesButton.Click += new System.EventHandler(this.ShowProperties);
			// 
			// u_methodsList
			// 
			resources.ApplyResources(this.u_methodsList, "u_methodsList");
			this.u_methodsList.CheckBoxes = true;
			this.u_methodsList.HideSelection = false;
			this.u_methodsList.MultiSelect = false;
			this.u_methodsList.Name = "u_methodsList";
			this.u_methodsList.UseCompatibleStateImageBehavior = false;
			this.u_methodsList.View = System.Windows.Forms.View.List;
			this.u_methodsList.SelectedIndexChanged += new System.EventHandler(this.u_methodsList_SelectedIndexChanged);
			this.u_methodsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.u_methodsList_ItemCheck);
			// 
			// u_methodsListLabel
			// 
			resources.ApplyResources(this.u_methodsListLabel, "u_methodsListLabel");
			this.u_methodsListLabel.Name = "u_methodsListLabel";
			// 
			// u_RDPDeskWarningFoot
			// 
			this.u_RDPDeskWarningFoot.AccessibleName = null;
			resources.ApplyResources(this.u_RDPDeskWarningFoot, "u_RDPDeskWarningFoot");
			this.u_RDPDeskWarningFoot.BackColor = System.Drawing.SystemColors.Control;
			this.u_RDPDeskWarningFoot.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_RDPDeskWarningFoot.MultiLine = true;
			this.u_RDPDeskWarningFoot.Name = "u_RDPDeskWarningFoot";
			this.u_RDPDeskWarningFoot.TruncatedToolTipText = null;
			this.u_RDPDeskWarningFoot.UnTruncatedToolTipText = null;
			// 
			// RemoteClientPage
			// 
			this.Controls.Add(this.u_RDPDeskWarningFoot);
			this.Controls.Add(this.u_bodyPanel);
			this.Controls.Add(this.u_assistiveText);
			this.Name = "RemoteClientPage";
			resources.ApplyResources(this, "$this");
			this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.NoFixedSize;
			this.u_bodyPanel.ResumeLayout(false);
			this.u_bodyPanel.PerformLayout();
			this.u_FallbackBox.ResumeLayout(false);
			this.u_methodsPanel.ResumeLayout(false);
			this.u_flowLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion


		/// <summary>
		/// Update the configuration, reflecting recent selections user made for default client
		/// </summary>
		private void u_default_Click(object sender, System.EventArgs e)
		{
			if (u_methodsList.SelectedItems.Count > 0)
			{
				// MultiSelect is false, so there is at most one selected item.
				ClientMethodListViewItem selected = (ClientMethodListViewItem)u_methodsList.SelectedItems[0]; // should be just one selected client
				ClientMethod selectedClient = (ClientMethod)selected.Tag;
				// reset all methods to non-default state except for the currently selected client
				foreach (ClientMethodListViewItem item in u_methodsList.Items)
				{
					ClientMethod client = (ClientMethod)item.Tag;
					// After this loop exactly one client is default.
					client.IsDefault = (client == selectedClient);
					if (client == selectedClient)
					{
						// Setting Checked can raise ItemCheck, whose handler also enables the
						// client and signals a change.
						item.Checked = true;
						client.Enabled = true; // setting a default client also enables it so it can be used
					}
				}
			}

			// update active - inactive text accordingly
			UpdateDefaultMethod();

			// signal tht page data changed
			PageDataChanged();
		}

		
		/// <summary>
		/// Shows properties dialog for a selected client method, only if such dialog is associated
		/// with the client.
		/// </summary>
		private void ShowProperties(object sender, System.EventArgs e)
		{
			// at any given point one thing should be selected at besides default
			// should be counted as a contract for this page
			if (u_methodsList.SelectedItems.Count > 0)
			{
				ClientMethod selectedClient = (ClientMethod)u_methodsList.SelectedItems[0].Tag;
				DialogResult dlgResult = DialogResult.None;

				// Each dialog is created on first use and cached, so its edits survive until
				// UpdateConfiguration writes them. The Local client has no dialog, so the result
				// stays None.
				if (selectedClient == AllClientsCollection.JavaClient)
				{
					if (m_JavaClientPrefsForm == null)
					{
						m_JavaClientPrefsForm = new JavaClientPrefsForm(m_Config);
						ParentForm.AddOwnedForm(m_JavaClientPrefsForm);
					}
					dlgResult = m_JavaClientPrefsForm.ShowDialog();
				}
				else if (selectedClient == AllClientsCollection.EmbeddedClient)
				{
					if (m_WebClientPrefsForm == null)
					{
						m_WebClientPrefsForm = new WebClientPrefsForm(RemoteClientConfig.ICAWebClientConfig);
						ParentForm.AddOwnedForm(m_WebClientPrefsForm);
					}
					dlgResult = m_WebClientPrefsForm.ShowDialog();
				}
				else if (selectedClient == AllClientsCollection.RdpClient)
				{
					if (m_RdpClientPrefsForm == null)
					{
						m_RdpClientPrefsForm = new RdpClientPrefsForm(RemoteClientConfig.RDPWebClientConfig);
						ParentForm.AddOwnedForm(m_RdpClientPrefsForm);
					}
					dlgResult = m_RdpClientPrefsForm.ShowDialog();
				}
				// Only OK marks the page dirty.
				if (dlgResult == DialogResult.OK)
				{
					PageDataChanged();
				}
			}
		}


		/// <summary>
		/// Notify the page that client selection has changed and ensure that there will be one client
		/// selected at the time.
		/// </summary>
		private void u_methodsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}


		/// <summary>
		/// Processes user deciding to enable or disable certain client.
		/// </summary>
		private void u_methodsList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Guard against an ItemCheck with a negative index.
			if (e.Index >= 0)
			{
				ClientMethodListViewItem lvitem = (ClientMethodListViewItem)u_methodsList.Items[e.Index];
				ClientMethod client = (ClientMethod)lvitem.Tag;
				// At ItemCheck time the item's Checked still holds the old value, so the new state
				// comes from NewValue.
				bool enable = e.NewValue == CheckState.Checked;
				// A repeat ItemCheck for the same state, such as the one raised by
				// u_default_Click, causes no second change notification.
				if (client.Enabled != enable)
				{
					client.Enabled = enable;
					lvitem.Checked = enable;
					PageDataChanged();
				}
				// Checking an item also selects it, so the Properties button follows the item the
				// user touched.
				lvitem.Selected = true;
			}
		}


		/// <summary>
		/// Helper function to let widgets that do not have access to page delegates easily notify
		/// the page that states might have chahed, for the page not to use invalid assumptions.
		/// </summary>
		private void PageDataChanged()
		{
			PageDataChanged(this, null);
		}


		/// <summary>
		/// Number of enabled client methods at this point
		/// </summary>
		private int EnabledMethodsCount()
		{
			int count = 0;
			// This counts the clients in the collection that IsSupportedClient does not hide.
			foreach (ClientMethod client in AllClientsCollection)
			{
				if (client.Enabled && IsSupportedClient(client))
				{
					count++;
				}
			}
			return count;
		}


		
        /// <summary>
        /// Validates the page data. Will display a warning if no client is chosen.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            // warn the user to choose one client
            if (EnabledMethodsCount() == 0)
            {
                MessageBoxHelper.WarningBox("$ClientDeploy_NoClientSelected");
                // Saving is blocked while no client method is enabled.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the page's data to the config.
        /// </summary>
        protected override void UpdateConfiguration()
        {
			IsSupportedClient(AllClientsCollection.JavaClient);

			// make sure there won't be chosen any services we do not want
            foreach (ClientMethod client in AllClientsCollection)
			{
				// Clients hidden for this auth point are switched off and lose the default flag
				// before anything is written, so a hidden client never stays enabled.
				if (!IsSupportedClient(client))
				{
					client.Enabled = false;
					client.IsDefault = false;
				}
			}

			// Before 4.6 a default is always written. If no client has the flag, Local is used.
			if (!IsVersion46OrLater)
			{
				// 4.5 CSG does not understand what no default client is
				ClientMethod defaultClient = AllClientsCollection.LocalClient;
				// The first default in collection order wins.
				foreach (ClientMethod client in AllClientsCollection)
				{
					if (client.IsDefault)
					{
						defaultClient = client;
						break; // just one default client allowed
					}
				}

				RemoteClientConfig.LocalICAClientConfig.Default = false;
				RemoteClientConfig.ICAWebClientConfig.Default = false;
				RemoteClientConfig.JavaClientConfig.Default = false;
				RemoteClientConfig.RDPWebClientConfig.Default = false;
				if (defaultClient == AllClientsCollection.EmbeddedClient)
				{
					RemoteClientConfig.ICAWebClientConfig.Default = true;
				}
				else if (defaultClient == AllClientsCollection.JavaClient)
				{
					RemoteClientConfig.JavaClientConfig.Default = true;
				}
				else if (defaultClient == AllClientsCollection.RdpClient)
				{
					RemoteClientConfig.RDPWebClientConfig.Default = true;
				}
				else
				{
					RemoteClientConfig.LocalICAClientConfig.Default = true;
				}
			}
			
			// CSG use-cases
            RemoteClientConfig.LocalICAClientConfig.Enabled = AllClientsCollection.LocalClient.Enabled;
            RemoteClientConfig.ICAWebClientConfig.Enabled = AllClientsCollection.EmbeddedClient.Enabled;
            RemoteClientConfig.JavaClientConfig.Enabled = AllClientsCollection.JavaClient.Enabled;
            RemoteClientConfig.RDPWebClientConfig.Enabled = AllClientsCollection.RdpClient.Enabled;

			// NONCSG use-cases
            RemoteClientConfig.AllowCustomizeClients = u_allowCustomise.Checked;

			// fallback bit for 4.5 only (4.6 and later do not advertise support in wizard anymore)
			if (!IsVersion46OrLater)
			{
				// Before 4.6 only. Later versions leave AutoFallBackToJavaClient untouched.
				RemoteClientConfig.AutoFallBackToJavaClient = u_FallbackCtrl.Checked;
			}

			// Only dialogs that were opened write their settings. Unopened ones leave the
			// configuration as it was.
			if (m_WebClientPrefsForm != null)
			{
				m_WebClientPrefsForm.UpdateConfiguration(RemoteClientConfig.ICAWebClientConfig);
			}
			if (m_JavaClientPrefsForm != null)
			{
				m_JavaClientPrefsForm.UpdateConfiguration(m_Config);
			}
			if (m_RdpClientPrefsForm != null)
			{
				m_RdpClientPrefsForm.UpdateConfiguration(RemoteClientConfig.RDPWebClientConfig);
			}
		}


		/// <summary>
		/// Called when page data changes; refreshes the state of the page controls.
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e)
		{
			// The base runs first, then the controls are refreshed against the new data.
			base.PageDataChanged(sender, e);
			UpdateControlStates();
        }
    }
}
