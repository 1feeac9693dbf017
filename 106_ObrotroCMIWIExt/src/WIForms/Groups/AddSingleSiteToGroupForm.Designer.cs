namespace Obrotro.CMI.WIExt.WIForms.Groups
{
    partial class AddSingleSiteToGroupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSingleSiteToGroupForm));
            this.u_GroupNameLabel = new System.Windows.Forms.Label();
            this.u_GroupName = new System.Windows.Forms.ComboBox();

            this.SuspendLayout();

            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_GroupNameLabel
            // 
            resources.ApplyResources(this.u_GroupNameLabel, "u_GroupNameLabel");
            this.u_GroupNameLabel.Name = "u_GroupNameLabel";
            // 
            // u_GroupName
            // 
            resources.ApplyResources(this.u_GroupName, "u_GroupName");
            this.u_GroupName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_GroupName.Name = "u_GroupName";
            // 
            // AddSingleSiteToGroupForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_GroupName);
            this.Controls.Add(this.u_GroupNameLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddSingleSiteToGroupForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_GroupNameLabel, 0);
            this.Controls.SetChildIndex(this.u_GroupName, 0);
            
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label u_GroupNameLabel;
        private System.Windows.Forms.ComboBox u_GroupName;
    }
}
