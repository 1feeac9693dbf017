/*
 * A Windows Forms user control that shows one task as a clickable icon next to a link-style title,
 * and raises TaskActivated when either is clicked. The title text also becomes the control's
 * accessible name, and the description becomes the tooltip for both the icon and the title. The
 * constructor must run InitializeComponent first, because every property reads or writes the child
 * controls it creates.
 */
namespace Obrotro.WinFormsControls.Tasks
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security.Permissions;

	public class CtxTaskLink2 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox u_taskIcon;
		private System.Windows.Forms.LinkLabel u_taskTitle;
		private System.Windows.Forms.PictureBox u_taskLabelBg;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
    
		private string m_description;

		public event TaskActivatedEventHandler TaskActivated;
    
		public CtxTaskLink2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
    
		[Localizable(true)]
		public string TaskTitle
		{ 
			get
			{
				return u_taskTitle.Text;
			}
			set
			{
				u_taskTitle.Text = value;
				// Keeps the accessible name of the whole control matching the visible title.
				AccessibleName = value;
			}
		}
    
		[Localizable(true)]
		public string TaskDescription
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
				// The same text goes on both clickable parts. The background picture box keeps its
				// designer tooltip.
				toolTip1.SetToolTip(u_taskTitle, value);
				toolTip1.SetToolTip(u_taskIcon, value);
			}
		}
    
		public Image TaskIcon
		{
			get
			{
				return u_taskIcon.Image;
			}
			set
			{
				u_taskIcon.Image = value;
			}
		}
    
		protected virtual void OnTaskActivated( EventArgs args )
		{
			// With no subscribers the event is null, so raising it unchecked would throw.
			if (TaskActivated != null)
				TaskActivated(this, args);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// toolTip1 was created inside this container, so disposing it releases the tooltip
				// too.
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
    
		#region Event handler
		private void u_taskTitle_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnTaskActivated(new EventArgs());
		}

		private void u_taskIcon_Click(object sender, System.EventArgs e)
		{
			// Both the icon click and the link click take the same path, with empty arguments.
			OnTaskActivated(new EventArgs());
		}
		#endregion




		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CtxTaskLink2));
			this.u_taskIcon = new System.Windows.Forms.PictureBox();
			this.u_taskTitle = new System.Windows.Forms.LinkLabel();
			this.u_taskLabelBg = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// u_taskIcon
			// 
			this.u_taskIcon.AccessibleDescription = ((string)(resources.GetObject("u_taskIcon.AccessibleDescription")));
			this.u_taskIcon.AccessibleName = ((string)(resources.GetObject("u_taskIcon.AccessibleName")));
			this.u_taskIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_taskIcon.Anchor")));
			this.u_taskIcon.BackColor = System.Drawing.Color.Transparent;
			this.u_taskIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_taskIcon.BackgroundImage")));
			this.u_taskIcon.Cursor = System.Windows.Forms.Cursors.Hand;
			this.u_taskIcon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_taskIcon.Dock")));
			this.u_taskIcon.Enabled = ((bool)(resources.GetObject("u_taskIcon.Enabled")));
			this.u_taskIcon.Font = ((System.Drawing.Font)(resources.GetObject("u_taskIcon.Font")));
			this.u_taskIcon.Image = ((System.Drawing.Image)(resources.GetObject("u_taskIcon.Image")));
			this.u_taskIcon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_taskIcon.ImeMode")));
			this.u_taskIcon.Location = ((System.Drawing.Point)(resources.GetObject("u_taskIcon.Location")));
			this.u_taskIcon.Name = "u_taskIcon";
			this.u_taskIcon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_taskIcon.RightToLeft")));
			this.u_taskIcon.Size = ((System.Drawing.Size)(resources.GetObject("u_taskIcon.Size")));
			this.u_taskIcon.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_taskIcon.SizeMode")));
			this.u_taskIcon.TabIndex = ((int)(resources.GetObject("u_taskIcon.TabIndex")));
			this.u_taskIcon.TabStop = false;
			this.u_taskIcon.Text = resources.GetString("u_taskIcon.Text");
			this.toolTip1.SetToolTip(this.u_taskIcon, resources.GetString("u_taskIcon.ToolTip"));
			this.u_taskIcon.Visible = ((bool)(resources.GetObject("u_taskIcon.Visible")));
			this.u_taskIcon.Click += new System.EventHandler(this.u_taskIcon_Click);
			// 
			// u_taskTitle
			// 
			this.u_taskTitle.AccessibleDescription = ((string)(resources.GetObject("u_taskTitle.AccessibleDescription")));
			this.u_taskTitle.AccessibleName = ((string)(resources.GetObject("u_taskTitle.AccessibleName")));
			this.u_taskTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_taskTitle.Anchor")));
			this.u_taskTitle.AutoSize = ((bool)(resources.GetObject("u_taskTitle.AutoSize")));
			this.u_taskTitle.BackColor = System.Drawing.SystemColors.Control;
			this.u_taskTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_taskTitle.Dock")));
			this.u_taskTitle.Enabled = ((bool)(resources.GetObject("u_taskTitle.Enabled")));
			this.u_taskTitle.Font = ((System.Drawing.Font)(resources.GetObject("u_taskTitle.Font")));
			this.u_taskTitle.Image = ((System.Drawing.Image)(resources.GetObject("u_taskTitle.Image")));
			this.u_taskTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_taskTitle.ImageAlign")));
			this.u_taskTitle.ImageIndex = ((int)(resources.GetObject("u_taskTitle.ImageIndex")));
			this.u_taskTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_taskTitle.ImeMode")));
			this.u_taskTitle.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_taskTitle.LinkArea")));
			this.u_taskTitle.LinkColor = System.Drawing.Color.Black;
			this.u_taskTitle.Location = ((System.Drawing.Point)(resources.GetObject("u_taskTitle.Location")));
			this.u_taskTitle.Name = "u_taskTitle";
			this.u_taskTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_taskTitle.RightToLeft")));
			this.u_taskTitle.Size = ((System.Drawing.Size)(resources.GetObject("u_taskTitle.Size")));
			this.u_taskTitle.TabIndex = ((int)(resources.GetObject("u_taskTitle.TabIndex")));
			this.u_taskTitle.TabStop = true;
			this.u_taskTitle.Text = resources.GetString("u_taskTitle.Text");
			this.u_taskTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_taskTitle.TextAlign")));
			this.toolTip1.SetToolTip(this.u_taskTitle, resources.GetString("u_taskTitle.ToolTip"));
			this.u_taskTitle.Visible = ((bool)(resources.GetObject("u_taskTitle.Visible")));
			this.u_taskTitle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_taskTitle_LinkClicked);
			// 
			// u_taskLabelBg
			// 
			this.u_taskLabelBg.AccessibleDescription = ((string)(resources.GetObject("u_taskLabelBg.AccessibleDescription")));
			this.u_taskLabelBg.AccessibleName = ((string)(resources.GetObject("u_taskLabelBg.AccessibleName")));
			this.u_taskLabelBg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_taskLabelBg.Anchor")));
			this.u_taskLabelBg.BackColor = System.Drawing.SystemColors.Control;
			this.u_taskLabelBg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_taskLabelBg.BackgroundImage")));
			this.u_taskLabelBg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_taskLabelBg.Dock")));
			this.u_taskLabelBg.Enabled = ((bool)(resources.GetObject("u_taskLabelBg.Enabled")));
			this.u_taskLabelBg.Font = ((System.Drawing.Font)(resources.GetObject("u_taskLabelBg.Font")));
			this.u_taskLabelBg.Image = ((System.Drawing.Image)(resources.GetObject("u_taskLabelBg.Image")));
			this.u_taskLabelBg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_taskLabelBg.ImeMode")));
			this.u_taskLabelBg.Location = ((System.Drawing.Point)(resources.GetObject("u_taskLabelBg.Location")));
			this.u_taskLabelBg.Name = "u_taskLabelBg";
			this.u_taskLabelBg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_taskLabelBg.RightToLeft")));
			this.u_taskLabelBg.Size = ((System.Drawing.Size)(resources.GetObject("u_taskLabelBg.Size")));
			this.u_taskLabelBg.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_taskLabelBg.SizeMode")));
			this.u_taskLabelBg.TabIndex = ((int)(resources.GetObject("u_taskLabelBg.TabIndex")));
			this.u_taskLabelBg.TabStop = false;
			this.u_taskLabelBg.Text = resources.GetString("u_taskLabelBg.Text");
			this.toolTip1.SetToolTip(this.u_taskLabelBg, resources.GetString("u_taskLabelBg.ToolTip"));
			this.u_taskLabelBg.Visible = ((bool)(resources.GetObject("u_taskLabelBg.Visible")));
			// 
			// CtxTaskLink2
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_taskIcon);
			this.Controls.Add(this.u_taskTitle);
			this.Controls.Add(this.u_taskLabelBg);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CtxTaskLink2";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
