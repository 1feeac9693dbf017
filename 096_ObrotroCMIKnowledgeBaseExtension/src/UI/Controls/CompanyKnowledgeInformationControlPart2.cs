/*
 * A user control that shows a multi-line header label above a Divider line. Both child controls
 * take their layout and starting text from the type's resources. PopulateDialog replaces the label
 * text after construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Shows an information header above a divider line.
	/// </summary>
	public class CompanyKnowledgeInformationControlPart2 : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.TLabel u_labelInformation;
		private Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.Divider divider1;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

		public CompanyKnowledgeInformationControlPart2()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The given text overwrites the text loaded from resources, so it must be called after
		/// construction to show a custom header.
		/// </summary>
		public void PopulateDialog(string headerStr)
		{
			u_labelInformation.UText = headerStr;
		}

		// 
		// Clean up any resources being used.
		//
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
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyKnowledgeInformationControlPart2));
			this.u_labelInformation = new Obrotro.WinFormsControls.Forms.TLabel();
			this.divider1 = new Divider();
			this.SuspendLayout();
			// 
			// u_labelInformation
			// 
			this.u_labelInformation.AccessibleDescription = resources.GetString("u_labelInformation.AccessibleDescription");
			this.u_labelInformation.AccessibleName = resources.GetString("u_labelInformation.AccessibleName");
			this.u_labelInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelInformation.Anchor")));
			this.u_labelInformation.AutoScroll = ((bool)(resources.GetObject("u_labelInformation.AutoScroll")));
			this.u_labelInformation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_labelInformation.AutoScrollMargin")));
			this.u_labelInformation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_labelInformation.AutoScrollMinSize")));
			this.u_labelInformation.BackColor = System.Drawing.SystemColors.Window;
			this.u_labelInformation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_labelInformation.BackgroundImage")));
			this.u_labelInformation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelInformation.Dock")));
			this.u_labelInformation.Enabled = ((bool)(resources.GetObject("u_labelInformation.Enabled")));
			this.u_labelInformation.Font = ((System.Drawing.Font)(resources.GetObject("u_labelInformation.Font")));
			this.u_labelInformation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelInformation.ImeMode")));
			this.u_labelInformation.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_labelInformation.Location = ((System.Drawing.Point)(resources.GetObject("u_labelInformation.Location")));
			this.u_labelInformation.MultiLine = true;
			this.u_labelInformation.Name = "u_labelInformation";
			this.u_labelInformation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelInformation.RightToLeft")));
			this.u_labelInformation.Size = ((System.Drawing.Size)(resources.GetObject("u_labelInformation.Size")));
			this.u_labelInformation.TabIndex = ((int)(resources.GetObject("u_labelInformation.TabIndex")));
			this.u_labelInformation.TruncatedToolTipText = resources.GetString("u_labelInformation.TruncatedToolTipText");
			this.u_labelInformation.UnTruncatedToolTipText = resources.GetString("u_labelInformation.UnTruncatedToolTipText");
			this.u_labelInformation.UText = resources.GetString("u_labelInformation.UText");
			this.u_labelInformation.Visible = ((bool)(resources.GetObject("u_labelInformation.Visible")));
			// 
			// divider1
			// 
			this.divider1.AccessibleDescription = resources.GetString("divider1.AccessibleDescription");
			this.divider1.AccessibleName = resources.GetString("divider1.AccessibleName");
			this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("divider1.Anchor")));
			this.divider1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("divider1.BackgroundImage")));
			this.divider1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("divider1.Dock")));
			this.divider1.Enabled = ((bool)(resources.GetObject("divider1.Enabled")));
			this.divider1.Font = ((System.Drawing.Font)(resources.GetObject("divider1.Font")));
			this.divider1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.divider1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("divider1.ImeMode")));
			this.divider1.Location = ((System.Drawing.Point)(resources.GetObject("divider1.Location")));
			this.divider1.Name = "divider1";
			this.divider1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("divider1.RightToLeft")));
			this.divider1.Size = ((System.Drawing.Size)(resources.GetObject("divider1.Size")));
			this.divider1.TabIndex = ((int)(resources.GetObject("divider1.TabIndex")));
			this.divider1.TabStop = false;
			this.divider1.Text = resources.GetString("divider1.Text");
			this.divider1.Visible = ((bool)(resources.GetObject("divider1.Visible")));
			// 
			// CompanyKnowledgeInformationControlPart2
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.divider1);
			this.Controls.Add(this.u_labelInformation);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CompanyKnowledgeInformationControlPart2";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
	}
}
