namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class NamePropertyPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NamePropertyPage));
            this.displayNameLbl = new System.Windows.Forms.Label();
            this.displayNameTextBox = new Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox(this.components);
            this.applicationNameLbl = new System.Windows.Forms.Label();
            this.applicationNameTextBox = new Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox(this.components);
            this.disableAppCB = new System.Windows.Forms.CheckBox();
            this.hideDisabledAppCB = new System.Windows.Forms.CheckBox();
            this.descriptionLbl = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // displayNameLbl
            // 
            resources.ApplyResources(this.displayNameLbl, "displayNameLbl");
            this.displayNameLbl.Name = "displayNameLbl";
            // 
            // displayNameTextBox
            // 
            resources.ApplyResources(this.displayNameTextBox, "displayNameTextBox");
            this.displayNameTextBox.MaxByteLength = 0;
            this.displayNameTextBox.Name = "displayNameTextBox";
            // 
            // applicationNameLbl
            // 
            resources.ApplyResources(this.applicationNameLbl, "applicationNameLbl");
            this.applicationNameLbl.Name = "applicationNameLbl";
            // 
            // applicationNameTextBox
            // 
            resources.ApplyResources(this.applicationNameTextBox, "applicationNameTextBox");
            this.applicationNameTextBox.MaxByteLength = 0;
            this.applicationNameTextBox.Name = "applicationNameTextBox";
            // 
            // disableAppCB
            // 
            resources.ApplyResources(this.disableAppCB, "disableAppCB");
            this.disableAppCB.Name = "disableAppCB";
            this.disableAppCB.UseVisualStyleBackColor = true;
            // 
            // hideDisabledAppCB
            // 
            resources.ApplyResources(this.hideDisabledAppCB, "hideDisabledAppCB");
            this.hideDisabledAppCB.Name = "hideDisabledAppCB";
            this.hideDisabledAppCB.UseVisualStyleBackColor = true;
            // 
            // descriptionLbl
            // 
            resources.ApplyResources(this.descriptionLbl, "descriptionLbl");
            this.descriptionLbl.Name = "descriptionLbl";
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // NamePropertyPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.descriptionLbl);
            this.Controls.Add(this.hideDisabledAppCB);
            this.Controls.Add(this.disableAppCB);
            this.Controls.Add(this.applicationNameTextBox);
            this.Controls.Add(this.applicationNameLbl);
            this.Controls.Add(this.displayNameTextBox);
            this.Controls.Add(this.displayNameLbl);
            this.Name = "NamePropertyPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label displayNameLbl;
        private System.Windows.Forms.Label applicationNameLbl;
        private System.Windows.Forms.Label descriptionLbl;
        protected Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox displayNameTextBox;
        protected Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox applicationNameTextBox;
        protected System.Windows.Forms.CheckBox disableAppCB;
        protected System.Windows.Forms.CheckBox hideDisabledAppCB;
        protected System.Windows.Forms.TextBox descriptionTextBox;
    }
}
