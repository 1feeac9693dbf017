namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class PublishImmediatelyPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishImmediatelyPage));
            this.disableAppLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.disableAppCB = new System.Windows.Forms.CheckBox();
            this.advancedPropsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.advancedPropsCB = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // disableAppLbl
            // 
            this.disableAppLbl.AccessibleName = null;
            resources.ApplyResources(this.disableAppLbl, "disableAppLbl");
            this.disableAppLbl.BackColor = System.Drawing.SystemColors.Control;
            this.disableAppLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.disableAppLbl.MultiLine = true;
            this.disableAppLbl.Name = "disableAppLbl";
            this.disableAppLbl.TruncatedToolTipText = null;
            this.disableAppLbl.UnTruncatedToolTipText = null;
            // 
            // disableAppCB
            // 
            resources.ApplyResources(this.disableAppCB, "disableAppCB");
            this.disableAppCB.Name = "disableAppCB";
            // 
            // advancedPropsLbl
            // 
            this.advancedPropsLbl.AccessibleName = null;
            this.advancedPropsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.advancedPropsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.advancedPropsLbl, "advancedPropsLbl");
            this.advancedPropsLbl.MultiLine = true;
            this.advancedPropsLbl.Name = "advancedPropsLbl";
            this.advancedPropsLbl.TruncatedToolTipText = null;
            this.advancedPropsLbl.UnTruncatedToolTipText = null;
            // 
            // advancedPropsCB
            // 
            resources.ApplyResources(this.advancedPropsCB, "advancedPropsCB");
            this.advancedPropsCB.Name = "advancedPropsCB";
            // 
            // PublishImmediatelyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.advancedPropsCB);
            this.Controls.Add(this.advancedPropsLbl);
            this.Controls.Add(this.disableAppCB);
            this.Controls.Add(this.disableAppLbl);
            this.Name = "PublishImmediatelyPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Obrotro.WinFormsControls.Forms.TLabel disableAppLbl;
        private Obrotro.WinFormsControls.Forms.TLabel advancedPropsLbl;
        protected System.Windows.Forms.CheckBox disableAppCB;
        protected System.Windows.Forms.CheckBox advancedPropsCB;
    }
}
