/*
 * Collects a user name and password in a modal dialog and hands them to a MetaFrameCredential. The
 * OK button stays disabled until both text boxes hold text, because one TextChanged handler is
 * wired to both boxes. After the dialog closes, the caller reads the values by calling
 * GetCredentials, which then empties the boxes. Cancel, and Escape through CancelButton, also
 * empty them. A second GetCredentials call therefore passes empty strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using MetaFrameCOM;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    /// <summary>
    /// Dialog for getting the database credentials for a database account.
    /// </summary>
    class DatabaseCredentials : Form
    {
        private IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private Label label2;
        private Label label3;
        private TextBox u_userName;
        private TextBox u_password;
        private Button u_btnOK;
        private Button u_btnCancel;

        /// <summary>
        /// ctor
        /// </summary>
        public DatabaseCredentials ()
        {
            InitializeComponent ();
            // OK starts disabled because both boxes are empty when the form is built.
            ButtonHandler.CreateButtonGroup (new ButtonBase [] { u_btnOK, u_btnCancel });
            u_btnOK.Enabled = false;
        }

        /// <summary>
        /// Initialize the passed credentials object with username, password and other
        /// database credential specific settings.
        /// </summary>
        public void GetCredentials (MetaFrameCredential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException ("credential");
            }

            // Password is passed before user name. The account type, the literal "Unused" and the
            // domain-account authority are fixed, so only the two typed values vary between calls.
            credential.Initialize (u_password.Text,
                                   u_userName.Text,
                                   MetaFrameAccountType.ncWin,
                                   "Unused", MFAccountAuthorityType.ncDomainAccount);

            // Clear the credentials from the UI
            u_password.Text = string.Empty;
            // Setting Text raises TextChanged, so these assignments also disable OK again.
            u_userName.Text = string.Empty;
        }

        private void u_btnCancel_Click (object sender, EventArgs e)
        {
            // The Cancel button's DialogResult closes the dialog after this handler runs. The
            // typed values are cleared before the caller can read them.
            u_password.Text = string.Empty;
            u_userName.Text = string.Empty;
        }

        private void u_password_TextChanged (object sender, EventArgs e)
        {
            // OK is enabled only when both fields are non-empty. For example, user "a" and
            // password "" gives false; typing "x" into the password box re-runs this and gives
            // true.
            u_btnOK.Enabled = ((u_userName.Text.Length > 0) &&
                                (u_password.Text.Length > 0));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only
            // base.Dispose does any work.
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            // Looks up resources keyed by this form's type. ApplyResources then sets the localized
            // properties, such as text, size and location, on each named control.
            ComponentResourceManager resources = new ComponentResourceManager (typeof (DatabaseCredentials));
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel ();
            this.label2 = new Label ();
            this.label3 = new Label ();
            this.u_userName = new TextBox ();
            this.u_password = new TextBox ();
            this.u_btnOK = new Button ();
            this.u_btnCancel = new Button ();
            // Layout is held while the controls are set up and is resumed at the end of this
            // method.
            this.SuspendLayout ();
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources (this.label1, "label1");
            this.label1.BackColor = SystemColors.Control;
            this.label1.LinkArea = new LinkArea (0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // label2
            // 
            resources.ApplyResources (this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources (this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // u_userName
            // 
            resources.ApplyResources (this.u_userName, "u_userName");
            this.u_userName.Name = "u_userName";
            // The user-name box shares the password handler, so editing either box re-checks both
            // lengths.
            this.u_userName.TextChanged += new EventHandler (this.u_password_TextChanged);
            // 
            // u_password
            // 
            resources.ApplyResources (this.u_password, "u_password");
            this.u_password.Name = "u_password";
            this.u_password.TextChanged += new EventHandler (this.u_password_TextChanged);
            // 
            // u_btnOK
            // 
            this.u_btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources (this.u_btnOK, "u_btnOK");
            this.u_btnOK.Name = "u_btnOK";
            this.u_btnOK.UseVisualStyleBackColor = true;
            // 
            // u_btnCancel
            // 
            this.u_btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources (this.u_btnCancel, "u_btnCancel");
            this.u_btnCancel.Name = "u_btnCancel";
            this.u_btnCancel.UseVisualStyleBackColor = true;
            this.u_btnCancel.Click += new EventHandler (this.u_btnCancel_Click);
            // 
            // DatabaseCredentials
            // 
            this.AcceptButton = this.u_btnOK;
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            // Escape presses Cancel through CancelButton, which also runs the clearing Click
            // handler.
            this.CancelButton = this.u_btnCancel;
            this.Controls.Add (this.u_btnCancel);
            this.Controls.Add (this.u_btnOK);
            this.Controls.Add (this.u_password);
            this.Controls.Add (this.u_userName);
            this.Controls.Add (this.label3);
            this.Controls.Add (this.label2);
            this.Controls.Add (this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseCredentials";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            // ResumeLayout(false) skips the pending layout, and PerformLayout then runs it once
            // for all controls.
            this.ResumeLayout (false);
            this.PerformLayout ();
        }

        #endregion
    }
}
