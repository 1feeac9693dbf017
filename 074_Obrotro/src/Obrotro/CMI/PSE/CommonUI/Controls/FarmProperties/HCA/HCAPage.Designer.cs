namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.HCA
{
    partial class HCAPage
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
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HCAPage));
            this.u_hcaServerPanel = new System.Windows.Forms.Panel();
            this.u_runTests = new System.Windows.Forms.CheckBox();
            this.u_testServerLinkLabel = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.u_testFarmLinkLabel = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.u_buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_copyFromFarm = new System.Windows.Forms.Button();
            this.u_new = new System.Windows.Forms.Button();
            this.u_modify = new System.Windows.Forms.Button();
            this.u_delete = new System.Windows.Forms.Button();
            this.u_testList = new System.Windows.Forms.ListView();
            this.u_testNameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_intervalColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_thresholdColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_timeoutColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_fileNameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_recoveryActionColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_descriptionColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.u_hcaServerPanel.SuspendLayout();
            this.u_buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_hcaServerPanel
            // 
            this.u_hcaServerPanel.Controls.Add(this.u_runTests);
            this.u_hcaServerPanel.Controls.Add(this.u_testServerLinkLabel);
            this.u_hcaServerPanel.Controls.Add(this.u_testFarmLinkLabel);
            this.u_hcaServerPanel.Controls.Add(this.u_buttonPanel);
            this.u_hcaServerPanel.Controls.Add(this.u_testList);
            resources.ApplyResources(this.u_hcaServerPanel, "u_hcaServerPanel");
            this.u_hcaServerPanel.Name = "u_hcaServerPanel";
            // 
            // u_runTests
            // 
            this.u_runTests.Checked = true;
            this.u_runTests.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_runTests, "u_runTests");
            this.u_runTests.Name = "u_runTests";
            // 
            // u_testServerLinkLabel
            // 
            resources.ApplyResources(this.u_testServerLinkLabel, "u_testServerLinkLabel");
            this.u_testServerLinkLabel.MaximumSize = new System.Drawing.Size(462, 26);
            this.u_testServerLinkLabel.Name = "u_testServerLinkLabel";
            this.u_testServerLinkLabel.TabStop = true;
            this.u_testServerLinkLabel.UseCompatibleTextRendering = true;
            // 
            // u_testFarmLinkLabel
            // 
            resources.ApplyResources(this.u_testFarmLinkLabel, "u_testFarmLinkLabel");
            this.u_testFarmLinkLabel.MaximumSize = new System.Drawing.Size(462, 26);
            this.u_testFarmLinkLabel.Name = "u_testFarmLinkLabel";
            this.u_testFarmLinkLabel.TabStop = true;
            this.u_testFarmLinkLabel.UseCompatibleTextRendering = true;
            // 
            // u_buttonPanel
            // 
            resources.ApplyResources(this.u_buttonPanel, "u_buttonPanel");
            this.u_buttonPanel.Controls.Add(this.u_copyFromFarm);
            this.u_buttonPanel.Controls.Add(this.u_new);
            this.u_buttonPanel.Controls.Add(this.u_modify);
            this.u_buttonPanel.Controls.Add(this.u_delete);
            this.u_buttonPanel.Name = "u_buttonPanel";
            // 
            // u_copyFromFarm
            // 
            resources.ApplyResources(this.u_copyFromFarm, "u_copyFromFarm");
            this.u_copyFromFarm.Name = "u_copyFromFarm";
            this.u_copyFromFarm.Click += new System.EventHandler(this.u_CopyFromFarm_Click);
            // 
            // u_new
            // 
            resources.ApplyResources(this.u_new, "u_new");
            this.u_new.Name = "u_new";
            this.u_new.Click += new System.EventHandler(this.u_New_Click);
            // 
            // u_modify
            // 
            resources.ApplyResources(this.u_modify, "u_modify");
            this.u_modify.Name = "u_modify";
            this.u_modify.Click += new System.EventHandler(this.u_Modify_Click);
            // 
            // u_delete
            // 
            resources.ApplyResources(this.u_delete, "u_delete");
            this.u_delete.Name = "u_delete";
            this.u_delete.Click += new System.EventHandler(this.u_Delete_Click);
            // 
            // u_testList
            // 
            resources.ApplyResources(this.u_testList, "u_testList");
            this.u_testList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_testNameColumn,
            this.u_intervalColumn,
            this.u_thresholdColumn,
            this.u_timeoutColumn,
            this.u_fileNameColumn,
            this.u_recoveryActionColumn,
            this.u_descriptionColumn});
            this.u_testList.FullRowSelect = true;
            this.u_testList.HideSelection = false;
            this.u_testList.Name = "u_testList";
            this.u_testList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_testList.UseCompatibleStateImageBehavior = false;
            this.u_testList.View = System.Windows.Forms.View.Details;
            this.u_testList.DoubleClick += new System.EventHandler(this.u_testList_DoubleClick);
            this.u_testList.SelectedIndexChanged += new System.EventHandler(this.u_TestList_SelectedIndexChanged);
            // 
            // u_testNameColumn
            // 
            resources.ApplyResources(this.u_testNameColumn, "u_testNameColumn");
            // 
            // u_intervalColumn
            // 
            resources.ApplyResources(this.u_intervalColumn, "u_intervalColumn");
            // 
            // u_thresholdColumn
            // 
            resources.ApplyResources(this.u_thresholdColumn, "u_thresholdColumn");
            // 
            // u_timeoutColumn
            // 
            resources.ApplyResources(this.u_timeoutColumn, "u_timeoutColumn");
            // 
            // u_fileNameColumn
            // 
            resources.ApplyResources(this.u_fileNameColumn, "u_fileNameColumn");
            // 
            // u_recoveryActionColumn
            // 
            resources.ApplyResources(this.u_recoveryActionColumn, "u_recoveryActionColumn");
            // 
            // u_descriptionColumn
            // 
            resources.ApplyResources(this.u_descriptionColumn, "u_descriptionColumn");
            // 
            // u_strings
            // 
            this.u_strings["HcaAllowServerOverride"] = resources.GetString("HcaAllowServerOverride");
            this.u_strings["HcaTest_Edit_Test"] = resources.GetString("HcaTest_Edit_Test");
            this.u_strings["HcaDeleteTestWarning"] = resources.GetString("HcaDeleteTestWarning");
            // 
            // HCAPage
            // 
            this.Controls.Add(this.u_hcaServerPanel);
            this.Name = "HCAPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.u_hcaServerPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.u_hcaServerPanel.ResumeLayout(false);
            this.u_hcaServerPanel.PerformLayout();
            this.u_buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_hcaServerPanel;
        private System.Windows.Forms.FlowLayoutPanel u_buttonPanel;
        private System.Windows.Forms.Button u_copyFromFarm;
        private System.Windows.Forms.Button u_new;
        private System.Windows.Forms.Button u_modify;
        private System.Windows.Forms.Button u_delete;
        private System.Windows.Forms.ListView u_testList;
        private System.Windows.Forms.ColumnHeader u_testNameColumn;
        private System.Windows.Forms.ColumnHeader u_intervalColumn;
        private System.Windows.Forms.ColumnHeader u_thresholdColumn;
        private System.Windows.Forms.ColumnHeader u_timeoutColumn;
        private System.Windows.Forms.ColumnHeader u_fileNameColumn;
        private System.Windows.Forms.ColumnHeader u_recoveryActionColumn;
        private System.Windows.Forms.ColumnHeader u_descriptionColumn;
        private System.Windows.Forms.CheckBox u_runTests;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel u_testFarmLinkLabel;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel u_testServerLinkLabel;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
    }
}
