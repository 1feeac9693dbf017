namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    partial class CustomiseAppearanceForm50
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomiseAppearanceForm50));
            this.u_overviewBox = new System.Windows.Forms.GroupBox();
            this.u_lowOverview = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.LowOverview();
            this.u_fullOverview = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullOverview();
            this.u_showExample = new System.Windows.Forms.CheckBox();
            this.u_screenCombo = new System.Windows.Forms.ComboBox();
            this.u_screenLabel = new System.Windows.Forms.Label();
            this.u_layoutCombo = new System.Windows.Forms.ComboBox();
            this.u_layoutLabel = new System.Windows.Forms.Label();
            this.u_preLogonFullOverview = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.PreLogonFullOverview();
            this.u_previewBoxOptions = new System.Windows.Forms.GroupBox();
            this.u_appearanceDesc = new System.Windows.Forms.Label();
            this.u_appearance = new System.Windows.Forms.Button();
            this.u_contentDesc = new System.Windows.Forms.Label();
            this.u_layoutDesc = new System.Windows.Forms.Label();
            this.u_content = new System.Windows.Forms.Button();
            this.u_layout = new System.Windows.Forms.Button();
            this.u_bodyPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_overviewBox.SuspendLayout();
            this.u_previewBoxOptions.SuspendLayout();
            this.u_bodyPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_overviewBox
            // 
            this.u_overviewBox.Controls.Add(this.u_lowOverview);
            this.u_overviewBox.Controls.Add(this.u_fullOverview);
            this.u_overviewBox.Controls.Add(this.u_showExample);
            this.u_overviewBox.Controls.Add(this.u_screenCombo);
            this.u_overviewBox.Controls.Add(this.u_screenLabel);
            this.u_overviewBox.Controls.Add(this.u_layoutCombo);
            this.u_overviewBox.Controls.Add(this.u_layoutLabel);
            this.u_overviewBox.Controls.Add(this.u_preLogonFullOverview);
            resources.ApplyResources(this.u_overviewBox, "u_overviewBox");
            this.u_overviewBox.Name = "u_overviewBox";
            this.u_overviewBox.TabStop = false;
            // 
            // u_lowOverview
            // 
            resources.ApplyResources(this.u_lowOverview, "u_lowOverview");
            this.u_lowOverview.Name = "u_lowOverview";
            // 
            // u_fullOverview
            // 
            resources.ApplyResources(this.u_fullOverview, "u_fullOverview");
            this.u_fullOverview.Name = "u_fullOverview";
            // 
            // u_showExample
            // 
            resources.ApplyResources(this.u_showExample, "u_showExample");
            this.u_showExample.Checked = true;
            this.u_showExample.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_showExample.Name = "u_showExample";
            this.u_showExample.UseVisualStyleBackColor = true;
            this.u_showExample.CheckedChanged += new System.EventHandler(this.OverviewDataChanged);
            // 
            // u_screenCombo
            // 
            this.u_screenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_screenCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_screenCombo, "u_screenCombo");
            this.u_screenCombo.Name = "u_screenCombo";
            this.u_screenCombo.SelectedIndexChanged += new System.EventHandler(this.OverviewDataChanged);
            // 
            // u_screenLabel
            // 
            resources.ApplyResources(this.u_screenLabel, "u_screenLabel");
            this.u_screenLabel.Name = "u_screenLabel";
            // 
            // u_layoutCombo
            // 
            this.u_layoutCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_layoutCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_layoutCombo, "u_layoutCombo");
            this.u_layoutCombo.Name = "u_layoutCombo";
            this.u_layoutCombo.SelectedIndexChanged += new System.EventHandler(this.OverviewDataChanged);
            // 
            // u_layoutLabel
            // 
            resources.ApplyResources(this.u_layoutLabel, "u_layoutLabel");
            this.u_layoutLabel.Name = "u_layoutLabel";
            // 
            // u_preLogonFullOverview
            // 
            resources.ApplyResources(this.u_preLogonFullOverview, "u_preLogonFullOverview");
            this.u_preLogonFullOverview.Name = "u_preLogonFullOverview";
            // 
            // u_previewBoxOptions
            // 
            this.u_previewBoxOptions.Controls.Add(this.u_appearanceDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_appearance);
            this.u_previewBoxOptions.Controls.Add(this.u_contentDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_layoutDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_content);
            this.u_previewBoxOptions.Controls.Add(this.u_layout);
            resources.ApplyResources(this.u_previewBoxOptions, "u_previewBoxOptions");
            this.u_previewBoxOptions.Name = "u_previewBoxOptions";
            this.u_previewBoxOptions.TabStop = false;
            // 
            // u_appearanceDesc
            // 
            resources.ApplyResources(this.u_appearanceDesc, "u_appearanceDesc");
            this.u_appearanceDesc.Name = "u_appearanceDesc";
            // 
            // u_appearance
            // 
            resources.ApplyResources(this.u_appearance, "u_appearance");
            this.u_appearance.Name = "u_appearance";
            this.u_appearance.UseVisualStyleBackColor = true;
            this.u_appearance.Click += new System.EventHandler(this.u_appearance_Click);
            // 
            // u_contentDesc
            // 
            resources.ApplyResources(this.u_contentDesc, "u_contentDesc");
            this.u_contentDesc.Name = "u_contentDesc";
            // 
            // u_layoutDesc
            // 
            resources.ApplyResources(this.u_layoutDesc, "u_layoutDesc");
            this.u_layoutDesc.Name = "u_layoutDesc";
            // 
            // u_content
            // 
            resources.ApplyResources(this.u_content, "u_content");
            this.u_content.Name = "u_content";
            this.u_content.UseVisualStyleBackColor = true;
            this.u_content.Click += new System.EventHandler(this.u_content_Click);
            // 
            // u_layout
            // 
            resources.ApplyResources(this.u_layout, "u_layout");
            this.u_layout.Name = "u_layout";
            this.u_layout.UseVisualStyleBackColor = true;
            this.u_layout.Click += new System.EventHandler(this.u_layout_Click);
            //
            // u_bodyPane
            //
            this.u_bodyPane.Controls.Add(u_overviewBox);
            this.u_bodyPane.Controls.Add(u_previewBoxOptions);
            resources.ApplyResources(this.u_bodyPane, "u_bodyPane");
            this.u_bodyPane.Name = "u_bodyPane";
            // 
            // CustomiseAppearanceForm50
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPane);
            u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.customizingUserExperience);
            this.Name = "CustomiseAppearanceForm50";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPane, 0);
            this.u_overviewBox.ResumeLayout(false);
            this.u_overviewBox.PerformLayout();
            this.u_previewBoxOptions.ResumeLayout(false);
            this.u_bodyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox u_overviewBox;
        private System.Windows.Forms.GroupBox u_previewBoxOptions;
        private System.Windows.Forms.Label u_layoutDesc;
        private System.Windows.Forms.Button u_content;
        private System.Windows.Forms.Button u_layout;
        private System.Windows.Forms.Label u_contentDesc;
        private System.Windows.Forms.Label u_appearanceDesc;
        private System.Windows.Forms.Button u_appearance;
        private System.Windows.Forms.Label u_layoutLabel;
        private System.Windows.Forms.ComboBox u_layoutCombo;
        private System.Windows.Forms.ComboBox u_screenCombo;
        private System.Windows.Forms.Label u_screenLabel;
        private System.Windows.Forms.CheckBox u_showExample;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPane;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.FullOverview u_fullOverview;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.LowOverview u_lowOverview;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.PreLogonFullOverview u_preLogonFullOverview;
    }
}
