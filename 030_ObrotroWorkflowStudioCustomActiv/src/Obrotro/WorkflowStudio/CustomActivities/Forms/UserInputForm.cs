/*
 * A fixed-size input dialog with a prompt label, one text box, OK and Cancel buttons, and an
 * image. Callers pass values in through Message, PasswordChar and SetPasswordImage, and read the
 * typed text back through UserText. The OK and Cancel buttons carry the DialogResult values OK and
 * Cancel. They are also the form's accept and cancel buttons, so Enter and Esc close the dialog
 * with those results.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Forms
{
    /// <summary>
    /// Summary description for UserInputForm.
    /// </summary>
    public class UserInputForm : Form
    {
        private Button uxOK;
        private Button uxCancel;
        private Label uxLabel;
        private TextBox uxTextBox;
        private PictureBox pictureBox1;
        private System.ComponentModel.IContainer components;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInputForm));
            this.uxLabel = new System.Windows.Forms.Label();
            this.uxTextBox = new System.Windows.Forms.TextBox();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxLabel
            // 
            this.uxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLabel.Location = new System.Drawing.Point(60, 12);
            this.uxLabel.Name = "uxLabel";
            this.uxLabel.Size = new System.Drawing.Size(389, 48);
            this.uxLabel.TabIndex = 0;
            this.uxLabel.Text = "label1";
            // 
            // uxTextBox
            // 
            this.uxTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxTextBox.Location = new System.Drawing.Point(12, 68);
            this.uxTextBox.Name = "uxTextBox";
            this.uxTextBox.Size = new System.Drawing.Size(437, 20);
            this.uxTextBox.TabIndex = 1;
            // 
            // uxOK
            // 
            this.uxOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(293, 99);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 2;
            this.uxOK.Text = "OK";
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(374, 99);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties.Resources.UserInput;
            this.pictureBox1.Location = new System.Drawing.Point(6, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // UserInputForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(461, 131);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxTextBox);
            this.Controls.Add(this.uxLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "UserInputForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Input";
            this.Load += new System.EventHandler(this.UserInputForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public string Message
        {
            get { return uxLabel.Text; }
            // Writes straight to the label, so the prompt can be changed before or while the form
            // is shown.
            set { uxLabel.Text = value; }
        }

        public string UserText
        {
            get { return uxTextBox.Text; }
            // Setting this before the form is shown fills the text box with a starting value.
            set { uxTextBox.Text = value; }
        }

        public UserInputForm()
        {
            // InitializeComponent must run first, because every property of this form reads or
            // writes the controls it creates.
            InitializeComponent();
        }

        private void UserInputForm_Load(object sender, EventArgs e)
        {
            
        }

        public string PasswordChar
        {

            // Convert.ToChar on a string needs exactly one character. An empty or longer string
            // throws FormatException, and null throws ArgumentNullException.
            set {uxTextBox.PasswordChar = Convert.ToChar(value);}
        }

        public bool SetPasswordImage
        {
            set
            {
                // Passing false leaves the current image as it is. Nothing here sets the UserInput
                // image back once Password has been set.
                if (value)
                {
                    pictureBox1.Image = Resources.Password;
                }
            }
        }
    }           
}
