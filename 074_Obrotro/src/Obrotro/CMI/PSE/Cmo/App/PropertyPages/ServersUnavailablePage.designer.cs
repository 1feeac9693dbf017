namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class ServersUnavailablePage
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersUnavailablePage));
            this.tLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tLabel2
            // 
            this.tLabel2.AccessibleName = null;
            resources.ApplyResources(this.tLabel2, "tLabel2");
            this.tLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel2.MultiLine = true;
            this.tLabel2.Name = "tLabel2";
            this.tLabel2.TruncatedToolTipText = null;
            this.tLabel2.UnTruncatedToolTipText = null;
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel1.MultiLine = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // ServersUnavailablePage
            // 
            this.Controls.Add(this.tLabel2);
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "ServersUnavailablePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
