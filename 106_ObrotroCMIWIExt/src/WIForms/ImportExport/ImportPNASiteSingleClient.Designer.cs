namespace Obrotro.CMI.WIExt.WIForms.ImportExport
{
    using System;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Forms.Controls;

    public class ImportPNASiteSingleClient : ImportPNAForm
    {
        #region Control Variables
        private System.ComponentModel.IContainer components;
        private Label u_ClientFileLabel;
        private FilePicker u_ClientName;
        #endregion

        public ImportPNASiteSingleClient()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public ImportPNASiteSingleClient(string siteName)
            : base(siteName)
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        
        void MaintainAccessibility()
        {
            this.u_ClientName.CtxAccessibilityName = Util.UIStringsHelper.TrimAccessibleName(u_ClientFileLabel.Text);
        }
        

        protected override void UpdateControlState()
        {
            this.OkEnabled = (u_ClientName.Text.Length > 0);
            base.UpdateControlState();
        }

        public override String[] ClientFiles
        {
            get
            {
                String filename = u_ClientName.Text.Trim();

                if (filename.Length > 0)
                    return new String[] { filename };

                return new String[] { };
            }
        }

        private void u_ClientName_DataChanged(object sender, System.EventArgs e)
        {
            UpdateControlState();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPNASiteSingleClient));
            this.u_ClientFileLabel = new System.Windows.Forms.Label();
            this.u_ClientName = new Obrotro.CMI.WIExt.Forms.Controls.FilePicker();
            this.SuspendLayout();
            // 
            // u_SepBar
            // 
            resources.ApplyResources(this.u_SepBar, "u_SepBar");
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ClientFileLabel
            // 
            resources.ApplyResources(this.u_ClientFileLabel, "u_ClientFileLabel");
            this.u_ClientFileLabel.Name = "u_ClientFileLabel";
            // 
            // u_ClientName
            // 
            this.u_ClientName.CtxAccessibilityName = "";
            resources.ApplyResources(this.u_ClientName, "u_ClientName");
            this.u_ClientName.Name = "u_ClientName";
            this.u_ClientName.DataChanged += new System.EventHandler(this.u_ClientName_DataChanged);
            // 
            // ImportPNASiteSingleClient
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ClientName);
            this.Controls.Add(this.u_ClientFileLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ImportPNASiteSingleClient";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_SepBar, 0);
            this.Controls.SetChildIndex(this.u_ClientFileLabel, 0);
            this.Controls.SetChildIndex(this.u_ClientName, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
