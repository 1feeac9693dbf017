/*
 * Hosts an EditorPage inside a wizard page, with a top panel showing the editor's wizard
 * description and a bottom panel that the editor page fills. The constructor marks the editor's
 * context as in-wizard, hands the editor a back reference, and copies its titles into the wizard
 * properties. Next and Finish both defer to the editor's ValidatePage and call OnValidationFailed
 * on failure, and activation is forwarded so the editor can refresh itself. ResizeLabel sizes the
 * multiline label and its panel from measured text height, and it runs again whenever the label
 * resizes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard
{
	/// <summary>
	/// Wizard page class needed to fit into structure of CMI custom dialog code
	/// </summary>
	internal class WizardPage : Obrotro.WinFormsControls.Wizard.WizardPage
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel u_topPanel;
		private System.Windows.Forms.Panel u_bottomPanel;
		private Obrotro.WinFormsControls.Forms.TLabel u_topLabel;
		EditorPage m_editorPage;

		public WizardPage()
		{
			InitializeComponent();
			// This first sizing uses the designer text; the editor constructor repeats it after
			// replacing the text.
			ResizeLabel();
		}

		public WizardPage(EditorPage editorPage)
			: this()
		{
			editorPage.Context.InWizard = true;
			m_editorPage = editorPage;
			// The back reference lets the editor page reach this wrapper, for example to call
			// EnableNext.
			m_editorPage.SetWizardPage(this);
			m_editorPage.Dock = DockStyle.Fill;
			u_bottomPanel.Controls.Add(m_editorPage);
			u_topLabel.UText = m_editorPage.PageDescriptionWizard;
			ResizeLabel();
			// The description is left empty because it is already shown in the top label.
			PageDescription = "";
			PageTitle = m_editorPage.PageTitleWizard;
			PageStepDescription = m_editorPage.PageStepDescription;
		}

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

		public EditorPage EditorPage
		{
			get
			{
				return m_editorPage;
			}
		}

		public void EnableNext(bool enable)
		{
			ParentWizard.SetNextEnabled(enable);
		}

		public override bool OnWizardNext()
		{
			// Returning false keeps the wizard on this page.
			if (m_editorPage.ValidatePage())
			{
				return true;
			}
			m_editorPage.OnValidationFailed();
			return false;
		}

		public override bool OnWizardFinish()
		{
			if (m_editorPage.ValidatePage())
			{
				return true;
			}
			m_editorPage.OnValidationFailed();
			return false;
		}

		public override void OnActivate()
		{
			base.OnActivate();
			// The base activation runs first, then the editor page refreshes its content, as
			// Summary does when it rebuilds its text.
			m_editorPage.OnWizardActivate();
		}

		#region private methods

		/// <summary>
		/// Resize label to cope with the fact that word-wrapping on the multiline label TLabel does not act as we might like in wizard
		/// </summary>
		/// <remarks>
		/// cf ExtensionDialogPage
		/// </remarks>
		private void ResizeLabel()
		{
			// Blank text collapses the panel to zero height, and returning early also keeps
			// Substring(0, 1) from running on an empty string.
			if (u_topLabel.UText.Trim() == "")
			{
				u_topPanel.Height = 0;
				return;
			}
			// work out how many lines of text (letter by letter as that is how our window can cut it up - not just words)
			string stringToCheck = u_topLabel.UText.Trim();
			int numLines, textHeight;

			SizeF sizeLetter = u_topLabel.CreateGraphics().MeasureString(stringToCheck.Substring(0, 1), u_topLabel.Font, u_topLabel.Width);
			// Despite its name, numLines holds the pixel height of one letter measured at the
			// label width.
			numLines = (int)Math.Ceiling(sizeLetter.Height);

			textHeight = (int)Math.Ceiling(u_topLabel.CreateGraphics().MeasureString(u_topLabel.UText, u_topLabel.Font, u_topLabel.Width).Height);
			if (numLines > 2)
			{
				// Example: a letter height of 15 and a text height of 41 give ceil(39 / 13) = 3
				// lines, so the label becomes 41 + 2 * 2 = 45 pixels.
				int letterLines = (int)Math.Ceiling((textHeight - 2f) / (numLines - 2));
				u_topLabel.Height = textHeight + 2 * (letterLines - 1);
			}
			else
			{
				u_topLabel.Height = textHeight;
			}
			// The panel is made tall enough for the label plus its top and bottom dock padding.
			u_topPanel.Height = u_topPanel.DockPadding.Top + u_topPanel.DockPadding.Bottom + u_topLabel.Height;
		}

		#endregion private methods

		#region event handlers

		// We have to handle this because the docking of the panel above our text stops it from recalculating its height
		private void u_topLabel_SizeChanged(object sender, EventArgs e)
		{
			ResizeLabel();
		}
	
		#endregion event handlers

		#region Windows Form Designer generated code
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardPage));
			this.u_topPanel = new System.Windows.Forms.Panel();
			this.u_topLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_bottomPanel = new System.Windows.Forms.Panel();
			this.u_topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.u_topPanel.AccessibleDescription = resources.GetString("u_topPanel.AccessibleDescription");
			this.u_topPanel.AccessibleName = resources.GetString("u_topPanel.AccessibleName");
			this.u_topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_topPanel.Anchor")));
			this.u_topPanel.AutoScroll = ((bool)(resources.GetObject("u_topPanel.AutoScroll")));
			this.u_topPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_topPanel.AutoScrollMargin")));
			this.u_topPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_topPanel.AutoScrollMinSize")));
			this.u_topPanel.BackColor = System.Drawing.SystemColors.Control;
			this.u_topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_topPanel.BackgroundImage")));
			this.u_topPanel.Controls.Add(this.u_topLabel);
			this.u_topPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_topPanel.Dock")));
			this.u_topPanel.DockPadding.Left = 16;
			this.u_topPanel.DockPadding.Right = 16;
			this.u_topPanel.DockPadding.Top = 10;
			this.u_topPanel.Enabled = ((bool)(resources.GetObject("u_topPanel.Enabled")));
			this.u_topPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_topPanel.Font")));
			this.u_topPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_topPanel.ImeMode")));
			this.u_topPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_topPanel.Location")));
			this.u_topPanel.Name = "u_topPanel";
			this.u_topPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_topPanel.RightToLeft")));
			this.u_topPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_topPanel.Size")));
			this.u_topPanel.TabIndex = ((int)(resources.GetObject("u_topPanel.TabIndex")));
			this.u_topPanel.Text = resources.GetString("u_topPanel.Text");
			this.u_topPanel.Visible = ((bool)(resources.GetObject("u_topPanel.Visible")));
			// 
			// topLabel
			// 
			this.u_topLabel.AccessibleDescription = resources.GetString("u_topLabel.AccessibleDescription");
			this.u_topLabel.AccessibleName = resources.GetString("u_topLabel.AccessibleName");
			this.u_topLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_topLabel.Anchor")));
			this.u_topLabel.AutoScroll = ((bool)(resources.GetObject("u_topLabel.AutoScroll")));
			this.u_topLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMargin")));
			this.u_topLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMinSize")));
			this.u_topLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_topLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_topLabel.BackgroundImage")));
			this.u_topLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_topLabel.Dock")));
			this.u_topLabel.Enabled = ((bool)(resources.GetObject("u_topLabel.Enabled")));
			this.u_topLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_topLabel.Font")));
			this.u_topLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_topLabel.ImeMode")));
			this.u_topLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_topLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_topLabel.Location")));
			this.u_topLabel.MultiLine = true;
			this.u_topLabel.Name = "u_topLabel";
			this.u_topLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_topLabel.RightToLeft")));
			this.u_topLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_topLabel.Size")));
			this.u_topLabel.TabIndex = ((int)(resources.GetObject("u_topLabel.TabIndex")));
			this.u_topLabel.TruncatedToolTipText = resources.GetString("u_topLabel.TruncatedToolTipText");
			this.u_topLabel.UnTruncatedToolTipText = resources.GetString("u_topLabel.UnTruncatedToolTipText");
			this.u_topLabel.UText = resources.GetString("u_topLabel.UText");
			this.u_topLabel.Visible = ((bool)(resources.GetObject("u_topLabel.Visible")));
			this.u_topLabel.SizeChanged += new System.EventHandler(this.u_topLabel_SizeChanged);
			// 
			// bottomPanel
			// 
			this.u_bottomPanel.AccessibleDescription = resources.GetString("u_bottomPanel.AccessibleDescription");
			this.u_bottomPanel.AccessibleName = resources.GetString("u_bottomPanel.AccessibleName");
			this.u_bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_bottomPanel.Anchor")));
			this.u_bottomPanel.AutoScroll = ((bool)(resources.GetObject("u_bottomPanel.AutoScroll")));
			this.u_bottomPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_bottomPanel.AutoScrollMargin")));
			this.u_bottomPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_bottomPanel.AutoScrollMinSize")));
			this.u_bottomPanel.BackColor = System.Drawing.SystemColors.Control;
			this.u_bottomPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_bottomPanel.BackgroundImage")));
			this.u_bottomPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_bottomPanel.Dock")));
			this.u_bottomPanel.Enabled = ((bool)(resources.GetObject("u_bottomPanel.Enabled")));
			this.u_bottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_bottomPanel.Font")));
			this.u_bottomPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_bottomPanel.ImeMode")));
			this.u_bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_bottomPanel.Location")));
			this.u_bottomPanel.Name = "u_bottomPanel";
			this.u_bottomPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_bottomPanel.RightToLeft")));
			this.u_bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_bottomPanel.Size")));
			this.u_bottomPanel.TabIndex = ((int)(resources.GetObject("u_bottomPanel.TabIndex")));
			this.u_bottomPanel.Text = resources.GetString("u_bottomPanel.Text");
			this.u_bottomPanel.Visible = ((bool)(resources.GetObject("u_bottomPanel.Visible")));
			// 
			// WizardPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_bottomPanel);
			this.Controls.Add(this.u_topPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WizardPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.u_topPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
