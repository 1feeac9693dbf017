/*
 * Lets the user choose whether to save the specification with a name and description. The context
 * constructor fills both text boxes from the specification. The save radio button enables or
 * disables their panel through UpdateState. ValidatePage then stores or clears both fields,
 * rejects a name the specification reports on, and records whether the specification is named.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
	/// <summary>
	/// Wizard page for optionally naming and describing the specification.
	/// </summary>
	internal class OptionalSpecName : EditorPage
	{
		private TextBox u_nameTextBox;
		private TextBox u_descriptionTextBox;
		private Label u_descriptionLabel;
		private Label u_nameLabel;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.RadioButton u_saveSpecificationRadioButton;
		private System.Windows.Forms.Panel u_SpecificationPanel;
		private System.Windows.Forms.RadioButton u_dontSaveRadioButton;

		public OptionalSpecName()
		{
			InitializeComponent();
		}

		public OptionalSpecName(Context context):this()
		{
			this.Context = context;
			u_nameTextBox.Text = this.SpecContext.Specification.Name;
			u_descriptionTextBox.Text = this.SpecContext.Specification.Description;
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionalSpecName));
			this.u_nameTextBox = new System.Windows.Forms.TextBox();
			this.u_descriptionTextBox = new System.Windows.Forms.TextBox();
			this.u_descriptionLabel = new System.Windows.Forms.Label();
			this.u_nameLabel = new System.Windows.Forms.Label();
			this.u_saveSpecificationRadioButton = new System.Windows.Forms.RadioButton();
			this.u_dontSaveRadioButton = new System.Windows.Forms.RadioButton();
			this.u_SpecificationPanel = new System.Windows.Forms.Panel();
			this.u_SpecificationPanel.SuspendLayout();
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
			// u_saveSpecificationRadioButton
			// 
			this.u_saveSpecificationRadioButton.AccessibleDescription = resources.GetString("u_saveSpecificationRadioButton.AccessibleDescription");
			this.u_saveSpecificationRadioButton.AccessibleName = resources.GetString("u_saveSpecificationRadioButton.AccessibleName");
			this.u_saveSpecificationRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_saveSpecificationRadioButton.Anchor")));
			this.u_saveSpecificationRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_saveSpecificationRadioButton.Appearance")));
			this.u_saveSpecificationRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_saveSpecificationRadioButton.BackgroundImage")));
			this.u_saveSpecificationRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_saveSpecificationRadioButton.CheckAlign")));
			this.u_saveSpecificationRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_saveSpecificationRadioButton.Dock")));
			this.u_saveSpecificationRadioButton.Enabled = ((bool)(resources.GetObject("u_saveSpecificationRadioButton.Enabled")));
			this.u_saveSpecificationRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_saveSpecificationRadioButton.FlatStyle")));
			this.u_saveSpecificationRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_saveSpecificationRadioButton.Font")));
			this.u_saveSpecificationRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_saveSpecificationRadioButton.Image")));
			this.u_saveSpecificationRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_saveSpecificationRadioButton.ImageAlign")));
			this.u_saveSpecificationRadioButton.ImageIndex = ((int)(resources.GetObject("u_saveSpecificationRadioButton.ImageIndex")));
			this.u_saveSpecificationRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_saveSpecificationRadioButton.ImeMode")));
			this.u_saveSpecificationRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_saveSpecificationRadioButton.Location")));
			this.u_saveSpecificationRadioButton.Name = "u_saveSpecificationRadioButton";
			this.u_saveSpecificationRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_saveSpecificationRadioButton.RightToLeft")));
			this.u_saveSpecificationRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_saveSpecificationRadioButton.Size")));
			this.u_saveSpecificationRadioButton.TabIndex = ((int)(resources.GetObject("u_saveSpecificationRadioButton.TabIndex")));
			this.u_saveSpecificationRadioButton.Text = resources.GetString("u_saveSpecificationRadioButton.Text");
			this.u_saveSpecificationRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_saveSpecificationRadioButton.TextAlign")));
			this.u_saveSpecificationRadioButton.Visible = ((bool)(resources.GetObject("u_saveSpecificationRadioButton.Visible")));
			this.u_saveSpecificationRadioButton.CheckedChanged += new System.EventHandler(this.u_saveSpecificationRadioButton_CheckedChanged);
			// 
			// u_dontSaveRadioButton
			// 
			this.u_dontSaveRadioButton.AccessibleDescription = resources.GetString("u_dontSaveRadioButton.AccessibleDescription");
			this.u_dontSaveRadioButton.AccessibleName = resources.GetString("u_dontSaveRadioButton.AccessibleName");
			this.u_dontSaveRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_dontSaveRadioButton.Anchor")));
			this.u_dontSaveRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_dontSaveRadioButton.Appearance")));
			this.u_dontSaveRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_dontSaveRadioButton.BackgroundImage")));
			this.u_dontSaveRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_dontSaveRadioButton.CheckAlign")));
			this.u_dontSaveRadioButton.Checked = true;
			this.u_dontSaveRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_dontSaveRadioButton.Dock")));
			this.u_dontSaveRadioButton.Enabled = ((bool)(resources.GetObject("u_dontSaveRadioButton.Enabled")));
			this.u_dontSaveRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_dontSaveRadioButton.FlatStyle")));
			this.u_dontSaveRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_dontSaveRadioButton.Font")));
			this.u_dontSaveRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_dontSaveRadioButton.Image")));
			this.u_dontSaveRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_dontSaveRadioButton.ImageAlign")));
			this.u_dontSaveRadioButton.ImageIndex = ((int)(resources.GetObject("u_dontSaveRadioButton.ImageIndex")));
			this.u_dontSaveRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_dontSaveRadioButton.ImeMode")));
			this.u_dontSaveRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_dontSaveRadioButton.Location")));
			this.u_dontSaveRadioButton.Name = "u_dontSaveRadioButton";
			this.u_dontSaveRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_dontSaveRadioButton.RightToLeft")));
			this.u_dontSaveRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_dontSaveRadioButton.Size")));
			this.u_dontSaveRadioButton.TabIndex = ((int)(resources.GetObject("u_dontSaveRadioButton.TabIndex")));
			this.u_dontSaveRadioButton.TabStop = true;
			this.u_dontSaveRadioButton.Text = resources.GetString("u_dontSaveRadioButton.Text");
			this.u_dontSaveRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_dontSaveRadioButton.TextAlign")));
			this.u_dontSaveRadioButton.Visible = ((bool)(resources.GetObject("u_dontSaveRadioButton.Visible")));
			// 
			// u_SpecificationPanel
			// 
			this.u_SpecificationPanel.AccessibleDescription = resources.GetString("u_SpecificationPanel.AccessibleDescription");
			this.u_SpecificationPanel.AccessibleName = resources.GetString("u_SpecificationPanel.AccessibleName");
			this.u_SpecificationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SpecificationPanel.Anchor")));
			this.u_SpecificationPanel.AutoScroll = ((bool)(resources.GetObject("u_SpecificationPanel.AutoScroll")));
			this.u_SpecificationPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_SpecificationPanel.AutoScrollMargin")));
			this.u_SpecificationPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_SpecificationPanel.AutoScrollMinSize")));
			this.u_SpecificationPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_SpecificationPanel.BackgroundImage")));
			this.u_SpecificationPanel.Controls.Add(this.u_descriptionTextBox);
			this.u_SpecificationPanel.Controls.Add(this.u_nameTextBox);
			this.u_SpecificationPanel.Controls.Add(this.u_descriptionLabel);
			this.u_SpecificationPanel.Controls.Add(this.u_nameLabel);
			this.u_SpecificationPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SpecificationPanel.Dock")));
			this.u_SpecificationPanel.Enabled = ((bool)(resources.GetObject("u_SpecificationPanel.Enabled")));
			this.u_SpecificationPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_SpecificationPanel.Font")));
			this.u_SpecificationPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SpecificationPanel.ImeMode")));
			this.u_SpecificationPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_SpecificationPanel.Location")));
			this.u_SpecificationPanel.Name = "u_SpecificationPanel";
			this.u_SpecificationPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SpecificationPanel.RightToLeft")));
			this.u_SpecificationPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_SpecificationPanel.Size")));
			this.u_SpecificationPanel.TabIndex = ((int)(resources.GetObject("u_SpecificationPanel.TabIndex")));
			this.u_SpecificationPanel.Text = resources.GetString("u_SpecificationPanel.Text");
			this.u_SpecificationPanel.Visible = ((bool)(resources.GetObject("u_SpecificationPanel.Visible")));
			// 
			// OptionalSpecName
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_SpecificationPanel);
			this.Controls.Add(this.u_dontSaveRadioButton);
			this.Controls.Add(this.u_saveSpecificationRadioButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "OptionalSpecName";
			this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
			this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
			this.PageStepDescription = resources.GetString("$this.PageStepDescription");
			this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
			this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.OptionalSpecName_Load);
			this.u_SpecificationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        public override void OnWizardActivate()
        {
            u_nameTextBox.Focus();
			// MaxLength is reset from the specification on each activation, overriding the value
			// loaded from resources.
			u_nameTextBox.MaxLength = SpecContext.Specification.MaxSpecNameLength;

			UpdateState();
        }
        public override bool ValidatePage()
        {
			if ( u_saveSpecificationRadioButton.Checked )
			{
				// Only the name is trimmed; the description is stored as typed, including line
				// breaks, since its box accepts Return.
				SpecContext.Specification.Name = u_nameTextBox.Text.Trim();
				SpecContext.Specification.Description = u_descriptionTextBox.Text;

				string nameValidationMessage = SpecContext.Specification.ValidateName();

				// A null message means the name passed; any other text is shown as a warning and
				// keeps the user on this page.
				if ( nameValidationMessage != null )
				{
					CtxMessageBox.Show( nameValidationMessage, LocalisedString.Load( "ReportCentre_Global_","$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Warning );
					u_nameTextBox.Focus();
					return false;
				}
			}
			else
			{
				// Choosing not to save wipes any name or description the constructor preloaded.
				SpecContext.Specification.Name = "";
				SpecContext.Specification.Description = "";
			}

			SpecContext.NamedSpecification = u_saveSpecificationRadioButton.Checked;	

            return true;
        }
		private void OptionalSpecName_Load(object sender, System.EventArgs e)
		{
			UpdateState();
		}

		private void UpdateState()
		{
			// Disabling the panel also disables every text box and label inside it.
			u_SpecificationPanel.Enabled = u_saveSpecificationRadioButton.Checked;
		}

		private void u_saveSpecificationRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateState();
		}
	}
}
