namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    partial class AppLoadEvaluatorDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppLoadEvaluatorDialog));
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.u_serversList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.u_editButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.label1, "label1");
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // u_serversList
            // 
            resources.ApplyResources(this.u_serversList, "u_serversList");
            this.u_serversList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.u_serversList.FullRowSelect = true;
            this.u_serversList.Name = "u_serversList";
            this.u_serversList.UseCompatibleStateImageBehavior = false;
            this.u_serversList.View = System.Windows.Forms.View.Details;
            this.u_serversList.DoubleClick += new System.EventHandler(this.u_serversList_DoubleClick);
            this.u_serversList.SelectedIndexChanged += new System.EventHandler(this.u_serversList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // u_editButton
            // 
            resources.ApplyResources(this.u_editButton, "u_editButton");
            this.u_editButton.Name = "u_editButton";
            this.u_editButton.UseVisualStyleBackColor = true;
            this.u_editButton.Click += new System.EventHandler(this.u_editButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // u_strings
            // 
            this.u_strings["LoadManageAppTitleFormat"] = resources.GetString("LoadManageAppTitleFormat");
            // 
            // AppLoadEvaluatorDialog
            // 
            this.AcceptButton = this.u_editButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_editButton);
            this.Controls.Add(this.u_serversList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppLoadEvaluatorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView u_serversList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button u_editButton;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.Button button1;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
    }
}
