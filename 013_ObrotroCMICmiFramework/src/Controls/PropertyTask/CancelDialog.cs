/*
 * Shows a modal progress dialog with an activity bar and a cancel button, and reports a cancel
 * request to whoever set OnUserHasCancelled. ShowProgress moves itself onto the form's thread if
 * needed, starts the bar and shows the dialog over the stored owner. A click on the button, or
 * Escape while it has focus, swaps the progress label for the cancelling label and then invokes
 * the callback. CloseDialog brings the given parent window forward and closes the form.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.PropertyTask
{
	[DebuggerDisplay( "Do not funceval" )]
	internal class CancelDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;

		[DllImport( "user32", SetLastError = true )]
		static extern bool SetForegroundWindow( IntPtr hwnd );

		private ActivityBar u_progressBar;
		private System.Windows.Forms.IWin32Window m_owner;
		private Button u_cancelButton;
		private Label u_cancellingLabel;
		private Label u_progressLabel;
		
		public delegate void CancelDelegate();
		public CancelDelegate OnUserHasCancelled;

		public delegate void CloseDialogDelegate( IWin32Window parent );

		protected CancelDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public CancelDialog( IWin32Window owner, string title ) : this()
		{
			m_owner = owner;
			this.Text = title;
		}

		public void ShowProgress()
		{
			MethodInvoker showProgressDelegate = new MethodInvoker(ShowProgress);    

			// When called from another thread, this re-runs itself on the form's thread through
			// Invoke, which blocks the caller until the modal dialog closes.
			if (this.InvokeRequired)
			{
				this.Invoke(showProgressDelegate);  
				return ;
			}

			u_progressBar.Start();
			ShowDialog( m_owner );
		}

		private void u_cancelButton_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape on the focused button acts as a click; other keys go to the form's own
			// OnKeyDown.
			if (e.KeyCode == Keys.Escape) {
				u_cancelButton_Click(sender, e);
			} else {
				base.OnKeyDown(e);
			}
		}

		private void u_cancelButton_Click( object sender, System.EventArgs e )
		{
			u_progressLabel.Visible = false;
			u_cancellingLabel.Visible = true;
			// Repaints at once so the cancelling label shows before the callback runs on this
			// thread.
			this.Refresh();

			NotifyUserHasCancelled();
		}

		private void NotifyUserHasCancelled()
		{
			// The callback is a public field that may be unset; with no subscriber, a click only
			// swaps the labels.
			if( OnUserHasCancelled != null ) {
				OnUserHasCancelled();
			}
		}

		public void CloseDialog( IWin32Window parent )
		{
			// Reads parent.Handle, so parent must not be null.
			SetForegroundWindow( parent.Handle );
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CancelDialog));
            this.u_progressLabel = new System.Windows.Forms.Label();
            this.u_progressBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_cancellingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_progressLabel
            // 
            resources.ApplyResources(this.u_progressLabel, "u_progressLabel");
            this.u_progressLabel.Name = "u_progressLabel";
            // 
            // u_progressBar
            // 
            resources.ApplyResources(this.u_progressBar, "u_progressBar");
            this.u_progressBar.Name = "u_progressBar";
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            this.u_cancelButton.Click += new System.EventHandler(this.u_cancelButton_Click);
            this.u_cancelButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_cancelButton_KeyDown);
            // 
            // u_cancellingLabel
            // 
            resources.ApplyResources(this.u_cancellingLabel, "u_cancellingLabel");
            this.u_cancellingLabel.Name = "u_cancellingLabel";
            // 
            // CancelDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CausesValidation = false;
            this.ControlBox = false;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_progressBar);
            this.Controls.Add(this.u_progressLabel);
            this.Controls.Add(this.u_cancellingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CancelDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
