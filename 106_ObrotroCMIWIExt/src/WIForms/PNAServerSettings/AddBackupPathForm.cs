using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    /// <summary>
    /// Form for adding or editing a backup server path.
    /// </summary>
    public class AddBackupPathForm : BasicForm
    {
        /// <summary>
        /// Existing paths used for the duplicate check. The parameterless constructor leaves it
        /// null, so validation needs the two-argument constructor.
        /// </summary>
        private StringCollection     m_AllPaths = null;
        private System.Windows.Forms.Panel u_BodyPanel;
        private System.Windows.Forms.Label u_Pathabel;
        private Obrotro.CMI.WIExt.Forms.Controls.URLTextBox u_PathBox;
        private string               m_Path = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AddBackupPathForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// This is the constructor to be used for performing actions during
        /// launch of this Form.
        /// </summary>
        public AddBackupPathForm(StringCollection allPaths, string path)
            : this()
        {
            m_AllPaths = allPaths;
            m_Path = path;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddBackupPathForm));
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_PathBox = new Obrotro.CMI.WIExt.Forms.Controls.URLTextBox();
            this.u_Pathabel = new System.Windows.Forms.Label();
            this.u_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_PathBox);
            this.u_BodyPanel.Controls.Add(this.u_Pathabel);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_PathBox
            // 
            resources.ApplyResources(this.u_PathBox, "u_PathBox");
            this.u_PathBox.CtxAccessibilityName = null;
            this.u_PathBox.FullURL = "";
            this.u_PathBox.Name = "u_PathBox";
            this.u_PathBox.Prefix = "";
            // 
            // u_Pathabel
            // 
            resources.ApplyResources(this.u_Pathabel, "u_Pathabel");
            this.u_Pathabel.Name = "u_Pathabel";
            // 
            // AddBackupPathForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddBackupPathForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        internal string Path
        {
            get
            {
                // Holds the value passed to the constructor until a valid OK close replaces it
                // with the entered URL.
                return m_Path;
            }
        }
        #endregion

        #region Private methods

        private void MaintainAccessibility()
        {
            u_PathBox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_Pathabel.Text);
        }

        private void PopulateFromData() 
        {
            u_PathBox.FullURL = m_Path;
        }

        private void UpdateConfiguration()
        {
            m_Path = u_PathBox.FullURL;
        }

        private bool ValidateInput()
        {
            bool validationResult = true;
            string path = u_PathBox.FullURL.ToLower();

            validationResult = ((path.StartsWith("http://") || path.StartsWith("https://")) && !path.EndsWith("config.xml"));
            if (validationResult == false)
            {
                MessageBoxHelper.WarningBox("$PNAServer_InvalidBackupPath");
            }
            else
            {
                validationResult = Validator.IsValidBaseURL(path);
                if ( validationResult == false ) 
                {
                    MessageBoxHelper.WarningBox("$PNAServer_InvalidBackupPath");
                }
                else if (validationResult == true)
                {
                    // A path already in the list is allowed only when it equals the path being
                    // edited, so saving an entry unchanged is not reported as a duplicate.
                    validationResult = !m_AllPaths.Contains(path) || path.Equals(m_Path);
                    if ( validationResult == false )
                    {
                        MessageBoxHelper.WarningBox("$PNAServer_BackupPathAlreadyExists");
                    }
                }
            }
            return validationResult;
        }

        #endregion Private methods

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs before validation, and Cancel is set from the result
            // afterwards.
            base.OnClosing(e);
                       
            if (DialogResult == DialogResult.OK)
            {
                bool validationResult = ValidateInput();
                e.Cancel = !validationResult;
                if (validationResult)
                {
                    // Only a valid OK close updates m_Path; closing any other way leaves Path at
                    // its original value.
                    UpdateConfiguration();
                }
            }
        }
    }
}
