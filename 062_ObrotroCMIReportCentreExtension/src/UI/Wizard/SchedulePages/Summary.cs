/*
 * Read-only summary page: each time it is activated it clears the rich text box, and the schedule
 * writes its own summary into it. Validation always passes.
 */
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.SchedulePages
{
  /// <summary>
  /// an extendable page that displays a summary of 
  /// the policy or schedule that has been created
  /// </summary>
  internal class Summary : EditorPage
  {
    private System.ComponentModel.IContainer components;

    #region Constructor

    /// <summary>
    /// The page fills its parent, with the dock padding set in InitializeComponent.
    /// </summary>
    protected Summary() : base()
    {
      InitializeComponent();

      Dock = System.Windows.Forms.DockStyle.Fill;
    }

    public Summary(Context context) : this()
    {
      Context = context;
    }

    #endregion

    // Clean up any resources being used.
    protected override void Dispose( bool disposing )
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }
 
 
    public override void OnWizardActivate()
    {
      // Clear the text box
      u_summaryRichTextBox.Clear();

      // The box is cleared just before this call, so repeated activations rewrite the summary
      // rather than appending to it.
      ScheduleContext.Schedule.Summarize(u_summaryRichTextBox);
    }

    public override bool ValidatePage()
    {
      return(true);
    }

    private void InitializeComponent()
    {
      System.Resources.ResourceManager res_mgr = new System.Resources.ResourceManager(typeof(Summary));
      this.u_summaryRichTextBox = new System.Windows.Forms.RichTextBox();
      this.SuspendLayout();
      // 
      // u_summaryRichTextBox
      // 
      this.u_summaryRichTextBox.AccessibleDescription = res_mgr.GetString("u_summaryRichTextBox.AccessibleDescription");
      this.u_summaryRichTextBox.AccessibleName = res_mgr.GetString("u_summaryRichTextBox.AccessibleName");
      this.u_summaryRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(res_mgr.GetObject("u_summaryRichTextBox.Anchor")));
      this.u_summaryRichTextBox.AutoSize = ((bool)(res_mgr.GetObject("u_summaryRichTextBox.AutoSize")));
      this.u_summaryRichTextBox.BackColor = System.Drawing.SystemColors.Control;
      this.u_summaryRichTextBox.BackgroundImage = ((System.Drawing.Image)(res_mgr.GetObject("u_summaryRichTextBox.BackgroundImage")));
      this.u_summaryRichTextBox.BulletIndent = ((int)(res_mgr.GetObject("u_summaryRichTextBox.BulletIndent")));
      this.u_summaryRichTextBox.Dock = ((System.Windows.Forms.DockStyle)(res_mgr.GetObject("u_summaryRichTextBox.Dock")));
      this.u_summaryRichTextBox.Enabled = ((bool)(res_mgr.GetObject("u_summaryRichTextBox.Enabled")));
      this.u_summaryRichTextBox.Font = ((System.Drawing.Font)(res_mgr.GetObject("u_summaryRichTextBox.Font")));
      this.u_summaryRichTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(res_mgr.GetObject("u_summaryRichTextBox.ImeMode")));
      this.u_summaryRichTextBox.Location = ((System.Drawing.Point)(res_mgr.GetObject("u_summaryRichTextBox.Location")));
      this.u_summaryRichTextBox.MaxLength = ((int)(res_mgr.GetObject("u_summaryRichTextBox.MaxLength")));
      this.u_summaryRichTextBox.Multiline = ((bool)(res_mgr.GetObject("u_summaryRichTextBox.Multiline")));
      this.u_summaryRichTextBox.Name = "u_summaryRichTextBox";
      this.u_summaryRichTextBox.ReadOnly = true;
      this.u_summaryRichTextBox.RightMargin = ((int)(res_mgr.GetObject("u_summaryRichTextBox.RightMargin")));
      this.u_summaryRichTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(res_mgr.GetObject("u_summaryRichTextBox.RightToLeft")));
      this.u_summaryRichTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(res_mgr.GetObject("u_summaryRichTextBox.ScrollBars")));
      this.u_summaryRichTextBox.Size = ((System.Drawing.Size)(res_mgr.GetObject("u_summaryRichTextBox.Size")));
      this.u_summaryRichTextBox.TabIndex = ((int)(res_mgr.GetObject("u_summaryRichTextBox.TabIndex")));
      this.u_summaryRichTextBox.Text = res_mgr.GetString("u_summaryRichTextBox.Text");
      this.u_summaryRichTextBox.Visible = ((bool)(res_mgr.GetObject("u_summaryRichTextBox.Visible")));
      this.u_summaryRichTextBox.WordWrap = ((bool)(res_mgr.GetObject("u_summaryRichTextBox.WordWrap")));
      this.u_summaryRichTextBox.ZoomFactor = ((float)(res_mgr.GetObject("u_summaryRichTextBox.ZoomFactor")));
      // 
      // Summary
      // 
      this.AccessibleDescription = res_mgr.GetString("$this.AccessibleDescription");
      this.AccessibleName = res_mgr.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(res_mgr.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(res_mgr.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(res_mgr.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(res_mgr.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.u_summaryRichTextBox);
      this.DockPadding.Left = 16;
      this.DockPadding.Right = 16;
      this.DockPadding.Top = 10;
      this.Enabled = ((bool)(res_mgr.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(res_mgr.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(res_mgr.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(res_mgr.GetObject("$this.Location")));
      this.Name = "Summary";
      this.PageDescriptionEditor = res_mgr.GetString("$this.PageDescriptionEditor");
      this.PageDescriptionWizard = res_mgr.GetString("$this.PageDescriptionWizard");
      this.PageStepDescription = res_mgr.GetString("$this.PageStepDescription");
      this.PageTitleEditor = res_mgr.GetString("$this.PageTitleEditor");
      this.PageTitleWizard = res_mgr.GetString("$this.PageTitleWizard");
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(res_mgr.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(res_mgr.GetObject("$this.Size")));
      this.ResumeLayout(false);

    }
    private System.Windows.Forms.RichTextBox u_summaryRichTextBox;
  }
}
