namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    partial class SiteLayoutPage
    {
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl u_fullMinimalLayout;
        private System.Windows.Forms.PictureBox u_previewThumbnail;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteLayoutPage));
            this.u_previewThumbnail = new System.Windows.Forms.PictureBox();
            this.u_fullMinimalLayout = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl();
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // u_previewThumbnail
            // 
            resources.ApplyResources(this.u_previewThumbnail, "u_previewThumbnail");
            this.u_previewThumbnail.BackColor = System.Drawing.Color.Black;
            this.u_previewThumbnail.Image = Obrotro.CMI.WIExt.Properties.Resources._000_FullAdvancedLogin_h256;
            this.u_previewThumbnail.Name = "u_previewThumbnail";
            this.u_previewThumbnail.TabStop = false;
            // 
            // u_fullMinimalLayout
            // 
            resources.ApplyResources(this.u_fullMinimalLayout, "u_fullMinimalLayout");
            this.u_fullMinimalLayout.Name = "u_fullMinimalLayout";
            this.u_fullMinimalLayout.SelectedOption = Obrotro.WI.Configuration.UI.LayoutMode.FullSimple;
            this.u_fullMinimalLayout.SelectedOptionChanged += new System.EventHandler(this.u_fullMinimalLayout_SelectedOptionChanged);
            // 
            // SiteLayoutPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_fullMinimalLayout);
            this.Controls.Add(this.u_previewThumbnail);
            this.Name = "SiteLayoutPage";
            this.PropertyPageDescription = null;
            this.PropertyPageTitle = null;
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
