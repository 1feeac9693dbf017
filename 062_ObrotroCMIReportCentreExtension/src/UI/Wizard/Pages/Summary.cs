/*
 * Displays a read-only summary of the report specification before the report is created, and ties
 * one check box to the run and view flags on the shared specification context. Each time the
 * wizard activates the page, the text box is cleared and rebuilt by running a Summariser over the
 * specification through a SummaryFormatter. The check box is loaded from ViewJobs on Load and from
 * RunNow on activation. Ticking it writes ViewJobs, and passing validation copies its state into
 * RunNow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension.Specification;
using Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
	/// <summary>
	/// Summary of report specification allows the user to view the report contents before creating the report.
	/// </summary>
	internal class Summary : EditorPage
	{
		private System.Windows.Forms.RichTextBox u_summaryRichTextBox;
		private System.Windows.Forms.CheckBox u_runReportCheckBox;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default (empty) constructor needed by designer.
		/// </summary>
		protected Summary()
		{
			// Docking to fill lets the page take the whole area of whatever host panel it is added
			// to.
			InitializeComponent();
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// The notebook constructor.
		/// </summary>
		/// <param name="context">The report specification context.</param>
		public Summary(Context context, bool showRunJobsCheckBox) : this()
		{
			Context = context;
			if (!showRunJobsCheckBox)
			{
				// Removing the check box, rather than only hiding it, takes it out of this page's
				// layout entirely.
				Controls.Remove(u_runReportCheckBox);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion

		/// <summary>
		/// Called when the page is displayed. Updates the report specification summary list.
		/// </summary>
		public override void OnWizardActivate()
		{
			// Clearing first matters because activation can happen repeatedly, and the formatter
			// writes into the existing box.
			u_summaryRichTextBox.Clear();

			Summariser summer = new Summariser(SpecContext.Specification);

			SummaryFormatter formatter = new SummaryFormatter(u_summaryRichTextBox);
			summer.Summarise(formatter);

			// Setting Checked here raises CheckedChanged when the value differs, which also
			// updates ViewJobs.
			u_runReportCheckBox.Checked = SpecContext.RunNow;
		}

		private void u_viewJobsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			SpecContext.ViewJobs = u_runReportCheckBox.Checked;
		}

		private void Summary_Load(object sender, EventArgs e)
		{
			if (u_runReportCheckBox.Visible)
			{
				u_runReportCheckBox.Checked = SpecContext.ViewJobs;
			}
		}

		/// <summary>
		/// Validate the page
		/// </summary>
		/// <returns>True if page valid, otherwise false.</returns>
		public override bool ValidatePage()
		{
			// Validation never fails on this page; it only records the check box state before the
			// wizard moves on.
			SpecContext.RunNow = u_runReportCheckBox.Checked;
			return true;
		}

		#region Windows Form Designer generated code
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Summary));
			this.u_runReportCheckBox = new System.Windows.Forms.CheckBox();
			this.u_summaryRichTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// u_runReportCheckBox
			// 
			this.u_runReportCheckBox.AccessibleDescription = resources.GetString("u_runReportCheckBox.AccessibleDescription");
			this.u_runReportCheckBox.AccessibleName = resources.GetString("u_runReportCheckBox.AccessibleName");
			this.u_runReportCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_runReportCheckBox.Anchor")));
			this.u_runReportCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_runReportCheckBox.Appearance")));
			this.u_runReportCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_runReportCheckBox.BackgroundImage")));
			this.u_runReportCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_runReportCheckBox.CheckAlign")));
			this.u_runReportCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_runReportCheckBox.Dock")));
			this.u_runReportCheckBox.Enabled = ((bool)(resources.GetObject("u_runReportCheckBox.Enabled")));
			this.u_runReportCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_runReportCheckBox.FlatStyle")));
			this.u_runReportCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("u_runReportCheckBox.Font")));
			this.u_runReportCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("u_runReportCheckBox.Image")));
			this.u_runReportCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_runReportCheckBox.ImageAlign")));
			this.u_runReportCheckBox.ImageIndex = ((int)(resources.GetObject("u_runReportCheckBox.ImageIndex")));
			this.u_runReportCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_runReportCheckBox.ImeMode")));
			this.u_runReportCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("u_runReportCheckBox.Location")));
			this.u_runReportCheckBox.Name = "u_runReportCheckBox";
			this.u_runReportCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_runReportCheckBox.RightToLeft")));
			this.u_runReportCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("u_runReportCheckBox.Size")));
			this.u_runReportCheckBox.TabIndex = ((int)(resources.GetObject("u_runReportCheckBox.TabIndex")));
			this.u_runReportCheckBox.Text = resources.GetString("u_runReportCheckBox.Text");
			this.u_runReportCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_runReportCheckBox.TextAlign")));
			this.u_runReportCheckBox.Visible = ((bool)(resources.GetObject("u_runReportCheckBox.Visible")));
			this.u_runReportCheckBox.CheckedChanged += new System.EventHandler(this.u_viewJobsCheckBox_CheckedChanged);
			// 
			// u_summaryRichTextBox
			// 
			this.u_summaryRichTextBox.AccessibleDescription = resources.GetString("u_summaryRichTextBox.AccessibleDescription");
			this.u_summaryRichTextBox.AccessibleName = resources.GetString("u_summaryRichTextBox.AccessibleName");
			this.u_summaryRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_summaryRichTextBox.Anchor")));
			this.u_summaryRichTextBox.AutoSize = ((bool)(resources.GetObject("u_summaryRichTextBox.AutoSize")));
			this.u_summaryRichTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.u_summaryRichTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_summaryRichTextBox.BackgroundImage")));
			this.u_summaryRichTextBox.BulletIndent = ((int)(resources.GetObject("u_summaryRichTextBox.BulletIndent")));
			this.u_summaryRichTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_summaryRichTextBox.Dock")));
			this.u_summaryRichTextBox.Enabled = ((bool)(resources.GetObject("u_summaryRichTextBox.Enabled")));
			this.u_summaryRichTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_summaryRichTextBox.Font")));
			this.u_summaryRichTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_summaryRichTextBox.ImeMode")));
			this.u_summaryRichTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_summaryRichTextBox.Location")));
			this.u_summaryRichTextBox.MaxLength = ((int)(resources.GetObject("u_summaryRichTextBox.MaxLength")));
			this.u_summaryRichTextBox.Multiline = ((bool)(resources.GetObject("u_summaryRichTextBox.Multiline")));
			this.u_summaryRichTextBox.Name = "u_summaryRichTextBox";
			this.u_summaryRichTextBox.ReadOnly = true;
			this.u_summaryRichTextBox.RightMargin = ((int)(resources.GetObject("u_summaryRichTextBox.RightMargin")));
			this.u_summaryRichTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_summaryRichTextBox.RightToLeft")));
			this.u_summaryRichTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("u_summaryRichTextBox.ScrollBars")));
			this.u_summaryRichTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_summaryRichTextBox.Size")));
			this.u_summaryRichTextBox.TabIndex = ((int)(resources.GetObject("u_summaryRichTextBox.TabIndex")));
			this.u_summaryRichTextBox.Text = resources.GetString("u_summaryRichTextBox.Text");
			this.u_summaryRichTextBox.Visible = ((bool)(resources.GetObject("u_summaryRichTextBox.Visible")));
			this.u_summaryRichTextBox.WordWrap = ((bool)(resources.GetObject("u_summaryRichTextBox.WordWrap")));
			this.u_summaryRichTextBox.ZoomFactor = ((float)(resources.GetObject("u_summaryRichTextBox.ZoomFactor")));
			// 
			// Summary
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_summaryRichTextBox);
			this.Controls.Add(this.u_runReportCheckBox);
			this.DockPadding.Left = 16;
			this.DockPadding.Right = 16;
			this.DockPadding.Top = 10;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Summary";
			this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
			this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
			this.PageStepDescription = resources.GetString("$this.PageStepDescription");
			this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
			this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.Summary_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
