/*
 * Edits whether a client configuration redirects to another server URL, and when: never,
 * immediately, or at next start. The constructor turns the config's source into a RedirectTime and
 * a URL. PopulateFromData pushes these into the radio buttons and URL box, and on an OK close
 * OnClosing validates and copies the controls back into the fields. The caller then applies the
 * fields to a config with UpdateConfiguration. The URL label and box are enabled only while one of
 * the two redirect options is checked.
 */
namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.Forms.Controls;

    using WIConfig = Obrotro.WI.Configuration;

    /// <summary>
    /// Summary description for RedirectionForm.
    /// </summary>
    public class RedirectionForm : BasicForm 
    {
        #region Member Variables
        /// <summary>
        /// Read from the source's FullUrl even when no redirect is set. The box shows it only for a
        /// redirect choice.
        /// </summary>
        private string m_RedirectURL;
        /// <summary>
        /// Defaults to Never, which matches the designer's pre-checked u_NoRedirect radio.
        /// </summary>
        private RedirectTime m_Time = RedirectTime.Never;
        #endregion
        #region Window Control Members
        private System.Windows.Forms.Panel u_BodyPanel;
        private System.Windows.Forms.RadioButton u_NoRedirect;
        private System.Windows.Forms.RadioButton u_Immediate;
        private System.Windows.Forms.RadioButton u_NextTime;
        private System.Windows.Forms.Label u_URLLabel;
        private URLTextBox u_URLBox;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors and Destructor
        //Empty ctor needed
        public RedirectionForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the label text from resources exists when the
            // accessible name is derived from it.
            MaintainAccessibility();
        }

		public RedirectionForm(WIConfig.IPNAClientConfiguration config) : this()
		{
            // A relative source naming the configuration's own file means no redirect. For
            // example, config 'A' with relative file name 'A' gives Never, while file name 'B'
            // gives Now or NextTime.
            if (config.ConfigSource.Source.IsRelative)
            {
                if (config.Name == config.ConfigSource.Source.FileName)
                {
                    m_Time = RedirectTime.Never;
                }
                else
                {
                    m_Time = config.ConfigSource.Source.RedirectNow ? RedirectTime.Now : RedirectTime.NextTime;
                }
            }
            else
            {
                // An absolute source, or a relative source naming another file, picks Now or
                // NextTime from RedirectNow.
                m_Time = config.ConfigSource.Source.RedirectNow ? RedirectTime.Now : RedirectTime.NextTime;
            }
            m_RedirectURL = config.ConfigSource.Source.FullUrl;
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

        #region Populate / Update methods
        /// <summary>
        /// Exactly one radio ends up checked, since m_Time holds one of three values. The URL box
        /// is left as it is for Never.
        /// </summary>
        internal void PopulateFromData()
        {
            u_NoRedirect.Checked = m_Time == RedirectTime.Never;
            u_Immediate.Checked = m_Time == RedirectTime.Now;
            u_NextTime.Checked = m_Time == RedirectTime.NextTime;

            if (u_Immediate.Checked || u_NextTime.Checked)
            {
                u_URLBox.FullURL = m_RedirectURL;
            }

            UpdateControlStates();
        }

        internal void UpdateConfiguration(WIConfig.IPNAClientConfiguration config)
        {
            if (m_Time == RedirectTime.Never)
            {
                // Never is stored by pointing the source back at the configuration's own file
                // name.
                config.ConfigSource.Source.FileName = config.Name;
            }
            else
            {
                // FullUrl is written only when it differs, so an unchanged URL is not reassigned.
                // RedirectNow is set for both redirect choices.
                if (m_RedirectURL != config.ConfigSource.Source.FullUrl)
                {
                    config.ConfigSource.Source.FullUrl = m_RedirectURL;
                }
                config.ConfigSource.Source.RedirectNow = m_Time == RedirectTime.Now;
            }
        }
        #endregion

        #region VS Windows Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectionForm));
            this.u_NoRedirect = new System.Windows.Forms.RadioButton();
            this.u_Immediate = new System.Windows.Forms.RadioButton();
            this.u_NextTime = new System.Windows.Forms.RadioButton();
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_URLBox = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.u_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_NoRedirect
            // 
            this.u_NoRedirect.Checked = true;
            resources.ApplyResources(this.u_NoRedirect, "u_NoRedirect");
            this.u_NoRedirect.Name = "u_NoRedirect";
            this.u_NoRedirect.TabStop = true;
            this.u_NoRedirect.CheckedChanged += new System.EventHandler(this.u_NoRedirect_CheckedChanged);
            // 
            // u_Immediate
            // 
            resources.ApplyResources(this.u_Immediate, "u_Immediate");
            this.u_Immediate.Name = "u_Immediate";
            this.u_Immediate.CheckedChanged += new System.EventHandler(this.u_Immediate_CheckedChanged);
            // 
            // u_NextTime
            // 
            resources.ApplyResources(this.u_NextTime, "u_NextTime");
            this.u_NextTime.Name = "u_NextTime";
            this.u_NextTime.CheckedChanged += new System.EventHandler(this.u_NextTime_CheckedChanged);
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_URLBox);
            this.u_BodyPanel.Controls.Add(this.u_Immediate);
            this.u_BodyPanel.Controls.Add(this.u_NextTime);
            this.u_BodyPanel.Controls.Add(this.u_URLLabel);
            this.u_BodyPanel.Controls.Add(this.u_NoRedirect);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_URLBox
            // 
            this.u_URLBox.CtxAccessibilityName = null;
            this.u_URLBox.FullURL = "";
            resources.ApplyResources(this.u_URLBox, "u_URLBox");
            this.u_URLBox.Name = "u_URLBox";
            this.u_URLBox.Prefix = "";
            // 
            // RedirectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "RedirectionForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        #endregion

        #region Private Methods
        private void MaintainAccessibility()
        {
            u_URLBox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);
        }

        private bool RedirectChecked()
        {
            return u_Immediate.Checked || u_NextTime.Checked;
        }

        private void UpdateConfiguration()
        {
            // Radio priority is Immediate, then NextTime, else Never.
            if (u_Immediate.Checked)
            {
                m_Time = RedirectTime.Now;
            }
            else if (u_NextTime.Checked)
            {
                m_Time = RedirectTime.NextTime;
            }
            else
            {
                m_Time = RedirectTime.Never;
            }

            // For Never, the previous URL stays in m_RedirectURL rather than being cleared.
            if (RedirectChecked())
            {
                m_RedirectURL = u_URLBox.FullURL;
            }
        }

        #endregion

        #region Validation Methods
        private bool ValidateInput()
        {
            bool valid = true;

            // The URL is checked only when a redirect is chosen and its URL was changed; an
            // invalid one shows a warning, and OnClosing then cancels the close.
            if (RedirectChecked() && u_URLBox.FullURL != m_RedirectURL)
            {
                if (!Validator.IsValidBaseURL(u_URLBox.FullURL))
                {
                    MessageBoxHelper.WarningBox("$PNAServer_InvalidRedirectServerURL");
                    valid = false;
                }
            }          
            return valid;
        }

        #endregion
        #region Control State management
        private void UpdateControlStates()
        {
            // The label, the box and the box's example text share one enabled state.
            u_URLLabel.Enabled = RedirectChecked();
            u_URLBox.Enabled = RedirectChecked();
            u_URLBox.UpdateExampleEnabledState(RedirectChecked());
        }
        #endregion
        #region Event Handlers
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
        /// All three CheckedChanged handlers refresh the same state. A click fires the event both
        /// for the radio being checked and for the one losing its check.
        /// </summary>
        private void u_NoRedirect_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_Immediate_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_NextTime_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion
        /// <summary>
        /// Redirect timing held in m_Time and mapped to the config's RedirectNow flag and file
        /// name.
        /// </summary>
        private enum RedirectTime
        {
            Never,
            Now,
            NextTime
        }
    }
}
