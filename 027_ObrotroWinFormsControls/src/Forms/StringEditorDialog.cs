using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Dialog that allows editing of strings, it uses a rich text editor.
	/// </summary>
	public class StringEditorDialog : Form
	{

		/// <summary>
		/// Gets or sets the string value. As we're using a rich text box
		/// newlines and tabs are supported with the limitation that the
		/// string should be a valid XML string.
		/// </summary>
		public string StringValue
		{
			// Line breaks come back as the rich text box reports them, which can differ from those
			// in the value that was set.
			get
			{
				return u_textEditor.Text;
			}
			set
			{
				u_textEditor.Text = value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public StringEditorDialog()
		{
			InitializeComponent();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing)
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

		/// <summary>
		///  Keeps the Return key in the text editor instead of closing the dialog.
		/// </summary>
		/// <param name="keyData">The key to be processed</param>
		/// <returns>False if the text editor has focus and Return was pressed, otherwise the base result</returns>
		protected override bool ProcessDialogKey(Keys keyData) 
		{
			// Returning false lets the rich text box take Return as a newline instead of the
			// AcceptButton closing the dialog. Return with a modifier does not equal Keys.Return
			// and still goes to the base.
			if (	u_textEditor.Focused &&
					keyData == Keys.Return)
			{
				return false;
			}

			return base.ProcessDialogKey(keyData);
		}

		private System.Windows.Forms.Button u_OkButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Label u_infoLabel;
		private System.Windows.Forms.RichTextBox u_textEditor;
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_OkButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_infoLabel = new System.Windows.Forms.Label();
			this.u_textEditor = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();


			// u_OkButton
			this.u_OkButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.u_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.u_OkButton.Location = new System.Drawing.Point(340, 230);
			this.u_OkButton.Name = "u_OkButton";
			this.u_OkButton.TabIndex = 0;
			this.u_OkButton.Text = "Ok";

			// u_cancelButton
			this.u_cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Location = new System.Drawing.Point(420, 230);
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.TabIndex = 1;
			this.u_cancelButton.Text = "Cancel";
			
			// u_infoLabel.
			this.u_infoLabel.Dock = DockStyle.Top;
			this.u_infoLabel.Location = new System.Drawing.Point(16, 16);
			this.u_infoLabel.Name = "u_infoLabel";
			this.u_infoLabel.Size = new System.Drawing.Size(480, 23);
			this.u_infoLabel.TabIndex = 2;
			this.u_infoLabel.Text = "Enter the string value";
			
			// 
			// u_textEditor.
			this.u_textEditor.AcceptsTab = true;
			this.u_textEditor.Anchor = (AnchorStyles) ((int) AnchorStyles.Top | (int) AnchorStyles.Bottom |
				(int) AnchorStyles.Left | (int) AnchorStyles.Right);
			this.u_textEditor.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.u_textEditor.Location = new System.Drawing.Point(16, 40);
			this.u_textEditor.Name = "u_textEditor";
			this.u_textEditor.Size = new System.Drawing.Size(476, 174);
			this.u_textEditor.TabIndex = 3;
			this.u_textEditor.Text = "";
			this.u_textEditor.WordWrap = false;
			// 
			// Dialog
			// 
			this.AcceptButton = this.u_OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = new System.Drawing.Size(512, 271);
			this.Controls.Add(this.u_textEditor);
			this.Controls.Add(this.u_infoLabel);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_OkButton);
			this.DockPadding.All = 16;
			this.MinimumSize = new System.Drawing.Size(520, 298);
			this.Name = "StringEditorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "String Editor";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
