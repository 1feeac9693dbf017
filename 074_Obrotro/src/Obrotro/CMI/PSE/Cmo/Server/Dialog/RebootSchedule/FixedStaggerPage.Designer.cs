namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    partial class FixedStaggerPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedStaggerPage));
            this.u_settingsPanel = new System.Windows.Forms.Panel();
            this.u_staggerGroup = new System.Windows.Forms.GroupBox();
            this.u_firstSrvrTimeFld = new System.Windows.Forms.DateTimePicker();
            this.u_staggerFrequencyFld = new System.Windows.Forms.TextBox();
            this.u_rebootTimeLbl = new System.Windows.Forms.Label();
            this.u_rebootFrequencyLbl = new System.Windows.Forms.Label();
            this.u_lastSrvrTimeFld = new System.Windows.Forms.TextBox();
            this.u_lastSrvrTimeLbl = new System.Windows.Forms.Label();
            this.u_minsToStaggerFld = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_minsToStaggerLbl = new System.Windows.Forms.Label();
            this.u_mainPanel = new System.Windows.Forms.Panel();
            this.u_introLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.setRsDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.u_settingsPanel.SuspendLayout();
            this.u_staggerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_minsToStaggerFld)).BeginInit();
            this.u_mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // u_settingsPanel
            // 
            this.u_settingsPanel.Controls.Add(this.u_staggerGroup);
            resources.ApplyResources(this.u_settingsPanel, "u_settingsPanel");
            this.u_settingsPanel.Name = "u_settingsPanel";
            // 
            // u_staggerGroup
            // 
            resources.ApplyResources(this.u_staggerGroup, "u_staggerGroup");
            this.u_staggerGroup.Controls.Add(this.u_firstSrvrTimeFld);
            this.u_staggerGroup.Controls.Add(this.u_staggerFrequencyFld);
            this.u_staggerGroup.Controls.Add(this.u_rebootTimeLbl);
            this.u_staggerGroup.Controls.Add(this.u_rebootFrequencyLbl);
            this.u_staggerGroup.Controls.Add(this.u_lastSrvrTimeFld);
            this.u_staggerGroup.Controls.Add(this.u_lastSrvrTimeLbl);
            this.u_staggerGroup.Controls.Add(this.u_minsToStaggerFld);
            this.u_staggerGroup.Controls.Add(this.u_minsToStaggerLbl);
            this.u_staggerGroup.Name = "u_staggerGroup";
            this.u_staggerGroup.TabStop = false;
            // 
            // u_firstSrvrTimeFld
            // 
            resources.ApplyResources(this.u_firstSrvrTimeFld, "u_firstSrvrTimeFld");
            this.u_firstSrvrTimeFld.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.setRsDataBindingSource, "RebootTime", true));
            this.u_firstSrvrTimeFld.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_firstSrvrTimeFld.Name = "u_firstSrvrTimeFld";
            this.u_firstSrvrTimeFld.ShowUpDown = true;
            this.u_firstSrvrTimeFld.ValueChanged += new System.EventHandler(this.u_firstSrvrTimeFld_ValueChanged);
            // 
            // u_staggerFrequencyFld
            // 
            resources.ApplyResources(this.u_staggerFrequencyFld, "u_staggerFrequencyFld");
            this.u_staggerFrequencyFld.Name = "u_staggerFrequencyFld";
            this.u_staggerFrequencyFld.ReadOnly = true;
            // 
            // u_rebootTimeLbl
            // 
            resources.ApplyResources(this.u_rebootTimeLbl, "u_rebootTimeLbl");
            this.u_rebootTimeLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_rebootTimeLbl.Name = "u_rebootTimeLbl";
            // 
            // u_rebootFrequencyLbl
            // 
            this.u_rebootFrequencyLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_rebootFrequencyLbl, "u_rebootFrequencyLbl");
            this.u_rebootFrequencyLbl.Name = "u_rebootFrequencyLbl";
            // 
            // u_lastSrvrTimeFld
            // 
            resources.ApplyResources(this.u_lastSrvrTimeFld, "u_lastSrvrTimeFld");
            this.u_lastSrvrTimeFld.Name = "u_lastSrvrTimeFld";
            this.u_lastSrvrTimeFld.ReadOnly = true;
            // 
            // u_lastSrvrTimeLbl
            // 
            this.u_lastSrvrTimeLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_lastSrvrTimeLbl, "u_lastSrvrTimeLbl");
            this.u_lastSrvrTimeLbl.Name = "u_lastSrvrTimeLbl";
            // 
            // u_minsToStaggerFld
            // 
            resources.ApplyResources(this.u_minsToStaggerFld, "u_minsToStaggerFld");
            this.u_minsToStaggerFld.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.setRsDataBindingSource, "StaggerPeriod", true));
            this.u_minsToStaggerFld.Maximum = new decimal(new int[] {
            699,
            0,
            0,
            0});
            this.u_minsToStaggerFld.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_minsToStaggerFld.Name = "u_minsToStaggerFld";
            this.u_minsToStaggerFld.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.u_minsToStaggerFld.ValueChanged += new System.EventHandler(this.u_minsToStaggerFld_ValueChanged);
            // 
            // u_minsToStaggerLbl
            // 
            this.u_minsToStaggerLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_minsToStaggerLbl, "u_minsToStaggerLbl");
            this.u_minsToStaggerLbl.Name = "u_minsToStaggerLbl";
            // 
            // u_mainPanel
            // 
            this.u_mainPanel.Controls.Add(this.u_settingsPanel);
            this.u_mainPanel.Controls.Add(this.u_introLbl);
            resources.ApplyResources(this.u_mainPanel, "u_mainPanel");
            this.u_mainPanel.Name = "u_mainPanel";
            // 
            // u_introLbl
            // 
            this.u_introLbl.AccessibleName = null;
            resources.ApplyResources(this.u_introLbl, "u_introLbl");
            this.u_introLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_introLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_introLbl.MultiLine = true;
            this.u_introLbl.Name = "u_introLbl";
            this.u_introLbl.TruncatedToolTipText = null;
            this.u_introLbl.UnTruncatedToolTipText = null;
            // 
            // setRsDataBindingSource
            // 
            this.setRsDataBindingSource.DataSource = typeof(Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule.SetRSData);
            // 
            // FixedStaggerPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_mainPanel);
            this.Name = "FixedStaggerPage";
            resources.ApplyResources(this, "$this");
            this.u_settingsPanel.ResumeLayout(false);
            this.u_staggerGroup.ResumeLayout(false);
            this.u_staggerGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_minsToStaggerFld)).EndInit();
            this.u_mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_settingsPanel;
        private System.Windows.Forms.GroupBox u_staggerGroup;
        private System.Windows.Forms.Panel u_mainPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_introLbl;
        private System.Windows.Forms.TextBox u_lastSrvrTimeFld;
        private System.Windows.Forms.Label u_lastSrvrTimeLbl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_minsToStaggerFld;
        private System.Windows.Forms.Label u_minsToStaggerLbl;
        private System.Windows.Forms.TextBox u_staggerFrequencyFld;
        private System.Windows.Forms.Label u_rebootFrequencyLbl;
        private System.Windows.Forms.DateTimePicker u_firstSrvrTimeFld;
        private System.Windows.Forms.Label u_rebootTimeLbl;
        private System.Windows.Forms.BindingSource setRsDataBindingSource;
    }
}
