/*
 * Shows a caption in a left-docked, auto-sized label beside a two-pixel sunken line that is
 * anchored left and right, so the line's width follows the control's width; LabelText reads and
 * writes the caption.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
	/// <summary>
	/// A horizontal separator line with a text label.
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public class SeparatorBar : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label u_Bar;
		private System.Windows.Forms.Label u_TextLabel;
		private System.ComponentModel.Container components = null;

		public SeparatorBar()
		{
			InitializeComponent();
			// The bar only displays text, so it is kept out of keyboard tab order.
			this.TabStop = false;
		}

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

		#region Properties
		[
		Localizable(true),
		Description("Text to display in the label portion of the bar"),
		Category("Appearance")
		]
		public string LabelText
		{
			get
			{
				return this.u_TextLabel.Text;
			}
			set
			{
				// The label is AutoSize, so a new caption changes its width.
				this.u_TextLabel.Text = value;
			}
		}
		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			this.u_Bar = new System.Windows.Forms.Label();
			this.u_TextLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_Bar
			// 
			this.u_Bar.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.u_Bar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_Bar.Location = new System.Drawing.Point(0, 8);
			this.u_Bar.Name = "u_Bar";
			this.u_Bar.Size = new System.Drawing.Size(300, 2);
			this.u_Bar.TabIndex = 0;
			// 
			// u_TextLabel
			// 
			this.u_TextLabel.AutoSize = true;
			this.u_TextLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.u_TextLabel.Location = new System.Drawing.Point(0, 0);
			this.u_TextLabel.Name = "u_TextLabel";
			this.u_TextLabel.Size = new System.Drawing.Size(28, 13);
			this.u_TextLabel.TabIndex = 0;
			this.u_TextLabel.Text = "Text";
			this.u_TextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SeparatorBar
			// 
			this.Controls.Add(this.u_TextLabel);
			this.Controls.Add(this.u_Bar);
			this.Name = "SeparatorBar";
			this.Size = new System.Drawing.Size(300, 16);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
