namespace Obrotro.CMI.DWExtension.Forms.Server
{
    partial class SetMonitoringConfiguration
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetMonitoringConfiguration));
            this.u_useServerDefaultRadio = new System.Windows.Forms.RadioButton();
            this.u_useProfileRadio = new System.Windows.Forms.RadioButton();
            this.u_profileSelector = new Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_useServerDefaultRadio
            // 
            resources.ApplyResources(this.u_useServerDefaultRadio, "u_useServerDefaultRadio");
            this.u_useServerDefaultRadio.Checked = true;
            this.u_useServerDefaultRadio.Name = "u_useServerDefaultRadio";
            this.u_useServerDefaultRadio.TabStop = true;
            this.u_useServerDefaultRadio.CheckedChanged += new System.EventHandler(this.u_useServerDefaultRadio_CheckedChanged);
            // 
            // u_useProfileRadio
            // 
            resources.ApplyResources(this.u_useProfileRadio, "u_useProfileRadio");
            this.u_useProfileRadio.Name = "u_useProfileRadio";
            this.u_useProfileRadio.TabStop = true;
            // 
            // u_profileSelector
            // 
            resources.ApplyResources(this.u_profileSelector, "u_profileSelector");
            this.u_profileSelector.ApplyFiltersToFolderCmos = false;
            this.u_profileSelector.Name = "u_profileSelector";
            this.u_profileSelector.ShowFlatCmoList = false;
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.Click += new System.EventHandler(this.u_ok_Click);
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            // 
            // SetMonitoringConfiguration
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_profileSelector);
            this.Controls.Add(this.u_useProfileRadio);
            this.Controls.Add(this.u_useServerDefaultRadio);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetMonitoringConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SetMonitoringConfiguration_HelpRequested);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton u_useServerDefaultRadio;
        private Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl u_profileSelector;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;
        private System.Windows.Forms.RadioButton u_useProfileRadio;
    }
}
