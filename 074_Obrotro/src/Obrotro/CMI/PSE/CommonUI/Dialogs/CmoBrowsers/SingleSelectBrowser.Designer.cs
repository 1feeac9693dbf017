using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    partial class SingleSelectBrowser
    {
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleSelectBrowser));
            this.cmoSingleSelectControl = new Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmoSingleSelectControl
            // 
            resources.ApplyResources(this.cmoSingleSelectControl, "cmoSingleSelectControl");
            this.cmoSingleSelectControl.ApplyFiltersToFolderCmos = false;
            this.cmoSingleSelectControl.Name = "cmoSingleSelectControl";
            this.cmoSingleSelectControl.ShowFlatCmoList = false;
            this.cmoSingleSelectControl.SelectedNodeChanged += new System.EventHandler(this.cmoSingleSelectControl_SelectedNodeChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SingleSelectBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cmoSingleSelectControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingleSelectBrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SingleSelectBrowser_KeyPress);
            this.ResumeLayout(false);

        }

        #endregion

        #region Data Members

        private Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl cmoSingleSelectControl;
        private Button okButton;
        private Button cancelButton;
        private IContainer components;

        #endregion
    }
}
