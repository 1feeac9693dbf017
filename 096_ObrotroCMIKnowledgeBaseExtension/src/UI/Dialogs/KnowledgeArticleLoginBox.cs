/*
 * Dialog that asks for SQL Server login details, either integrated security or a user name and
 * password. The constructor loads the caller's settings into the credentials control and keeps the
 * real stored password in a field, so the password box only ever shows a placeholder. On OK, the
 * stored password is replaced only if the box no longer holds that placeholder. Each change in the
 * control re-checks whether OK may be pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	public class KnowledgeArticleLoginBox : BaseForm
    {
        /// <summary>
        /// Shown in place of an existing stored password and compared against the field text on OK
        /// to tell whether the user changed it.
        /// </summary>
        private const string PASSWORDFIELD_DEFAULT_VALUE = "            ";

        private TLabel u_Label1;
        private Button u_OKButton;
        private Button u_CancelButton;

        /// <summary>
        /// Returned by Password; stays as passed to the constructor unless OK finds edited field
        /// text.
        /// </summary>
        private string m_password = null;

        private SQLServerCredentialsControl sqlServerCredentialsControl1;
        private System.ComponentModel.Container components = null;

		public KnowledgeArticleLoginBox(CMIExtension extension, bool useIntegratedSecurity, string username, string password ) : base (extension)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The control's flag is the inverse of integrated security, so the mode is negated
            // both here and in IntegratedSecutity.
            sqlServerCredentialsControl1.SpecifiedCredentials = !useIntegratedSecurity;
            sqlServerCredentialsControl1.UserName = username;
            m_password = password;
            // The placeholder appears in either mode whenever there is a non-empty stored
            // password. Otherwise the field stays empty.
            if ( password != null && password.Length > 0 )
            {
                sqlServerCredentialsControl1.Password = PASSWORDFIELD_DEFAULT_VALUE;
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KnowledgeArticleLoginBox));
			this.u_Label1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_OKButton = new System.Windows.Forms.Button();
			this.u_CancelButton = new System.Windows.Forms.Button();
			this.sqlServerCredentialsControl1 = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.SQLServerCredentialsControl();
			this.SuspendLayout();
			// 
			// u_Label1
			// 
			this.u_Label1.AccessibleDescription = resources.GetString("u_Label1.AccessibleDescription");
			this.u_Label1.AccessibleName = resources.GetString("u_Label1.AccessibleName");
			this.u_Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Label1.Anchor")));
			this.u_Label1.AutoScroll = ((bool)(resources.GetObject("u_Label1.AutoScroll")));
			this.u_Label1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Label1.AutoScrollMargin")));
			this.u_Label1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Label1.AutoScrollMinSize")));
			this.u_Label1.BackColor = System.Drawing.SystemColors.Control;
			this.u_Label1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Label1.BackgroundImage")));
			this.u_Label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Label1.Dock")));
			this.u_Label1.Enabled = ((bool)(resources.GetObject("u_Label1.Enabled")));
			this.u_Label1.Font = ((System.Drawing.Font)(resources.GetObject("u_Label1.Font")));
			this.u_Label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Label1.ImeMode")));
			this.u_Label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_Label1.Location = ((System.Drawing.Point)(resources.GetObject("u_Label1.Location")));
			this.u_Label1.Name = "u_Label1";
			this.u_Label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Label1.RightToLeft")));
			this.u_Label1.Size = ((System.Drawing.Size)(resources.GetObject("u_Label1.Size")));
			this.u_Label1.TabIndex = ((int)(resources.GetObject("u_Label1.TabIndex")));
			this.u_Label1.TruncatedToolTipText = resources.GetString("u_Label1.TruncatedToolTipText");
			this.u_Label1.UnTruncatedToolTipText = resources.GetString("u_Label1.UnTruncatedToolTipText");
			this.u_Label1.UText = resources.GetString("u_Label1.UText");
			this.u_Label1.Visible = ((bool)(resources.GetObject("u_Label1.Visible")));
			// 
			// u_OKButton
			// 
			this.u_OKButton.AccessibleDescription = resources.GetString("u_OKButton.AccessibleDescription");
			this.u_OKButton.AccessibleName = resources.GetString("u_OKButton.AccessibleName");
			this.u_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_OKButton.Anchor")));
			this.u_OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_OKButton.BackgroundImage")));
			this.u_OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_OKButton.Dock")));
			this.u_OKButton.Enabled = ((bool)(resources.GetObject("u_OKButton.Enabled")));
			this.u_OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_OKButton.FlatStyle")));
			this.u_OKButton.Font = ((System.Drawing.Font)(resources.GetObject("u_OKButton.Font")));
			this.u_OKButton.Image = ((System.Drawing.Image)(resources.GetObject("u_OKButton.Image")));
			this.u_OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OKButton.ImageAlign")));
			this.u_OKButton.ImageIndex = ((int)(resources.GetObject("u_OKButton.ImageIndex")));
			this.u_OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_OKButton.ImeMode")));
			this.u_OKButton.Location = ((System.Drawing.Point)(resources.GetObject("u_OKButton.Location")));
			this.u_OKButton.Name = "u_OKButton";
			this.u_OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_OKButton.RightToLeft")));
			this.u_OKButton.Size = ((System.Drawing.Size)(resources.GetObject("u_OKButton.Size")));
			this.u_OKButton.TabIndex = ((int)(resources.GetObject("u_OKButton.TabIndex")));
			this.u_OKButton.Text = resources.GetString("u_OKButton.Text");
			this.u_OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OKButton.TextAlign")));
			this.u_OKButton.Visible = ((bool)(resources.GetObject("u_OKButton.Visible")));
			this.u_OKButton.Click += new System.EventHandler(this.u_OKButton_Click);
			// 
			// u_CancelButton
			// 
			this.u_CancelButton.AccessibleDescription = resources.GetString("u_CancelButton.AccessibleDescription");
			this.u_CancelButton.AccessibleName = resources.GetString("u_CancelButton.AccessibleName");
			this.u_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_CancelButton.Anchor")));
			this.u_CancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_CancelButton.BackgroundImage")));
			this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_CancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_CancelButton.Dock")));
			this.u_CancelButton.Enabled = ((bool)(resources.GetObject("u_CancelButton.Enabled")));
			this.u_CancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_CancelButton.FlatStyle")));
			this.u_CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_CancelButton.Font")));
			this.u_CancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_CancelButton.Image")));
			this.u_CancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CancelButton.ImageAlign")));
			this.u_CancelButton.ImageIndex = ((int)(resources.GetObject("u_CancelButton.ImageIndex")));
			this.u_CancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_CancelButton.ImeMode")));
			this.u_CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_CancelButton.Location")));
			this.u_CancelButton.Name = "u_CancelButton";
			this.u_CancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_CancelButton.RightToLeft")));
			this.u_CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_CancelButton.Size")));
			this.u_CancelButton.TabIndex = ((int)(resources.GetObject("u_CancelButton.TabIndex")));
			this.u_CancelButton.Text = resources.GetString("u_CancelButton.Text");
			this.u_CancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CancelButton.TextAlign")));
			this.u_CancelButton.Visible = ((bool)(resources.GetObject("u_CancelButton.Visible")));
			// 
			// sqlServerCredentialsControl1
			// 
			this.sqlServerCredentialsControl1.AccessibleDescription = resources.GetString("sqlServerCredentialsControl1.AccessibleDescription");
			this.sqlServerCredentialsControl1.AccessibleName = resources.GetString("sqlServerCredentialsControl1.AccessibleName");
			this.sqlServerCredentialsControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sqlServerCredentialsControl1.Anchor")));
			this.sqlServerCredentialsControl1.AutoScroll = ((bool)(resources.GetObject("sqlServerCredentialsControl1.AutoScroll")));
			this.sqlServerCredentialsControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sqlServerCredentialsControl1.AutoScrollMargin")));
			this.sqlServerCredentialsControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sqlServerCredentialsControl1.AutoScrollMinSize")));
			this.sqlServerCredentialsControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sqlServerCredentialsControl1.BackgroundImage")));
			this.sqlServerCredentialsControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sqlServerCredentialsControl1.Dock")));
			this.sqlServerCredentialsControl1.Enabled = ((bool)(resources.GetObject("sqlServerCredentialsControl1.Enabled")));
			this.sqlServerCredentialsControl1.Font = ((System.Drawing.Font)(resources.GetObject("sqlServerCredentialsControl1.Font")));
			this.sqlServerCredentialsControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sqlServerCredentialsControl1.ImeMode")));
			this.sqlServerCredentialsControl1.Location = ((System.Drawing.Point)(resources.GetObject("sqlServerCredentialsControl1.Location")));
			this.sqlServerCredentialsControl1.Name = "sqlServerCredentialsControl1";
			this.sqlServerCredentialsControl1.Password = "";
			this.sqlServerCredentialsControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sqlServerCredentialsControl1.RightToLeft")));
			this.sqlServerCredentialsControl1.Size = ((System.Drawing.Size)(resources.GetObject("sqlServerCredentialsControl1.Size")));
			this.sqlServerCredentialsControl1.SpecifiedCredentials = false;
			this.sqlServerCredentialsControl1.TabIndex = ((int)(resources.GetObject("sqlServerCredentialsControl1.TabIndex")));
			this.sqlServerCredentialsControl1.UserName = "";
			this.sqlServerCredentialsControl1.Visible = ((bool)(resources.GetObject("sqlServerCredentialsControl1.Visible")));
			this.sqlServerCredentialsControl1.AnythingChanged += new System.EventHandler(this.sqlServerCredentialsControl_Changed);
			// 
			// KnowledgeArticleLoginBox
			// 
			this.AcceptButton = this.u_OKButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_CancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.sqlServerCredentialsControl1);
			this.Controls.Add(this.u_CancelButton);
			this.Controls.Add(this.u_OKButton);
			this.Controls.Add(this.u_Label1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "KnowledgeArticleLoginBox";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion

        public bool IntegratedSecutity
        {
            get
            {
                return ! sqlServerCredentialsControl1.SpecifiedCredentials;
            }
        }

        internal string Username
        {
            get
            {
                return sqlServerCredentialsControl1.UserName;
            }
        }

        internal string Password
        {
            get
            {
                return m_password;
            }
        }

        private void u_OKButton_Click(object sender, System.EventArgs e)
        {
            // Example: stored "abc" with the placeholder untouched keeps "abc"; clearing the box
            // stores "" instead.
            if ( sqlServerCredentialsControl1.Password != PASSWORDFIELD_DEFAULT_VALUE )
            {
                m_password = sqlServerCredentialsControl1.Password;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void updateButtonStatus()
        {
            // OK is blocked only in explicit-credentials mode with an empty user name; integrated
            // security never needs one.
            if ( (! IntegratedSecutity) && Username.Equals(""))
            {
                u_OKButton.Enabled = false;
            }
            else
            {
                u_OKButton.Enabled = true;
            }
        }

        private void sqlServerCredentialsControl_Changed(object sender, System.EventArgs e)
        {
            updateButtonStatus();
        }
	}
}
