/*
 * Shows a dialog for an Oracle login, where the username is read-only and the user may enter a new
 * password and choose whether to save it. The constructor fills the controls from the caller's
 * values, and the OK handler copies the results into fields that the caller reads through Password
 * and PasswordSaving after the dialog closes. Without edit-configuration permission, the save
 * option and its warning are hidden and the form is shortened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;


namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
    public class KnowledgeArticleOraclePasswordChange : BaseForm
    {
        /// <summary>
        /// Form height used when the save option is hidden; the width stays as the designer set it.
        /// </summary>
        private const int SIZEOFDIALOGWITHOUTSAVEPASSWORDPERMISSION = 168;
        /// <summary>
        /// Placeholder text shown instead of the real password; the OK handler compares against it
        /// to tell whether a new password was typed.
        /// </summary>
        private const string PASSWORDFIELD_DEFAULT_VALUE = "            ";
        private Obrotro.WinFormsControls.Forms.TLabel u_Label1;
        private System.Windows.Forms.TextBox u_PasswordTextBox;
        private System.Windows.Forms.TextBox u_UserNameTextBox;
        private System.Windows.Forms.Label u_PasswordLabel;
        private System.Windows.Forms.Label u_UsernameLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_warningLabel;
        private System.Windows.Forms.Button u_CancelButton;
        private System.Windows.Forms.Button u_OKButton;
        private CheckBox u_passwordSavingCheckBox;
        /// <summary>
        /// Holds the caller's password until OK is pressed with text other than the placeholder, so
        /// cancelling returns the original.
        /// </summary>
        private string m_password;
        /// <summary>
        /// Set only in the OK handler, so it stays false if the dialog is cancelled.
        /// </summary>
        private Boolean m_allowPasswordSaving;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public KnowledgeArticleOraclePasswordChange(CMIExtension extension, string username, string password, Boolean SavePassword, Boolean EditConfigurationPermission)
            :
            base(extension)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            u_UserNameTextBox.Text = username;
            u_PasswordTextBox.Text = PASSWORDFIELD_DEFAULT_VALUE;
            m_password = password;
            // When the checkbox is later hidden it still holds this value, and OK reads it, so the
            // caller's choice passes through unchanged.
            u_passwordSavingCheckBox.Checked = SavePassword;

            // we don't allow password saving, because missing EditConfigurationPermission
            if (!EditConfigurationPermission)
            {
                // setting the password-Warning invisible
                u_warningLabel.Visible = false;
                u_passwordSavingCheckBox.Visible = false;
                this.Size = new System.Drawing.Size(this.Size.Width, SIZEOFDIALOGWITHOUTSAVEPASSWORDPERMISSION);
            }
        }

        public string Password
        {
            get { return m_password; }
        }

        public Boolean PasswordSaving
        {
            get { return m_allowPasswordSaving; }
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

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KnowledgeArticleOraclePasswordChange));
            this.u_Label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_PasswordTextBox = new System.Windows.Forms.TextBox();
            this.u_UserNameTextBox = new System.Windows.Forms.TextBox();
            this.u_PasswordLabel = new System.Windows.Forms.Label();
            this.u_UsernameLabel = new System.Windows.Forms.Label();
            this.u_passwordSavingCheckBox = new System.Windows.Forms.CheckBox();
            this.u_warningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.u_OKButton = new System.Windows.Forms.Button();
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
            // u_PasswordTextBox
            // 
            this.u_PasswordTextBox.AccessibleDescription = resources.GetString("u_PasswordTextBox.AccessibleDescription");
            this.u_PasswordTextBox.AccessibleName = resources.GetString("u_PasswordTextBox.AccessibleName");
            this.u_PasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PasswordTextBox.Anchor")));
            this.u_PasswordTextBox.AutoSize = ((bool)(resources.GetObject("u_PasswordTextBox.AutoSize")));
            this.u_PasswordTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_PasswordTextBox.BackgroundImage")));
            this.u_PasswordTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PasswordTextBox.Dock")));
            this.u_PasswordTextBox.Enabled = ((bool)(resources.GetObject("u_PasswordTextBox.Enabled")));
            this.u_PasswordTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_PasswordTextBox.Font")));
            this.u_PasswordTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PasswordTextBox.ImeMode")));
            this.u_PasswordTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_PasswordTextBox.Location")));
            this.u_PasswordTextBox.MaxLength = ((int)(resources.GetObject("u_PasswordTextBox.MaxLength")));
            this.u_PasswordTextBox.Multiline = ((bool)(resources.GetObject("u_PasswordTextBox.Multiline")));
            this.u_PasswordTextBox.Name = "u_PasswordTextBox";
            this.u_PasswordTextBox.PasswordChar = ((char)(resources.GetObject("u_PasswordTextBox.PasswordChar")));
            this.u_PasswordTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PasswordTextBox.RightToLeft")));
            this.u_PasswordTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_PasswordTextBox.ScrollBars")));
            this.u_PasswordTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_PasswordTextBox.Size")));
            this.u_PasswordTextBox.TabIndex = ((int)(resources.GetObject("u_PasswordTextBox.TabIndex")));
            this.u_PasswordTextBox.Text = resources.GetString("u_PasswordTextBox.Text");
            this.u_PasswordTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_PasswordTextBox.TextAlign")));
            this.u_PasswordTextBox.Visible = ((bool)(resources.GetObject("u_PasswordTextBox.Visible")));
            this.u_PasswordTextBox.WordWrap = ((bool)(resources.GetObject("u_PasswordTextBox.WordWrap")));
            // 
            // u_UserNameTextBox
            // 
            this.u_UserNameTextBox.AccessibleDescription = resources.GetString("u_UserNameTextBox.AccessibleDescription");
            this.u_UserNameTextBox.AccessibleName = resources.GetString("u_UserNameTextBox.AccessibleName");
            this.u_UserNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UserNameTextBox.Anchor")));
            this.u_UserNameTextBox.AutoSize = ((bool)(resources.GetObject("u_UserNameTextBox.AutoSize")));
            this.u_UserNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UserNameTextBox.BackgroundImage")));
            this.u_UserNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UserNameTextBox.Dock")));
            this.u_UserNameTextBox.Enabled = ((bool)(resources.GetObject("u_UserNameTextBox.Enabled")));
            this.u_UserNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_UserNameTextBox.Font")));
            this.u_UserNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UserNameTextBox.ImeMode")));
            this.u_UserNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_UserNameTextBox.Location")));
            this.u_UserNameTextBox.MaxLength = ((int)(resources.GetObject("u_UserNameTextBox.MaxLength")));
            this.u_UserNameTextBox.Multiline = ((bool)(resources.GetObject("u_UserNameTextBox.Multiline")));
            this.u_UserNameTextBox.Name = "u_UserNameTextBox";
            this.u_UserNameTextBox.PasswordChar = ((char)(resources.GetObject("u_UserNameTextBox.PasswordChar")));
            this.u_UserNameTextBox.ReadOnly = true;
            this.u_UserNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UserNameTextBox.RightToLeft")));
            this.u_UserNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_UserNameTextBox.ScrollBars")));
            this.u_UserNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_UserNameTextBox.Size")));
            this.u_UserNameTextBox.TabIndex = ((int)(resources.GetObject("u_UserNameTextBox.TabIndex")));
            this.u_UserNameTextBox.Text = resources.GetString("u_UserNameTextBox.Text");
            this.u_UserNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_UserNameTextBox.TextAlign")));
            this.u_UserNameTextBox.Visible = ((bool)(resources.GetObject("u_UserNameTextBox.Visible")));
            this.u_UserNameTextBox.WordWrap = ((bool)(resources.GetObject("u_UserNameTextBox.WordWrap")));
            // 
            // u_PasswordLabel
            // 
            this.u_PasswordLabel.AccessibleDescription = resources.GetString("u_PasswordLabel.AccessibleDescription");
            this.u_PasswordLabel.AccessibleName = resources.GetString("u_PasswordLabel.AccessibleName");
            this.u_PasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PasswordLabel.Anchor")));
            this.u_PasswordLabel.AutoSize = ((bool)(resources.GetObject("u_PasswordLabel.AutoSize")));
            this.u_PasswordLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PasswordLabel.Dock")));
            this.u_PasswordLabel.Enabled = ((bool)(resources.GetObject("u_PasswordLabel.Enabled")));
            this.u_PasswordLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_PasswordLabel.Font")));
            this.u_PasswordLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_PasswordLabel.Image")));
            this.u_PasswordLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PasswordLabel.ImageAlign")));
            this.u_PasswordLabel.ImageIndex = ((int)(resources.GetObject("u_PasswordLabel.ImageIndex")));
            this.u_PasswordLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PasswordLabel.ImeMode")));
            this.u_PasswordLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_PasswordLabel.Location")));
            this.u_PasswordLabel.Name = "u_PasswordLabel";
            this.u_PasswordLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PasswordLabel.RightToLeft")));
            this.u_PasswordLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_PasswordLabel.Size")));
            this.u_PasswordLabel.TabIndex = ((int)(resources.GetObject("u_PasswordLabel.TabIndex")));
            this.u_PasswordLabel.Text = resources.GetString("u_PasswordLabel.Text");
            this.u_PasswordLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PasswordLabel.TextAlign")));
            this.u_PasswordLabel.Visible = ((bool)(resources.GetObject("u_PasswordLabel.Visible")));
            // 
            // u_UsernameLabel
            // 
            this.u_UsernameLabel.AccessibleDescription = resources.GetString("u_UsernameLabel.AccessibleDescription");
            this.u_UsernameLabel.AccessibleName = resources.GetString("u_UsernameLabel.AccessibleName");
            this.u_UsernameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UsernameLabel.Anchor")));
            this.u_UsernameLabel.AutoSize = ((bool)(resources.GetObject("u_UsernameLabel.AutoSize")));
            this.u_UsernameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UsernameLabel.Dock")));
            this.u_UsernameLabel.Enabled = ((bool)(resources.GetObject("u_UsernameLabel.Enabled")));
            this.u_UsernameLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_UsernameLabel.Font")));
            this.u_UsernameLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_UsernameLabel.Image")));
            this.u_UsernameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_UsernameLabel.ImageAlign")));
            this.u_UsernameLabel.ImageIndex = ((int)(resources.GetObject("u_UsernameLabel.ImageIndex")));
            this.u_UsernameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UsernameLabel.ImeMode")));
            this.u_UsernameLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_UsernameLabel.Location")));
            this.u_UsernameLabel.Name = "u_UsernameLabel";
            this.u_UsernameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UsernameLabel.RightToLeft")));
            this.u_UsernameLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_UsernameLabel.Size")));
            this.u_UsernameLabel.TabIndex = ((int)(resources.GetObject("u_UsernameLabel.TabIndex")));
            this.u_UsernameLabel.Text = resources.GetString("u_UsernameLabel.Text");
            this.u_UsernameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_UsernameLabel.TextAlign")));
            this.u_UsernameLabel.Visible = ((bool)(resources.GetObject("u_UsernameLabel.Visible")));
            // 
            // u_passwordSavingCheckBox
            // 
            this.u_passwordSavingCheckBox.AccessibleDescription = resources.GetString("u_passwordSavingCheckBox.AccessibleDescription");
            this.u_passwordSavingCheckBox.AccessibleName = resources.GetString("u_passwordSavingCheckBox.AccessibleName");
            this.u_passwordSavingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_passwordSavingCheckBox.Anchor")));
            this.u_passwordSavingCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_passwordSavingCheckBox.Appearance")));
            this.u_passwordSavingCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_passwordSavingCheckBox.BackgroundImage")));
            this.u_passwordSavingCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_passwordSavingCheckBox.CheckAlign")));
            this.u_passwordSavingCheckBox.Checked = true;
            this.u_passwordSavingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_passwordSavingCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_passwordSavingCheckBox.Dock")));
            this.u_passwordSavingCheckBox.Enabled = ((bool)(resources.GetObject("u_passwordSavingCheckBox.Enabled")));
            this.u_passwordSavingCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_passwordSavingCheckBox.FlatStyle")));
            this.u_passwordSavingCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("u_passwordSavingCheckBox.Font")));
            this.u_passwordSavingCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("u_passwordSavingCheckBox.Image")));
            this.u_passwordSavingCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_passwordSavingCheckBox.ImageAlign")));
            this.u_passwordSavingCheckBox.ImageIndex = ((int)(resources.GetObject("u_passwordSavingCheckBox.ImageIndex")));
            this.u_passwordSavingCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_passwordSavingCheckBox.ImeMode")));
            this.u_passwordSavingCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("u_passwordSavingCheckBox.Location")));
            this.u_passwordSavingCheckBox.Name = "u_passwordSavingCheckBox";
            this.u_passwordSavingCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_passwordSavingCheckBox.RightToLeft")));
            this.u_passwordSavingCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("u_passwordSavingCheckBox.Size")));
            this.u_passwordSavingCheckBox.TabIndex = ((int)(resources.GetObject("u_passwordSavingCheckBox.TabIndex")));
            this.u_passwordSavingCheckBox.Text = resources.GetString("u_passwordSavingCheckBox.Text");
            this.u_passwordSavingCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_passwordSavingCheckBox.TextAlign")));
            this.u_passwordSavingCheckBox.Visible = ((bool)(resources.GetObject("u_passwordSavingCheckBox.Visible")));
            // 
            // u_warningLabel
            // 
            this.u_warningLabel.AccessibleDescription = resources.GetString("u_warningLabel.AccessibleDescription");
            this.u_warningLabel.AccessibleName = resources.GetString("u_warningLabel.AccessibleName");
            this.u_warningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_warningLabel.Anchor")));
            this.u_warningLabel.AutoScroll = ((bool)(resources.GetObject("u_warningLabel.AutoScroll")));
            this.u_warningLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_warningLabel.AutoScrollMargin")));
            this.u_warningLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_warningLabel.AutoScrollMinSize")));
            this.u_warningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_warningLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_warningLabel.BackgroundImage")));
            this.u_warningLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_warningLabel.Dock")));
            this.u_warningLabel.Enabled = ((bool)(resources.GetObject("u_warningLabel.Enabled")));
            this.u_warningLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_warningLabel.Font")));
            this.u_warningLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_warningLabel.ImeMode")));
            this.u_warningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_warningLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_warningLabel.Location")));
            this.u_warningLabel.MultiLine = true;
            this.u_warningLabel.Name = "u_warningLabel";
            this.u_warningLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_warningLabel.RightToLeft")));
            this.u_warningLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_warningLabel.Size")));
            this.u_warningLabel.TabIndex = ((int)(resources.GetObject("u_warningLabel.TabIndex")));
            this.u_warningLabel.TruncatedToolTipText = resources.GetString("u_warningLabel.TruncatedToolTipText");
            this.u_warningLabel.UnTruncatedToolTipText = resources.GetString("u_warningLabel.UnTruncatedToolTipText");
            this.u_warningLabel.UText = resources.GetString("u_warningLabel.UText");
            this.u_warningLabel.Visible = ((bool)(resources.GetObject("u_warningLabel.Visible")));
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
            // KnowledgeArticleOraclePasswordChange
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
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_warningLabel);
            this.Controls.Add(this.u_passwordSavingCheckBox);
            this.Controls.Add(this.u_PasswordTextBox);
            this.Controls.Add(this.u_UserNameTextBox);
            this.Controls.Add(this.u_PasswordLabel);
            this.Controls.Add(this.u_UsernameLabel);
            this.Controls.Add(this.u_Label1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "KnowledgeArticleOraclePasswordChange";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
		#endregion

        private void u_OKButton_Click(object sender, EventArgs e)
        {
            // Text equal to the placeholder means the field was left untouched, so the stored
            // password is kept.
            if (u_PasswordTextBox.Text != PASSWORDFIELD_DEFAULT_VALUE)
            {
                m_password = u_PasswordTextBox.Text;
            }
            m_allowPasswordSaving = u_passwordSavingCheckBox.Checked;

            // Setting DialogResult makes ShowDialog report OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
