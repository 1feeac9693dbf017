using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls
{
    /// <summary>
    /// Summary description for JavaCertificateCtrl.
    /// </summary>
    public class JavaCertificateCtrl : System.Windows.Forms.UserControl
    {
        //----- Events ------------------------------------------------------
        #region UpdateJavaCertificate event
        //
        // Event to raise a notification when the Java Certificate needs update.
        //
        internal event JavaCertificateDataChanged UpdateJavaCertificate;
        //
        // Declare a delegate that the event will use. No need for parameters,
        // since the task is generic in the context of the UI.
        //
        internal delegate void JavaCertificateDataChanged(); 
        //
        //--------------------------------------------------------------------
        #endregion
        //--------------------------------------------------------------------

        #region Private members

        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_certificateBar;
        private System.Windows.Forms.Label u_certFilenameLabel;
        private System.Windows.Forms.CheckBox u_useCertificate;

        private Obrotro.WinFormsControls.Forms.TLabel u_privateCertDesc;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private Obrotro.CMI.WIExt.Forms.Controls.FilePicker u_certFilenameValue;
        

        // Internals for rollback/commit
        private bool m_UseCertificate;
        /// <summary>
        /// Starts empty so that a RollBack before any populate clears the picker text.
        /// </summary>
        private string m_CertFilename = "";
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public JavaCertificateCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            // AFter this is called - all the component inatiallizations are done.
            InitializeComponent();

            // Initialize accessibility-related setup.
            MaintainAccessibility();
        }
        #endregion


      
        /// <summary>
        /// Only a non-empty RootCertificate updates the committed fields. An empty value leaves
        /// them as they were, from construction or an earlier call, rather than clearing them.
        /// RootCertificate must not be null, since its Length is read.
        /// </summary>
        internal void PopulateFromData(Obrotro.WI.Configuration.Client.IJavaClient config)
        {
            // Populate the Java Certificate.
            if (config.RootCertificate.Length > 0)
            {
                m_UseCertificate = true;
                m_CertFilename = config.RootCertificate;
            }

            // This pushes the committed values into the UI. It raises UpdateJavaCertificate only
            // when the checkbox value actually changes.
            this.RollBack();
        }

        internal void UpdateConfiguration(Obrotro.WI.Configuration.Client.IJavaClient config)
        {
            if (u_useCertificate.Checked)
            {
                // The filename is stored exactly as typed. RequiredFieldsFilled only rejects a
                // name that is empty after trimming.
                config.RootCertificate = u_certFilenameValue.Text;
            }
            else
            {
                // An empty string is what PopulateFromData treats as "no certificate", so
                // unchecking round-trips.
                config.RootCertificate = "";
            }
        }


        /// <summary>
        /// This returns true whenever the checkbox is off. When it is on, it returns false for an
        /// empty or whitespace-only filename.
        /// </summary>
        internal bool RequiredFieldsFilled()
        {
            bool isFilled = true;

            if (u_useCertificate.Checked)
            {
                isFilled = !UIStringsHelper.IsTrimmedEmpty(u_certFilenameValue.Text);
            }

            return isFilled;
        }

        /// <summary>
        /// Resets the certificate information from currently committed values.
        /// </summary>
        internal void RollBack()
        {
            // The text is set before the checkbox. That way, when Checked changes and
            // UpdateControlsState runs, the filename is already in place. If Checked keeps its
            // value, no CheckedChanged is raised and the enabled state of the filename controls is
            // not refreshed.
            u_certFilenameValue.Text = m_CertFilename;
            u_useCertificate.Checked = m_UseCertificate;
        }

        /// <summary>
        /// Updates cerificate fields storage to hold prevent rollback easily.
        /// </summary>
        internal void Commit()
        {
            // This saves the current UI as the point a later RollBack restores. The configuration
            // is not touched.
            m_CertFilename = u_certFilenameValue.Text;
            m_UseCertificate = u_useCertificate.Checked;
        }

        /// <summary>
        /// Manually sets the display name of the TextBox and Certificate File
        /// control to permit usable screen reader output. Must be called after
        /// all other labels are initialized.
        /// </summary>
        private void MaintainAccessibility()
        {
            // This needs the label's localized text, which InitializeComponent applies.
            this.u_certFilenameValue.CtxAccessibilityName =
                UIStringsHelper.TrimAccessibleName(this.u_certFilenameLabel.Text);

        }

        #region Windows.Forms generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaCertificateCtrl));
            this.u_certFilenameLabel = new System.Windows.Forms.Label();
            this.u_useCertificate = new System.Windows.Forms.CheckBox();
            this.u_privateCertDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_certFilenameValue = new Obrotro.CMI.WIExt.Forms.Controls.FilePicker();
            this.u_certificateBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_certFilenameLabel
            // 
            resources.ApplyResources(this.u_certFilenameLabel, "u_certFilenameLabel");
            this.u_certFilenameLabel.Name = "u_certFilenameLabel";
            // 
            // u_useCertificate
            // 
            resources.ApplyResources(this.u_useCertificate, "u_useCertificate");
            this.u_useCertificate.Name = "u_useCertificate";
            this.u_useCertificate.CheckedChanged += new System.EventHandler(this.u_useCertificate_CheckedChanged);
            // 
            // u_privateCertDesc
            // 
            this.u_privateCertDesc.AccessibleName = null;
            resources.ApplyResources(this.u_privateCertDesc, "u_privateCertDesc");
            this.u_privateCertDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_privateCertDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_privateCertDesc.MultiLine = true;
            this.u_privateCertDesc.Name = "u_privateCertDesc";
            this.u_privateCertDesc.TruncatedToolTipText = null;
            this.u_privateCertDesc.UnTruncatedToolTipText = null;
            // 
            // u_certFilenameValue
            // 
            resources.ApplyResources(this.u_certFilenameValue, "u_certFilenameValue");
            this.u_certFilenameValue.CtxAccessibilityName = "";
            this.u_certFilenameValue.Name = "u_certFilenameValue";
            this.u_certFilenameValue.TextChanged += new System.EventHandler(this.u_certFilenameValue_TextChanged);
            // 
            // u_certificateBar
            // 
            resources.ApplyResources(this.u_certificateBar, "u_certificateBar");
            this.u_certificateBar.Name = "u_certificateBar";
            this.u_certificateBar.TabStop = false;
            // 
            // JavaCertificateCtrl
            // 
            this.Controls.Add(this.u_certFilenameValue);
            this.Controls.Add(this.u_certFilenameLabel);
            this.Controls.Add(this.u_useCertificate);
            this.Controls.Add(this.u_privateCertDesc);
            this.Controls.Add(this.u_certificateBar);
            this.Name = "JavaCertificateCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }



        #endregion

        #region Control state and event handling
        private void u_useCertificate_CheckedChanged(object sender, System.EventArgs e)
        {
            // Diabled controls if required
            this.UpdateControlsState();
        }

        #region Controls state method
        //
        // Method for updating the "dirty bit" of the page. Control changes
        // in the controls on this pages should invoke this method to make
        // sure the UI update happens synchronously with the control state.
        //
        private void UpdateControlsState()
        {
            this.u_certFilenameLabel.Enabled = u_useCertificate.Checked;
            this.u_certFilenameValue.Enabled = u_useCertificate.Checked;
          

            //
            // If requested for any state updates - be sure that the "Next"
            // button is properly updated. Currently there is no logic to
            // signal bad/wrong data entry, so updating the dirty bit should
            // be sufficient.

            // Raising an update event to connected to basic settings property page
            // (or any other page).
            if (null != UpdateJavaCertificate)
            {
                // The event carries no arguments; listeners re-read whatever state they need. It
                // fires on every checkbox change.
                UpdateJavaCertificate();
            }
            //--------------------------------------------------------------------
            #endregion
            //--------------------------------------------------------------------
            
        }


        private void u_certFilenameValue_TextChanged(object sender, System.EventArgs e)
        {
            // Diabled controls if required
            this.UpdateControlsState();
        }
        #endregion



    }

}
