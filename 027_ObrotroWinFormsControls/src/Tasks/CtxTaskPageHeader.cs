/*
 * A header user control that stacks a banner, a logo, an underline and a second image behind a red
 * title label, all placed from designer resources. HeaderText reads and writes only the label's
 * text.
 */
namespace Obrotro.WinFormsControls.Tasks
{
	using System;

	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security.Permissions;

	/// <summary>
	/// Obrotro header on the taskpage control
	/// </summary>
	public class CtxTaskPageHeader : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox u_bannerImage;
		private System.Windows.Forms.PictureBox u_obrotroLogo;
		private System.Windows.Forms.PictureBox u_titleUnderline;
		private System.Windows.Forms.Label u_titleHeader;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		[Localizable(true)]
		public string HeaderText
		{
			get
			{
				return u_titleHeader.Text;
			}
			set
			{
				// Changing the text does not resize or move the underline image.
				u_titleHeader.Text = value;
			}
		}
    
		public CtxTaskPageHeader()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
    
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
    
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CtxTaskPageHeader));
			this.u_bannerImage = new System.Windows.Forms.PictureBox();
			this.u_obrotroLogo = new System.Windows.Forms.PictureBox();
			this.u_titleUnderline = new System.Windows.Forms.PictureBox();
			this.u_titleHeader = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// u_bannerImage
			// 
			this.u_bannerImage.AccessibleDescription = ((string)(resources.GetObject("u_bannerImage.AccessibleDescription")));
			this.u_bannerImage.AccessibleName = ((string)(resources.GetObject("u_bannerImage.AccessibleName")));
			this.u_bannerImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_bannerImage.Anchor")));
			this.u_bannerImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_bannerImage.BackgroundImage")));
			this.u_bannerImage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_bannerImage.Dock")));
			this.u_bannerImage.Enabled = ((bool)(resources.GetObject("u_bannerImage.Enabled")));
			this.u_bannerImage.Font = ((System.Drawing.Font)(resources.GetObject("u_bannerImage.Font")));
			this.u_bannerImage.Image = ((System.Drawing.Image)(resources.GetObject("u_bannerImage.Image")));
			this.u_bannerImage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_bannerImage.ImeMode")));
			this.u_bannerImage.Location = ((System.Drawing.Point)(resources.GetObject("u_bannerImage.Location")));
			this.u_bannerImage.Name = "u_bannerImage";
			this.u_bannerImage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_bannerImage.RightToLeft")));
			this.u_bannerImage.Size = ((System.Drawing.Size)(resources.GetObject("u_bannerImage.Size")));
			this.u_bannerImage.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_bannerImage.SizeMode")));
			this.u_bannerImage.TabIndex = ((int)(resources.GetObject("u_bannerImage.TabIndex")));
			this.u_bannerImage.TabStop = false;
			this.u_bannerImage.Text = resources.GetString("u_bannerImage.Text");
			this.u_bannerImage.Visible = ((bool)(resources.GetObject("u_bannerImage.Visible")));
			// 
			// u_obrotroLogo
			// 
			this.u_obrotroLogo.AccessibleDescription = ((string)(resources.GetObject("u_obrotroLogo.AccessibleDescription")));
			this.u_obrotroLogo.AccessibleName = ((string)(resources.GetObject("u_obrotroLogo.AccessibleName")));
			this.u_obrotroLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_obrotroLogo.Anchor")));
			this.u_obrotroLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_obrotroLogo.BackgroundImage")));
			this.u_obrotroLogo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_obrotroLogo.Dock")));
			this.u_obrotroLogo.Enabled = ((bool)(resources.GetObject("u_obrotroLogo.Enabled")));
			this.u_obrotroLogo.Font = ((System.Drawing.Font)(resources.GetObject("u_obrotroLogo.Font")));
			this.u_obrotroLogo.Image = ((System.Drawing.Image)(resources.GetObject("u_obrotroLogo.Image")));
			this.u_obrotroLogo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_obrotroLogo.ImeMode")));
			this.u_obrotroLogo.Location = ((System.Drawing.Point)(resources.GetObject("u_obrotroLogo.Location")));
			this.u_obrotroLogo.Name = "u_obrotroLogo";
			this.u_obrotroLogo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_obrotroLogo.RightToLeft")));
			this.u_obrotroLogo.Size = ((System.Drawing.Size)(resources.GetObject("u_obrotroLogo.Size")));
			this.u_obrotroLogo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_obrotroLogo.SizeMode")));
			this.u_obrotroLogo.TabIndex = ((int)(resources.GetObject("u_obrotroLogo.TabIndex")));
			this.u_obrotroLogo.TabStop = false;
			this.u_obrotroLogo.Text = resources.GetString("u_obrotroLogo.Text");
			this.u_obrotroLogo.Visible = ((bool)(resources.GetObject("u_obrotroLogo.Visible")));
			// 
			// u_titleUnderline
			// 
			this.u_titleUnderline.AccessibleDescription = ((string)(resources.GetObject("u_titleUnderline.AccessibleDescription")));
			this.u_titleUnderline.AccessibleName = ((string)(resources.GetObject("u_titleUnderline.AccessibleName")));
			this.u_titleUnderline.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_titleUnderline.Anchor")));
			this.u_titleUnderline.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_titleUnderline.BackgroundImage")));
			this.u_titleUnderline.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_titleUnderline.Dock")));
			this.u_titleUnderline.Enabled = ((bool)(resources.GetObject("u_titleUnderline.Enabled")));
			this.u_titleUnderline.Font = ((System.Drawing.Font)(resources.GetObject("u_titleUnderline.Font")));
			this.u_titleUnderline.Image = ((System.Drawing.Image)(resources.GetObject("u_titleUnderline.Image")));
			this.u_titleUnderline.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_titleUnderline.ImeMode")));
			this.u_titleUnderline.Location = ((System.Drawing.Point)(resources.GetObject("u_titleUnderline.Location")));
			this.u_titleUnderline.Name = "u_titleUnderline";
			this.u_titleUnderline.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_titleUnderline.RightToLeft")));
			this.u_titleUnderline.Size = ((System.Drawing.Size)(resources.GetObject("u_titleUnderline.Size")));
			this.u_titleUnderline.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_titleUnderline.SizeMode")));
			this.u_titleUnderline.TabIndex = ((int)(resources.GetObject("u_titleUnderline.TabIndex")));
			this.u_titleUnderline.TabStop = false;
			this.u_titleUnderline.Text = resources.GetString("u_titleUnderline.Text");
			this.u_titleUnderline.Visible = ((bool)(resources.GetObject("u_titleUnderline.Visible")));
			// 
			// u_titleHeader
			// 
			this.u_titleHeader.AccessibleDescription = ((string)(resources.GetObject("u_titleHeader.AccessibleDescription")));
			this.u_titleHeader.AccessibleName = ((string)(resources.GetObject("u_titleHeader.AccessibleName")));
			this.u_titleHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_titleHeader.Anchor")));
			this.u_titleHeader.AutoSize = ((bool)(resources.GetObject("u_titleHeader.AutoSize")));
			this.u_titleHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_titleHeader.Dock")));
			this.u_titleHeader.Enabled = ((bool)(resources.GetObject("u_titleHeader.Enabled")));
			this.u_titleHeader.Font = ((System.Drawing.Font)(resources.GetObject("u_titleHeader.Font")));
			this.u_titleHeader.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(4)), ((System.Byte)(0)));
			this.u_titleHeader.Image = ((System.Drawing.Image)(resources.GetObject("u_titleHeader.Image")));
			this.u_titleHeader.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_titleHeader.ImageAlign")));
			this.u_titleHeader.ImageIndex = ((int)(resources.GetObject("u_titleHeader.ImageIndex")));
			this.u_titleHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_titleHeader.ImeMode")));
			this.u_titleHeader.Location = ((System.Drawing.Point)(resources.GetObject("u_titleHeader.Location")));
			this.u_titleHeader.Name = "u_titleHeader";
			this.u_titleHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_titleHeader.RightToLeft")));
			this.u_titleHeader.Size = ((System.Drawing.Size)(resources.GetObject("u_titleHeader.Size")));
			this.u_titleHeader.TabIndex = ((int)(resources.GetObject("u_titleHeader.TabIndex")));
			this.u_titleHeader.Text = resources.GetString("u_titleHeader.Text");
			this.u_titleHeader.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_titleHeader.TextAlign")));
			this.u_titleHeader.Visible = ((bool)(resources.GetObject("u_titleHeader.Visible")));
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = ((string)(resources.GetObject("pictureBox1.AccessibleDescription")));
			this.pictureBox1.AccessibleName = ((string)(resources.GetObject("pictureBox1.AccessibleName")));
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
			this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
			// 
			// CtxTaskPageHeader
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_obrotroLogo);
			this.Controls.Add(this.u_titleHeader);
			this.Controls.Add(this.u_titleUnderline);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.u_bannerImage);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CtxTaskPageHeader";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
