namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class NavPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavPage));
            this.u_currentLinkBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.u_OtherLinksBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.SuspendLayout();
            // 
            // u_currentLinkBox
            // 
            resources.ApplyResources(this.u_currentLinkBox, "u_currentLinkBox");
            this.u_currentLinkBox.Name = "u_currentLinkBox";
            this.u_currentLinkBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_OtherLinksBox
            // 
            resources.ApplyResources(this.u_OtherLinksBox, "u_OtherLinksBox");
            this.u_OtherLinksBox.Name = "u_OtherLinksBox";
            this.u_OtherLinksBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // NavPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_OtherLinksBox);
            this.Controls.Add(this.u_currentLinkBox);
            this.Name = "NavPage";
            this.ResumeLayout(false);

        }

        #endregion

        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TextBackgdGroup u_currentLinkBox;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TextBackgdGroup u_OtherLinksBox;
    }
}
