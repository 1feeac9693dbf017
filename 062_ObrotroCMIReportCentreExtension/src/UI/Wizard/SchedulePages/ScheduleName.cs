/*
 * Edits a schedule's name and comment in a wizard or editor page. The context constructor records
 * the starting name and fills both boxes. OnWizardActivate and the name box's TextChanged handler
 * both call UpdateState, which enables Next only while the name is non-empty. ValidatePage writes
 * the comment first, then checks the name with ReportSchedule.ValidateName only if it differs from
 * the starting one. On failure it keeps the returned message for OnValidationFailed to show.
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
  internal class ScheduleName : EditorPage
  {
    #region Designer Declarations

    private TextBox u_nameTextBox;
    private Label u_descriptionLabel;
    private Label u_nameLabel;
    private Container components = null;

    #endregion

    /// <summary>
    /// Comparison point: a name equal to this skips ReportSchedule.ValidateName entirely.
    /// </summary>
    private string m_originalName;
    private TextBox u_descriptionTextBox;
    /// <summary>
    /// Written by ValidatePage and read by OnValidationFailed; null means the last checked name
    /// passed.
    /// </summary>
    private string m_errorMessage = null;

    public ScheduleName()
    {
      InitializeComponent();
      Dock = DockStyle.Fill;
    }

    public ScheduleName(Context contex)
      : this()
    {
      Context = contex;

      // Save the original name for later check to determine if it needs validation
      m_originalName = ScheduleContext.Schedule.Name;

      // Insert existing values
      u_nameTextBox.Text = ScheduleContext.Schedule.Name;
      u_descriptionTextBox.Text = ScheduleContext.Schedule.Comment;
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

    public override void OnWizardActivate()
    {
      u_nameTextBox.Focus();
      // Refreshing here makes Next match the current text when the page is shown, for example
      // disabled if the name is empty.
      UpdateState();
    }

    /// <summary>
    /// Validate the schedule name if it has been changed
    /// The u_nameTextBox.TextChanged event handler will ensure that we don't accept empty names
    /// </summary>
    public override bool ValidatePage()
    {
      // store the new comment
      ScheduleContext.Schedule.Comment = u_descriptionTextBox.Text;

      // Only validate the name if it has been altered
      if (u_nameTextBox.Text != m_originalName)
      {
        // ValidateName returns null for an acceptable name, otherwise a message. If the original
        // is "Daily", typing "Weekly" is checked but "Daily" is not. The comment has already been
        // stored even when this fails.
        m_errorMessage = ReportSchedule.ValidateName(u_nameTextBox.Text);

        if (m_errorMessage != null)
        {
          // Trigger a call to OnValidationFailed method
          return false;
        }

        ScheduleContext.Schedule.Name = u_nameTextBox.Text;
      }
      else
      {
        ScheduleContext.Schedule.Name = u_nameTextBox.Text;
      }

      // All is well
      return true;
    }

    /// <summary>
    /// Called in the event that ValidatePage() returns false
    /// </summary>
    public override void OnValidationFailed()
    {
      // Shows the message kept by ValidatePage, then returns focus to the name box for correction.
      CtxMessageBox.Show(m_errorMessage, LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                         CtxButton.Yes, MessageBoxIcon.Warning);
      u_nameTextBox.Focus();
    }

    private void u_nameTextBox_TextChanged(object sender, EventArgs e)
    {
      UpdateState();
    }

    private void UpdateState()
    {
      // Only an exactly empty string disables Next; a name of spaces still enables it and goes on
      // to ValidatePage.
      EnableNext((u_nameTextBox.Text != ""));
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScheduleName));
      this.u_nameTextBox = new System.Windows.Forms.TextBox();
      this.u_descriptionLabel = new System.Windows.Forms.Label();
      this.u_nameLabel = new System.Windows.Forms.Label();
      this.u_descriptionTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // u_nameTextBox
      // 
      this.u_nameTextBox.AccessibleDescription = resources.GetString("u_nameTextBox.AccessibleDescription");
      this.u_nameTextBox.AccessibleName = resources.GetString("u_nameTextBox.AccessibleName");
      this.u_nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameTextBox.Anchor")));
      this.u_nameTextBox.AutoSize = ((bool)(resources.GetObject("u_nameTextBox.AutoSize")));
      this.u_nameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_nameTextBox.BackgroundImage")));
      this.u_nameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameTextBox.Dock")));
      this.u_nameTextBox.Enabled = ((bool)(resources.GetObject("u_nameTextBox.Enabled")));
      this.u_nameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_nameTextBox.Font")));
      this.u_nameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameTextBox.ImeMode")));
      this.u_nameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_nameTextBox.Location")));
      this.u_nameTextBox.MaxLength = ((int)(resources.GetObject("u_nameTextBox.MaxLength")));
      this.u_nameTextBox.Multiline = ((bool)(resources.GetObject("u_nameTextBox.Multiline")));
      this.u_nameTextBox.Name = "u_nameTextBox";
      this.u_nameTextBox.PasswordChar = ((char)(resources.GetObject("u_nameTextBox.PasswordChar")));
      this.u_nameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameTextBox.RightToLeft")));
      this.u_nameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_nameTextBox.ScrollBars")));
      this.u_nameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_nameTextBox.Size")));
      this.u_nameTextBox.TabIndex = ((int)(resources.GetObject("u_nameTextBox.TabIndex")));
      this.u_nameTextBox.Text = resources.GetString("u_nameTextBox.Text");
      this.u_nameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_nameTextBox.TextAlign")));
      this.u_nameTextBox.Visible = ((bool)(resources.GetObject("u_nameTextBox.Visible")));
      this.u_nameTextBox.WordWrap = ((bool)(resources.GetObject("u_nameTextBox.WordWrap")));
      this.u_nameTextBox.TextChanged += new System.EventHandler(this.u_nameTextBox_TextChanged);
      // 
      // u_descriptionLabel
      // 
      this.u_descriptionLabel.AccessibleDescription = resources.GetString("u_descriptionLabel.AccessibleDescription");
      this.u_descriptionLabel.AccessibleName = resources.GetString("u_descriptionLabel.AccessibleName");
      this.u_descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionLabel.Anchor")));
      this.u_descriptionLabel.AutoSize = ((bool)(resources.GetObject("u_descriptionLabel.AutoSize")));
      this.u_descriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionLabel.Dock")));
      this.u_descriptionLabel.Enabled = ((bool)(resources.GetObject("u_descriptionLabel.Enabled")));
      this.u_descriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionLabel.Font")));
      this.u_descriptionLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_descriptionLabel.Image")));
      this.u_descriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLabel.ImageAlign")));
      this.u_descriptionLabel.ImageIndex = ((int)(resources.GetObject("u_descriptionLabel.ImageIndex")));
      this.u_descriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionLabel.ImeMode")));
      this.u_descriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionLabel.Location")));
      this.u_descriptionLabel.Name = "u_descriptionLabel";
      this.u_descriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionLabel.RightToLeft")));
      this.u_descriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionLabel.Size")));
      this.u_descriptionLabel.TabIndex = ((int)(resources.GetObject("u_descriptionLabel.TabIndex")));
      this.u_descriptionLabel.Text = resources.GetString("u_descriptionLabel.Text");
      this.u_descriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLabel.TextAlign")));
      this.u_descriptionLabel.Visible = ((bool)(resources.GetObject("u_descriptionLabel.Visible")));
      // 
      // u_nameLabel
      // 
      this.u_nameLabel.AccessibleDescription = resources.GetString("u_nameLabel.AccessibleDescription");
      this.u_nameLabel.AccessibleName = resources.GetString("u_nameLabel.AccessibleName");
      this.u_nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameLabel.Anchor")));
      this.u_nameLabel.AutoSize = ((bool)(resources.GetObject("u_nameLabel.AutoSize")));
      this.u_nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameLabel.Dock")));
      this.u_nameLabel.Enabled = ((bool)(resources.GetObject("u_nameLabel.Enabled")));
      this.u_nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_nameLabel.Font")));
      this.u_nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_nameLabel.Image")));
      this.u_nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.ImageAlign")));
      this.u_nameLabel.ImageIndex = ((int)(resources.GetObject("u_nameLabel.ImageIndex")));
      this.u_nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameLabel.ImeMode")));
      this.u_nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_nameLabel.Location")));
      this.u_nameLabel.Name = "u_nameLabel";
      this.u_nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameLabel.RightToLeft")));
      this.u_nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_nameLabel.Size")));
      this.u_nameLabel.TabIndex = ((int)(resources.GetObject("u_nameLabel.TabIndex")));
      this.u_nameLabel.Text = resources.GetString("u_nameLabel.Text");
      this.u_nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.TextAlign")));
      this.u_nameLabel.Visible = ((bool)(resources.GetObject("u_nameLabel.Visible")));
      // 
      // u_descriptionTextBox
      // 
      this.u_descriptionTextBox.AcceptsReturn = true;
      this.u_descriptionTextBox.AccessibleDescription = resources.GetString("u_descriptionTextBox.AccessibleDescription");
      this.u_descriptionTextBox.AccessibleName = resources.GetString("u_descriptionTextBox.AccessibleName");
      this.u_descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionTextBox.Anchor")));
      this.u_descriptionTextBox.AutoSize = ((bool)(resources.GetObject("u_descriptionTextBox.AutoSize")));
      this.u_descriptionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_descriptionTextBox.BackgroundImage")));
      this.u_descriptionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionTextBox.Dock")));
      this.u_descriptionTextBox.Enabled = ((bool)(resources.GetObject("u_descriptionTextBox.Enabled")));
      this.u_descriptionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionTextBox.Font")));
      this.u_descriptionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionTextBox.ImeMode")));
      this.u_descriptionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionTextBox.Location")));
      this.u_descriptionTextBox.MaxLength = ((int)(resources.GetObject("u_descriptionTextBox.MaxLength")));
      this.u_descriptionTextBox.Multiline = ((bool)(resources.GetObject("u_descriptionTextBox.Multiline")));
      this.u_descriptionTextBox.Name = "u_descriptionTextBox";
      this.u_descriptionTextBox.PasswordChar = ((char)(resources.GetObject("u_descriptionTextBox.PasswordChar")));
      this.u_descriptionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionTextBox.RightToLeft")));
      this.u_descriptionTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_descriptionTextBox.ScrollBars")));
      this.u_descriptionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionTextBox.Size")));
      this.u_descriptionTextBox.TabIndex = ((int)(resources.GetObject("u_descriptionTextBox.TabIndex")));
      this.u_descriptionTextBox.Text = resources.GetString("u_descriptionTextBox.Text");
      this.u_descriptionTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_descriptionTextBox.TextAlign")));
      this.u_descriptionTextBox.Visible = ((bool)(resources.GetObject("u_descriptionTextBox.Visible")));
      this.u_descriptionTextBox.WordWrap = ((bool)(resources.GetObject("u_descriptionTextBox.WordWrap")));
      // 
      // ScheduleName
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.u_descriptionTextBox);
      this.Controls.Add(this.u_nameTextBox);
      this.Controls.Add(this.u_nameLabel);
      this.Controls.Add(this.u_descriptionLabel);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "ScheduleName";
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
