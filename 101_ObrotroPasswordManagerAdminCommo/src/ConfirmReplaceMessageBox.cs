/*
 * Shows a modal conflict dialog and returns the user's choice as a DialogAction. Show sets the
 * title and message, stores the icon and moves focus, either to No or, when a screen reader is on,
 * to the message label. It then resets the result to Cancel and opens the dialog modally. Each
 * button's Click handler overwrites the result before the dialog closes. OnPaint draws the stored
 * icon at 32x32 where panel1 sits, so panel1 serves only as a position marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Obrotro.PasswordManager.Admin.CommonControls.Helpers;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    /// <summary>
    /// This dialog provides many buttons when there is a conflict with items
    /// in a list.
    /// </summary>
    public class ConfirmReplaceMessageBox : Form
    {
        private Button buttonYes;
        private DialogAction dialogAction;

        private System.ComponentModel.IContainer components;
        private Button buttonYesToAll;
        private Button buttonNo;
        private Button buttonCancel;
        private Panel panel1;
        private Label labelMainDescription;
        private Label labelReplace;
        /// <summary>
        /// Defaults to the question icon, and each Show call replaces it before the dialog is
        /// displayed.
        /// </summary>
        private Icon icon = SystemIcons.Question;

        public ConfirmReplaceMessageBox()
        {
            InitializeComponent();
            
            WindowsControlHelper.UpdateLabelForAccessibility(this, labelMainDescription);
            WindowsControlHelper.UpdateLabelForAccessibility(this, labelReplace);
            // Lets the arrow keys move focus through Yes, Yes to All, No and Cancel in this order.
            // Movement wraps at either end and skips buttons that are disabled or cannot take
            // focus.
            ButtonHandler.CreateButtonGroup(buttonYes, buttonYesToAll, buttonNo, buttonCancel);
            
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );
            // Drawn after base painting so the icon appears on top of the form background. panel1
            // is transparent, so the icon stays visible.
            e.Graphics.DrawIcon( icon, new Rectangle( panel1.Location, new Size( 32, 32 ) ) );
        }

        public DialogAction Show( string title, string message, Icon icon )
        {
            this.Text = title;

            if (!Accessibility.IsScreenReaderOn)
            {
                // Without a screen reader, the dialog opens with focus on No rather than Yes.
                buttonNo.Select();
            }
            else
            {
                // If Accessibility is on, then the "Select" the default HeightAdjustingLabel (actually Assistive Text)
                // which will focus the screen reader on the message text.
                HeightAdjustingLabel labelMsg = (HeightAdjustingLabel)this.Controls[labelMainDescription.Name];
                labelMsg.Select();                    
            }
            
            WindowsControlHelper.UpdateLabelTextForAccessibility(this, labelMainDescription, message);
            // Stored before ShowDialog so the first paint already uses the caller's icon.
            this.icon = icon;

            // The reset keeps a reused instance from returning the choice made in an earlier Show
            // call.
            dialogAction = DialogAction.Cancel;
            this.ShowDialog();
            // Each button's Click records the action before the modal dialog closes, and Escape
            // clicks Cancel. Closing from the title bar returns Cancel.
            return dialogAction;            
        }

        public DialogAction Show(string title, string message)
        {
            // Uses the question icon when the caller gives none.
            return Show(title, message, SystemIcons.Question);
        }
        
        private void buttonYes_Click(object sender, EventArgs e)
        {
            dialogAction = DialogAction.Yes;
        }

        private void buttonYesToAll_Click(object sender, EventArgs e)
        {
            dialogAction = DialogAction.YesToAll;
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            dialogAction = DialogAction.No;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            dialogAction = DialogAction.NoToAll;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            dialogAction = DialogAction.Cancel;
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmReplaceMessageBox));
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonYesToAll = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelMainDescription = new System.Windows.Forms.Label();
            this.labelReplace = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            resources.ApplyResources(this.buttonYes, "buttonYes");
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonYesToAll
            // 
            resources.ApplyResources(this.buttonYesToAll, "buttonYesToAll");
            this.buttonYesToAll.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYesToAll.Name = "buttonYesToAll";
            this.buttonYesToAll.UseVisualStyleBackColor = true;
            this.buttonYesToAll.Click += new System.EventHandler(this.buttonYesToAll_Click);
            // 
            // buttonNo
            // 
            resources.ApplyResources(this.buttonNo, "buttonNo");
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelMainDescription
            // 
            resources.ApplyResources(this.labelMainDescription, "labelMainDescription");
            this.labelMainDescription.Name = "labelMainDescription";
            // 
            // labelReplace
            // 
            resources.ApplyResources(this.labelReplace, "labelReplace");
            this.labelReplace.Name = "labelReplace";
            // 
            // ConfirmReplaceMessageBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelReplace);
            this.Controls.Add(this.labelMainDescription);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYesToAll);
            this.Controls.Add(this.buttonYes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmReplaceMessageBox";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
