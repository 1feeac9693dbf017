/*
 * A form that hosts property pages as tabs. AddPage appends a page and SetStartPage chooses the
 * tab shown. UpdatePages asks every tab to refresh itself through IPropertyPage. The Close button
 * sets DialogResult.OK, which closes the form when it is shown modally.
 */
namespace SolvoTro.IxsaVex.Charting {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    public class IxsaVexPropertySheet : System.Windows.Forms.Form {
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Button OKButton;
        private System.ComponentModel.Container components = null;

        public IxsaVexPropertySheet() {
            InitializeComponent();
        }

        public void SetStartPage(TabPage startPage) {
            if(tabControl != null) {
                tabControl.SelectedTab = startPage;
            }
        }

        public void UpdatePages() {
            // Every control added to the tab control must implement IPropertyPage, or this cast
            // throws. AddPage accepts any TabPage, so it does not enforce this.
            for (int i = 0; i < tabControl.Controls.Count; i++ ){
                IPropertyPage ip = (IPropertyPage)tabControl.Controls[i];
                ip.UpdatePage();
            }
        }

        protected override void Dispose( bool disposing ) {
            if(disposing) 
                if(components != null) 
                    components.Dispose();
            
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
			this.tabControl = new System.Windows.Forms.TabControl();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl.Location = new System.Drawing.Point(0, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(516, 454);
			this.tabControl.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(432, 472);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "Close";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// IxsaVexPropertySheet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 501);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OKButton,
																		  this.tabControl});
			this.Name = "IxsaVexPropertySheet";
			this.Text = "Chart Property Pages";
			this.ResumeLayout(false);

		}

        internal void AddPage(TabPage tp) {
            this.tabControl.Controls.Add(tp);
        }

        private void OKButton_Click(object sender, System.EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }
    }
}
