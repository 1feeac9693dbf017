namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    partial class PNAPassthruCredentialType
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNAPassthruCredentialType));
            this.u_credentialDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_useNT = new System.Windows.Forms.CheckBox();
            this.u_credentialTypeBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_credentialDesc
            // 
            this.u_credentialDesc.AccessibleName = null;
            resources.ApplyResources(this.u_credentialDesc, "u_credentialDesc");
            this.u_credentialDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_credentialDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_credentialDesc.MultiLine = true;
            this.u_credentialDesc.Name = "u_credentialDesc";
            this.u_credentialDesc.TruncatedToolTipText = null;
            this.u_credentialDesc.UnTruncatedToolTipText = null;
            // 
            // u_useNT
            // 
            resources.ApplyResources(this.u_useNT, "u_useNT");
            this.u_useNT.Name = "u_useNT";
            this.u_useNT.UseVisualStyleBackColor = true;
            // 
            // u_credentialTypeBar
            // 
            resources.ApplyResources(this.u_credentialTypeBar, "u_credentialTypeBar");
            this.u_credentialTypeBar.Name = "u_credentialTypeBar";
            this.u_credentialTypeBar.TabStop = false;
            // 
            // PNAPassthruCredentialType
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_credentialTypeBar);
            this.Controls.Add(this.u_credentialDesc);
            this.Controls.Add(this.u_useNT);
            this.Name = "PNAPassthruCredentialType";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_credentialTypeBar;
        private Obrotro.WinFormsControls.Forms.TLabel u_credentialDesc;
        private System.Windows.Forms.CheckBox u_useNT;
    }
}
