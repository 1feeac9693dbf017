/*
 * Collects a password twice and, when both entries match, stores it on the report schedule. The
 * context constructor fills both boxes with a placeholder. If the boxes are left untouched,
 * ValidatePage leaves ReportSchedule.Password as it was. A mismatch shows a localised warning and
 * keeps the user on the page.
 */
#region

using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

#endregion

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.SchedulePages
{
  internal class Password : EditorPage
  {
    #region Private Constants

    /// <summary>
    /// A value equal to this placeholder counts as untouched input and is never written to the
    /// schedule.
    /// </summary>
    private const string PASSWORDFIELD_DEFAULT_VALUE = "            ";

    #endregion

    #region Private Declarations

    private TextBox u_Password2;
    private TextBox u_Password;
    private Label u_ConfirmLabel;
    private Label u_PasswordLabel;
    private Container components = null;

    #endregion

    #region Constructors

    public Password()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only this constructor puts the placeholder in the boxes; the parameterless one keeps the
    /// designer resource text.
    /// </summary>
    public Password(Context context)
      : this()
    {
      Context = context;
      u_Password.Text = PASSWORDFIELD_DEFAULT_VALUE;
      u_Password2.Text = PASSWORDFIELD_DEFAULT_VALUE;
    }

    #endregion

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

    #region Private And Protected Methods

    public override void OnWizardActivate()
    {
      // Next is always enabled, so two empty boxes match and pass validation.
      EnableNext(true);
    }

    public override bool ValidatePage()
    {
      if (u_Password.Text.Equals(u_Password2.Text))
      {
        // Both "abc" stores "abc". Both the placeholder stores nothing and still returns true.
        // Both empty stores an empty string.
        if (u_Password.Text.Equals(PASSWORDFIELD_DEFAULT_VALUE) == false)
        {
          ReportSchedule.Password = u_Password.Text;
        }

        return true;
      }
      else
      {
        // Returning false after the warning keeps the wizard on this page until both entries
        // agree.
        CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Global_", "$PasswordMismatch"),
                           LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.Yes,
                           MessageBoxIcon.Warning);
        return false;
      }
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Password));
      this.u_Password2 = new System.Windows.Forms.TextBox();
      this.u_Password = new System.Windows.Forms.TextBox();
      this.u_ConfirmLabel = new System.Windows.Forms.Label();
      this.u_PasswordLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // u_Password2
      // 
      this.u_Password2.AccessibleDescription = resources.GetString("u_Password2.AccessibleDescription");
      this.u_Password2.AccessibleName = resources.GetString("u_Password2.AccessibleName");
      this.u_Password2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Password2.Anchor")));
      this.u_Password2.AutoSize = ((bool)(resources.GetObject("u_Password2.AutoSize")));
      this.u_Password2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Password2.BackgroundImage")));
      this.u_Password2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Password2.Dock")));
      this.u_Password2.Enabled = ((bool)(resources.GetObject("u_Password2.Enabled")));
      this.u_Password2.Font = ((System.Drawing.Font)(resources.GetObject("u_Password2.Font")));
      this.u_Password2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Password2.ImeMode")));
      this.u_Password2.Location = ((System.Drawing.Point)(resources.GetObject("u_Password2.Location")));
      this.u_Password2.MaxLength = ((int)(resources.GetObject("u_Password2.MaxLength")));
      this.u_Password2.Multiline = ((bool)(resources.GetObject("u_Password2.Multiline")));
      this.u_Password2.Name = "u_Password2";
      this.u_Password2.PasswordChar = ((char)(resources.GetObject("u_Password2.PasswordChar")));
      this.u_Password2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Password2.RightToLeft")));
      this.u_Password2.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_Password2.ScrollBars")));
      this.u_Password2.Size = ((System.Drawing.Size)(resources.GetObject("u_Password2.Size")));
      this.u_Password2.TabIndex = ((int)(resources.GetObject("u_Password2.TabIndex")));
      this.u_Password2.Text = resources.GetString("u_Password2.Text");
      this.u_Password2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_Password2.TextAlign")));
      this.u_Password2.Visible = ((bool)(resources.GetObject("u_Password2.Visible")));
      this.u_Password2.WordWrap = ((bool)(resources.GetObject("u_Password2.WordWrap")));
      // 
      // u_Password
      // 
      this.u_Password.AccessibleDescription = resources.GetString("u_Password.AccessibleDescription");
      this.u_Password.AccessibleName = resources.GetString("u_Password.AccessibleName");
      this.u_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Password.Anchor")));
      this.u_Password.AutoSize = ((bool)(resources.GetObject("u_Password.AutoSize")));
      this.u_Password.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Password.BackgroundImage")));
      this.u_Password.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Password.Dock")));
      this.u_Password.Enabled = ((bool)(resources.GetObject("u_Password.Enabled")));
      this.u_Password.Font = ((System.Drawing.Font)(resources.GetObject("u_Password.Font")));
      this.u_Password.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Password.ImeMode")));
      this.u_Password.Location = ((System.Drawing.Point)(resources.GetObject("u_Password.Location")));
      this.u_Password.MaxLength = ((int)(resources.GetObject("u_Password.MaxLength")));
      this.u_Password.Multiline = ((bool)(resources.GetObject("u_Password.Multiline")));
      this.u_Password.Name = "u_Password";
      this.u_Password.PasswordChar = ((char)(resources.GetObject("u_Password.PasswordChar")));
      this.u_Password.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Password.RightToLeft")));
      this.u_Password.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_Password.ScrollBars")));
      this.u_Password.Size = ((System.Drawing.Size)(resources.GetObject("u_Password.Size")));
      this.u_Password.TabIndex = ((int)(resources.GetObject("u_Password.TabIndex")));
      this.u_Password.Text = resources.GetString("u_Password.Text");
      this.u_Password.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_Password.TextAlign")));
      this.u_Password.Visible = ((bool)(resources.GetObject("u_Password.Visible")));
      this.u_Password.WordWrap = ((bool)(resources.GetObject("u_Password.WordWrap")));
      // 
      // u_ConfirmLabel
      // 
      this.u_ConfirmLabel.AccessibleDescription = resources.GetString("u_ConfirmLabel.AccessibleDescription");
      this.u_ConfirmLabel.AccessibleName = resources.GetString("u_ConfirmLabel.AccessibleName");
      this.u_ConfirmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConfirmLabel.Anchor")));
      this.u_ConfirmLabel.AutoSize = ((bool)(resources.GetObject("u_ConfirmLabel.AutoSize")));
      this.u_ConfirmLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConfirmLabel.Dock")));
      this.u_ConfirmLabel.Enabled = ((bool)(resources.GetObject("u_ConfirmLabel.Enabled")));
      this.u_ConfirmLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ConfirmLabel.Font")));
      this.u_ConfirmLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_ConfirmLabel.Image")));
      this.u_ConfirmLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConfirmLabel.ImageAlign")));
      this.u_ConfirmLabel.ImageIndex = ((int)(resources.GetObject("u_ConfirmLabel.ImageIndex")));
      this.u_ConfirmLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConfirmLabel.ImeMode")));
      this.u_ConfirmLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ConfirmLabel.Location")));
      this.u_ConfirmLabel.Name = "u_ConfirmLabel";
      this.u_ConfirmLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConfirmLabel.RightToLeft")));
      this.u_ConfirmLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ConfirmLabel.Size")));
      this.u_ConfirmLabel.TabIndex = ((int)(resources.GetObject("u_ConfirmLabel.TabIndex")));
      this.u_ConfirmLabel.Text = resources.GetString("u_ConfirmLabel.Text");
      this.u_ConfirmLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConfirmLabel.TextAlign")));
      this.u_ConfirmLabel.Visible = ((bool)(resources.GetObject("u_ConfirmLabel.Visible")));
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
      // Password
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.u_Password2);
      this.Controls.Add(this.u_Password);
      this.Controls.Add(this.u_ConfirmLabel);
      this.Controls.Add(this.u_PasswordLabel);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "Password";
      this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
      this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
      this.PageStepDescription = resources.GetString("$this.PageStepDescription");
      this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
      this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.ResumeLayout(false);

    }

    #endregion
  }
}
