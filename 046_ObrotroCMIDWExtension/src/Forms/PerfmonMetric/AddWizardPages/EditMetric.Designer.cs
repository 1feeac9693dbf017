namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages
{
    partial class EditMetric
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMetric));
            this.u_metricConfig = new MetricConfig();
            this.u_northPanel = new System.Windows.Forms.Panel();
            this.u_assistiveTextCtrl = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_northPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_metricConfig
            // 
            resources.ApplyResources(this.u_metricConfig, "u_metricConfig");
            this.u_metricConfig.Name = "u_metricConfig";
            this.u_metricConfig.ShowThresholdVisible = true;
            this.u_metricConfig.StorageVisible = true;
            // 
            // u_northPanel
            // 
            this.u_northPanel.Controls.Add(this.u_assistiveTextCtrl);
            resources.ApplyResources(this.u_northPanel, "u_northPanel");
            this.u_northPanel.Name = "u_northPanel";
            // 
            // u_assistiveTextCtrl
            // 
            resources.ApplyResources(this.u_assistiveTextCtrl, "u_assistiveTextCtrl");
            this.u_assistiveTextCtrl.Name = "u_assistiveTextCtrl";
            // 
            // EditMetric
            // 
            this.Controls.Add(this.u_metricConfig);
            this.Controls.Add(this.u_northPanel);
            this.Name = "EditMetric";
            resources.ApplyResources(this, "$this");
            this.u_northPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private MetricConfig u_metricConfig;
        private System.Windows.Forms.Panel u_northPanel;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_assistiveTextCtrl;
    }
}
