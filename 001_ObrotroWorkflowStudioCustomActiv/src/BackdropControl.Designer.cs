namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    partial class BackdropControl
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
            this.uxLabel = new System.Windows.Forms.Label();
            this.uxTextPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // uxLabel
            // 
            this.uxLabel.AutoSize = true;
            this.uxLabel.BackColor = System.Drawing.Color.Transparent;
            this.uxLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.uxLabel.Location = new System.Drawing.Point(19, 16);
            this.uxLabel.Name = "uxLabel";
            this.uxLabel.Size = new System.Drawing.Size(35, 13);
            this.uxLabel.TabIndex = 0;
            this.uxLabel.Text = global::Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_TEXT_BACKDROPCTRL_LABEL1;
            // 
            // uxTextPanel
            // 
            this.uxTextPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxTextPanel.AutoScroll = true;
            this.uxTextPanel.BackColor = System.Drawing.Color.Transparent;
            this.uxTextPanel.Location = new System.Drawing.Point(0, 50);
            this.uxTextPanel.Name = "uxTextPanel";
            this.uxTextPanel.Size = new System.Drawing.Size(324, 174);
            this.uxTextPanel.TabIndex = 1;
            // 
            // BackdropControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTextPanel);
            this.Controls.Add(this.uxLabel);
            this.Name = "BackdropControl";
            this.Size = new System.Drawing.Size(324, 224);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BackdropControl_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label uxLabel;
        private System.Windows.Forms.Panel uxTextPanel;
    }
}
