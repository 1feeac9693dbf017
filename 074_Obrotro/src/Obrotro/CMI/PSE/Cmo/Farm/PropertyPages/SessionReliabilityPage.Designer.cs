namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    partial class SessionReliabilityPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionReliabilityPage));
            this.u_keepSessionsActive = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_portNumber = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_lblKeepSessionActive = new System.Windows.Forms.Label();
            this.u_lblPortNumber = new System.Windows.Forms.Label();
            this.u_cbViewSessions = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_infoIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_keepSessionsActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_portNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_keepSessionsActive
            // 
            resources.ApplyResources(this.u_keepSessionsActive, "u_keepSessionsActive");
            this.u_keepSessionsActive.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.u_keepSessionsActive.Name = "u_keepSessionsActive";
            this.u_keepSessionsActive.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // u_portNumber
            // 
            resources.ApplyResources(this.u_portNumber, "u_portNumber");
            this.u_portNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.u_portNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_portNumber.Name = "u_portNumber";
            this.u_portNumber.Value = new decimal(new int[] {
            2598,
            0,
            0,
            0});
            // 
            // u_lblKeepSessionActive
            // 
            resources.ApplyResources(this.u_lblKeepSessionActive, "u_lblKeepSessionActive");
            this.u_lblKeepSessionActive.Name = "u_lblKeepSessionActive";
            // 
            // u_lblPortNumber
            // 
            resources.ApplyResources(this.u_lblPortNumber, "u_lblPortNumber");
            this.u_lblPortNumber.Name = "u_lblPortNumber";
            // 
            // u_cbViewSessions
            // 
            resources.ApplyResources(this.u_cbViewSessions, "u_cbViewSessions");
            this.u_cbViewSessions.Name = "u_cbViewSessions";
            this.u_cbViewSessions.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // u_infoIcon
            // 
            resources.ApplyResources(this.u_infoIcon, "u_infoIcon");
            this.u_infoIcon.Name = "u_infoIcon";
            this.u_infoIcon.TabStop = false;
            // 
            // SessionReliabilityPage
            // 
            this.Controls.Add(this.u_keepSessionsActive);
            this.Controls.Add(this.u_portNumber);
            this.Controls.Add(this.u_lblKeepSessionActive);
            this.Controls.Add(this.u_infoIcon);
            this.Controls.Add(this.u_lblPortNumber);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_cbViewSessions);
            this.Name = "SessionReliabilityPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_keepSessionsActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_portNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_infoIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Obrotro.CMI.PSE.Core.Classes.UIController.UIController m_uiController;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.PictureBox u_infoIcon;
        private System.Windows.Forms.Label u_lblKeepSessionActive;
        private System.Windows.Forms.Label u_lblPortNumber;
        private System.Windows.Forms.CheckBox u_cbViewSessions;         // "Use session reliability" checkbox.
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_keepSessionsActive;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_portNumber;

    }
}
