namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class SiteLayoutModePage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteLayoutModePage));
            this.u_previewThumbnail = new System.Windows.Forms.PictureBox();
            this.u_fullMinimalLayout = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl();
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // u_previewThumbnail
            // 
            this.u_previewThumbnail.BackColor = System.Drawing.Color.Black;
            this.u_previewThumbnail.Image = global::Obrotro.CMI.WIExt.Properties.Resources._000_FullSimpleLoginSmall_h256;
            resources.ApplyResources(this.u_previewThumbnail, "u_previewThumbnail");
            this.u_previewThumbnail.Name = "u_previewThumbnail";
            this.u_previewThumbnail.TabStop = false;
            // 
            // u_fullMinimalLayout
            // 
            resources.ApplyResources(this.u_fullMinimalLayout, "u_fullMinimalLayout");
            this.u_fullMinimalLayout.Name = "u_fullMinimalLayout";
            this.u_fullMinimalLayout.SelectedOption = Obrotro.WI.Configuration.UI.LayoutMode.MINIMAL;
            this.u_fullMinimalLayout.SelectedOptionChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // SiteLayoutModePage
            // 
            this.Controls.Add(this.u_fullMinimalLayout);
            this.Controls.Add(this.u_previewThumbnail);
            this.Name = "SiteLayoutModePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox u_previewThumbnail;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl u_fullMinimalLayout;



    }
}
