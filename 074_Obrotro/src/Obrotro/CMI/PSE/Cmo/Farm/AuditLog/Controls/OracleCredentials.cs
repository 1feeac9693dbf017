/*
 * A user control with user-name and password boxes that writes every edit straight into a
 * DBCredentials object supplied through a write-only property. Load copies the stored user name
 * into the box, which raises TextChanged and writes the name back. The password box is not filled
 * from the credentials. The public events attach handlers directly to the inner text boxes.
 * DBCredentials must be set before Load or any text change, since both handlers dereference
 * m_DBCredentials.
 */
#region using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;

#endregion using directives

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls
{
    internal class OracleCredentials : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label u_userNameLbl;
        private System.Windows.Forms.Label u_passwordLbl;
        private System.Windows.Forms.TextBox u_userNameTxt;
        private Obrotro.WinFormsControls.Forms.TLabel u_credentialsLbl;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.PasswordTextBox u_passwordTxt;
        /// <summary>
        /// Set only through the DBCredentials property; read by Load and written by both
        /// TextChanged handlers.
        /// </summary>
        private DBCredentials m_DBCredentials;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public OracleCredentials()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        #region Public functions

        /// <summary>
        /// A null value is ignored and the previous object is kept; there is no getter.
        /// </summary>
        public DBCredentials DBCredentials
        {
            set
            {
                if (value != null)
                {
                    m_DBCredentials = value;
                }
            }
        }

        #endregion Public functions

        private void u_userNameTxt_TextChanged(object sender, System.EventArgs e)
        {
            // Each change writes the whole current text into UserName.
            m_DBCredentials.UserName = u_userNameTxt.Text;
        }

        private void u_passwordTxt_TextChanged(object sender, System.EventArgs e)
        {
            // The password is copied from the box's Password property, which holds a SecureString,
            // not from its Text.
            m_DBCredentials.Password = u_passwordTxt.Password;
        }

        private void OracleCredentials_Load(object sender, System.EventArgs e)
        {
            // When the stored name differs from the box's text, this raises TextChanged, writes
            // the same name back and notifies UserNameChanged and AnythingChanged subscribers.
            u_userNameTxt.Text = m_DBCredentials.UserName;
        }

        /// <summary>
        /// Reads the text box, not the credentials object.
        /// </summary>
        public String UserName
        {
            get
            {
                return u_userNameTxt.Text;
            }
        }

        /// <summary>
        /// Notifies the user every time he/she changes the 
        /// database user name field.
        /// </summary>
        public event EventHandler UserNameChanged
        {
            // The handler is attached to the text box itself, so its sender is the TextBox rather
            // than this control.
            add
            {
                u_userNameTxt.TextChanged += value;
            }
            remove
            {
                u_userNameTxt.TextChanged -= value;
            }
        }

        /// <summary>
        /// Notifies the user every time the user changed a
        /// change in this credentials panel.
        /// </summary>
        public event EventHandler AnythingChanged
        {
            // A handler is attached to both boxes, so it fires for either edit, with the changed
            // box as sender.
            add
            {
                u_userNameTxt.TextChanged += value;
                u_passwordTxt.TextChanged += value;
            }
            remove
            {
                u_userNameTxt.TextChanged -= value;
                u_passwordTxt.TextChanged -= value;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleCredentials));
            System.Security.SecureString oracleCredentials_u_passwordTxtPassword = new System.Security.SecureString();
            this.u_passwordTxt = new Obrotro.CMI.PSE.Core.CommonUI.Controls.PasswordTextBox();
            this.u_userNameTxt = new System.Windows.Forms.TextBox();
            this.u_passwordLbl = new System.Windows.Forms.Label();
            this.u_userNameLbl = new System.Windows.Forms.Label();
            this.u_credentialsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_passwordTxt
            // 
            resources.ApplyResources(this.u_passwordTxt, "u_passwordTxt");
            this.u_passwordTxt.Name = "u_passwordTxt";
            this.u_passwordTxt.Password = oracleCredentials_u_passwordTxtPassword;
            this.u_passwordTxt.TextChanged += new System.EventHandler(this.u_passwordTxt_TextChanged);
            // 
            // u_userNameTxt
            // 
            resources.ApplyResources(this.u_userNameTxt, "u_userNameTxt");
            this.u_userNameTxt.Name = "u_userNameTxt";
            this.u_userNameTxt.TextChanged += new System.EventHandler(this.u_userNameTxt_TextChanged);
            // 
            // u_passwordLbl
            // 
            resources.ApplyResources(this.u_passwordLbl, "u_passwordLbl");
            this.u_passwordLbl.Name = "u_passwordLbl";
            // 
            // u_userNameLbl
            // 
            resources.ApplyResources(this.u_userNameLbl, "u_userNameLbl");
            this.u_userNameLbl.Name = "u_userNameLbl";
            // 
            // u_credentialsLbl
            // 
            this.u_credentialsLbl.AccessibleName = null;
            resources.ApplyResources(this.u_credentialsLbl, "u_credentialsLbl");
            this.u_credentialsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_credentialsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_credentialsLbl.Name = "u_credentialsLbl";
            this.u_credentialsLbl.TruncatedToolTipText = null;
            this.u_credentialsLbl.UnTruncatedToolTipText = null;
            // 
            // OracleCredentials
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_credentialsLbl);
            this.Controls.Add(this.u_userNameTxt);
            this.Controls.Add(this.u_userNameLbl);
            this.Controls.Add(this.u_passwordTxt);
            this.Controls.Add(this.u_passwordLbl);
            this.Name = "OracleCredentials";
            this.Load += new System.EventHandler(this.OracleCredentials_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
