namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class OverallPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverallPage));
            this.u_screenLabel = new System.Windows.Forms.Label();
            this.u_screenCombo = new System.Windows.Forms.ComboBox();
            this.u_customScreen = new System.Windows.Forms.CheckBox();
            this.u_flowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_screenPane = new System.Windows.Forms.Panel();
            this.u_descGroupBox = new System.Windows.Forms.GroupBox();
            this.u_screenDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_flowPane.SuspendLayout();
            this.u_screenPane.SuspendLayout();
            this.u_descGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_screenLabel
            // 
            resources.ApplyResources(this.u_screenLabel, "u_screenLabel");
            this.u_screenLabel.Name = "u_screenLabel";
            // 
            // u_screenCombo
            // 
            resources.ApplyResources(this.u_screenCombo, "u_screenCombo");
            this.u_screenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_screenCombo.Name = "u_screenCombo";
            this.u_screenCombo.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_customScreen
            // 
            resources.ApplyResources(this.u_customScreen, "u_customScreen");
            this.u_customScreen.Name = "u_customScreen";
            this.u_customScreen.UseVisualStyleBackColor = true;
            this.u_customScreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_flowPane
            // 
            resources.ApplyResources(this.u_flowPane, "u_flowPane");
            this.u_flowPane.Controls.Add(this.u_screenPane);
            this.u_flowPane.Controls.Add(this.u_descGroupBox);
            this.u_flowPane.Controls.Add(this.u_customScreen);
            this.u_flowPane.Name = "u_flowPane";
            // 
            // u_screenPane
            // 
            this.u_screenPane.Controls.Add(this.u_screenCombo);
            this.u_screenPane.Controls.Add(this.u_screenLabel);
            resources.ApplyResources(this.u_screenPane, "u_screenPane");
            this.u_screenPane.Name = "u_screenPane";
            // 
            // u_descGroupBox
            // 
            resources.ApplyResources(this.u_descGroupBox, "u_descGroupBox");
            this.u_descGroupBox.Controls.Add(this.u_screenDesc);
            this.u_descGroupBox.Name = "u_descGroupBox";
            this.u_descGroupBox.TabStop = false;
            // 
            // u_screenDesc
            // 
            this.u_screenDesc.AccessibleName = null;
            this.u_screenDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_screenDesc, "u_screenDesc");
            this.u_screenDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_screenDesc.MultiLine = true;
            this.u_screenDesc.Name = "u_screenDesc";
            this.u_screenDesc.TruncatedToolTipText = null;
            this.u_screenDesc.UnTruncatedToolTipText = null;
            // 
            // OverallPage
            // 
            this.Controls.Add(this.u_flowPane);
            this.Name = "OverallPage";
            resources.ApplyResources(this, "$this");
            this.u_flowPane.ResumeLayout(false);
            this.u_flowPane.PerformLayout();
            this.u_screenPane.ResumeLayout(false);
            this.u_descGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label u_screenLabel;
        private System.Windows.Forms.ComboBox u_screenCombo;
        private System.Windows.Forms.CheckBox u_customScreen;
        private System.Windows.Forms.FlowLayoutPanel u_flowPane;
        private System.Windows.Forms.Panel u_screenPane;
        private Obrotro.WinFormsControls.Forms.TLabel u_screenDesc;
        private System.Windows.Forms.GroupBox u_descGroupBox;

    }
}
