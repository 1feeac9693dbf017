namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    partial class ThumbnailBase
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.u_siteLogo = new Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder();
            this.SuspendLayout();
            // 
            // u_siteLogo
            // 
            this.u_siteLogo.AutoSize = true;
            this.u_siteLogo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.u_siteLogo.BackColor = System.Drawing.Color.Transparent;
            this.u_siteLogo.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.WISite;
            this.u_siteLogo.Location = new System.Drawing.Point(0, 0);
            this.u_siteLogo.Name = "u_siteLogo";
            this.u_siteLogo.Size = new System.Drawing.Size(32, 32);
            this.u_siteLogo.TabIndex = 0;
            // 
            // ThumbnailBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ThumbnailBase";
            this.Size = new System.Drawing.Size(335, 262);
            this.ResumeLayout(false);
        }

        #endregion

        private Obrotro.CMI.WIExt.WIForms.Controls.IconLibraryHolder u_siteLogo;
    }
}
