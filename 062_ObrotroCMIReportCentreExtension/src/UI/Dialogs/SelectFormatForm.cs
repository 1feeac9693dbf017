/*
 * A modal dialog lets the user pick one report format from a drop-down list filled by the caller,
 * who reads SelectedFormat once it closes. The OK and Cancel buttons set the dialog result.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	public class SelectFormatForm : System.Windows.Forms.Form
	{
		#region Winforms stuff
		private Obrotro.WinFormsControls.Forms.TLabel u_TopLabel;
		private System.Windows.Forms.Button u_okButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Label u_formatLabel;
		private System.Windows.Forms.ComboBox u_formatComboBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		#region Construction and Destruction
		/// <summary>
		/// Only builds the controls. The list stays empty unless the public constructor fills it.
		/// </summary>
		private SelectFormatForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public SelectFormatForm(IReportFormat[] formats)
			:this()
		{	
			u_formatComboBox.Items.AddRange(formats);
			// Preselects the first format, so OK always returns a choice. An empty array makes
			// this assignment throw, since index 0 does not exist.
			u_formatComboBox.SelectedIndex = 0;
		}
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
		#endregion

		#region Public properties and functions
		public IReportFormat SelectedFormat
		{
			get
			{
				// Gives null if nothing is selected. The combo box is a DropDownList, so typed
				// text never becomes the selection.
				return u_formatComboBox.SelectedItem as IReportFormat;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectFormatForm));
			this.u_TopLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_formatLabel = new System.Windows.Forms.Label();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_formatComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// u_TopLabel
			// 
			((System.Windows.Forms.Control)(this.u_TopLabel)).AccessibleDescription = resources.GetString("u_TopLabel.AccessibleDescription");
			this.u_TopLabel.AccessibleName = resources.GetString("u_TopLabel.AccessibleName");
			((System.Windows.Forms.Control)(this.u_TopLabel)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_TopLabel.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.u_TopLabel)).AutoScroll = ((bool)(resources.GetObject("u_TopLabel.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.u_TopLabel)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_TopLabel.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.u_TopLabel)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_TopLabel.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).BackColor = System.Drawing.SystemColors.Control;
			((System.Windows.Forms.Control)(this.u_TopLabel)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_TopLabel.BackgroundImage")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_TopLabel.Dock")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).Enabled = ((bool)(resources.GetObject("u_TopLabel.Enabled")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).Font = ((System.Drawing.Font)(resources.GetObject("u_TopLabel.Font")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_TopLabel.ImeMode")));
			this.u_TopLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			((System.Windows.Forms.Control)(this.u_TopLabel)).Location = ((System.Drawing.Point)(resources.GetObject("u_TopLabel.Location")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).Name = "u_TopLabel";
			((System.Windows.Forms.Control)(this.u_TopLabel)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_TopLabel.RightToLeft")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).Size = ((System.Drawing.Size)(resources.GetObject("u_TopLabel.Size")));
			((System.Windows.Forms.Control)(this.u_TopLabel)).TabIndex = ((int)(resources.GetObject("u_TopLabel.TabIndex")));
			this.u_TopLabel.TruncatedToolTipText = resources.GetString("u_TopLabel.TruncatedToolTipText");
			this.u_TopLabel.UnTruncatedToolTipText = resources.GetString("u_TopLabel.UnTruncatedToolTipText");
			this.u_TopLabel.UText = resources.GetString("u_TopLabel.UText");
			((System.Windows.Forms.Control)(this.u_TopLabel)).Visible = ((bool)(resources.GetObject("u_TopLabel.Visible")));
			// 
			// u_formatLabel
			// 
			this.u_formatLabel.AccessibleDescription = resources.GetString("u_formatLabel.AccessibleDescription");
			this.u_formatLabel.AccessibleName = resources.GetString("u_formatLabel.AccessibleName");
			this.u_formatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_formatLabel.Anchor")));
			this.u_formatLabel.AutoSize = ((bool)(resources.GetObject("u_formatLabel.AutoSize")));
			this.u_formatLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_formatLabel.Dock")));
			this.u_formatLabel.Enabled = ((bool)(resources.GetObject("u_formatLabel.Enabled")));
			this.u_formatLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_formatLabel.Font")));
			this.u_formatLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_formatLabel.Image")));
			this.u_formatLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_formatLabel.ImageAlign")));
			this.u_formatLabel.ImageIndex = ((int)(resources.GetObject("u_formatLabel.ImageIndex")));
			this.u_formatLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_formatLabel.ImeMode")));
			this.u_formatLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_formatLabel.Location")));
			this.u_formatLabel.Name = "u_formatLabel";
			this.u_formatLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_formatLabel.RightToLeft")));
			this.u_formatLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_formatLabel.Size")));
			this.u_formatLabel.TabIndex = ((int)(resources.GetObject("u_formatLabel.TabIndex")));
			this.u_formatLabel.Text = resources.GetString("u_formatLabel.Text");
			this.u_formatLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_formatLabel.TextAlign")));
			this.u_formatLabel.Visible = ((bool)(resources.GetObject("u_formatLabel.Visible")));
			// 
			// u_okButton
			// 
			this.u_okButton.AccessibleDescription = resources.GetString("u_okButton.AccessibleDescription");
			this.u_okButton.AccessibleName = resources.GetString("u_okButton.AccessibleName");
			this.u_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
			this.u_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_okButton.BackgroundImage")));
			this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = resources.GetString("u_cancelButton.AccessibleDescription");
			this.u_cancelButton.AccessibleName = resources.GetString("u_cancelButton.AccessibleName");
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
			// 
			// u_formatComboBox
			// 
			this.u_formatComboBox.AccessibleDescription = resources.GetString("u_formatComboBox.AccessibleDescription");
			this.u_formatComboBox.AccessibleName = resources.GetString("u_formatComboBox.AccessibleName");
			this.u_formatComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_formatComboBox.Anchor")));
			this.u_formatComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_formatComboBox.BackgroundImage")));
			this.u_formatComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_formatComboBox.Dock")));
			this.u_formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_formatComboBox.Enabled = ((bool)(resources.GetObject("u_formatComboBox.Enabled")));
			this.u_formatComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_formatComboBox.Font")));
			this.u_formatComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_formatComboBox.ImeMode")));
			this.u_formatComboBox.IntegralHeight = ((bool)(resources.GetObject("u_formatComboBox.IntegralHeight")));
			this.u_formatComboBox.ItemHeight = ((int)(resources.GetObject("u_formatComboBox.ItemHeight")));
			this.u_formatComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_formatComboBox.Location")));
			this.u_formatComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_formatComboBox.MaxDropDownItems")));
			this.u_formatComboBox.MaxLength = ((int)(resources.GetObject("u_formatComboBox.MaxLength")));
			this.u_formatComboBox.Name = "u_formatComboBox";
			this.u_formatComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_formatComboBox.RightToLeft")));
			this.u_formatComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_formatComboBox.Size")));
			this.u_formatComboBox.TabIndex = ((int)(resources.GetObject("u_formatComboBox.TabIndex")));
			this.u_formatComboBox.Text = resources.GetString("u_formatComboBox.Text");
			this.u_formatComboBox.Visible = ((bool)(resources.GetObject("u_formatComboBox.Visible")));
			// 
			// SelectFormatForm
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.u_formatComboBox);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_formatLabel);
			this.Controls.Add(this.u_TopLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SelectFormatForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion
	}
}
