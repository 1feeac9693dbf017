/*
 * Wraps the Logging control in a dialog that edits one site's diagnostic logging settings. The
 * constructor adds the site name to the window title and loads the settings into the control. When
 * the dialog closes with OK, the control validates its input and writes it back; invalid input
 * keeps the dialog open.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using CmiLib = Obrotro.CMI.CmiLib;

using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;

using Obrotro.WI.Configuration.Logging;

namespace Obrotro.CMI.WIExt.WIForms.ErrorLog
{
    public class ErrorLogForm : BasicForm
    {
        private IDiagnosticLogging m_config;
        private Logging u_logging;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Leaves m_config unset and loads nothing.
        /// </summary>
        private ErrorLogForm() // Designer use
        {
            InitializeComponent();
        }

        public ErrorLogForm(string siteName, IDiagnosticLogging config)
        {
            InitializeComponent();

            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

            this.m_config = config;
            PopulateFromData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// The LogInterval of 60 and LogLimit of 10 set here are designer defaults that the public
        /// constructor's PopulateFromData replaces.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ErrorLogForm));
            this.u_logging = new Obrotro.CMI.WIExt.WIForms.ErrorLog.Logging();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_logging
            // 
            resources.ApplyResources(this.u_logging, "u_logging");
            this.u_logging.LogInterval = 60;
            this.u_logging.LogLimit = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.u_logging.Name = "u_logging";
            // 
            // ErrorLogForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_logging);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "ErrorLogForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_logging, 0);
            this.ResumeLayout(false);
        }
        #endregion InitializeComponent

        private void PopulateFromData()
        {
            u_logging.PopulateFromData(m_config);
        }

        private bool ValidateInput()
        {
            return u_logging.ValidateInput();
        }

        private void UpdateConfiguration()
        {
            u_logging.UpdateConfiguration(m_config);
        }

        /// <summary>
        /// Validation and write-back happen only for an OK close; any other result closes without
        /// touching the config. Setting e.Cancel keeps the dialog open so the input can be
        /// corrected.
        /// </summary>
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
    }
}
