namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    partial class RadiusServersCtrl50
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadiusServersCtrl50));
            this.u_RadiusPanel = new System.Windows.Forms.Panel();
            this.u_timeoutLabel = new System.Windows.Forms.Label();
            this.u_bypassDurationValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_timeoutValue = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.u_bypassDurationLabel = new System.Windows.Forms.Label();
            this.u_loadBalLabel = new System.Windows.Forms.CheckBox();
            this.u_radiusServers = new Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.RadiusServers();
            this.u_RadiusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_RadiusPanel
            // 
            this.u_RadiusPanel.Controls.Add(this.u_timeoutLabel);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationValue);
            this.u_RadiusPanel.Controls.Add(this.u_timeoutValue);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationLabel);
            this.u_RadiusPanel.Controls.Add(this.u_loadBalLabel);
            this.u_RadiusPanel.Controls.Add(this.u_radiusServers);
            resources.ApplyResources(this.u_RadiusPanel, "u_RadiusPanel");
            this.u_RadiusPanel.Name = "u_RadiusPanel";
            // 
            // u_timeoutLabel
            // 
            resources.ApplyResources(this.u_timeoutLabel, "u_timeoutLabel");
            this.u_timeoutLabel.Name = "u_timeoutLabel";
            // 
            // u_bypassDurationValue
            // 
            this.u_bypassDurationValue.CtxAccessibilityName = "";
            this.u_bypassDurationValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.Duration = 0;
            resources.ApplyResources(this.u_bypassDurationValue, "u_bypassDurationValue");
            this.u_bypassDurationValue.Maximum = int.MaxValue;
            this.u_bypassDurationValue.Minimum = 0;
            this.u_bypassDurationValue.Name = "u_bypassDurationValue";
            this.u_bypassDurationValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            // 
            // u_timeoutValue
            // 
            this.u_timeoutValue.CtxAccessibilityName = "";
            this.u_timeoutValue.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.Duration = 0;
            resources.ApplyResources(this.u_timeoutValue, "u_timeoutValue");
            this.u_timeoutValue.Maximum = int.MaxValue;
            this.u_timeoutValue.Minimum = 0;
            this.u_timeoutValue.Name = "u_timeoutValue";
            this.u_timeoutValue.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_bypassDurationLabel
            // 
            resources.ApplyResources(this.u_bypassDurationLabel, "u_bypassDurationLabel");
            this.u_bypassDurationLabel.Name = "u_bypassDurationLabel";
            // 
            // u_loadBalLabel
            // 
            this.u_loadBalLabel.Checked = true;
            this.u_loadBalLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_loadBalLabel, "u_loadBalLabel");
            this.u_loadBalLabel.Name = "u_loadBalLabel";
            // 
            // u_radiusServers
            // 
            resources.ApplyResources(this.u_radiusServers, "u_radiusServers");
            this.u_radiusServers.Name = "u_radiusServers";
            this.u_radiusServers.ShowUpDown = true;
            this.u_radiusServers.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Edit);
            this.u_radiusServers.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Remove);
            this.u_radiusServers.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Add);
            // 
            // RadiusServersCtrl50
            // 
            this.Controls.Add(this.u_RadiusPanel);
            this.Name = "RadiusServersCtrl50";
            resources.ApplyResources(this, "$this");
            this.u_RadiusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel u_RadiusPanel;
        private RadiusServers u_radiusServers;
        private System.Windows.Forms.CheckBox u_loadBalLabel;
        private System.Windows.Forms.Label u_bypassDurationLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_timeoutValue;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_bypassDurationValue;
        private System.Windows.Forms.Label u_timeoutLabel;
    }
}
