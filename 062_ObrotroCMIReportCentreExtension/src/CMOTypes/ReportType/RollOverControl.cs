/*
 * A user control that holds a single read-only rich text box for showing a description. The
 * designer code loads its layout and appearance from the control's resources. It is marked
 * non-selectable, and the description constructor replaces the text loaded from resources.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentreExtension;
using Obrotro.CMI.ReportCentreExtension.Localisation;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType
{
	public class RollOverControl : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.ResultPaneRTFBox u_richTextBox;
		private System.ComponentModel.Container components = null;

		#region Constructors
		public RollOverControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Clearing the Selectable style keeps the control itself from taking focus.
			SetStyle(ControlStyles.Selectable, false);
		}

		public RollOverControl(string description) : this()
		{
			// This runs after this() has called InitializeComponent, so the description overwrites
			// the resource text.
			u_richTextBox.Text = description;
		}
		#endregion
		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components container is disposed here. Child controls are left to
			// base.Dispose.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
  			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RollOverControl));
			this.u_richTextBox = new  Obrotro.WinFormsControls.Forms.ResultPaneRTFBox();
			this.SuspendLayout();
			// 
			// u_richTextBox
			// 
			this.u_richTextBox.AccessibleDescription = ((string)(resources.GetObject("u_richTextBox.AccessibleDescription")));
			this.u_richTextBox.AccessibleName = ((string)(resources.GetObject("u_richTextBox.AccessibleName")));
			this.u_richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_richTextBox.Anchor")));
			this.u_richTextBox.AutoSize = ((bool)(resources.GetObject("u_richTextBox.AutoSize")));
			this.u_richTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_richTextBox.BackgroundImage")));
			this.u_richTextBox.BulletIndent = ((int)(resources.GetObject("u_richTextBox.BulletIndent")));
			this.u_richTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_richTextBox.Dock")));
			this.u_richTextBox.Enabled = ((bool)(resources.GetObject("u_richTextBox.Enabled")));
			this.u_richTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_richTextBox.Font")));
			this.u_richTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_richTextBox.ImeMode")));
			this.u_richTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_richTextBox.Location")));
			this.u_richTextBox.MaxLength = ((int)(resources.GetObject("u_richTextBox.MaxLength")));
			this.u_richTextBox.Multiline = ((bool)(resources.GetObject("u_richTextBox.Multiline")));
			this.u_richTextBox.Name = "u_richTextBox";
			this.u_richTextBox.ReadOnly = true;
			this.u_richTextBox.RightMargin = ((int)(resources.GetObject("u_richTextBox.RightMargin")));
			this.u_richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_richTextBox.RightToLeft")));
			this.u_richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("u_richTextBox.ScrollBars")));
			this.u_richTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_richTextBox.Size")));
			this.u_richTextBox.TabIndex = ((int)(resources.GetObject("u_richTextBox.TabIndex")));
			this.u_richTextBox.Text = resources.GetString("u_richTextBox.Text");
			this.u_richTextBox.Visible = ((bool)(resources.GetObject("u_richTextBox.Visible")));
			this.u_richTextBox.WordWrap = ((bool)(resources.GetObject("u_richTextBox.WordWrap")));
			this.u_richTextBox.ZoomFactor = ((float)(resources.GetObject("u_richTextBox.ZoomFactor")));
			// 
			// RollOverControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_richTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RollOverControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
