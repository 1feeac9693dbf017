namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    partial class FooterPage50
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FooterPage50));
            this.u_footerEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.u_miniOverview1 = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();
            // 
            // u_footerEditor
            // 
            resources.ApplyResources(this.u_footerEditor, "u_footerEditor");
            this.u_footerEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_footerEditor.DisplayAssistiveText = true;
            this.u_footerEditor.Name = "u_footerEditor";
            this.u_footerEditor.OnInfoTextRemoved += new System.EventHandler(this.u_footerEditor_InfoTextRemoved);
            // 
            // u_miniOverview1
            // 
            resources.ApplyResources(this.u_miniOverview1, "u_miniOverview1");
            this.u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            this.u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_miniOverview1.HighlightFooter = false;
            this.u_miniOverview1.HighlightHeader = false;
            this.u_miniOverview1.Name = "u_miniOverview1";
            // 
            // FooterPage50
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_miniOverview1);
            this.Controls.Add(this.u_footerEditor);
            this.Name = "FooterPage50";
            this.ResumeLayout(false);
        }

        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_footerEditor;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview u_miniOverview1;
    }
}
