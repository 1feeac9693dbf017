/*
 * Edits the name and description of a ReportSpecification supplied by the caller. The constructor
 * copies the spec's current values into two text boxes and caps the name length. On OK, the edited
 * values are written back into the spec and the spec validates its own name. If the name is
 * accepted, the dialog closes with DialogResult.OK. If it is rejected, the returned message is
 * shown, the old values are restored and the dialog stays open. Cancel, also reached by Escape,
 * closes the form without touching the spec.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	///<summary>
	/// Allows a user to select the name and description of a custom component 
	/// to be created.
	///</summary>
	internal class SaveForm : Form
	{
		/// <summary>
		/// The OK handler writes accepted edits straight into this object and restores it when the
		/// name is rejected.
		/// </summary>
		private ReportSpecification m_spec = null;
		private System.Windows.Forms.TextBox u_descriptionTextBox;
		private System.Windows.Forms.TextBox u_nameTextBox;
		private Obrotro.WinFormsControls.Forms.TLabel u_topLabel;
		private System.Windows.Forms.Label u_nameLabel;
		private System.Windows.Forms.Button u_okButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Label u_descriptionLabel;

		private System.ComponentModel.Container components = null;
        #region Constructors
		///<summary>
		/// The designer requires the class to inherit directly.
		/// This constructor is inaccessible.
		///</summary>
		protected SaveForm()
		{
			InitializeComponent();
		}

		///<summary>
		/// The form is created by prefilling the specification with data to be 
		/// displayed, and the name of the form.
		///</summary>
		public SaveForm(ReportSpecification spec, string formTitle)
							:this()
		{
			// The spec must not be null: it is dereferenced immediately below and again in the OK
			// handler.
			m_spec = spec;
			
			u_descriptionTextBox.Text = m_spec.Description;
			u_nameTextBox.Text = m_spec.Name;

			// Limit the length of the name
			u_nameTextBox.MaxLength = m_spec.MaxSpecNameLength;

			// Get the title.
			this.Text = formTitle;

			// Get the text for the top label at run-time.
			u_topLabel.UText = LocalisedString.LoadGlobal("$EditSpecificationNameAndDescription"); 
		}

        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (SaveForm));
			this.u_topLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_nameLabel = new System.Windows.Forms.Label();
			this.u_descriptionLabel = new System.Windows.Forms.Label();
			this.u_descriptionTextBox = new System.Windows.Forms.TextBox();
			this.u_nameTextBox = new System.Windows.Forms.TextBox();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.u_topLabel.AccessibleDescription = ((string)(resources.GetObject("u_topLabel.AccessibleDescription")));
			this.u_topLabel.AccessibleName = ((string)(resources.GetObject("u_topLabel.AccessibleName")));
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
			this.u_nameLabel.AccessibleDescription = ((string)(resources.GetObject("u_nameLabel.AccessibleDescription")));
			this.u_nameLabel.AccessibleName = ((string)(resources.GetObject("u_nameLabel.AccessibleName")));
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
			this.u_descriptionLabel.AccessibleDescription = ((string)(resources.GetObject("u_descriptionLabel.AccessibleDescription")));
			this.u_descriptionLabel.AccessibleName = ((string)(resources.GetObject("u_descriptionLabel.AccessibleName")));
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
			this.u_descriptionTextBox.AcceptsReturn = true;
			this.u_descriptionTextBox.AccessibleDescription = ((string)(resources.GetObject("u_descriptionTextBox.AccessibleDescription")));
			this.u_descriptionTextBox.AccessibleName = ((string)(resources.GetObject("u_descriptionTextBox.AccessibleName")));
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
			this.u_nameTextBox.AccessibleDescription = ((string)(resources.GetObject("u_nameTextBox.AccessibleDescription")));
			this.u_nameTextBox.AccessibleName = ((string)(resources.GetObject("u_nameTextBox.AccessibleName")));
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
			this.u_okButton.AccessibleDescription = ((string)(resources.GetObject("u_okButton.AccessibleDescription")));
			this.u_okButton.AccessibleName = ((string)(resources.GetObject("u_okButton.AccessibleName")));
			this.u_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
			this.u_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_okButton.BackgroundImage")));
			this.u_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_okButton.Dock")));
			this.u_okButton.Enabled = ((bool)(resources.GetObject("u_okButton.Enabled")));
			this.u_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_okButton.FlatStyle")));
			this.u_okButton.Font = ((System.Drawing.Font)(resources.GetObject("u_okButton.Font")));
			this.u_okButton.Image = ((System.Drawing.Image)(resources.GetObject("u_okButton.Image")));
			this.u_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.ImageAlign")));
			this.u_okButton.ImageIndex = ((int)(resources.GetObject("u_okButton.ImageIndex")));
			this.u_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_okButton.ImeMode")));
			this.u_okButton.Location = ((System.Drawing.Point)(resources.GetObject("u_okButton.Location")));
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_okButton.RightToLeft")));
			this.u_okButton.Size = ((System.Drawing.Size)(resources.GetObject("u_okButton.Size")));
			this.u_okButton.TabIndex = ((int)(resources.GetObject("u_okButton.TabIndex")));
			this.u_okButton.Text = resources.GetString("u_okButton.Text");
			this.u_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.TextAlign")));
			this.u_okButton.Visible = ((bool)(resources.GetObject("u_okButton.Visible")));
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			this.u_cancelButton.AccessibleDescription = ((string)(resources.GetObject("u_cancelButton.AccessibleDescription")));
			this.u_cancelButton.AccessibleName = ((string)(resources.GetObject("u_cancelButton.AccessibleName")));
			this.u_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
			this.u_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_cancelButton.Dock")));
			this.u_cancelButton.Enabled = ((bool)(resources.GetObject("u_cancelButton.Enabled")));
			this.u_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_cancelButton.FlatStyle")));
			this.u_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_cancelButton.Font")));
			this.u_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.Image")));
			this.u_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.ImageAlign")));
			this.u_cancelButton.ImageIndex = ((int)(resources.GetObject("u_cancelButton.ImageIndex")));
			this.u_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_cancelButton.ImeMode")));
			this.u_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_cancelButton.Location")));
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_cancelButton.RightToLeft")));
			this.u_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_cancelButton.Size")));
			this.u_cancelButton.TabIndex = ((int)(resources.GetObject("u_cancelButton.TabIndex")));
			this.u_cancelButton.Text = resources.GetString("u_cancelButton.Text");
			this.u_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.TextAlign")));
			this.u_cancelButton.Visible = ((bool)(resources.GetObject("u_cancelButton.Visible")));
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_nameTextBox);
			this.Controls.Add(this.u_descriptionTextBox);
			this.Controls.Add(this.u_descriptionLabel);
			this.Controls.Add(this.u_nameLabel);
			this.Controls.Add(this.u_topLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SaveForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new System.EventHandler(this.SaveForm_Activated);
			this.ResumeLayout(false);

		}
        #endregion
        #region Event Handlers
		private void SaveForm_Activated(object sender, System.EventArgs e)
		{
			// This runs each time the form becomes active, not just on first show, so closing the
			// validation message box also puts the caret back in the name box.
			u_nameTextBox.Focus();
		}

		private void u_okButton_Click(object sender, System.EventArgs e)
		{
			// Set the spec details to that contained in the form.
			string previousDescription = m_spec.Description;
			string previousName = m_spec.Name;
			m_spec.Description = u_descriptionTextBox.Text;
			// ValidateName checks the spec's own Name, so the trimmed text must be stored first;
			// the previous values are restored when the name is rejected.
			m_spec.Name = u_nameTextBox.Text.Trim();

			// Check that the entered name is valid.
			string validateResult = m_spec.ValidateName();

			// ValidateName returns null for an acceptable name; any other value is the text shown
			// to the user.
			if (validateResult != null)
			{
				CtxMessageBox.Show(validateResult,
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
					WinFormsControls.Forms.CtxButton.OK,
					MessageBoxIcon.Exclamation);

				// The text boxes keep the rejected input so the user can correct it, while the
				// spec goes back to its earlier state.
				m_spec.Description = previousDescription;
				m_spec.Name = previousName;

				u_nameTextBox.Focus();
			}
			else
			{
				// Form accept the details.
				this.DialogResult = DialogResult.OK;
				// DialogResult is set before closing so ShowDialog reports OK rather than Cancel.
				this.Close();
			}
		}

        #endregion
    }
}
