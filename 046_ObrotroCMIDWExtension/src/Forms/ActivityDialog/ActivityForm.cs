/*
 * A fixed-size dialog with a message label, an activity bar and a Cancel button, laid out from the
 * form's resources. The Cancel button carries DialogResult.Cancel and is the form's CancelButton,
 * so clicking it or pressing Esc closes a modal showing with that result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms.ActivityDialog
{
	public class ActivityForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button u_cancelButton;
		private Obrotro.WinFormsControls.Forms.ActivityBar u_activityBar;
		private Obrotro.WinFormsControls.Forms.TLabel u_messageText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ActivityForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the label's text directly, so the shown message can be changed after
		/// the form is built.
		/// </summary>
		public string MessageText
		{
			get
			{
				return u_messageText.Text;
			}
			set
			{
				u_messageText.Text = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's components container is disposed here; child controls go through
			// the base call.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityForm));
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_activityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
			this.u_messageText = new Obrotro.WinFormsControls.Forms.TLabel();
			this.SuspendLayout();
			// 
			// u_cancelButton
			// 
			resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.UseVisualStyleBackColor = true;
			// 
			// u_activityBar
			// 
			resources.ApplyResources(this.u_activityBar, "u_activityBar");
			this.u_activityBar.Name = "u_activityBar";
			// 
			// u_messageText
			// 
			resources.ApplyResources(this.u_messageText, "u_messageText");
			this.u_messageText.Name = "u_messageText";
			// 
			// ActivityForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.u_cancelButton;
			this.Controls.Add(this.u_messageText);
			this.Controls.Add(this.u_activityBar);
			this.Controls.Add(this.u_cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivityForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
