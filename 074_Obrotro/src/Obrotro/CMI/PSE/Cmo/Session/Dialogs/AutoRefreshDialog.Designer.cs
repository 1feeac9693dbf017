namespace Obrotro.CMI.PSE.Cmo.Session.Dialogs
{
    partial class AutoRefreshDialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoRefreshDialog));
            this.u_serverRefreshCB = new System.Windows.Forms.CheckBox();
            this.u_serverRefreshLbl = new System.Windows.Forms.Label();
            this.u_serverRefreshCombo = new System.Windows.Forms.ComboBox();
            this.u_folderRefreshCombo = new System.Windows.Forms.ComboBox();
            this.u_folderRefreshLbl = new System.Windows.Forms.Label();
            this.u_folderRefreshCB = new System.Windows.Forms.CheckBox();
            this.u_applicationRefreshCombo = new System.Windows.Forms.ComboBox();
            this.u_applicationRefreshLbl = new System.Windows.Forms.Label();
            this.u_applicationRefreshCB = new System.Windows.Forms.CheckBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_instructionLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_serverRefreshCB
            // 
            resources.ApplyResources(this.u_serverRefreshCB, "u_serverRefreshCB");
            this.u_serverRefreshCB.Name = "u_serverRefreshCB";
            this.u_serverRefreshCB.UseVisualStyleBackColor = true;
            // 
            // u_serverRefreshLbl
            // 
            resources.ApplyResources(this.u_serverRefreshLbl, "u_serverRefreshLbl");
            this.u_serverRefreshLbl.Name = "u_serverRefreshLbl";
            // 
            // u_serverRefreshCombo
            // 
            resources.ApplyResources(this.u_serverRefreshCombo, "u_serverRefreshCombo");
            this.u_serverRefreshCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_serverRefreshCombo.FormattingEnabled = true;
            this.u_serverRefreshCombo.Items.AddRange(new object[] {
            resources.GetString("u_serverRefreshCombo.Items"),
            resources.GetString("u_serverRefreshCombo.Items1"),
            resources.GetString("u_serverRefreshCombo.Items2"),
            resources.GetString("u_serverRefreshCombo.Items3")});
            this.u_serverRefreshCombo.Name = "u_serverRefreshCombo";
            // 
            // u_folderRefreshCombo
            // 
            resources.ApplyResources(this.u_folderRefreshCombo, "u_folderRefreshCombo");
            this.u_folderRefreshCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_folderRefreshCombo.FormattingEnabled = true;
            this.u_folderRefreshCombo.Items.AddRange(new object[] {
            resources.GetString("u_folderRefreshCombo.Items"),
            resources.GetString("u_folderRefreshCombo.Items1"),
            resources.GetString("u_folderRefreshCombo.Items2"),
            resources.GetString("u_folderRefreshCombo.Items3")});
            this.u_folderRefreshCombo.Name = "u_folderRefreshCombo";
            // 
            // u_folderRefreshLbl
            // 
            resources.ApplyResources(this.u_folderRefreshLbl, "u_folderRefreshLbl");
            this.u_folderRefreshLbl.Name = "u_folderRefreshLbl";
            // 
            // u_folderRefreshCB
            // 
            resources.ApplyResources(this.u_folderRefreshCB, "u_folderRefreshCB");
            this.u_folderRefreshCB.Name = "u_folderRefreshCB";
            this.u_folderRefreshCB.UseVisualStyleBackColor = true;
            // 
            // u_applicationRefreshCombo
            // 
            resources.ApplyResources(this.u_applicationRefreshCombo, "u_applicationRefreshCombo");
            this.u_applicationRefreshCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_applicationRefreshCombo.FormattingEnabled = true;
            this.u_applicationRefreshCombo.Items.AddRange(new object[] {
            resources.GetString("u_applicationRefreshCombo.Items"),
            resources.GetString("u_applicationRefreshCombo.Items1"),
            resources.GetString("u_applicationRefreshCombo.Items2"),
            resources.GetString("u_applicationRefreshCombo.Items3")});
            this.u_applicationRefreshCombo.Name = "u_applicationRefreshCombo";
            // 
            // u_applicationRefreshLbl
            // 
            resources.ApplyResources(this.u_applicationRefreshLbl, "u_applicationRefreshLbl");
            this.u_applicationRefreshLbl.Name = "u_applicationRefreshLbl";
            // 
            // u_applicationRefreshCB
            // 
            resources.ApplyResources(this.u_applicationRefreshCB, "u_applicationRefreshCB");
            this.u_applicationRefreshCB.Name = "u_applicationRefreshCB";
            this.u_applicationRefreshCB.UseVisualStyleBackColor = true;
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.UseVisualStyleBackColor = true;
            this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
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
            // u_instructionLbl
            // 
            resources.ApplyResources(this.u_instructionLbl, "u_instructionLbl");
            this.u_instructionLbl.Name = "u_instructionLbl";
            this.u_instructionLbl.TabStop = true;
            this.u_instructionLbl.UseCompatibleTextRendering = true;
            // 
            // AutoRefreshDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_applicationRefreshCombo);
            this.Controls.Add(this.u_applicationRefreshLbl);
            this.Controls.Add(this.u_applicationRefreshCB);
            this.Controls.Add(this.u_folderRefreshCombo);
            this.Controls.Add(this.u_folderRefreshLbl);
            this.Controls.Add(this.u_folderRefreshCB);
            this.Controls.Add(this.u_serverRefreshCombo);
            this.Controls.Add(this.u_serverRefreshLbl);
            this.Controls.Add(this.u_serverRefreshCB);
            this.Controls.Add(this.u_instructionLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoRefreshDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel u_instructionLbl;
        private System.Windows.Forms.CheckBox u_serverRefreshCB;
        private System.Windows.Forms.Label u_serverRefreshLbl;
        private System.Windows.Forms.ComboBox u_serverRefreshCombo;
        private System.Windows.Forms.ComboBox u_folderRefreshCombo;
        private System.Windows.Forms.Label u_folderRefreshLbl;
        private System.Windows.Forms.CheckBox u_folderRefreshCB;
        private System.Windows.Forms.ComboBox u_applicationRefreshCombo;
        private System.Windows.Forms.Label u_applicationRefreshLbl;
        private System.Windows.Forms.CheckBox u_applicationRefreshCB;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.PictureBox u_icon;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
    }
}
