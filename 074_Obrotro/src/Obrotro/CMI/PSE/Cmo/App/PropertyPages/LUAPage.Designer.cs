namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class LUAPage
    {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LUAPage));
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.infoLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.luaCB = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // infoLbl
            // 
            this.infoLbl.AccessibleName = null;
            resources.ApplyResources(this.infoLbl, "infoLbl");
            this.infoLbl.BackColor = System.Drawing.SystemColors.Control;
            this.infoLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.infoLbl.MultiLine = true;
            this.infoLbl.Name = "infoLbl";
            this.infoLbl.TruncatedToolTipText = null;
            this.infoLbl.UnTruncatedToolTipText = null;
            // 
            // luaCB
            // 
            resources.ApplyResources(this.luaCB, "luaCB");
            this.luaCB.Name = "luaCB";
            this.luaCB.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.label1, "label1");
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // LUAPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.luaCB);
            this.Controls.Add(this.infoLbl);
            this.Name = "LUAPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
