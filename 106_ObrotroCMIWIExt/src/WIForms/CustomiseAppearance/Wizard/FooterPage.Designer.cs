namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    partial class FooterPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FooterPage));
            this.u_footerEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.SuspendLayout();
            // 
            // u_footerEditor
            // 
            this.u_footerEditor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_footerEditor, "u_footerEditor");
            this.u_footerEditor.DisplayAssistiveText = true;
            this.u_footerEditor.Name = "u_footerEditor";
            this.u_footerEditor.OnInfoTextRemoved += new System.EventHandler(this.u_footerEditor_InfoTextRemoved);
            // 
            // FooterPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_footerEditor);
            this.Name = "FooterPage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.ResumeLayout(false);
        }

        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_footerEditor;
    }
}
