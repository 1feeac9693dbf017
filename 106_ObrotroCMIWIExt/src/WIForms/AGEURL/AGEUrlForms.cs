/*
 * Provides the Windows Forms dialogs that edit the Access Gateway part of an IWIConfiguration
 * together with its EnablePassthroughURLs flag. AGESettingsCtrl50 holds the controls. Its
 * PopulateFromData copies the auth point's service URL and prompt-password flag, plus the
 * passthrough flag, into them; ValidateInput checks the URL; UpdateConfiguration writes the values
 * back. AGEURLForm and AGEURLForm50 keep the version and configuration given to their constructors
 * and fill their settings control at once; on an OK close they validate, write back only on
 * success, and stay open otherwise. AlternateAccessForm edits only the passthrough flag and writes
 * it on OK with no validation step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.AGEURL
{
    /// <summary>
    /// The visibility of u_AccessGatewayGroupBox switches the control's mode. PopulateFromData
    /// hides the group when the auth point is not an Access Gateway one. After that,
    /// RequiredFieldsFilled, ValidateInput and UpdateConfiguration skip the URL and password fields
    /// and handle only the bookmarks checkbox.
    /// </summary>
    public class AGESettingsCtrl50 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised through UpdateControlStates after data is loaded and whenever the URL text box
        /// reports a prefix change; it carries no arguments, so listeners read ServiceURL
        /// themselves.
        /// </summary>
        internal delegate void URLChanged();
        internal event URLChanged UpdateURL;


        private System.Windows.Forms.Label u_URLLabel;
        private URLTextBox u_URLTextbox;
        private System.Windows.Forms.CheckBox u_PromptPassword;
        private System.Windows.Forms.CheckBox u_AllowBookmarks;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox u_AccessGatewayGroupBox;
        private System.Windows.Forms.FlowLayoutPanel u_FlowLayout;
        private System.Windows.Forms.FlowLayoutPanel u_AGSettingsPanel;
        private System.ComponentModel.Container components = null;

        public AGESettingsCtrl50()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Runs after InitializeComponent because it reads the label text that the resources
            // have just applied.
            MaintainAccessibility();

            // Update Service URL with prefix
            u_URLTextbox.UpdatePrefix += new URLTextBox.PrefixChanged(UpdateControlStates);
        }

        /// <summary>
        /// Populate UI based on a IWIConfiguration.
        /// </summary>
        /// <param name="version"></param>
        /// <param name="conf"></param>
        internal void PopulateFromData(IMajorMinorVersion version, IWIConfiguration conf)
        {
            // Populate the data gathered
            IAuthPoint authPoint = ((IAuthenticationConfiguration45)conf.AuthenticationConfiguration).AuthPoint;
            // The hard cast on the line above throws InvalidCastException if the authentication
            // configuration is not an IAuthenticationConfiguration45. The 'as' test here takes the
            // Access Gateway branch only for an IAuthPointAG45; any other auth point hides the
            // whole group.
            if ((authPoint as IAuthPointAG45) != null)
            {
                IAuthPointAG45 AGauthPoint = (IAuthPointAG45)authPoint;
                u_URLTextbox.Prefix = AGauthPoint.AuthServiceURL;
                u_PromptPassword.Checked = AGauthPoint.PromptPassword;
            }
            else
            {
                u_AccessGatewayGroupBox.Visible = false;
            }

            // This cast likewise requires conf to be an IWIConfiguration45 or it throws; the value
            // read here replaces the checkbox's designer default of checked.
            IWIConfiguration45 config45 = (IWIConfiguration45)conf;
            u_AllowBookmarks.Checked = config45.EnablePassthroughURLs;

            // Notifies UpdateURL listeners once the fields hold the loaded values.
            UpdateControlStates();
        }

        /// <summary>
        /// Only raises the UpdateURL notification and loads nothing, so every control keeps its
        /// designer default, including the bookmarks checkbox, which starts checked.
        /// </summary>
        internal void PopulateFromData(IMajorMinorVersion version)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// Returns true whenever the Access Gateway group is hidden; otherwise only a prefix that
        /// is not empty after trimming counts as filled, so a value of only spaces gives false.
        /// </summary>
        internal bool RequiredFieldsFilled()
        {
            bool isComplete = true;
            if (u_AccessGatewayGroupBox.Visible)
            {
                isComplete = !UIStringsHelper.IsTrimmedEmpty(u_URLTextbox.Prefix);
            }
            return isComplete;
        }

        internal void UpdateConfiguration(IMajorMinorVersion version, IWIConfiguration conf)
        {
            // When the group is hidden the auth point is left untouched, while
            // EnablePassthroughURLs below is written in every case.
            if (u_AccessGatewayGroupBox.Visible)
            {
                // Update conf object with data from the panel data that we have gathered
                IAuthPoint authPoint = ((IAuthenticationConfiguration45)conf.AuthenticationConfiguration).AuthPoint;
                if ((authPoint as IAuthPointAG45) != null)
                {
                    IAuthPointAG45 AGauthPoint = (IAuthPointAG45)authPoint;
                    AGauthPoint.PromptPassword = u_PromptPassword.Checked;
                    // Writes the untrimmed prefix, the same value ValidateInput passed to
                    // IsValidBaseURL.
                    AGauthPoint.AuthServiceURL = ServiceURL;
                }
            }

            IWIConfiguration45 config45 = (IWIConfiguration45)conf;
            config45.EnablePassthroughURLs = u_AllowBookmarks.Checked;
        }

        internal bool ValidateInput()
        {
            bool isValid = true;
            if (u_AccessGatewayGroupBox.Visible)
            {
                string a = u_URLTextbox.Prefix.Trim().ToLower();
                isValid = (a.StartsWith("http://") || a.StartsWith("https://")) && !a.EndsWith("/");
                if (!isValid)
                {
                    MessageBoxHelper.WarningBox("$ModifyAGE_InvalidServiceUrl");
                }
                else
                {
                    isValid = Validator.IsValidBaseURL(ServiceURL);

                    if (!isValid)
                    {
                        MessageBoxHelper.WarningBox("$ModifyAGE_InvalidServiceUrl");
                    }
                }
            }
            
            return isValid;
        }

        /// <summary>
        /// Returns the prefix exactly as typed, without trimming.
        /// </summary>
        internal string ServiceURL
        {
            get
            {
                return u_URLTextbox.Prefix;
            }
        }

        /// <summary>
        /// Ensure the accessible names are set consistently
        /// </summary>
        private void MaintainAccessibility()
        {
            u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);
        }

        /// <summary>
        /// Notify listeners that the service URL has changed
        /// </summary>
        private void UpdateControlStates()
        {
            // The null check avoids a NullReferenceException when no handler is attached.
            if(UpdateURL != null)
            {
                UpdateURL();
            }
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

		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGESettingsCtrl50));
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_PromptPassword = new System.Windows.Forms.CheckBox();
            this.u_AllowBookmarks = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.u_AccessGatewayGroupBox = new System.Windows.Forms.GroupBox();
            this.u_AGSettingsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_URLTextbox = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.u_FlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.u_AccessGatewayGroupBox.SuspendLayout();
            this.u_AGSettingsPanel.SuspendLayout();
            this.u_FlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_PromptPassword
            // 
            resources.ApplyResources(this.u_PromptPassword, "u_PromptPassword");
            this.u_PromptPassword.Name = "u_PromptPassword";
            this.u_PromptPassword.UseVisualStyleBackColor = true;
            // 
            // u_AllowBookmarks
            // 
            resources.ApplyResources(this.u_AllowBookmarks, "u_AllowBookmarks");
            this.u_AllowBookmarks.Checked = true;
            this.u_AllowBookmarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_AllowBookmarks.Name = "u_AllowBookmarks";
            this.u_AllowBookmarks.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.u_AllowBookmarks);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // u_AccessGatewayGroupBox
            // 
            resources.ApplyResources(this.u_AccessGatewayGroupBox, "u_AccessGatewayGroupBox");
            this.u_AccessGatewayGroupBox.Controls.Add(this.u_AGSettingsPanel);
            this.u_AccessGatewayGroupBox.Name = "u_AccessGatewayGroupBox";
            this.u_AccessGatewayGroupBox.TabStop = false;
            // 
            // u_AGSettingsPanel
            // 
            resources.ApplyResources(this.u_AGSettingsPanel, "u_AGSettingsPanel");
            this.u_AGSettingsPanel.Controls.Add(this.u_PromptPassword);
            this.u_AGSettingsPanel.Controls.Add(this.u_URLLabel);
            this.u_AGSettingsPanel.Controls.Add(this.u_URLTextbox);
            this.u_AGSettingsPanel.Name = "u_AGSettingsPanel";
            // 
            // u_URLTextbox
            // 
            this.u_URLTextbox.CtxAccessibilityName = null;
            this.u_URLTextbox.FullURL = "";
            resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
            this.u_URLTextbox.Name = "u_URLTextbox";
            this.u_URLTextbox.Prefix = "";
            // 
            // u_FlowLayout
            // 
            resources.ApplyResources(this.u_FlowLayout, "u_FlowLayout");
            this.u_FlowLayout.Controls.Add(this.groupBox1);
            this.u_FlowLayout.Controls.Add(this.u_AccessGatewayGroupBox);
            this.u_FlowLayout.Name = "u_FlowLayout";
            // 
            // AGESettingsCtrl50
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_FlowLayout);
            this.Name = "AGESettingsCtrl50";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.u_AccessGatewayGroupBox.ResumeLayout(false);
            this.u_AccessGatewayGroupBox.PerformLayout();
            this.u_AGSettingsPanel.ResumeLayout(false);
            this.u_AGSettingsPanel.PerformLayout();
            this.u_FlowLayout.ResumeLayout(false);
            this.u_FlowLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }


    /// <summary>
    /// Hosts a settings control. m_Version and m_Conf are set only by the three-argument
    /// constructor and are passed to every call on u_AGESettings, so the parameterless constructor
    /// yields a form with nothing loaded.
    /// </summary>
    public class AGEURLForm : BasicForm
    {
        private IMajorMinorVersion m_Version;
        private IWIConfiguration m_Conf;
        private AGESettingsCtrl u_AGESettings;
        private System.ComponentModel.IContainer components;

        public AGEURLForm()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public AGEURLForm(string name, IMajorMinorVersion version, IWIConfiguration conf) : this()
        {
            // Builds the title from the resource title and the given name before the data is
            // loaded.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, name);

            m_Version = version;
            m_Conf = conf;

            // Populate with data when passed an IWIConfiguration.
            PopulateFromData();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGEURLForm));
            this.u_AGESettings = new Obrotro.CMI.WIExt.WIForms.AGEURL.AGESettingsCtrl();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AGESettings
            // 
            resources.ApplyResources(this.u_AGESettings, "u_AGESettings");
            this.u_AGESettings.Name = "u_AGESettings";
            // 
            // AGEURLForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AGESettings);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AGEURLForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_AGESettings, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Populate UI based on a IWIConfiguration.
        /// </summary>
        private void PopulateFromData()
        {
            u_AGESettings.PopulateFromData(m_Version, m_Conf);
        }

        /// <summary>
        /// Ensure data populated in UI is proper Access Gateway config.
        /// </summary>
        private bool ValidateInput()
        {
            return u_AGESettings.ValidateInput();
        }

        /// <summary>
        /// Apply the contents in the UI to the IWIConfiguration.
        /// </summary>
        private void UpdateConfiguration()
        {
            u_AGESettings.UpdateConfiguration(m_Version, m_Conf);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Only an OK close is checked. A failed validation sets e.Cancel, so the dialog stays
            // open after the warning, and the configuration is written only after validation
            // passes; any other close leaves m_Conf unchanged. base.OnClosing has already run
            // before e.Cancel is set here.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                e.Cancel = !isValid;

                if (isValid)
                {
                    UpdateConfiguration();
                }
            }
        }
    }

    /// <summary>
    /// Same populate, validate and write-back flow as AGEURLForm, built on AGESettingsCtrl50.
    /// </summary>
    public class AGEURLForm50 : BasicForm
    {
        private IMajorMinorVersion m_Version;
        private IWIConfiguration m_Conf;
        private AGESettingsCtrl50 u_AGESettings;
        private System.ComponentModel.IContainer components;

        public AGEURLForm50()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public AGEURLForm50(string name, IMajorMinorVersion version, IWIConfiguration conf) : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, name);

            m_Version = version;
            m_Conf = conf;

            // Populate with data when passed an IWIConfiguration.
            PopulateFromData();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGEURLForm50));
            this.u_AGESettings = new Obrotro.CMI.WIExt.WIForms.AGEURL.AGESettingsCtrl50();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AGESettings
            // 
            resources.ApplyResources(this.u_AGESettings, "u_AGESettings");
            this.u_AGESettings.Name = "u_AGESettings";
            // 
            // AGEURLForm50
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AGESettings);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AGEURLForm50";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_AGESettings, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Populate UI based on a IWIConfiguration.
        /// </summary>
        private void PopulateFromData()
        {
            u_AGESettings.PopulateFromData(m_Version, m_Conf);
        }

        /// <summary>
        /// Ensure data populated in UI is proper Access Gateway config.
        /// </summary>
        private bool ValidateInput()
        {
            return u_AGESettings.ValidateInput();
        }

        /// <summary>
        /// Apply the contents in the UI to the IWIConfiguration.
        /// </summary>
        private void UpdateConfiguration()
        {
            u_AGESettings.UpdateConfiguration(m_Version, m_Conf);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Same OK-only validate-then-write sequence as AGEURLForm.OnClosing.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                e.Cancel = !isValid;

                if (isValid)
                {
                    UpdateConfiguration();
                }
            }
        }
    }
	/// <summary>
	/// Summary description for AlternateAccessForm.
	/// </summary>
	public class AlternateAccessForm : BasicForm
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by the constructor that takes it; PopulateFromData and UpdateConfiguration both
		/// dereference it.
		/// </summary>
		private Obrotro.WI.Configuration.IWIConfiguration45 config;
		private System.Windows.Forms.CheckBox u_AllowBookmarks;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPane;

		public AlternateAccessForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
        public AlternateAccessForm(Obrotro.WI.Configuration.IWIConfiguration45 config) : this()
        {
            this.config = config;
            // Populate with data when passed an IWIConfiguration.
            PopulateFromData();
        }
        private void PopulateFromData()
        {
            u_AllowBookmarks.Checked = config.EnablePassthroughURLs;
        }

        private void UpdateConfiguration() 
        {
            config.EnablePassthroughURLs = u_AllowBookmarks.Checked;
        }

        /// <summary>
        /// The OK button has been clicked
        /// </summary>
        protected override void OnOK()
        {
            // Copies the checkbox back with no validation, so nothing here cancels the close.
            UpdateConfiguration();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlternateAccessForm));
            this.u_AllowBookmarks = new System.Windows.Forms.CheckBox();
            this.u_bodyPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_bodyPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AllowBookmarks
            // 
            resources.ApplyResources(this.u_AllowBookmarks, "u_AllowBookmarks");
            this.u_AllowBookmarks.Name = "u_AllowBookmarks";
            this.u_AllowBookmarks.UseVisualStyleBackColor = true;
            // 
            // u_bodyPane
            // 
            resources.ApplyResources(this.u_bodyPane, "u_bodyPane");
            // 
            // this.u_bodyPane.Controls
            // 
            this.u_bodyPane.Controls.Add(this.u_AllowBookmarks);
            this.u_bodyPane.Name = "u_bodyPane";
            // 
            // AlternateAccessForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_bodyPane);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AlternateAccessForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPane, 0);
            this.u_bodyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
