#pragma warning disable 1591
namespace Obrotro.CMI.CmiFramework.Controls.MyViewsProperties {
	
	
	internal class MyViewsProperties : System.Windows.Forms.Form {
		
		private System.Windows.Forms.Label u_descriptionLbl;
		
		private System.Windows.Forms.Label u_nameLbl;
		
		private System.Windows.Forms.TextBox u_viewDescription;
		
		private System.Windows.Forms.TextBox u_viewName;
		
		private System.Windows.Forms.Button u_OK;
		
		private System.Windows.Forms.Button u_Cancel;
		
		private CmoTypes.MyViewsObject.Cmo m_cmoMV;
		
		private System.ComponentModel.Container components = null;

		internal MyViewsProperties(CmoTypes.MyViewsObject.Cmo myViewCmo)
		{
			InitializeComponent();

			m_cmoMV = myViewCmo;

			u_viewName.Text = m_cmoMV.Name;
			u_viewDescription.Text = m_cmoMV.RawDescription;

			if (myViewCmo.ViewTreeNode is Types.ViewTreeFolderNode)
			{
				this.Text = _loc("$Properties_Folder_Name");
			}

		} //Constructor

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		} //Dispose

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MyViewsProperties));
			this.u_descriptionLbl = new System.Windows.Forms.Label();
			this.u_nameLbl = new System.Windows.Forms.Label();
			this.u_viewDescription = new System.Windows.Forms.TextBox();
			this.u_viewName = new System.Windows.Forms.TextBox();
			this.u_OK = new System.Windows.Forms.Button();
			this.u_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// u_descriptionLbl
			//
			this.u_descriptionLbl.AccessibleDescription = resources.GetString("u_descriptionLbl.AccessibleDescription");
			this.u_descriptionLbl.AccessibleName = resources.GetString("u_descriptionLbl.AccessibleName");
			this.u_descriptionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_descriptionLbl.Anchor")));
			this.u_descriptionLbl.AutoSize = ((bool)(resources.GetObject("u_descriptionLbl.AutoSize")));
			this.u_descriptionLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_descriptionLbl.Dock")));
			this.u_descriptionLbl.Enabled = ((bool)(resources.GetObject("u_descriptionLbl.Enabled")));
			this.u_descriptionLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_descriptionLbl.Font")));
			this.u_descriptionLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_descriptionLbl.Image")));
			this.u_descriptionLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLbl.ImageAlign")));
			this.u_descriptionLbl.ImageIndex = ((int)(resources.GetObject("u_descriptionLbl.ImageIndex")));
			this.u_descriptionLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_descriptionLbl.ImeMode")));
			this.u_descriptionLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_descriptionLbl.Location")));
			this.u_descriptionLbl.Name = "u_descriptionLbl";
			this.u_descriptionLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_descriptionLbl.RightToLeft")));
			this.u_descriptionLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_descriptionLbl.Size")));
			this.u_descriptionLbl.TabIndex = ((int)(resources.GetObject("u_descriptionLbl.TabIndex")));
			this.u_descriptionLbl.Text = resources.GetString("u_descriptionLbl.Text");
			this.u_descriptionLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_descriptionLbl.TextAlign")));
			this.u_descriptionLbl.Visible = ((bool)(resources.GetObject("u_descriptionLbl.Visible")));
			//
			// u_nameLbl
			//
			this.u_nameLbl.AccessibleDescription = resources.GetString("u_nameLbl.AccessibleDescription");
			this.u_nameLbl.AccessibleName = resources.GetString("u_nameLbl.AccessibleName");
			this.u_nameLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameLbl.Anchor")));
			this.u_nameLbl.AutoSize = ((bool)(resources.GetObject("u_nameLbl.AutoSize")));
			this.u_nameLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameLbl.Dock")));
			this.u_nameLbl.Enabled = ((bool)(resources.GetObject("u_nameLbl.Enabled")));
			this.u_nameLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_nameLbl.Font")));
			this.u_nameLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_nameLbl.Image")));
			this.u_nameLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLbl.ImageAlign")));
			this.u_nameLbl.ImageIndex = ((int)(resources.GetObject("u_nameLbl.ImageIndex")));
			this.u_nameLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameLbl.ImeMode")));
			this.u_nameLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_nameLbl.Location")));
			this.u_nameLbl.Name = "u_nameLbl";
			this.u_nameLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameLbl.RightToLeft")));
			this.u_nameLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_nameLbl.Size")));
			this.u_nameLbl.TabIndex = ((int)(resources.GetObject("u_nameLbl.TabIndex")));
			this.u_nameLbl.Text = resources.GetString("u_nameLbl.Text");
			this.u_nameLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLbl.TextAlign")));
			this.u_nameLbl.Visible = ((bool)(resources.GetObject("u_nameLbl.Visible")));
			//
			// u_viewDescription
			//
			this.u_viewDescription.AcceptsReturn = true;
			this.u_viewDescription.AccessibleDescription = resources.GetString("u_viewDescription.AccessibleDescription");
			this.u_viewDescription.AccessibleName = resources.GetString("u_viewDescription.AccessibleName");
			this.u_viewDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_viewDescription.Anchor")));
			this.u_viewDescription.AutoSize = ((bool)(resources.GetObject("u_viewDescription.AutoSize")));
			this.u_viewDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_viewDescription.BackgroundImage")));
			this.u_viewDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_viewDescription.Dock")));
			this.u_viewDescription.Enabled = ((bool)(resources.GetObject("u_viewDescription.Enabled")));
			this.u_viewDescription.Font = ((System.Drawing.Font)(resources.GetObject("u_viewDescription.Font")));
			this.u_viewDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_viewDescription.ImeMode")));
			this.u_viewDescription.Location = ((System.Drawing.Point)(resources.GetObject("u_viewDescription.Location")));
			this.u_viewDescription.MaxLength = ((int)(resources.GetObject("u_viewDescription.MaxLength")));
			this.u_viewDescription.Multiline = ((bool)(resources.GetObject("u_viewDescription.Multiline")));
			this.u_viewDescription.Name = "u_viewDescription";
			this.u_viewDescription.PasswordChar = ((char)(resources.GetObject("u_viewDescription.PasswordChar")));
			this.u_viewDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_viewDescription.RightToLeft")));
			this.u_viewDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_viewDescription.ScrollBars")));
			this.u_viewDescription.Size = ((System.Drawing.Size)(resources.GetObject("u_viewDescription.Size")));
			this.u_viewDescription.TabIndex = ((int)(resources.GetObject("u_viewDescription.TabIndex")));
			this.u_viewDescription.Text = resources.GetString("u_viewDescription.Text");
			this.u_viewDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_viewDescription.TextAlign")));
			this.u_viewDescription.Visible = ((bool)(resources.GetObject("u_viewDescription.Visible")));
			this.u_viewDescription.WordWrap = ((bool)(resources.GetObject("u_viewDescription.WordWrap")));
			//
			// u_viewName
			//
			this.u_viewName.AccessibleDescription = resources.GetString("u_viewName.AccessibleDescription");
			this.u_viewName.AccessibleName = resources.GetString("u_viewName.AccessibleName");
			this.u_viewName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_viewName.Anchor")));
			this.u_viewName.AutoSize = ((bool)(resources.GetObject("u_viewName.AutoSize")));
			this.u_viewName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_viewName.BackgroundImage")));
			this.u_viewName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_viewName.Dock")));
			this.u_viewName.Enabled = ((bool)(resources.GetObject("u_viewName.Enabled")));
			this.u_viewName.Font = ((System.Drawing.Font)(resources.GetObject("u_viewName.Font")));
			this.u_viewName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_viewName.ImeMode")));
			this.u_viewName.Location = ((System.Drawing.Point)(resources.GetObject("u_viewName.Location")));
			this.u_viewName.MaxLength = ((int)(resources.GetObject("u_viewName.MaxLength")));
			this.u_viewName.Multiline = ((bool)(resources.GetObject("u_viewName.Multiline")));
			this.u_viewName.Name = "u_viewName";
			this.u_viewName.PasswordChar = ((char)(resources.GetObject("u_viewName.PasswordChar")));
			this.u_viewName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_viewName.RightToLeft")));
			this.u_viewName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_viewName.ScrollBars")));
			this.u_viewName.Size = ((System.Drawing.Size)(resources.GetObject("u_viewName.Size")));
			this.u_viewName.TabIndex = ((int)(resources.GetObject("u_viewName.TabIndex")));
			this.u_viewName.Text = resources.GetString("u_viewName.Text");
			this.u_viewName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_viewName.TextAlign")));
			this.u_viewName.Visible = ((bool)(resources.GetObject("u_viewName.Visible")));
			this.u_viewName.WordWrap = ((bool)(resources.GetObject("u_viewName.WordWrap")));
			//
			// u_OK
			//
			this.u_OK.AccessibleDescription = resources.GetString("u_OK.AccessibleDescription");
			this.u_OK.AccessibleName = resources.GetString("u_OK.AccessibleName");
			this.u_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_OK.Anchor")));
			this.u_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_OK.BackgroundImage")));
			this.u_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_OK.Dock")));
			this.u_OK.Enabled = ((bool)(resources.GetObject("u_OK.Enabled")));
			this.u_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_OK.FlatStyle")));
			this.u_OK.Font = ((System.Drawing.Font)(resources.GetObject("u_OK.Font")));
			this.u_OK.Image = ((System.Drawing.Image)(resources.GetObject("u_OK.Image")));
			this.u_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OK.ImageAlign")));
			this.u_OK.ImageIndex = ((int)(resources.GetObject("u_OK.ImageIndex")));
			this.u_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_OK.ImeMode")));
			this.u_OK.Location = ((System.Drawing.Point)(resources.GetObject("u_OK.Location")));
			this.u_OK.Name = "u_OK";
			this.u_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_OK.RightToLeft")));
			this.u_OK.Size = ((System.Drawing.Size)(resources.GetObject("u_OK.Size")));
			this.u_OK.TabIndex = ((int)(resources.GetObject("u_OK.TabIndex")));
			this.u_OK.Text = resources.GetString("u_OK.Text");
			this.u_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OK.TextAlign")));
			this.u_OK.Visible = ((bool)(resources.GetObject("u_OK.Visible")));
			this.u_OK.Click += u_OK_Click;
			//
			// u_Cancel
			//
			this.u_Cancel.AccessibleDescription = resources.GetString("u_Cancel.AccessibleDescription");
			this.u_Cancel.AccessibleName = resources.GetString("u_Cancel.AccessibleName");
			this.u_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Cancel.Anchor")));
			this.u_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Cancel.BackgroundImage")));
			this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Cancel.Dock")));
			this.u_Cancel.Enabled = ((bool)(resources.GetObject("u_Cancel.Enabled")));
			this.u_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Cancel.FlatStyle")));
			this.u_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("u_Cancel.Font")));
			this.u_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("u_Cancel.Image")));
			this.u_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Cancel.ImageAlign")));
			this.u_Cancel.ImageIndex = ((int)(resources.GetObject("u_Cancel.ImageIndex")));
			this.u_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Cancel.ImeMode")));
			this.u_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("u_Cancel.Location")));
			this.u_Cancel.Name = "u_Cancel";
			this.u_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Cancel.RightToLeft")));
			this.u_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("u_Cancel.Size")));
			this.u_Cancel.TabIndex = ((int)(resources.GetObject("u_Cancel.TabIndex")));
			this.u_Cancel.Text = resources.GetString("u_Cancel.Text");
			this.u_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Cancel.TextAlign")));
			this.u_Cancel.Visible = ((bool)(resources.GetObject("u_Cancel.Visible")));
			this.u_Cancel.Click += u_Cancel_Click;
			//
			// MyViewsProperties
			//
			this.AcceptButton = this.u_OK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_Cancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.u_viewDescription);
			this.Controls.Add(this.u_viewName);
			this.Controls.Add(this.u_Cancel);
			this.Controls.Add(this.u_OK);
			this.Controls.Add(this.u_descriptionLbl);
			this.Controls.Add(this.u_nameLbl);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MyViewsProperties";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.HelpRequested += MyViewsProperties_HelpRequested;

			this.ResumeLayout(false);
		}
		private void u_OK_Click(object sender, System.EventArgs e)
		{
			if (u_viewName.Text != "")
			{
				if ((m_cmoMV.Name != u_viewName.Text) && (!m_cmoMV.ViewTreeNode.OnRename(u_viewName.Text, false)))
				{
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}

				m_cmoMV.RawDescription = u_viewDescription.Text;

				m_cmoMV.ViewTreeNode.Framework.NoteCmoChanged(
					m_cmoMV, Obrotro.CMI.CmiInterface.NotificationFlags.All);

				m_cmoMV.ViewTreeNode.SelectNode();

				this.Close();
			}
			else
			{
				m_cmoMV.ViewTreeNode.DisplayNoNameError();
				u_viewName.Select();
			}
		} //u_OK_Click
		private void u_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private static string _loc(string id)
		{
            return Obrotro.CMI.CmiFramework.Localisation.LocalisedString.Load("MyViews_", id);
		}

		private void MyViewsProperties_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
		{
			CmiFramework.ShowHelpTopic(null);
			helpEvent.Handled = true;
		}
	}
}
#pragma warning restore 1591
