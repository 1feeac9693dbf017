namespace Obrotro.CMI.WIExt.WIForms.DeleteSiteVersions
{
    partial class DeleteSiteVersionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteSiteVersionsForm));
            this.u_sitesTree = new System.Windows.Forms.TreeView();
            this.u_selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.u_filterLabel = new System.Windows.Forms.Label();
            this.u_filterComboBox = new System.Windows.Forms.ComboBox();
            this.u_singleSiteLabel = new System.Windows.Forms.Label();
            this.u_noneFoundLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();

            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // u_sitesTree
            // 
            this.u_sitesTree.CheckBoxes = true;
            resources.ApplyResources(this.u_sitesTree, "u_sitesTree");
            this.u_sitesTree.Name = "u_sitesTree";
            this.u_sitesTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.u_sitesTree_AfterCheck);
            // 
            // u_selectAllCheckBox
            // 
            resources.ApplyResources(this.u_selectAllCheckBox, "u_selectAllCheckBox");
            this.u_selectAllCheckBox.Name = "u_selectAllCheckBox";
            this.u_selectAllCheckBox.UseVisualStyleBackColor = true;
            this.u_selectAllCheckBox.CheckedChanged += new System.EventHandler(this.u_selectAllCheckBox_CheckedChanged);
            // 
            // u_filterLabel
            // 
            resources.ApplyResources(this.u_filterLabel, "u_filterLabel");
            this.u_filterLabel.Name = "u_filterLabel";
            // 
            // u_filterComboBox
            // 
            this.u_filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_filterComboBox.FormattingEnabled = true;
            this.u_filterComboBox.Items.AddRange(new object[] {
            resources.GetString("u_filterComboBox.Items"),
            resources.GetString("u_filterComboBox.Items1"),
            resources.GetString("u_filterComboBox.Items2"),
            resources.GetString("u_filterComboBox.Items3")});
            resources.ApplyResources(this.u_filterComboBox, "u_filterComboBox");
            this.u_filterComboBox.Name = "u_filterComboBox";
            this.u_filterComboBox.SelectedIndexChanged += new System.EventHandler(this.u_filterComboBox_SelectedIndexChanged);
            // 
            // u_singleSiteLabel
            // 
            resources.ApplyResources(this.u_singleSiteLabel, "u_singleSiteLabel");
            this.u_singleSiteLabel.Name = "u_singleSiteLabel";
            // 
            // u_noneFoundLabel
            // 
            this.u_noneFoundLabel.AccessibleName = null;
            this.u_noneFoundLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_noneFoundLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_noneFoundLabel, "u_noneFoundLabel");
            this.u_noneFoundLabel.MultiLine = true;
            this.u_noneFoundLabel.Name = "u_noneFoundLabel";
            this.u_noneFoundLabel.TruncatedToolTipText = null;
            this.u_noneFoundLabel.UnTruncatedToolTipText = null;
            // 
            // DeleteSiteVersionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_filterLabel);
            this.Controls.Add(this.u_filterComboBox);
            this.Controls.Add(this.u_noneFoundLabel);
            this.Controls.Add(this.u_singleSiteLabel);
            this.Controls.Add(this.u_sitesTree);
            this.Controls.Add(this.u_selectAllCheckBox);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "DeleteSiteVersionsForm";
            this.Controls.SetChildIndex(this.u_selectAllCheckBox, 0);
            this.Controls.SetChildIndex(this.u_sitesTree, 0);
            this.Controls.SetChildIndex(this.u_singleSiteLabel, 0);
            this.Controls.SetChildIndex(this.u_noneFoundLabel, 0);
            this.Controls.SetChildIndex(this.u_filterComboBox, 0);
            this.Controls.SetChildIndex(this.u_filterLabel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView u_sitesTree;
        private System.Windows.Forms.CheckBox u_selectAllCheckBox;
        private System.Windows.Forms.Label u_filterLabel;
        private System.Windows.Forms.ComboBox u_filterComboBox;
        private System.Windows.Forms.Label u_singleSiteLabel;
        private WinFormsControls.Forms.TLabel u_noneFoundLabel;
    }
}
