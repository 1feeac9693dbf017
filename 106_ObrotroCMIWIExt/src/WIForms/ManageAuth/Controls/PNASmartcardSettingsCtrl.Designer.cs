namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    partial class PNASmartcardSettingsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.PNASmartcardSettingsCtrl));
            this.u_logoff = new System.Windows.Forms.RadioButton();
            this.u_disconnect = new System.Windows.Forms.RadioButton();
            this.u_roaming = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_logoff
            // 
            resources.ApplyResources(this.u_logoff, "u_logoff");
            this.u_logoff.Checked = true;
            this.u_logoff.Name = "u_logoff";
            this.u_logoff.TabStop = true;
            this.u_logoff.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_disconnect
            // 
            resources.ApplyResources(this.u_disconnect, "u_disconnect");
            this.u_disconnect.Name = "u_disconnect";
            this.u_disconnect.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_roaming
            // 
            resources.ApplyResources(this.u_roaming, "u_roaming");
            this.u_roaming.Name = "u_roaming";
            this.u_roaming.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // PNASmartcardSettingsCtrl
            // 
            this.Controls.Add(this.u_logoff);
            this.Controls.Add(this.u_disconnect);
            this.Controls.Add(this.u_roaming);
            this.Name = "PNASmartcardSettingsCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.RadioButton u_logoff;
        private System.Windows.Forms.RadioButton u_disconnect;
        private System.Windows.Forms.CheckBox u_roaming;
    }
}
