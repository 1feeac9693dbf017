namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    partial class RadiusServers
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.RadiusServers));
            this.u_address = new System.Windows.Forms.ColumnHeader();
            this.u_port = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            // 
            // u_address
            // 
            resources.ApplyResources(this.u_address, "u_address");
            // 
            // u_port
            // 
            resources.ApplyResources(this.u_port, "u_port");
            // 
            // RadiusServers
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "RadiusServers";
            this.Resize += new System.EventHandler(this.RadiusServers_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ColumnHeader u_address;
        private System.Windows.Forms.ColumnHeader u_port;

    }
}
