/*
 * Modal dialog that asks the user to choose small or large icons, meant to be read through
 * ViewType after ShowDialog returns. InitializeComponent builds every control from the form's
 * resources, then the constructor swaps in the system warning icon. The small-icon button starts
 * checked, so Small is the default answer. OK and Cancel are also the form's Accept and Cancel
 * buttons, so Enter and Escape reach the same handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.SwitchView
{
	/// <summary>
	/// Summary description for SwitchViewDialog.
	/// </summary>
	public class SwitchViewDialog : Form
	{
		private Button u_cancelButton;
		private Button u_okButton;
		private RadioButton u_smallIconRB;
		private RadioButton u_largeIconRB;
		private PictureBox u_switchViewIcon;
		private TLabel u_switchViewText;
		/// <summary>
		/// Gets the view according to the setting of the radio buttons
		/// </summary>
		public ViewType ViewType
		{
			get
			{
				// Only the small button is tested, so any other state, even neither button
				// checked, reports Large.
				if (u_smallIconRB.Checked)
				{
					return ViewType.Small;
				}
                else
				{
					return ViewType.Large;
				}
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the class
		/// </summary>
		public SwitchViewDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Must follow InitializeComponent, which creates the PictureBox and loads its resource
			// image that this replaces.
			u_switchViewIcon.Image = SystemIcons.Warning.ToBitmap();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(SwitchViewDialog));
			this.u_switchViewIcon = new PictureBox();
			this.u_switchViewText = new TLabel();
			this.u_cancelButton = new Button();
			this.u_okButton = new Button();
			this.u_smallIconRB = new RadioButton();
			this.u_largeIconRB = new RadioButton();
			this.SuspendLayout();
			// 
			// u_switchViewIcon
			// 
			this.u_switchViewIcon.AccessibleDescription = ((string)(resources.GetObject("u_switchViewIcon.AccessibleDescription")));
			this.u_switchViewIcon.AccessibleName = ((string)(resources.GetObject("u_switchViewIcon.AccessibleName")));
			this.u_switchViewIcon.Anchor = ((AnchorStyles)(resources.GetObject("u_switchViewIcon.Anchor")));
			this.u_switchViewIcon.BackgroundImage = ((Image)(resources.GetObject("u_switchViewIcon.BackgroundImage")));
			this.u_switchViewIcon.Dock = ((DockStyle)(resources.GetObject("u_switchViewIcon.Dock")));
			this.u_switchViewIcon.Enabled = ((bool)(resources.GetObject("u_switchViewIcon.Enabled")));
			this.u_switchViewIcon.Font = ((Font)(resources.GetObject("u_switchViewIcon.Font")));
			this.u_switchViewIcon.Image = ((Image)(resources.GetObject("u_switchViewIcon.Image")));
			this.u_switchViewIcon.ImeMode = ((ImeMode)(resources.GetObject("u_switchViewIcon.ImeMode")));
			this.u_switchViewIcon.Location = ((Point)(resources.GetObject("u_switchViewIcon.Location")));
			this.u_switchViewIcon.Name = "u_switchViewIcon";
			this.u_switchViewIcon.RightToLeft = ((RightToLeft)(resources.GetObject("u_switchViewIcon.RightToLeft")));
			this.u_switchViewIcon.Size = ((Size)(resources.GetObject("u_switchViewIcon.Size")));
			this.u_switchViewIcon.SizeMode = ((PictureBoxSizeMode)(resources.GetObject("u_switchViewIcon.SizeMode")));
			this.u_switchViewIcon.TabIndex = ((int)(resources.GetObject("u_switchViewIcon.TabIndex")));
			this.u_switchViewIcon.TabStop = false;
			this.u_switchViewIcon.Text = resources.GetString("u_switchViewIcon.Text");
			this.u_switchViewIcon.Visible = ((bool)(resources.GetObject("u_switchViewIcon.Visible")));
			// 
			// u_switchViewText
			// 
			this.u_switchViewText.AccessibleDescription = ((string)(resources.GetObject("u_switchViewText.AccessibleDescription")));
			this.u_switchViewText.AccessibleName = ((string)(resources.GetObject("u_switchViewText.AccessibleName")));
			this.u_switchViewText.Anchor = ((AnchorStyles)(resources.GetObject("u_switchViewText.Anchor")));
			this.u_switchViewText.AutoScroll = ((bool)(resources.GetObject("u_switchViewText.AutoScroll")));
			this.u_switchViewText.AutoScrollMargin = ((Size)(resources.GetObject("u_switchViewText.AutoScrollMargin")));
			this.u_switchViewText.AutoScrollMinSize = ((Size)(resources.GetObject("u_switchViewText.AutoScrollMinSize")));
			this.u_switchViewText.BackColor = SystemColors.Control;
			this.u_switchViewText.BackgroundImage = ((Image)(resources.GetObject("u_switchViewText.BackgroundImage")));
			this.u_switchViewText.Dock = ((DockStyle)(resources.GetObject("u_switchViewText.Dock")));
			this.u_switchViewText.Enabled = ((bool)(resources.GetObject("u_switchViewText.Enabled")));
			this.u_switchViewText.Font = ((Font)(resources.GetObject("u_switchViewText.Font")));
			this.u_switchViewText.ImeMode = ((ImeMode)(resources.GetObject("u_switchViewText.ImeMode")));
			this.u_switchViewText.LinkArea = new LinkArea(0, 0);
			this.u_switchViewText.Location = ((Point)(resources.GetObject("u_switchViewText.Location")));
			this.u_switchViewText.MultiLine = true;
			this.u_switchViewText.Name = "u_switchViewText";
			this.u_switchViewText.RightToLeft = ((RightToLeft)(resources.GetObject("u_switchViewText.RightToLeft")));
			this.u_switchViewText.Size = ((Size)(resources.GetObject("u_switchViewText.Size")));
			this.u_switchViewText.TabIndex = ((int)(resources.GetObject("u_switchViewText.TabIndex")));
			this.u_switchViewText.TruncatedToolTipText = resources.GetString("u_switchViewText.TruncatedToolTipText");
			this.u_switchViewText.UnTruncatedToolTipText = resources.GetString("u_switchViewText.UnTruncatedToolTipText");
			this.u_switchViewText.UText = resources.GetString("u_switchViewText.UText");
			this.u_switchViewText.Visible = ((bool)(resources.GetObject("u_switchViewText.Visible")));
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = ((string)(resources.GetObject("u_cancelButton.AccessibleDescription")));
			this.u_cancelButton.AccessibleName = ((string)(resources.GetObject("u_cancelButton.AccessibleName")));
			this.u_cancelButton.Anchor = ((AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
			this.u_cancelButton.BackgroundImage = ((Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
			this.u_cancelButton.DialogResult = DialogResult.Cancel;
			this.u_cancelButton.Dock = ((DockStyle)(resources.GetObject("u_cancelButton.Dock")));
			this.u_cancelButton.Enabled = ((bool)(resources.GetObject("u_cancelButton.Enabled")));
			this.u_cancelButton.FlatStyle = ((FlatStyle)(resources.GetObject("u_cancelButton.FlatStyle")));
			this.u_cancelButton.Font = ((Font)(resources.GetObject("u_cancelButton.Font")));
			this.u_cancelButton.Image = ((Image)(resources.GetObject("u_cancelButton.Image")));
			this.u_cancelButton.ImageAlign = ((ContentAlignment)(resources.GetObject("u_cancelButton.ImageAlign")));
			this.u_cancelButton.ImageIndex = ((int)(resources.GetObject("u_cancelButton.ImageIndex")));
			this.u_cancelButton.ImeMode = ((ImeMode)(resources.GetObject("u_cancelButton.ImeMode")));
			this.u_cancelButton.Location = ((Point)(resources.GetObject("u_cancelButton.Location")));
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.RightToLeft = ((RightToLeft)(resources.GetObject("u_cancelButton.RightToLeft")));
			this.u_cancelButton.Size = ((Size)(resources.GetObject("u_cancelButton.Size")));
			this.u_cancelButton.TabIndex = ((int)(resources.GetObject("u_cancelButton.TabIndex")));
			this.u_cancelButton.Text = resources.GetString("u_cancelButton.Text");
			this.u_cancelButton.TextAlign = ((ContentAlignment)(resources.GetObject("u_cancelButton.TextAlign")));
			this.u_cancelButton.Visible = ((bool)(resources.GetObject("u_cancelButton.Visible")));
			this.u_cancelButton.Click += new EventHandler(this.u_cancelButton_Click);
			// 
			// u_okButton
			// 
			this.u_okButton.AccessibleDescription = ((string)(resources.GetObject("u_okButton.AccessibleDescription")));
			this.u_okButton.AccessibleName = ((string)(resources.GetObject("u_okButton.AccessibleName")));
			this.u_okButton.Anchor = ((AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
			this.u_okButton.BackgroundImage = ((Image)(resources.GetObject("u_okButton.BackgroundImage")));
			this.u_okButton.DialogResult = DialogResult.OK;
			this.u_okButton.Dock = ((DockStyle)(resources.GetObject("u_okButton.Dock")));
			this.u_okButton.Enabled = ((bool)(resources.GetObject("u_okButton.Enabled")));
			this.u_okButton.FlatStyle = ((FlatStyle)(resources.GetObject("u_okButton.FlatStyle")));
			this.u_okButton.Font = ((Font)(resources.GetObject("u_okButton.Font")));
			this.u_okButton.Image = ((Image)(resources.GetObject("u_okButton.Image")));
			this.u_okButton.ImageAlign = ((ContentAlignment)(resources.GetObject("u_okButton.ImageAlign")));
			this.u_okButton.ImageIndex = ((int)(resources.GetObject("u_okButton.ImageIndex")));
			this.u_okButton.ImeMode = ((ImeMode)(resources.GetObject("u_okButton.ImeMode")));
			this.u_okButton.Location = ((Point)(resources.GetObject("u_okButton.Location")));
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.RightToLeft = ((RightToLeft)(resources.GetObject("u_okButton.RightToLeft")));
			this.u_okButton.Size = ((Size)(resources.GetObject("u_okButton.Size")));
			this.u_okButton.TabIndex = ((int)(resources.GetObject("u_okButton.TabIndex")));
			this.u_okButton.Text = resources.GetString("u_okButton.Text");
			this.u_okButton.TextAlign = ((ContentAlignment)(resources.GetObject("u_okButton.TextAlign")));
			this.u_okButton.Visible = ((bool)(resources.GetObject("u_okButton.Visible")));
			this.u_okButton.Click += new EventHandler(this.u_okButton_Click);
			// 
			// u_smallIconRB
			// 
			this.u_smallIconRB.AccessibleDescription = ((string)(resources.GetObject("u_smallIconRB.AccessibleDescription")));
			this.u_smallIconRB.AccessibleName = ((string)(resources.GetObject("u_smallIconRB.AccessibleName")));
			this.u_smallIconRB.Anchor = ((AnchorStyles)(resources.GetObject("u_smallIconRB.Anchor")));
			this.u_smallIconRB.Appearance = ((Appearance)(resources.GetObject("u_smallIconRB.Appearance")));
			this.u_smallIconRB.BackgroundImage = ((Image)(resources.GetObject("u_smallIconRB.BackgroundImage")));
			this.u_smallIconRB.CheckAlign = ((ContentAlignment)(resources.GetObject("u_smallIconRB.CheckAlign")));
			this.u_smallIconRB.Checked = true;
			this.u_smallIconRB.Dock = ((DockStyle)(resources.GetObject("u_smallIconRB.Dock")));
			this.u_smallIconRB.Enabled = ((bool)(resources.GetObject("u_smallIconRB.Enabled")));
			this.u_smallIconRB.FlatStyle = ((FlatStyle)(resources.GetObject("u_smallIconRB.FlatStyle")));
			this.u_smallIconRB.Font = ((Font)(resources.GetObject("u_smallIconRB.Font")));
			this.u_smallIconRB.Image = ((Image)(resources.GetObject("u_smallIconRB.Image")));
			this.u_smallIconRB.ImageAlign = ((ContentAlignment)(resources.GetObject("u_smallIconRB.ImageAlign")));
			this.u_smallIconRB.ImageIndex = ((int)(resources.GetObject("u_smallIconRB.ImageIndex")));
			this.u_smallIconRB.ImeMode = ((ImeMode)(resources.GetObject("u_smallIconRB.ImeMode")));
			this.u_smallIconRB.Location = ((Point)(resources.GetObject("u_smallIconRB.Location")));
			this.u_smallIconRB.Name = "u_smallIconRB";
			this.u_smallIconRB.RightToLeft = ((RightToLeft)(resources.GetObject("u_smallIconRB.RightToLeft")));
			this.u_smallIconRB.Size = ((Size)(resources.GetObject("u_smallIconRB.Size")));
			this.u_smallIconRB.TabIndex = ((int)(resources.GetObject("u_smallIconRB.TabIndex")));
			this.u_smallIconRB.TabStop = true;
			this.u_smallIconRB.Text = resources.GetString("u_smallIconRB.Text");
			this.u_smallIconRB.TextAlign = ((ContentAlignment)(resources.GetObject("u_smallIconRB.TextAlign")));
			this.u_smallIconRB.Visible = ((bool)(resources.GetObject("u_smallIconRB.Visible")));
			// 
			// u_largeIconRB
			// 
			this.u_largeIconRB.AccessibleDescription = ((string)(resources.GetObject("u_largeIconRB.AccessibleDescription")));
			this.u_largeIconRB.AccessibleName = ((string)(resources.GetObject("u_largeIconRB.AccessibleName")));
			this.u_largeIconRB.Anchor = ((AnchorStyles)(resources.GetObject("u_largeIconRB.Anchor")));
			this.u_largeIconRB.Appearance = ((Appearance)(resources.GetObject("u_largeIconRB.Appearance")));
			this.u_largeIconRB.BackgroundImage = ((Image)(resources.GetObject("u_largeIconRB.BackgroundImage")));
			this.u_largeIconRB.CheckAlign = ((ContentAlignment)(resources.GetObject("u_largeIconRB.CheckAlign")));
			this.u_largeIconRB.Dock = ((DockStyle)(resources.GetObject("u_largeIconRB.Dock")));
			this.u_largeIconRB.Enabled = ((bool)(resources.GetObject("u_largeIconRB.Enabled")));
			this.u_largeIconRB.FlatStyle = ((FlatStyle)(resources.GetObject("u_largeIconRB.FlatStyle")));
			this.u_largeIconRB.Font = ((Font)(resources.GetObject("u_largeIconRB.Font")));
			this.u_largeIconRB.Image = ((Image)(resources.GetObject("u_largeIconRB.Image")));
			this.u_largeIconRB.ImageAlign = ((ContentAlignment)(resources.GetObject("u_largeIconRB.ImageAlign")));
			this.u_largeIconRB.ImageIndex = ((int)(resources.GetObject("u_largeIconRB.ImageIndex")));
			this.u_largeIconRB.ImeMode = ((ImeMode)(resources.GetObject("u_largeIconRB.ImeMode")));
			this.u_largeIconRB.Location = ((Point)(resources.GetObject("u_largeIconRB.Location")));
			this.u_largeIconRB.Name = "u_largeIconRB";
			this.u_largeIconRB.RightToLeft = ((RightToLeft)(resources.GetObject("u_largeIconRB.RightToLeft")));
			this.u_largeIconRB.Size = ((Size)(resources.GetObject("u_largeIconRB.Size")));
			this.u_largeIconRB.TabIndex = ((int)(resources.GetObject("u_largeIconRB.TabIndex")));
			this.u_largeIconRB.Text = resources.GetString("u_largeIconRB.Text");
			this.u_largeIconRB.TextAlign = ((ContentAlignment)(resources.GetObject("u_largeIconRB.TextAlign")));
			this.u_largeIconRB.Visible = ((bool)(resources.GetObject("u_largeIconRB.Visible")));
			// 
			// SwitchViewDialog
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_switchViewText);
			this.Controls.Add(this.u_switchViewIcon);
			this.Controls.Add(this.u_smallIconRB);
			this.Controls.Add(this.u_largeIconRB);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SwitchViewDialog";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Handles the okButton click event
		/// </summary>
		/// <param name="sender">Object who fired the event</param>
		/// <param name="e">Event arguments</param>
		private void u_okButton_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns this value to the caller, which acts on the chosen view only when
			// it is OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Handles the cancelButton click event
		/// </summary>
		/// <param name="sender">Object who fired the event</param>
		/// <param name="e">Event arguments</param>
		private void u_cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
