namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class TabSettingsPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabSettingsPage));
            this.u_descriptionPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_radioPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_singleRB = new System.Windows.Forms.RadioButton();
            this.u_multiRB = new System.Windows.Forms.RadioButton();
            this.u_detailsPanel = new System.Windows.Forms.Panel();
            this.u_aerudManagedList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_descriptionPanel.SuspendLayout();
            this.u_radioPanel.SuspendLayout();
            this.u_detailsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_descriptionPanel
            // 
            resources.ApplyResources(this.u_descriptionPanel, "u_descriptionPanel");
            this.u_descriptionPanel.Controls.Add(this.tLabel1);
            this.u_descriptionPanel.Name = "u_descriptionPanel";
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.MultiLine = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            // 
            // u_radioPanel
            // 
            resources.ApplyResources(this.u_radioPanel, "u_radioPanel");
            this.u_radioPanel.Controls.Add(this.u_singleRB);
            this.u_radioPanel.Controls.Add(this.u_multiRB);
            this.u_radioPanel.Name = "u_radioPanel";
            // 
            // u_singleRB
            // 
            resources.ApplyResources(this.u_singleRB, "u_singleRB");
            this.u_radioPanel.SetFlowBreak(this.u_singleRB, true);
            this.u_singleRB.Name = "u_singleRB";
            this.u_singleRB.TabStop = true;
            this.u_singleRB.UseVisualStyleBackColor = true;
            this.u_singleRB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_multiRB
            // 
            resources.ApplyResources(this.u_multiRB, "u_multiRB");
            this.u_radioPanel.SetFlowBreak(this.u_multiRB, true);
            this.u_multiRB.Name = "u_multiRB";
            this.u_multiRB.TabStop = true;
            this.u_multiRB.UseVisualStyleBackColor = true;
            this.u_multiRB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_detailsPanel
            // 
            this.u_detailsPanel.Controls.Add(this.u_aerudManagedList);
            resources.ApplyResources(this.u_detailsPanel, "u_detailsPanel");
            this.u_detailsPanel.Name = "u_detailsPanel";
            // 
            // u_aerudManagedList
            // 
            resources.ApplyResources(this.u_aerudManagedList, "u_aerudManagedList");
            this.u_aerudManagedList.Name = "u_aerudManagedList";
            this.u_aerudManagedList.ShowAddEditRemove = false;
            this.u_aerudManagedList.ShowUpDown = true;
            this.u_aerudManagedList.MoveDown += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.TabOrderChanged);
            this.u_aerudManagedList.MoveUp += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.TabOrderChanged);
            // 
            // TabSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_detailsPanel);
            this.Controls.Add(this.u_radioPanel);
            this.Controls.Add(this.u_descriptionPanel);
            this.Name = "TabSettingsPage";
            this.u_descriptionPanel.ResumeLayout(false);
            this.u_radioPanel.ResumeLayout(false);
            this.u_radioPanel.PerformLayout();
            this.u_detailsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_descriptionPanel;
        private System.Windows.Forms.FlowLayoutPanel u_radioPanel;
        private System.Windows.Forms.RadioButton u_singleRB;
        private System.Windows.Forms.RadioButton u_multiRB;

        private System.Windows.Forms.Panel u_detailsPanel;
        private Forms.Controls.ManagedList.AERUDManagedListView u_aerudManagedList;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
    }
}
