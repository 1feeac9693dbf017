namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class NameWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameWizardPage));
            this.displayNameLbl = new System.Windows.Forms.Label();
            this.displayNameTextBox = new Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox(this.components);
            this.descriptionLbl = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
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
            this.displayNameTextBox.TextChanged += new System.EventHandler(this.displayNameTextBox_TextChanged);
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
            // strings
            // 
            this.strings["CantTellUniqueNameText"] = resources.GetString("CantTellUniqueNameText");
            this.strings["CantTellUniqueNameTitle"] = resources.GetString("CantTellUniqueNameTitle");
            // 
            // NameWizardPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.descriptionLbl);
            this.Controls.Add(this.displayNameTextBox);
            this.Controls.Add(this.displayNameLbl);
            this.Name = "NameWizardPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label displayNameLbl;
        private System.Windows.Forms.Label descriptionLbl;
        protected Obrotro.CMI.PSE.Core.CommonUI.Controls.MaxByteLengthTextBox displayNameTextBox;
        protected System.Windows.Forms.TextBox descriptionTextBox;
    }
}
