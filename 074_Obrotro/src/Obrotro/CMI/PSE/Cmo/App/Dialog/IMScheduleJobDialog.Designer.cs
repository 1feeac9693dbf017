namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    using Obrotro.CpsSdk;
    using System.Drawing;
    using System.Windows.Forms;

    internal class IMScheduleJobDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Obrotro.CMI.PSE.Cmo.App.PropertyPages.IMICAScheduleInstallationPage u_page;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;

        public IMScheduleJobDialog()
        {
            this.InitializeComponent();
        }

        public Obrotro.CMI.PSE.Cmo.App.PropertyPages.IMICAScheduleInstallationPage Scheduler
        {
            get
            {
                return this.u_page;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMScheduleJobDialog));
            this.u_page = new Obrotro.CMI.PSE.Cmo.App.PropertyPages.IMICAScheduleInstallationPage();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            base.SuspendLayout();
            this.u_page.DataModel = null;
            this.u_page.IsDirty = false;
            resources.ApplyResources(this.u_page, "u_page");
            this.u_page.Name = "u_page";
            this.u_page.PagePriority = 0;
            this.u_page.PageStepIndent = 1;
            this.u_page.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.u_ok.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            this.u_cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.u_cancel;
            base.Controls.Add(this.u_cancel);
            base.Controls.Add(this.u_ok);
            base.Controls.Add(this.u_page);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IMScheduleJobDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            base.ResumeLayout(false);
        }
    }
}
