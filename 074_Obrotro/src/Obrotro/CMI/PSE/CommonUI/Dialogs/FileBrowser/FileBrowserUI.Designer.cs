namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    partial class FileBrowserUI
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileBrowserUI));
            this.u_lookInLabel = new System.Windows.Forms.Label();
            this.u_contentsBox = new System.Windows.Forms.ListBox();
            this.u_fileNameField = new System.Windows.Forms.TextBox();
            this.u_fileNameLabel = new System.Windows.Forms.Label();
            this.u_fileTypeLabel = new System.Windows.Forms.Label();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_navigationBar = new System.Windows.Forms.ToolBar();
            this.u_upButton = new System.Windows.Forms.ToolBarButton();
            this.u_imageList = new System.Windows.Forms.ImageList(this.components);
            this.u_fileTypeField = new System.Windows.Forms.ComboBox();
            this.u_lookInBox = new Obrotro.WinFormsControls.Forms.ImageComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_lookInLabel
            // 
            resources.ApplyResources(this.u_lookInLabel, "u_lookInLabel");
            this.u_lookInLabel.Name = "u_lookInLabel";
            // 
            // u_contentsBox
            // 
            resources.ApplyResources(this.u_contentsBox, "u_contentsBox");
            this.u_contentsBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.u_contentsBox.FormattingEnabled = true;
            this.u_contentsBox.Name = "u_contentsBox";
            this.u_contentsBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.u_ContentsBox_DrawItem);
            this.u_contentsBox.DoubleClick += new System.EventHandler(this.u_contentsBox_DoubleClick);
            this.u_contentsBox.SelectedIndexChanged += new System.EventHandler(this.u_ContentsBox_SelectedIndexChanged);
            this.u_contentsBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.u_contentsBox_KeyPress);
            // 
            // u_fileNameField
            // 
            resources.ApplyResources(this.u_fileNameField, "u_fileNameField");
            this.u_fileNameField.Name = "u_fileNameField";
            this.u_fileNameField.TextChanged += new System.EventHandler(this.u_FileNameField_TextChanged);
            // 
            // u_fileNameLabel
            // 
            resources.ApplyResources(this.u_fileNameLabel, "u_fileNameLabel");
            this.u_fileNameLabel.Name = "u_fileNameLabel";
            // 
            // u_fileTypeLabel
            // 
            resources.ApplyResources(this.u_fileTypeLabel, "u_fileTypeLabel");
            this.u_fileTypeLabel.Name = "u_fileTypeLabel";
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_navigationBar
            // 
            resources.ApplyResources(this.u_navigationBar, "u_navigationBar");
            this.u_navigationBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.u_upButton});
            this.u_navigationBar.Divider = false;
            this.u_navigationBar.ImageList = this.u_imageList;
            this.u_navigationBar.Name = "u_navigationBar";
            this.u_navigationBar.TabStop = true;
            this.u_navigationBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.u_navigationBar_ButtonClick);
            // 
            // u_upButton
            // 
            resources.ApplyResources(this.u_upButton, "u_upButton");
            this.u_upButton.Name = "u_upButton";
            // 
            // u_imageList
            // 
            this.u_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.u_imageList, "u_imageList");
            this.u_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // u_fileTypeField
            // 
            resources.ApplyResources(this.u_fileTypeField, "u_fileTypeField");
            this.u_fileTypeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_fileTypeField.FormattingEnabled = true;
            this.u_fileTypeField.Items.AddRange(new object[] {
            resources.GetString("u_fileTypeField.Items"),
            resources.GetString("u_fileTypeField.Items1")});
            this.u_fileTypeField.Name = "u_fileTypeField";
            this.u_fileTypeField.SelectedIndexChanged += new System.EventHandler(this.u_fileTypeField_SelectedIndexChanged);
            // 
            // u_lookInBox
            // 
            resources.ApplyResources(this.u_lookInBox, "u_lookInBox");
            this.u_lookInBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.u_lookInBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_lookInBox.FormattingEnabled = true;
            this.u_lookInBox.ImageList = this.u_imageList;
            this.u_lookInBox.Indent = 10;
            this.u_lookInBox.Name = "u_lookInBox";
            this.u_lookInBox.SelectedIndexChanged += new System.EventHandler(this.u_lookInBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.u_fileNameField);
            this.panel1.Controls.Add(this.u_fileTypeField);
            this.panel1.Controls.Add(this.u_fileTypeLabel);
            this.panel1.Controls.Add(this.u_fileNameLabel);
            this.panel1.Name = "panel1";
            // 
            // u_strings
            // 
            this.u_strings["BrowseForFiles"] = resources.GetString("BrowseForFiles");
            this.u_strings["FileName"] = resources.GetString("FileName");
            this.u_strings["BrowseForFolder"] = resources.GetString("BrowseForFolder");
            this.u_strings["FolderName"] = resources.GetString("FolderName");
            // 
            // FileBrowserUI
            // 
            this.AcceptButton = this.u_okButton;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.CausesValidation = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.u_lookInBox);
            this.Controls.Add(this.u_navigationBar);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_contentsBox);
            this.Controls.Add(this.u_lookInLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileBrowserUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FileBrowserUI_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolBar u_navigationBar;
        private System.Windows.Forms.ImageList u_imageList;
        private System.Windows.Forms.ListBox u_contentsBox;
        private System.Windows.Forms.TextBox u_fileNameField;
        private System.Windows.Forms.Label u_fileNameLabel;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.ToolBarButton u_upButton;
        private System.Windows.Forms.Label u_lookInLabel;
        private System.Windows.Forms.Label u_fileTypeLabel;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.ComboBox u_fileTypeField;
        private Obrotro.WinFormsControls.Forms.ImageComboBox u_lookInBox;
        private System.Windows.Forms.Panel panel1;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
    }
}
