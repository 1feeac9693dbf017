/*
 * Asks for a new folder name and whether to copy permissions, and writes both into a
 * CreateFolderModel only when the user confirms with OK. The OK button follows whether the trimmed
 * name is non-empty. Enter and Escape map to OK and Cancel through AcceptButton and CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.CommonUI.Tasks.Folders
{
   /// <summary>
   /// Special dialog class for creating folders.  We cannot use InputBox as is because we
   /// must track an additional checkbox state for copying privileges.
   /// </summary>
   internal class CreateFolderDialog : Form, IDialogView
   {
      private CreateFolderModel m_model;

      public CreateFolderDialog()
      {
         InitializeComponent();

         ButtonHandler.HookAllButtons(this);
      }

      public CreateFolderDialog(CreateFolderModel model)
         : this()
      {
         // Display writes into this model on OK, so the dialog must be created through this
         // constructor before Display is used.
         m_model = model;
      }

      public DialogResult Display(IWin32Window parent)
      {
         DialogResult result = ShowDialog(parent);
         
         // Cancel, or closing the window, leaves the model untouched.
         if(result == DialogResult.OK)
         {
            // Trimmed, so "  Reports " is stored as "Reports".
            m_model.FolderName = folderBox.Text.Trim();
            m_model.CopyPermissions = copyPrivs.Checked;
         }

         return result;
      }

      private void folderBox_TextChanged(object sender, System.EventArgs e)
      {
         // Whitespace-only text counts as empty and keeps OK disabled.
         okButton.Enabled = folderBox.Text.Trim().Length > 0;
      }

      #region " Windows Form Designer generated code "

      private IContainer components;
      private Label label1;
      private TextBox folderBox;
      private CheckBox copyPrivs;
      private Button okButton;
      private Button cancelButton;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateFolderDialog));
         this.label1 = new Label();
         this.folderBox = new TextBox();
         this.copyPrivs = new CheckBox();
         this.okButton = new Button();
         this.cancelButton = new Button();
         this.SuspendLayout();
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // folderBox
         // 
         resources.ApplyResources(this.folderBox, "folderBox");
         this.folderBox.Name = "folderBox";
         this.folderBox.TextChanged += new System.EventHandler(this.folderBox_TextChanged);
         // 
         // copyPrivs
         // 
         resources.ApplyResources(this.copyPrivs, "copyPrivs");
         this.copyPrivs.Name = "copyPrivs";
         this.copyPrivs.UseVisualStyleBackColor = true;
         // 
         // okButton
         // 
         resources.ApplyResources(this.okButton, "okButton");
         this.okButton.DialogResult = DialogResult.OK;
         this.okButton.Name = "okButton";
         this.okButton.UseVisualStyleBackColor = true;
         // 
         // cancelButton
         // 
         resources.ApplyResources(this.cancelButton, "cancelButton");
         this.cancelButton.DialogResult = DialogResult.Cancel;
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.UseVisualStyleBackColor = true;
         // 
         // CreateFolderDialog
         // 
         this.AcceptButton = this.okButton;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.cancelButton;
         this.Controls.Add(this.cancelButton);
         this.Controls.Add(this.okButton);
         this.Controls.Add(this.copyPrivs);
         this.Controls.Add(this.folderBox);
         this.Controls.Add(this.label1);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "CreateFolderDialog";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.SizeGripStyle = SizeGripStyle.Hide;
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
   }

   /// <summary>
   /// Holds the dialog's result; its values are only set once Display has returned OK.
   /// </summary>
   internal class CreateFolderModel
   {
      private string name;
      private bool copy;

      public string FolderName
      {
         get { return name; }
         set { name = value; }
      }

      public bool CopyPermissions
      {
         get { return copy; }
         set { copy = value; }
      }
   }
}
