namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    partial class FrequencyPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrequencyPage));
            this.u_beginDateTime = new System.Windows.Forms.DateTimePicker();
            this.setRsDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.u_frequencyDaysFld = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_rebootEveryLbl = new System.Windows.Forms.Label();
            this.u_beginRebootsLbl = new System.Windows.Forms.Label();
            this.u_settingsPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.u_enabledChk = new System.Windows.Forms.CheckBox();
            this.u_frequencyGrp = new System.Windows.Forms.GroupBox();
            this.u_startDateGrp = new System.Windows.Forms.GroupBox();
            this.u_mainPanel = new System.Windows.Forms.Panel();
            this.u_introLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_frequencyDaysFld)).BeginInit();
            this.u_settingsPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.u_frequencyGrp.SuspendLayout();
            this.u_startDateGrp.SuspendLayout();
            this.u_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_beginDateTime
            // 
            resources.ApplyResources(this.u_beginDateTime, "u_beginDateTime");
            this.u_beginDateTime.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.setRsDataBindingSource, "StartDate", true));
            this.u_beginDateTime.Name = "u_beginDateTime";
            this.u_beginDateTime.ValueChanged += new System.EventHandler(this.PageDirty);
            // 
            // setRsDataBindingSource
            // 
            this.setRsDataBindingSource.DataSource = typeof(Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule.SetRSData);
            // 
            // u_frequencyDaysFld
            // 
            resources.ApplyResources(this.u_frequencyDaysFld, "u_frequencyDaysFld");
            this.u_frequencyDaysFld.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.setRsDataBindingSource, "RebootFrequencyDays", true));
            this.u_frequencyDaysFld.Maximum = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.u_frequencyDaysFld.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_frequencyDaysFld.Name = "u_frequencyDaysFld";
            this.u_frequencyDaysFld.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_frequencyDaysFld.ValueChanged += new System.EventHandler(this.PageDirty);
            // 
            // u_rebootEveryLbl
            // 
            resources.ApplyResources(this.u_rebootEveryLbl, "u_rebootEveryLbl");
            this.u_rebootEveryLbl.Name = "u_rebootEveryLbl";
            // 
            // u_beginRebootsLbl
            // 
            resources.ApplyResources(this.u_beginRebootsLbl, "u_beginRebootsLbl");
            this.u_beginRebootsLbl.Name = "u_beginRebootsLbl";
            // 
            // u_settingsPanel
            // 
            this.u_settingsPanel.Controls.Add(this.groupBox1);
            this.u_settingsPanel.Controls.Add(this.u_frequencyGrp);
            this.u_settingsPanel.Controls.Add(this.u_startDateGrp);
            resources.ApplyResources(this.u_settingsPanel, "u_settingsPanel");
            this.u_settingsPanel.Name = "u_settingsPanel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.u_enabledChk);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // u_enabledChk
            // 
            resources.ApplyResources(this.u_enabledChk, "u_enabledChk");
            this.u_enabledChk.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.setRsDataBindingSource, "EnableReboots", true));
            this.u_enabledChk.Name = "u_enabledChk";
            this.u_enabledChk.UseVisualStyleBackColor = true;
            this.u_enabledChk.CheckedChanged += new System.EventHandler(this.PageDirty);
            // 
            // u_frequencyGrp
            // 
            resources.ApplyResources(this.u_frequencyGrp, "u_frequencyGrp");
            this.u_frequencyGrp.Controls.Add(this.u_frequencyDaysFld);
            this.u_frequencyGrp.Controls.Add(this.u_rebootEveryLbl);
            this.u_frequencyGrp.Name = "u_frequencyGrp";
            this.u_frequencyGrp.TabStop = false;
            // 
            // u_startDateGrp
            // 
            resources.ApplyResources(this.u_startDateGrp, "u_startDateGrp");
            this.u_startDateGrp.Controls.Add(this.u_beginDateTime);
            this.u_startDateGrp.Controls.Add(this.u_beginRebootsLbl);
            this.u_startDateGrp.Name = "u_startDateGrp";
            this.u_startDateGrp.TabStop = false;
            // 
            // u_mainPanel
            // 
            this.u_mainPanel.Controls.Add(this.u_settingsPanel);
            this.u_mainPanel.Controls.Add(this.u_introLabel);
            resources.ApplyResources(this.u_mainPanel, "u_mainPanel");
            this.u_mainPanel.Name = "u_mainPanel";
            // 
            // u_introLabel
            // 
            this.u_introLabel.AccessibleName = null;
            resources.ApplyResources(this.u_introLabel, "u_introLabel");
            this.u_introLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_introLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_introLabel.MultiLine = true;
            this.u_introLabel.Name = "u_introLabel";
            this.u_introLabel.TruncatedToolTipText = null;
            this.u_introLabel.UnTruncatedToolTipText = null;
            // 
            // FrequencyPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_mainPanel);
            this.Name = "FrequencyPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_frequencyDaysFld)).EndInit();
            this.u_settingsPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.u_frequencyGrp.ResumeLayout(false);
            this.u_frequencyGrp.PerformLayout();
            this.u_startDateGrp.ResumeLayout(false);
            this.u_startDateGrp.PerformLayout();
            this.u_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DateTimePicker u_beginDateTime;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_frequencyDaysFld;
        private System.Windows.Forms.Label u_rebootEveryLbl;
        private System.Windows.Forms.Label u_beginRebootsLbl;
        private System.Windows.Forms.Panel u_settingsPanel;
        private System.Windows.Forms.GroupBox u_frequencyGrp;
        private System.Windows.Forms.GroupBox u_startDateGrp;
        private System.Windows.Forms.Panel u_mainPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_introLabel;
        private System.Windows.Forms.BindingSource setRsDataBindingSource;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox u_enabledChk;

    }
}
