/*
 * Edits a site's error-logging settings and its error fallback URL in a dialog page. On Load the
 * logging and UI configuration objects given to the public constructor are copied into the
 * controls. On an OK close the input is validated and, only if it passes, written back into those
 * same objects; otherwise the close is cancelled. Logging options are delegated to the embedded
 * Logging control, and this form handles the choice between the default error page and a custom
 * URL.
 */
namespace Obrotro.CMI.WIExt.WIForms.ErrorLog
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Util;

    // Implement the ErrorLog page of the Configuration Dialog
    public class WIErrorLogForm : BasicForm
    {
        private Obrotro.WI.Configuration.Logging.IDiagnosticLogging m_loggingConfig;
        private Obrotro.WI.Configuration.UI.IWIUIConfiguration m_uiConfig;
        private System.Windows.Forms.Panel u_bodyPanel;
        private Obrotro.CMI.WIExt.WIForms.ErrorLog.Logging u_logging;
        private System.Windows.Forms.TextBox u_errorURLValue;
        private System.Windows.Forms.RadioButton u_default;
        private System.Windows.Forms.RadioButton u_customise;
        private Obrotro.WinFormsControls.Forms.TLabel u_errorURLDesc;
        private System.Windows.Forms.GroupBox u_errorURLGroup;
        private System.ComponentModel.IContainer components;

        #region Constructors/Destructor

        /// <summary>
        /// Leaves both configuration fields null, and Load reads them, so only the public
        /// constructor yields a working form.
        /// </summary>
        private WIErrorLogForm()
        {
            // Required for Win Form Designer support
            InitializeComponent();

            // Set up UI element accessibility
            this.MaintainAccessibility();
        }

        public WIErrorLogForm(string siteName, Obrotro.WI.Configuration.Logging.IDiagnosticLogging loggingConfig, Obrotro.WI.Configuration.UI.IWIUIConfiguration uiConfig)
        {
            // Required for Win Form Designer support
            InitializeComponent();

            // Set up UI element accessibility
            this.MaintainAccessibility();

            // update the Title
            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, siteName);

            // Kept by reference: UpdateConfiguration writes into these same objects, so the caller
            // sees the changes after an OK close.
            this.m_loggingConfig = loggingConfig;
            this.m_uiConfig = uiConfig;
        }

        // Clean up any resources.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIErrorLogForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_errorURLGroup = new System.Windows.Forms.GroupBox();
            this.u_errorURLDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_customise = new System.Windows.Forms.RadioButton();
            this.u_default = new System.Windows.Forms.RadioButton();
            this.u_errorURLValue = new System.Windows.Forms.TextBox();
            this.u_logging = new Logging();
            this.u_bodyPanel.SuspendLayout();
            this.u_errorURLGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_errorURLGroup);
            this.u_bodyPanel.Controls.Add(this.u_logging);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_errorURLGroup
            // 
            this.u_errorURLGroup.Controls.Add(this.u_errorURLDesc);
            this.u_errorURLGroup.Controls.Add(this.u_customise);
            this.u_errorURLGroup.Controls.Add(this.u_default);
            this.u_errorURLGroup.Controls.Add(this.u_errorURLValue);
            resources.ApplyResources(this.u_errorURLGroup, "u_errorURLGroup");
            this.u_errorURLGroup.Name = "u_errorURLGroup";
            this.u_errorURLGroup.TabStop = false;
            // 
            // u_errorURLDesc
            // 
            this.u_errorURLDesc.AccessibleName = null;
            this.u_errorURLDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_errorURLDesc.LinkArea = new LinkArea(0, ((int)(0)));
            resources.ApplyResources(this.u_errorURLDesc, "u_errorURLDesc");
            this.u_errorURLDesc.Name = "u_errorURLDesc";
            this.u_errorURLDesc.TruncatedToolTipText = null;
            this.u_errorURLDesc.UnTruncatedToolTipText = null;
            // 
            // u_customise
            // 
            resources.ApplyResources(this.u_customise, "u_customise");
            this.u_customise.Name = "u_customise";
            this.u_customise.CheckedChanged += new System.EventHandler(this.u_customise_CheckedChanged);
            // 
            // u_default
            // 
            this.u_default.Checked = true;
            resources.ApplyResources(this.u_default, "u_default");
            this.u_default.Name = "u_default";
            this.u_default.TabStop = true;
            this.u_default.CheckedChanged += new System.EventHandler(this.u_default_CheckedChanged);
            // 
            // u_errorURLValue
            // 
            resources.ApplyResources(this.u_errorURLValue, "u_errorURLValue");
            this.u_errorURLValue.Name = "u_errorURLValue";
            // 
            // u_logging
            // 
            resources.ApplyResources(this.u_logging, "u_logging");
            this.u_logging.LogInterval = 60;
            this.u_logging.LogLimit = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
            this.u_logging.Name = "u_logging";
            // 
            // WIErrorLogForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WIErrorLogForm";
            this.Load += new System.EventHandler(this.WIErrorLogForm_Load);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_errorURLGroup.ResumeLayout(false);
            this.u_errorURLGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Methods

        private void MaintainAccessibility()
        {
            // Runs after InitializeComponent so the radio button's resource text is loaded; the
            // URL text box has no label of its own and takes its accessible name from the custom
            // option.
            u_errorURLValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_customise.Text);  
        }

        private void PopulateFromData()
        {
            u_logging.PopulateFromData( m_loggingConfig );

            // A URL the helper treats as empty after trimming selects the default page; otherwise
            // the trimmed URL is shown, e.g. " /err.aspx " loads as "/err.aspx".
            if (UIStringsHelper.IsTrimmedEmpty( m_uiConfig.ErrorCallbackURL) )
            {
                // use default error page
                u_default.Checked = true;
            }
            else
            {
                u_customise.Checked = true;
                u_errorURLValue.Text = m_uiConfig.ErrorCallbackURL.Trim();  
            }

        }

        private bool ValidateInput()
        {
            bool bSuccess = true;

            // The logging control is checked first, and the URL is examined only when that passes
            // and the custom option is on, so at most one URL warning appears and text left in a
            // disabled box is ignored.
            if (u_logging.ValidateInput())
            {
                // validate Error Fallback URL, if necessary
                if ( u_customise.Checked )
                {
                    string sFallbackUrl = u_errorURLValue.Text.Trim();
                    // Whitespace-only input such as "   " trims to length 0 and gets the
                    // required-field warning, not the format one.
                    if (sFallbackUrl.Length == 0)
                    {
                        MessageBoxHelper.WarningBox("$ErrorLog_ErrorFallbackURLRequired");
                        bSuccess = false;
                    }
                    else if (!Validator.IsValidBaseOrRelativeURL(sFallbackUrl))
                    {
                        MessageBoxHelper.WarningBox("$ErrorLog_InvalidErrorFallbackURL");
                        bSuccess = false;
                    }
                }
            }
            else
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        private void UpdateConfiguration()
        {
            u_logging.UpdateConfiguration( m_loggingConfig );
            // Null records the choice of the default error page; otherwise the text is stored as
            // typed.
            m_uiConfig.ErrorCallbackURL = u_default.Checked ? null : u_errorURLValue.Text;

        }



        #endregion

        #region Private Control Event Handlers

        private void u_default_CheckedChanged(object sender, System.EventArgs e)
        {
            this.UpdateControlsState();
        }

        private void u_customise_CheckedChanged(object sender, System.EventArgs e)
        {
            this.UpdateControlsState();
        }

        private void UpdateControlsState()
        {
            this.u_errorURLValue.Enabled = u_customise.Checked;
        }

        private void WIErrorLogForm_Load( object sender, EventArgs e )
        {
            // Populating first matters when the default option stays checked: no CheckedChanged
            // fires then, so only this explicit call disables the text box.
            PopulateFromData();
            UpdateControlsState();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close is validated, and any other result closes without touching the
            // configuration. Cancelling keeps the dialog open for correction, and the base call
            // comes last so Closing handlers see the Cancel flag.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                bool bSuccess = ValidateInput();
                if ( bSuccess )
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

        #endregion

    }

}
