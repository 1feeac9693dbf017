/*
 * Edits a client configuration's server communication settings and where its configuration is read
 * from. The source can be its own file (None), another client configuration's file in the same
 * site (Relative), or an absolute URL, with a flag for applying the redirect immediately or at
 * next start. The constructor fills all controls from the configs and sets visibility, so the form
 * is ready once built. The redirect combo holds RedirectOption instances, and every test of the
 * choice compares against those shared instances. On an OK close, OnClosing validates the absolute
 * URL and writes the settings straight into the active client configuration object.
 */
namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Util;
    using WIConfig = Obrotro.WI.Configuration;

    using Obrotro.WinFormsControls.Forms;


    /// <summary>
    /// Summary description for PNAServerSettingsForm.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    public class ServerSettingsForm : BasicForm 
    {
        #region Member Variables
        
        /// <summary>
        /// Site configuration, used only to list the other client configurations as relative
        /// targets.
        /// </summary>
        WIConfig.IPNAConfiguration m_SiteConfig;
        /// <summary>
        /// The configuration being edited. UpdateConfiguration writes directly into it and into its
        /// ConfigSource.Source.
        /// </summary>
        WIConfig.IPNAClientConfiguration m_ActiveClientConfig;
        #endregion
        #region Windows Control Members
        private System.Windows.Forms.GroupBox u_ConfigRedirection;
        private Obrotro.WinFormsControls.Forms.TLabel u_redirectDesc;
        private System.Windows.Forms.RadioButton u_nextstartRadio;
        private System.Windows.Forms.RadioButton u_ImmediatelyRadio;
        private System.Windows.Forms.ComboBox u_RedirectOptions;
        private System.Windows.Forms.TextBox u_AbsoluteURL;
        private System.Windows.Forms.ComboBox u_ConfigFileCombo;
        private SvrCommunicationsCtrl u_SvrCommunicationsCtrl;
        private System.ComponentModel.IContainer components = null;
        #endregion
        
        #region Constructors and Destructor
        public ServerSettingsForm() : base()
        {
            InitializeComponent();
        }

		public ServerSettingsForm(WIConfig.IPNAConfiguration siteConfig, 
                                              WIConfig.IPNAClientConfiguration activeClientConfig) : this()
		{
            // The window title is built from the designer title and the active configuration's
            // name.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, activeClientConfig.Name);
			m_SiteConfig = siteConfig;
			m_ActiveClientConfig = activeClientConfig;

			PopulateFromData();
			UpdateControlStates();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
                if(components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

        #endregion
        #region Populate / Update Methods

        private void PopulateFromData()
        {
            u_SvrCommunicationsCtrl.PopulateFromData(m_ActiveClientConfig);

            PopulateComboboxes();

            // The timing radios mirror RedirectNow even when None is selected, which hides them.
            bool redirectNow = m_ActiveClientConfig.ConfigSource.Source.RedirectNow;
            u_ImmediatelyRadio.Checked = redirectNow;
            u_nextstartRadio.Checked = !redirectNow;
        }

        private void PopulateComboboxes()
        {
            ArrayList configFilenames = new ArrayList();

            WIConfig.PNAClient.IRedirectableURL connection =
                    m_ActiveClientConfig.ConfigSource.Source;

            string activeClientConfigName = m_ActiveClientConfig.Name;
            string currentItemName;
            // Collects every other client configuration name in the site. The active one is left
            // out, since pointing at itself means no redirect.
            foreach (WIConfig.IPNAClientConfiguration clientConfig in m_SiteConfig.ClientConfigurations)
            {
                currentItemName = clientConfig.Name;
                if (activeClientConfigName != currentItemName)
                {
                    configFilenames.Add(clientConfig.Name);
                }
            }

            bool validRelativeFileName;

            // A relative target missing from the site, such as a file 'X' not in the list, is
            // still added so the current setting can be shown. A target equal to the active name
            // is not added.
            if (connection.IsRelative)
            {
                validRelativeFileName = connection.FileName != m_ActiveClientConfig.Name;
                if (validRelativeFileName && !configFilenames.Contains(connection.FileName))
                {
                    configFilenames.Add(connection.FileName);
                }
            }
            else
            {
                validRelativeFileName = true;
            }

            u_RedirectOptions.Items.Clear();
            u_RedirectOptions.Items.Add(RedirectOption.None);
            // Relative is offered only when there is at least one candidate file, so the options
            // read either None, Relative, Absolute or None, Absolute. The file list is sorted and
            // its first entry preselected.
            if (configFilenames.Count > 0)
            {
                u_RedirectOptions.Items.Add(RedirectOption.Relative);
                configFilenames.Sort();
                u_ConfigFileCombo.Items.Clear();
                u_ConfigFileCombo.Items.AddRange(configFilenames.ToArray());
                u_ConfigFileCombo.SelectedIndex = 0;
            }


            u_RedirectOptions.Items.Add(RedirectOption.Absolute);

            // A relative source naming the active configuration selects None. For example, site
            // {A, B} with A active and relative file A gives None, with B listed.
            if (connection.IsRelative)
            {
                u_ConfigFileCombo.SelectedItem = connection.FileName;
                if (validRelativeFileName)
                {
                    u_RedirectOptions.SelectedItem = RedirectOption.Relative;
                }
                else
                {
                    u_RedirectOptions.SelectedItem = RedirectOption.None;
                }
            }
            else
            {
                u_RedirectOptions.SelectedItem = RedirectOption.Absolute;
                u_AbsoluteURL.Text = connection.FullUrl;
            }
        }

        /// <summary>
        /// Only the input for the selected option is visible. The description and timing radios
        /// hide for None.
        /// </summary>
        private void UpdateControlStates()
        {
            bool none = u_RedirectOptions.SelectedItem == RedirectOption.None;
            bool rel = u_RedirectOptions.SelectedItem == RedirectOption.Relative;
            bool abs = u_RedirectOptions.SelectedItem == RedirectOption.Absolute;

            u_ConfigFileCombo.Visible = rel;
            u_AbsoluteURL.Visible = abs;
            u_redirectDesc.Visible = !none;
            u_ImmediatelyRadio.Visible = !none;
            u_nextstartRadio.Visible = !none;
        }

        private void UpdateConfiguration()
        {
            // The server communication control writes its settings first, independent of the
            // redirect choice.
            u_SvrCommunicationsCtrl.UpdateConfiguration(m_ActiveClientConfig);

            bool none = u_RedirectOptions.SelectedItem == RedirectOption.None;
            bool rel = u_RedirectOptions.SelectedItem == RedirectOption.Relative;
            bool abs = u_RedirectOptions.SelectedItem == RedirectOption.Absolute;

            WIConfig.PNAClient.IRedirectableURL redirectConnection = m_ActiveClientConfig.ConfigSource.Source;
            if (none)
            {
                // None is stored by pointing the source at the configuration's own file name.
                redirectConnection.FileName = m_ActiveClientConfig.Name;
            }
            else if (rel)
            {
                redirectConnection.FileName = (string)u_ConfigFileCombo.SelectedItem;
            }
            else
            {
                redirectConnection.FullUrl = u_AbsoluteURL.Text;
            }


            // RedirectNow is written for every option, including None.
            bool redirectNow = u_ImmediatelyRadio.Checked;
            redirectConnection.RedirectNow = redirectNow;

        }


        #endregion
        #region Validation Methods
        /// <summary>
        /// Checks that an absolute redirect URL is given and is a valid base URL.
        /// Error msg box will be shown if above checks don't pass
        /// </summary>
        private bool ValidateInput()
        {
            // Only Absolute needs checking, since the relative file comes from a drop-down list.
            // The second check runs only if the first passed, so at most one warning is shown.
            bool valid = true;

            if (u_RedirectOptions.SelectedItem == RedirectOption.Absolute)
            {
                string redirectFarm = u_AbsoluteURL.Text;
                if(UIStringsHelper.IsTrimmedEmpty(redirectFarm))
                {
                    MessageBoxHelper.WarningBox("$PNAServer_RedirectServerURLRequired");
                    valid = false;
                }
                if( valid && !Validator.IsValidBaseURL(redirectFarm))
                {
                    MessageBoxHelper.WarningBox("$PNAServer_InvalidRedirectServerURL");
                    valid = false;
                }
            }


            return valid;
        }

        #endregion
        #region VS Windows Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsForm));
            this.u_ConfigRedirection = new System.Windows.Forms.GroupBox();
            this.u_ConfigFileCombo = new System.Windows.Forms.ComboBox();
            this.u_AbsoluteURL = new System.Windows.Forms.TextBox();
            this.u_RedirectOptions = new System.Windows.Forms.ComboBox();
            this.u_redirectDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_nextstartRadio = new System.Windows.Forms.RadioButton();
            this.u_ImmediatelyRadio = new System.Windows.Forms.RadioButton();
            this.u_SvrCommunicationsCtrl = new Obrotro.CMI.WIExt.WIForms.PNAServerSettings.SvrCommunicationsCtrl();
            this.u_ConfigRedirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ConfigRedirection
            // 
            this.u_ConfigRedirection.Controls.Add(this.u_ConfigFileCombo);
            this.u_ConfigRedirection.Controls.Add(this.u_AbsoluteURL);
            this.u_ConfigRedirection.Controls.Add(this.u_RedirectOptions);
            this.u_ConfigRedirection.Controls.Add(this.u_redirectDesc);
            this.u_ConfigRedirection.Controls.Add(this.u_nextstartRadio);
            this.u_ConfigRedirection.Controls.Add(this.u_ImmediatelyRadio);
            resources.ApplyResources(this.u_ConfigRedirection, "u_ConfigRedirection");
            this.u_ConfigRedirection.Name = "u_ConfigRedirection";
            this.u_ConfigRedirection.TabStop = false;
            // 
            // u_ConfigFileCombo
            // 
            this.u_ConfigFileCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_ConfigFileCombo, "u_ConfigFileCombo");
            this.u_ConfigFileCombo.Name = "u_ConfigFileCombo";
            // 
            // u_AbsoluteURL
            // 
            resources.ApplyResources(this.u_AbsoluteURL, "u_AbsoluteURL");
            this.u_AbsoluteURL.Name = "u_AbsoluteURL";
            // 
            // u_RedirectOptions
            // 
            this.u_RedirectOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_RedirectOptions, "u_RedirectOptions");
            this.u_RedirectOptions.Name = "u_RedirectOptions";
            this.u_RedirectOptions.SelectedIndexChanged += new System.EventHandler(this.u_RedirectOptions_SelectedIndexChanged);
            // 
            // u_redirectDesc
            // 
            this.u_redirectDesc.AccessibleName = null;
            this.u_redirectDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_redirectDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_redirectDesc, "u_redirectDesc");
            this.u_redirectDesc.Name = "u_redirectDesc";
            this.u_redirectDesc.TruncatedToolTipText = null;
            this.u_redirectDesc.UnTruncatedToolTipText = null;
            // 
            // u_nextstartRadio
            // 
            resources.ApplyResources(this.u_nextstartRadio, "u_nextstartRadio");
            this.u_nextstartRadio.Name = "u_nextstartRadio";
            this.u_nextstartRadio.TabStop = true;
            // 
            // u_ImmediatelyRadio
            // 
            this.u_ImmediatelyRadio.Checked = true;
            resources.ApplyResources(this.u_ImmediatelyRadio, "u_ImmediatelyRadio");
            this.u_ImmediatelyRadio.Name = "u_ImmediatelyRadio";
            this.u_ImmediatelyRadio.TabStop = true;
            // 
            // u_SvrCommunicationsCtrl
            // 
            resources.ApplyResources(this.u_SvrCommunicationsCtrl, "u_SvrCommunicationsCtrl");
            this.u_SvrCommunicationsCtrl.Name = "u_SvrCommunicationsCtrl";
            // 
            // ServerSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ConfigRedirection);
            this.Controls.Add(this.u_SvrCommunicationsCtrl);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ServerSettingsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_SvrCommunicationsCtrl, 0);
            this.Controls.SetChildIndex(this.u_ConfigRedirection, 0);
            this.u_ConfigRedirection.ResumeLayout(false);
            this.u_ConfigRedirection.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        #region Event Handlers
        /// <summary>
        /// Validation and write-back happen only for an OK close. A failed check keeps the dialog
        /// open and leaves the configuration unchanged, so the communication settings are saved
        /// only together with a valid redirect.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput())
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
        /// Re-applies visibility whenever the redirect choice changes.
        /// </summary>
        private void u_RedirectOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }
        private void u_refreshCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }
        #endregion
    }
}
