namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    partial class WebSessions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSessions));
            this.u_TimeoutAssistiveText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_TimeoutLabel = new System.Windows.Forms.Label();
            this.u_TimeoutDuration = new Obrotro.CMI.WIExt.Forms.Controls.DurationPicker();
            this.SuspendLayout();
            // 
            // u_TimeoutAssistiveText
            // 
            this.u_TimeoutAssistiveText.AccessibleName = null;
            this.u_TimeoutAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_TimeoutAssistiveText, "u_TimeoutAssistiveText");
            this.u_TimeoutAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_TimeoutAssistiveText.MultiLine = true;
            this.u_TimeoutAssistiveText.Name = "u_TimeoutAssistiveText";
            this.u_TimeoutAssistiveText.TruncatedToolTipText = null;
            this.u_TimeoutAssistiveText.UnTruncatedToolTipText = null;
            // 
            // u_TimeoutLabel
            // 
            resources.ApplyResources(this.u_TimeoutLabel, "u_TimeoutLabel");
            this.u_TimeoutLabel.Name = "u_TimeoutLabel";
            // 
            // u_TimeoutDuration
            // 
            this.u_TimeoutDuration.CtxAccessibilityName = "";
            this.u_TimeoutDuration.CurrentUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_TimeoutDuration.Duration = 0;
            this.u_TimeoutDuration.GreatestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Days;
            resources.ApplyResources(this.u_TimeoutDuration, "u_TimeoutDuration");
            this.u_TimeoutDuration.Maximum = 31449600;
            this.u_TimeoutDuration.Minimum = 0;
            this.u_TimeoutDuration.Name = "u_TimeoutDuration";
            this.u_TimeoutDuration.SmallestUnit = Obrotro.CMI.WIExt.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_TimeoutDuration.DataChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_TimeoutDuration);
            this.Controls.Add(this.u_TimeoutLabel);
            this.Controls.Add(this.u_TimeoutAssistiveText);
            this.Name = "WebSessions";
            this.ResumeLayout(false);

        }

        #endregion

        private Obrotro.WinFormsControls.Forms.TLabel u_TimeoutAssistiveText;
        private System.Windows.Forms.Label u_TimeoutLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.DurationPicker u_TimeoutDuration;
    }
}
