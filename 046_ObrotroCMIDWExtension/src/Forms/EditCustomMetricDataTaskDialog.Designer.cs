namespace Obrotro.CMI.DWExtension.Forms
{
    partial class EditCustomMetricDataTaskDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EditCustomMetricDataTaskDialog
            // 
            this.ClientSize = new System.Drawing.Size(507, 376);
            this.Name = "EditCustomMetricDataTaskDialog";
            this.Text = "New Custom Metric Data Task";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditCustomMetricDataTaskDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
