namespace Obrotro.CMI.PSE.Cmo.App.UserControls
{
    partial class ReadOnlyPropertyGrid
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadOnlyPropertyGrid));
            this.ctxPropertyGrid = new Obrotro.WinFormsControls.PropertyGrid.CtxPropertyGrid();
            this.SuspendLayout();
            // 
            // ctxPropertyGrid
            // 
            resources.ApplyResources(this.ctxPropertyGrid, "ctxPropertyGrid");
            this.ctxPropertyGrid.Name = "ctxPropertyGrid";
            this.ctxPropertyGrid.ReadOnly = true;
            this.ctxPropertyGrid.ViewForeColor = System.Drawing.Color.FromArgb(1, 1, 1);
            // 
            // ReadOnlyPropertyGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ctxPropertyGrid);
            this.ForeColor = System.Drawing.Color.FromArgb(1, 1, 1);
            this.Name = "ReadOnlyPropertyGrid";
            this.ResumeLayout(false);
        }

        private Obrotro.WinFormsControls.PropertyGrid.CtxPropertyGrid ctxPropertyGrid;
    }
}
