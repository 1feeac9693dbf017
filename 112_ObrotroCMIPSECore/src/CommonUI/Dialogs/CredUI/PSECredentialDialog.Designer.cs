namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI
{
    partial class PSECredentialDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label u_lblUsername;
        private System.Windows.Forms.Label u_lblPassword;
        private System.Windows.Forms.TextBox u_txtUserName;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.PasswordTextBox u_password;
        private Obrotro.WinFormsControls.Forms.TLabel u_lblDescription;
        private System.Windows.Forms.Button u_btnOk;
        private System.Windows.Forms.Button u_btnCancel;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSECredentialDialog));
            System.Security.SecureString secureString1 = new System.Security.SecureString();
            this.u_lblUsername = new System.Windows.Forms.Label();
            this.u_lblPassword = new System.Windows.Forms.Label();
            this.u_txtUserName = new System.Windows.Forms.TextBox();
            this.u_password = new Obrotro.CMI.PSE.Core.CommonUI.Controls.PasswordTextBox();
            this.u_lblDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_btnOk = new System.Windows.Forms.Button();
            this.u_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_lblUsername
            // 
            resources.ApplyResources(this.u_lblUsername, "u_lblUsername");
            this.u_lblUsername.Name = "u_lblUsername";
            // 
            // u_lblPassword
            // 
            resources.ApplyResources(this.u_lblPassword, "u_lblPassword");
            this.u_lblPassword.Name = "u_lblPassword";
            // 
            // u_txtUserName
            // 
            resources.ApplyResources(this.u_txtUserName, "u_txtUserName");
            this.u_txtUserName.Name = "u_txtUserName";
            // 
            // u_password
            // 
            resources.ApplyResources(this.u_password, "u_password");
            this.u_password.Name = "u_password";
            this.u_password.Password = secureString1;
            this.u_password.UseSystemPasswordChar = true;
            // 
            // u_lblDescription
            // 
            this.u_lblDescription.AccessibleName = null;
            resources.ApplyResources(this.u_lblDescription, "u_lblDescription");
            ((System.Windows.Forms.Control)this.u_lblDescription).BackColor = System.Drawing.SystemColors.Control;
            this.u_lblDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            ((System.Windows.Forms.Control)this.u_lblDescription).Name = "u_lblDescription";
            this.u_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.u_lblDescription.TruncatedToolTipText = null;
            this.u_lblDescription.UnTruncatedToolTipText = null;
            // 
            // u_btnOk
            // 
            resources.ApplyResources(this.u_btnOk, "u_btnOk");
            this.u_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_btnOk.Name = "u_btnOk";
            this.u_btnOk.UseVisualStyleBackColor = true;
            // 
            // u_btnCancel
            // 
            resources.ApplyResources(this.u_btnCancel, "u_btnCancel");
            this.u_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_btnCancel.Name = "u_btnCancel";
            this.u_btnCancel.UseVisualStyleBackColor = true;
            // 
            // PSECredentialDialog
            // 
            this.AcceptButton = this.u_btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_btnCancel;
            this.Controls.Add(this.u_btnCancel);
            this.Controls.Add(this.u_btnOk);
            this.Controls.Add(this.u_lblDescription);
            this.Controls.Add(this.u_password);
            this.Controls.Add(this.u_txtUserName);
            this.Controls.Add(this.u_lblPassword);
            this.Controls.Add(this.u_lblUsername);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PSECredentialDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PSECredentialDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
