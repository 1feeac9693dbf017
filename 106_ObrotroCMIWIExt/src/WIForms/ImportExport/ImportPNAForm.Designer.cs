namespace Obrotro.CMI.WIExt.WIForms.ImportExport
{
    using System;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms.Controls;

    public class ImportPNAForm : BasicForm
    {
        #region Control Variables
        private Label u_SiteConfLabel;
        protected SeparatorBar u_SepBar;
        private System.ComponentModel.IContainer components;
        private Obrotro.CMI.WIExt.Forms.Controls.FilePicker u_SiteFile;
        #endregion

        public ImportPNAForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public ImportPNAForm(string nodeName)
            : this()
        {
            FormTitle = Util.UIStringsHelper.CreateWindowTitle(this.FormTitle, nodeName);
        }

        public String SiteConfFile
        {
            get
            {
                return this.u_SiteFile.Text.Trim();
            }
        }

        public virtual String[] ClientFiles
        {
            get
            {
                return new String[]{};
            }
        }

        void MaintainAccessibility()
        {
            this.u_SiteFile.CtxAccessibilityName = Util.UIStringsHelper.TrimAccessibleName(u_SiteConfLabel.Text);
        }

        #region Windows Form Designer generated code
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPNAForm));
            this.u_SiteConfLabel = new System.Windows.Forms.Label();
            this.u_SepBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_SiteFile = new Obrotro.CMI.WIExt.Forms.Controls.FilePicker();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_SiteConfLabel
            // 
            resources.ApplyResources(this.u_SiteConfLabel, "u_SiteConfLabel");
            this.u_SiteConfLabel.Name = "u_SiteConfLabel";
            // 
            // u_SepBar
            // 
            resources.ApplyResources(this.u_SepBar, "u_SepBar");
            this.u_SepBar.Name = "u_SepBar";
            // 
            // u_SiteFile
            // 
            resources.ApplyResources(this.u_SiteFile, "u_SiteFile");
            this.u_SiteFile.Name = "u_SiteFile";
            this.u_SiteFile.DataChanged += new System.EventHandler(this.u_SiteFile_DataChanged);
            // 
            // ImportPNAForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SiteFile);
            this.Controls.Add(this.u_SepBar);
            this.Controls.Add(this.u_SiteConfLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ImportPNAForm";
            this.Load += new System.EventHandler(this.ImportPNAForm_Load);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_SiteConfLabel, 0);
            this.Controls.SetChildIndex(this.u_SepBar, 0);
            this.Controls.SetChildIndex(this.u_SiteFile, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        protected virtual void UpdateControlState()
        {
            if (!OkEnabled)
            {
                OkEnabled = !Util.UIStringsHelper.IsTrimmedEmpty(u_SiteFile.Text);
            }
        }

        private void u_SiteFile_DataChanged(object sender, System.EventArgs e)
        {
            UpdateControlState();
        }

        private void ImportPNAForm_Load(object sender, System.EventArgs e)
        {
            UpdateControlState();
        }
    }
}
