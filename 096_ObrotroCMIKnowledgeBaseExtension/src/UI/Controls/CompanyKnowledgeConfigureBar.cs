/*
 * Shows a bar that tells the user which farm a connection affects and offers a link to configure
 * company knowledge. InitializeComponent takes every control's layout, text and initial visibility
 * from the resources of this type. Setting ConfigurePermission switches between the configure link
 * with its label and a no-permission label. A click on the link goes through OnConfigureKnowledge,
 * which raises ConfigureKnowledge with empty event data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls {
	public class CompanyKnowledgeConfigureBar : System.Windows.Forms.UserControl {
		public event System.EventHandler ConfigureKnowledge;

		private Obrotro.WinFormsControls.Forms.TLinkLabel u_linkLabelConfigureCompanyDatabase;
		private Obrotro.WinFormsControls.Forms.TLabel u_configureLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_farmLabel;
		private System.Windows.Forms.Panel u_spacerPanel1;
		private System.Windows.Forms.Panel u_spacerPanel2;
		private System.Windows.Forms.Panel u_spacerPanel3;
		private Obrotro.WinFormsControls.Forms.TLabel u_LabelNoPermission;
		private bool m_configurePermission;
        private System.ComponentModel.Container components = null;
		public CompanyKnowledgeConfigureBar() {
			InitializeComponent();
		}

		/// <summary>
		/// The loaded text is used as a format string: farmName fills placeholder {0}, and any
		/// placeholder above {0} would make String.Format throw.
		/// </summary>
		public void PopulateControl(string farmName) {
			string knowledgeDialogFarmAffectedByConnection = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeDialog_Farm_Affected_By_Connection");
			u_farmLabel.UText = String.Format(knowledgeDialogFarmAffectedByConnection, new object[] {farmName});
		}


		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
              System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyKnowledgeConfigureBar));
              this.u_linkLabelConfigureCompanyDatabase = new Obrotro.WinFormsControls.Forms.TLinkLabel();
              this.u_configureLabel = new Obrotro.WinFormsControls.Forms.TLabel();
              this.u_farmLabel = new Obrotro.WinFormsControls.Forms.TLabel();
              this.u_spacerPanel1 = new System.Windows.Forms.Panel();
              this.u_spacerPanel2 = new System.Windows.Forms.Panel();
              this.u_spacerPanel3 = new System.Windows.Forms.Panel();
              this.u_LabelNoPermission = new Obrotro.WinFormsControls.Forms.TLabel();
              this.SuspendLayout();
              // 
              // u_linkLabelConfigureCompanyDatabase
              // 
              this.u_linkLabelConfigureCompanyDatabase.AccessibleDescription = resources.GetString("u_linkLabelConfigureCompanyDatabase.AccessibleDescription");
              this.u_linkLabelConfigureCompanyDatabase.AccessibleName = resources.GetString("u_linkLabelConfigureCompanyDatabase.AccessibleName");
              this.u_linkLabelConfigureCompanyDatabase.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
              this.u_linkLabelConfigureCompanyDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Anchor")));
              this.u_linkLabelConfigureCompanyDatabase.AutoSize = ((bool)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.AutoSize")));
              this.u_linkLabelConfigureCompanyDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Dock")));
              this.u_linkLabelConfigureCompanyDatabase.Enabled = ((bool)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Enabled")));
              this.u_linkLabelConfigureCompanyDatabase.Font = ((System.Drawing.Font)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Font")));
              this.u_linkLabelConfigureCompanyDatabase.Image = ((System.Drawing.Image)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Image")));
              this.u_linkLabelConfigureCompanyDatabase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.ImageAlign")));
              this.u_linkLabelConfigureCompanyDatabase.ImageIndex = ((int)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.ImageIndex")));
              this.u_linkLabelConfigureCompanyDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.ImeMode")));
              this.u_linkLabelConfigureCompanyDatabase.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.LinkArea")));
              this.u_linkLabelConfigureCompanyDatabase.LinkColor = System.Drawing.SystemColors.HotTrack;
              this.u_linkLabelConfigureCompanyDatabase.Location = ((System.Drawing.Point)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Location")));
              this.u_linkLabelConfigureCompanyDatabase.MultiLine = false;
              this.u_linkLabelConfigureCompanyDatabase.Name = "u_linkLabelConfigureCompanyDatabase";
              this.u_linkLabelConfigureCompanyDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.RightToLeft")));
              this.u_linkLabelConfigureCompanyDatabase.ShowTruncatedTextToolTip = true;
              this.u_linkLabelConfigureCompanyDatabase.Size = ((System.Drawing.Size)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Size")));
              this.u_linkLabelConfigureCompanyDatabase.TabIndex = ((int)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.TabIndex")));
              this.u_linkLabelConfigureCompanyDatabase.TabStop = true;
              this.u_linkLabelConfigureCompanyDatabase.Text = resources.GetString("u_linkLabelConfigureCompanyDatabase.Text");
              this.u_linkLabelConfigureCompanyDatabase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.TextAlign")));
              this.u_linkLabelConfigureCompanyDatabase.ToolTip = null;
              this.u_linkLabelConfigureCompanyDatabase.TruncatedToolTipText = resources.GetString("u_linkLabelConfigureCompanyDatabase.TruncatedToolTipText");
              this.u_linkLabelConfigureCompanyDatabase.UnTruncatedToolTipText = resources.GetString("u_linkLabelConfigureCompanyDatabase.UnTruncatedToolTipText");
              this.u_linkLabelConfigureCompanyDatabase.UText = resources.GetString("u_linkLabelConfigureCompanyDatabase.UText");
              this.u_linkLabelConfigureCompanyDatabase.Visible = ((bool)(resources.GetObject("u_linkLabelConfigureCompanyDatabase.Visible")));
              this.u_linkLabelConfigureCompanyDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnConfigureLinkClicked);
              // 
              // u_configureLabel
              // 
              this.u_configureLabel.AccessibleDescription = resources.GetString("u_configureLabel.AccessibleDescription");
              this.u_configureLabel.AccessibleName = resources.GetString("u_configureLabel.AccessibleName");
              this.u_configureLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_configureLabel.Anchor")));
              this.u_configureLabel.AutoScroll = ((bool)(resources.GetObject("u_configureLabel.AutoScroll")));
              this.u_configureLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_configureLabel.AutoScrollMargin")));
              this.u_configureLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_configureLabel.AutoScrollMinSize")));
              this.u_configureLabel.BackColor = System.Drawing.SystemColors.Window;
              this.u_configureLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_configureLabel.BackgroundImage")));
              this.u_configureLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_configureLabel.Dock")));
              this.u_configureLabel.Enabled = ((bool)(resources.GetObject("u_configureLabel.Enabled")));
              this.u_configureLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_configureLabel.Font")));
              this.u_configureLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_configureLabel.ImeMode")));
              this.u_configureLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
              this.u_configureLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_configureLabel.Location")));
              this.u_configureLabel.Name = "u_configureLabel";
              this.u_configureLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_configureLabel.RightToLeft")));
              this.u_configureLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_configureLabel.Size")));
              this.u_configureLabel.TabIndex = ((int)(resources.GetObject("u_configureLabel.TabIndex")));
              this.u_configureLabel.TruncatedToolTipText = resources.GetString("u_configureLabel.TruncatedToolTipText");
              this.u_configureLabel.UnTruncatedToolTipText = resources.GetString("u_configureLabel.UnTruncatedToolTipText");
              this.u_configureLabel.UText = resources.GetString("u_configureLabel.UText");
              this.u_configureLabel.Visible = ((bool)(resources.GetObject("u_configureLabel.Visible")));
              // 
              // u_farmLabel
              // 
              this.u_farmLabel.AccessibleDescription = resources.GetString("u_farmLabel.AccessibleDescription");
              this.u_farmLabel.AccessibleName = resources.GetString("u_farmLabel.AccessibleName");
              this.u_farmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_farmLabel.Anchor")));
              this.u_farmLabel.AutoScroll = ((bool)(resources.GetObject("u_farmLabel.AutoScroll")));
              this.u_farmLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_farmLabel.AutoScrollMargin")));
              this.u_farmLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_farmLabel.AutoScrollMinSize")));
              this.u_farmLabel.BackColor = System.Drawing.SystemColors.Window;
              this.u_farmLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_farmLabel.BackgroundImage")));
              this.u_farmLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_farmLabel.Dock")));
              this.u_farmLabel.Enabled = ((bool)(resources.GetObject("u_farmLabel.Enabled")));
              this.u_farmLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_farmLabel.Font")));
              this.u_farmLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_farmLabel.ImeMode")));
              this.u_farmLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
              this.u_farmLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_farmLabel.Location")));
              this.u_farmLabel.MultiLine = true;
              this.u_farmLabel.Name = "u_farmLabel";
              this.u_farmLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_farmLabel.RightToLeft")));
              this.u_farmLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_farmLabel.Size")));
              this.u_farmLabel.TabIndex = ((int)(resources.GetObject("u_farmLabel.TabIndex")));
              this.u_farmLabel.TruncatedToolTipText = resources.GetString("u_farmLabel.TruncatedToolTipText");
              this.u_farmLabel.UnTruncatedToolTipText = resources.GetString("u_farmLabel.UnTruncatedToolTipText");
              this.u_farmLabel.UText = resources.GetString("u_farmLabel.UText");
              this.u_farmLabel.Visible = ((bool)(resources.GetObject("u_farmLabel.Visible")));
              // 
              // u_spacerPanel1
              // 
              this.u_spacerPanel1.AccessibleDescription = resources.GetString("u_spacerPanel1.AccessibleDescription");
              this.u_spacerPanel1.AccessibleName = resources.GetString("u_spacerPanel1.AccessibleName");
              this.u_spacerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_spacerPanel1.Anchor")));
              this.u_spacerPanel1.AutoScroll = ((bool)(resources.GetObject("u_spacerPanel1.AutoScroll")));
              this.u_spacerPanel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.AutoScrollMargin")));
              this.u_spacerPanel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.AutoScrollMinSize")));
              this.u_spacerPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_spacerPanel1.BackgroundImage")));
              this.u_spacerPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_spacerPanel1.Dock")));
              this.u_spacerPanel1.Enabled = ((bool)(resources.GetObject("u_spacerPanel1.Enabled")));
              this.u_spacerPanel1.Font = ((System.Drawing.Font)(resources.GetObject("u_spacerPanel1.Font")));
              this.u_spacerPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_spacerPanel1.ImeMode")));
              this.u_spacerPanel1.Location = ((System.Drawing.Point)(resources.GetObject("u_spacerPanel1.Location")));
              this.u_spacerPanel1.Name = "u_spacerPanel1";
              this.u_spacerPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_spacerPanel1.RightToLeft")));
              this.u_spacerPanel1.Size = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.Size")));
              this.u_spacerPanel1.TabIndex = ((int)(resources.GetObject("u_spacerPanel1.TabIndex")));
              this.u_spacerPanel1.Text = resources.GetString("u_spacerPanel1.Text");
              this.u_spacerPanel1.Visible = ((bool)(resources.GetObject("u_spacerPanel1.Visible")));
              // 
              // u_spacerPanel2
              // 
              this.u_spacerPanel2.AccessibleDescription = resources.GetString("u_spacerPanel2.AccessibleDescription");
              this.u_spacerPanel2.AccessibleName = resources.GetString("u_spacerPanel2.AccessibleName");
              this.u_spacerPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_spacerPanel2.Anchor")));
              this.u_spacerPanel2.AutoScroll = ((bool)(resources.GetObject("u_spacerPanel2.AutoScroll")));
              this.u_spacerPanel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.AutoScrollMargin")));
              this.u_spacerPanel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.AutoScrollMinSize")));
              this.u_spacerPanel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_spacerPanel2.BackgroundImage")));
              this.u_spacerPanel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_spacerPanel2.Dock")));
              this.u_spacerPanel2.Enabled = ((bool)(resources.GetObject("u_spacerPanel2.Enabled")));
              this.u_spacerPanel2.Font = ((System.Drawing.Font)(resources.GetObject("u_spacerPanel2.Font")));
              this.u_spacerPanel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_spacerPanel2.ImeMode")));
              this.u_spacerPanel2.Location = ((System.Drawing.Point)(resources.GetObject("u_spacerPanel2.Location")));
              this.u_spacerPanel2.Name = "u_spacerPanel2";
              this.u_spacerPanel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_spacerPanel2.RightToLeft")));
              this.u_spacerPanel2.Size = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.Size")));
              this.u_spacerPanel2.TabIndex = ((int)(resources.GetObject("u_spacerPanel2.TabIndex")));
              this.u_spacerPanel2.Text = resources.GetString("u_spacerPanel2.Text");
              this.u_spacerPanel2.Visible = ((bool)(resources.GetObject("u_spacerPanel2.Visible")));
              // 
              // u_spacerPanel3
              // 
              this.u_spacerPanel3.AccessibleDescription = resources.GetString("u_spacerPanel3.AccessibleDescription");
              this.u_spacerPanel3.AccessibleName = resources.GetString("u_spacerPanel3.AccessibleName");
              this.u_spacerPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_spacerPanel3.Anchor")));
              this.u_spacerPanel3.AutoScroll = ((bool)(resources.GetObject("u_spacerPanel3.AutoScroll")));
              this.u_spacerPanel3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel3.AutoScrollMargin")));
              this.u_spacerPanel3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel3.AutoScrollMinSize")));
              this.u_spacerPanel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_spacerPanel3.BackgroundImage")));
              this.u_spacerPanel3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_spacerPanel3.Dock")));
              this.u_spacerPanel3.Enabled = ((bool)(resources.GetObject("u_spacerPanel3.Enabled")));
              this.u_spacerPanel3.Font = ((System.Drawing.Font)(resources.GetObject("u_spacerPanel3.Font")));
              this.u_spacerPanel3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_spacerPanel3.ImeMode")));
              this.u_spacerPanel3.Location = ((System.Drawing.Point)(resources.GetObject("u_spacerPanel3.Location")));
              this.u_spacerPanel3.Name = "u_spacerPanel3";
              this.u_spacerPanel3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_spacerPanel3.RightToLeft")));
              this.u_spacerPanel3.Size = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel3.Size")));
              this.u_spacerPanel3.TabIndex = ((int)(resources.GetObject("u_spacerPanel3.TabIndex")));
              this.u_spacerPanel3.Text = resources.GetString("u_spacerPanel3.Text");
              this.u_spacerPanel3.Visible = ((bool)(resources.GetObject("u_spacerPanel3.Visible")));
              // 
              // u_LabelNoPermission
              // 
              this.u_LabelNoPermission.AccessibleDescription = resources.GetString("u_LabelNoPermission.AccessibleDescription");
              this.u_LabelNoPermission.AccessibleName = resources.GetString("u_LabelNoPermission.AccessibleName");
              this.u_LabelNoPermission.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_LabelNoPermission.Anchor")));
              this.u_LabelNoPermission.AutoScroll = ((bool)(resources.GetObject("u_LabelNoPermission.AutoScroll")));
              this.u_LabelNoPermission.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_LabelNoPermission.AutoScrollMargin")));
              this.u_LabelNoPermission.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_LabelNoPermission.AutoScrollMinSize")));
              this.u_LabelNoPermission.BackColor = System.Drawing.SystemColors.Window;
              this.u_LabelNoPermission.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_LabelNoPermission.BackgroundImage")));
              this.u_LabelNoPermission.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_LabelNoPermission.Dock")));
              this.u_LabelNoPermission.Enabled = ((bool)(resources.GetObject("u_LabelNoPermission.Enabled")));
              this.u_LabelNoPermission.Font = ((System.Drawing.Font)(resources.GetObject("u_LabelNoPermission.Font")));
              this.u_LabelNoPermission.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_LabelNoPermission.ImeMode")));
              this.u_LabelNoPermission.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
              this.u_LabelNoPermission.Location = ((System.Drawing.Point)(resources.GetObject("u_LabelNoPermission.Location")));
              this.u_LabelNoPermission.Name = "u_LabelNoPermission";
              this.u_LabelNoPermission.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_LabelNoPermission.RightToLeft")));
              this.u_LabelNoPermission.Size = ((System.Drawing.Size)(resources.GetObject("u_LabelNoPermission.Size")));
              this.u_LabelNoPermission.TabIndex = ((int)(resources.GetObject("u_LabelNoPermission.TabIndex")));
              this.u_LabelNoPermission.TruncatedToolTipText = resources.GetString("u_LabelNoPermission.TruncatedToolTipText");
              this.u_LabelNoPermission.UnTruncatedToolTipText = resources.GetString("u_LabelNoPermission.UnTruncatedToolTipText");
              this.u_LabelNoPermission.UText = resources.GetString("u_LabelNoPermission.UText");
              this.u_LabelNoPermission.Visible = ((bool)(resources.GetObject("u_LabelNoPermission.Visible")));
              // 
              // CompanyKnowledgeConfigureBar
              // 
              this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
              this.AccessibleName = resources.GetString("$this.AccessibleName");
              this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
              this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
              this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
              this.BackColor = System.Drawing.SystemColors.Window;
              this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
              this.Controls.Add(this.u_LabelNoPermission);
              this.Controls.Add(this.u_linkLabelConfigureCompanyDatabase);
              this.Controls.Add(this.u_spacerPanel2);
              this.Controls.Add(this.u_configureLabel);
              this.Controls.Add(this.u_spacerPanel1);
              this.Controls.Add(this.u_farmLabel);
              this.Controls.Add(this.u_spacerPanel3);
              this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
              this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
              this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
              this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
              this.Name = "CompanyKnowledgeConfigureBar";
              this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
              this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
              this.ResumeLayout(false);
        }


		#region Properties

		/// <summary>
		/// Until this is first set, the four controls keep the visibility loaded from resources;
		/// the getter returns only the stored flag, not the controls' current state.
		/// </summary>
		internal bool ConfigurePermission {
			set {
				m_configurePermission = value;
				if (m_configurePermission) {
					u_LabelNoPermission.Visible = false;
					u_linkLabelConfigureCompanyDatabase.Visible = true;
					u_spacerPanel2.Visible = true;
					u_configureLabel.Visible = true;
				}
				else {
					u_LabelNoPermission.Visible = true;
					u_linkLabelConfigureCompanyDatabase.Visible = false;
					u_spacerPanel2.Visible = false;
					u_configureLabel.Visible = false;
				}
			}
			get { return m_configurePermission; }
		}

		#endregion

		#region Event Handling
		
		/// <summary>
		/// Nothing is raised when no handler is attached; subclasses can override this to add work
		/// around the event.
		/// </summary>
		protected virtual void OnConfigureKnowledge(System.EventArgs e) {
			if (ConfigureKnowledge != null)
				ConfigureKnowledge(this, e);
		}

		private void OnConfigureLinkClicked(Object sender, LinkLabelLinkClickedEventArgs e) {
			OnConfigureKnowledge(EventArgs.Empty);
		}

		#endregion

	}
}
