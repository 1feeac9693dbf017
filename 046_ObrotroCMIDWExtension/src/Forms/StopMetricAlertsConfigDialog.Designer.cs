namespace Obrotro.CMI.DWExtension.Forms
{
    partial class StopMetricAlertsConfigDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StopMetricAlertsConfigDialog));
            this.u_disableIndefinately = new System.Windows.Forms.RadioButton();
            this.u_disableForPeriodOfTime = new System.Windows.Forms.RadioButton();
            this.u_timeLabel = new System.Windows.Forms.Label();
            this.u_timePeriod = new System.Windows.Forms.DateTimePicker();
            this.u_helpText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_disableIndefinately
            // 
            this.u_disableIndefinately.Checked = true;
            resources.ApplyResources(this.u_disableIndefinately, "u_disableIndefinately");
            this.u_disableIndefinately.Name = "u_disableIndefinately";
            this.u_disableIndefinately.TabStop = true;
            // 
            // u_disableForPeriodOfTime
            // 
            resources.ApplyResources(this.u_disableForPeriodOfTime, "u_disableForPeriodOfTime");
            this.u_disableForPeriodOfTime.Name = "u_disableForPeriodOfTime";
            this.u_disableForPeriodOfTime.TabStop = true;
            this.u_disableForPeriodOfTime.CheckedChanged += new System.EventHandler(this.u_disableForPeriodOfTime_CheckedChanged);
            // 
            // u_timeLabel
            // 
            resources.ApplyResources(this.u_timeLabel, "u_timeLabel");
            this.u_timeLabel.Name = "u_timeLabel";
            // 
            // u_timePeriod
            // 
            resources.ApplyResources(this.u_timePeriod, "u_timePeriod");
            this.u_timePeriod.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_timePeriod.Name = "u_timePeriod";
            this.u_timePeriod.ShowUpDown = true;
            // 
            // u_helpText
            // 
            this.u_helpText.AccessibleName = null;
            resources.ApplyResources(this.u_helpText, "u_helpText");
            this.u_helpText.BackColor = System.Drawing.SystemColors.Control;
            this.u_helpText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_helpText.MultiLine = true;
            this.u_helpText.Name = "u_helpText";
            this.u_helpText.TruncatedToolTipText = null;
            this.u_helpText.UnTruncatedToolTipText = null;
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            // 
            // StopMetricAlertsConfigDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_helpText);
            this.Controls.Add(this.u_timePeriod);
            this.Controls.Add(this.u_timeLabel);
            this.Controls.Add(this.u_disableForPeriodOfTime);
            this.Controls.Add(this.u_disableIndefinately);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StopMetricAlertsConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.StopMetricAlertsConfigDialog_HelpRequested);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton u_disableIndefinately;
        private System.Windows.Forms.RadioButton u_disableForPeriodOfTime;
        private System.Windows.Forms.Label u_timeLabel;
        private System.Windows.Forms.DateTimePicker u_timePeriod;
        private Obrotro.WinFormsControls.Forms.TLabel u_helpText;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.Button u_okButton;
    }
}
