/*
 * Shows a fixed explanation: a group box holding one comment label whose text, layout, visibility
 * and accessibility all come from this type's resources. The panel keeps no interval state and
 * handles no events.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	/// <summary>
	/// Summary description for AllDataIntervalPanel.
	/// </summary>
	internal class AllDataIntervalPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox u_Group;
		/// <summary>
		/// Its message lives in the UText resource, so wording changes belong in the resource file.
		/// </summary>
		private TLabel u_allDataCommentLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AllDataIntervalPanel()
		{
			InitializeComponent();
		}

		#region overrides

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AllDataIntervalPanel));
			this.u_Group = new System.Windows.Forms.GroupBox();
			this.u_allDataCommentLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_Group.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_allDataCommentLabel
			// 
			this.u_allDataCommentLabel.AccessibleDescription = resources.GetString("u_allDataCommentLabel.AccessibleDescription");
			this.u_allDataCommentLabel.AccessibleName = resources.GetString("u_allDataCommentLabel.AccessibleName");
			this.u_allDataCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_allDataCommentLabel.Anchor")));
			this.u_allDataCommentLabel.AutoScroll = ((bool)(resources.GetObject("u_allDataCommentLabel.AutoScroll")));
			this.u_allDataCommentLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_allDataCommentLabel.AutoScrollMargin")));
			this.u_allDataCommentLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_allDataCommentLabel.AutoScrollMinSize")));
			this.u_allDataCommentLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_allDataCommentLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_allDataCommentLabel.BackgroundImage")));
			this.u_allDataCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_allDataCommentLabel.Dock")));
			this.u_allDataCommentLabel.Enabled = ((bool)(resources.GetObject("u_allDataCommentLabel.Enabled")));
			this.u_allDataCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_allDataCommentLabel.Font")));
			this.u_allDataCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_allDataCommentLabel.ImeMode")));
			this.u_allDataCommentLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_allDataCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_allDataCommentLabel.Location")));
			this.u_allDataCommentLabel.Name = "u_allDataCommentLabel";
			this.u_allDataCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_allDataCommentLabel.RightToLeft")));
			this.u_allDataCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_allDataCommentLabel.Size")));
			this.u_allDataCommentLabel.TabIndex = ((int)(resources.GetObject("u_allDataCommentLabel.TabIndex")));
			this.u_allDataCommentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.u_allDataCommentLabel.TruncatedToolTipText = resources.GetString("u_allDataCommentLabel.TruncatedToolTipText");
			this.u_allDataCommentLabel.UnTruncatedToolTipText = resources.GetString("u_allDataCommentLabel.UnTruncatedToolTipText");
			this.u_allDataCommentLabel.UText = resources.GetString("u_allDataCommentLabel.UText");
			this.u_allDataCommentLabel.Visible = ((bool)(resources.GetObject("u_allDataCommentLabel.Visible")));
			// 
			// u_Group
			// 
			this.u_Group.AccessibleDescription = resources.GetString("u_Group.AccessibleDescription");
			this.u_Group.AccessibleName = resources.GetString("u_Group.AccessibleName");
			this.u_Group.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Group.Anchor")));
			this.u_Group.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Group.BackgroundImage")));
			this.u_Group.Controls.Add(this.u_allDataCommentLabel);
			this.u_Group.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Group.Dock")));
			this.u_Group.Enabled = ((bool)(resources.GetObject("u_Group.Enabled")));
			this.u_Group.Font = ((System.Drawing.Font)(resources.GetObject("u_Group.Font")));
			this.u_Group.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Group.ImeMode")));
			this.u_Group.Location = ((System.Drawing.Point)(resources.GetObject("u_Group.Location")));
			this.u_Group.Name = "u_Group";
			this.u_Group.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Group.RightToLeft")));
			this.u_Group.Size = ((System.Drawing.Size)(resources.GetObject("u_Group.Size")));
			this.u_Group.TabIndex = ((int)(resources.GetObject("u_Group.TabIndex")));
			this.u_Group.TabStop = false;
			this.u_Group.Text = resources.GetString("u_Group.Text");
			this.u_Group.Visible = ((bool)(resources.GetObject("u_Group.Visible")));
			// 
			// AllDataIntervalPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_Group);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "AllDataIntervalPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.u_Group.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
