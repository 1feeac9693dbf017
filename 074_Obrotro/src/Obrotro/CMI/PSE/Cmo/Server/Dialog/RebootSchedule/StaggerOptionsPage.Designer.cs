namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    partial class StaggerOptionsPage
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel u_introLbl;
        private System.Windows.Forms.RadioButton u_staggerOverWeekRadio;
        private System.Windows.Forms.RadioButton u_staggerFixedRadio;
        private System.Windows.Forms.BindingSource setRsDataBindingSource;
        private Obrotro.WinFormsControls.Forms.TLabel u_timeSlotsInfoLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_staggerInfoLbl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StaggerOptionsPage));
            this.u_introLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_staggerOverWeekRadio = new System.Windows.Forms.RadioButton();
            this.setRsDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.u_staggerFixedRadio = new System.Windows.Forms.RadioButton();
            this.u_timeSlotsInfoLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_staggerInfoLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // u_introLbl
            // 
            this.u_introLbl.AccessibleName = null;
            this.u_introLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_introLbl, "u_introLbl");
            this.u_introLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_introLbl.MultiLine = true;
            this.u_introLbl.Name = "u_introLbl";
            this.u_introLbl.TruncatedToolTipText = null;
            this.u_introLbl.UnTruncatedToolTipText = null;
            // 
            // u_staggerOverWeekRadio
            // 
            resources.ApplyResources(this.u_staggerOverWeekRadio, "u_staggerOverWeekRadio");
            this.u_staggerOverWeekRadio.Checked = true;
            this.u_staggerOverWeekRadio.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.setRsDataBindingSource, "UseSchedule", true));
            this.u_staggerOverWeekRadio.Name = "u_staggerOverWeekRadio";
            this.u_staggerOverWeekRadio.TabStop = true;
            this.u_staggerOverWeekRadio.UseVisualStyleBackColor = true;
            // 
            // setRsDataBindingSource
            // 
            this.setRsDataBindingSource.DataSource = typeof(SetRSData);
            // 
            // u_staggerFixedRadio
            // 
            resources.ApplyResources(this.u_staggerFixedRadio, "u_staggerFixedRadio");
            this.u_staggerFixedRadio.Name = "u_staggerFixedRadio";
            this.u_staggerFixedRadio.UseVisualStyleBackColor = true;
            this.u_staggerFixedRadio.TabStop = true;
            // 
            // u_timeSlotsInfoLbl
            // 
            this.u_timeSlotsInfoLbl.AccessibleName = null;
            this.u_timeSlotsInfoLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_timeSlotsInfoLbl, "u_timeSlotsInfoLbl");
            this.u_timeSlotsInfoLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_timeSlotsInfoLbl.MultiLine = true;
            this.u_timeSlotsInfoLbl.Name = "u_timeSlotsInfoLbl";
            this.u_timeSlotsInfoLbl.TruncatedToolTipText = null;
            this.u_timeSlotsInfoLbl.UnTruncatedToolTipText = null;
            // 
            // u_staggerInfoLbl
            // 
            this.u_staggerInfoLbl.AccessibleName = null;
            this.u_staggerInfoLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_staggerInfoLbl, "u_staggerInfoLbl");
            this.u_staggerInfoLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_staggerInfoLbl.MultiLine = true;
            this.u_staggerInfoLbl.Name = "u_staggerInfoLbl";
            this.u_staggerInfoLbl.TruncatedToolTipText = null;
            this.u_staggerInfoLbl.UnTruncatedToolTipText = null;
            // 
            // StaggerOptionsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_staggerInfoLbl);
            this.Controls.Add(this.u_timeSlotsInfoLbl);
            this.Controls.Add(this.u_staggerFixedRadio);
            this.Controls.Add(this.u_staggerOverWeekRadio);
            this.Controls.Add(this.u_introLbl);
            this.Name = "StaggerOptionsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.setRsDataBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
