namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    partial class WIAuthADFSForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIAuthADFSForm));
            this.u_logoutCheck = new System.Windows.Forms.CheckBox();
            this.u_bodyPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_bodyPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_logoutCheck
            // 
            resources.ApplyResources(this.u_logoutCheck, "u_logoutCheck");
            this.u_logoutCheck.Name = "u_logoutCheck";
            this.u_logoutCheck.UseVisualStyleBackColor = true;
            // 
            // u_bodyPane
            // 
            resources.ApplyResources(this.u_bodyPane, "u_bodyPane");
            this.u_bodyPane.Controls.Add(this.u_logoutCheck);
            this.u_bodyPane.Name = "u_bodyPane";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_bodyPane);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WIAuthADFSForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPane, 0);
            this.u_bodyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox u_logoutCheck;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPane;
    }
}
