/*
 * Dialog that asks for a name and creates a monitoring profile folder under a given parent folder.
 * The OK handler trims the entered name and checks it with ValidSubItemName; an invalid name keeps
 * the dialog open. A valid name creates the folder through the parent's farm connection and saves
 * it, and any SDK error goes to the extension's handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using CpsSdk = Obrotro.CpsSdk;
using Obrotro.CMI.DWExtension.CmoTypes.Config;

namespace Obrotro.CMI.DWExtension.Forms.MonitoringProfileFolder
{
	/// <summary>
	/// Summary description for NewFolderForm.
	/// </summary>
	public class NewFolderForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label u_nameLabel;
		private System.Windows.Forms.TextBox u_nameTxtBox;
		private System.Windows.Forms.Button u_okButton;
		private System.Windows.Forms.Button u_cancelButton;
		
		private MonitoringProfileFolderCmo m_rootFolder;
		private DWCmiExtension m_extension;

		private System.ComponentModel.Container components = null;

		private NewFolderForm()
		{
			// Required designer support
			InitializeComponent();
		}

		public NewFolderForm(MonitoringProfileFolderCmo rootFolder, DWCmiExtension extension) : this()
		{
			m_rootFolder = rootFolder;
			m_extension = extension;
		}

		/// <summary>
		/// Returns the text as typed, without the Trim that u_okButton_Click applies before saving.
		/// </summary>
		public string FolderName
		{
			get {return u_nameTxtBox.Text;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewFolderForm));
			this.u_nameLabel = new System.Windows.Forms.Label();
			this.u_nameTxtBox = new System.Windows.Forms.TextBox();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_nameLabel
			// 
			resources.ApplyResources(this.u_nameLabel, "u_nameLabel");
			this.u_nameLabel.Name = "u_nameLabel";
			// 
			// u_nameTxtBox
			// 
			resources.ApplyResources(this.u_nameTxtBox, "u_nameTxtBox");
			this.u_nameTxtBox.Name = "u_nameTxtBox";
			// 
			// u_okButton
			// 
			resources.ApplyResources(this.u_okButton, "u_okButton");
			this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			// 
			// u_cancelButton
			// 
			resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
			this.u_cancelButton.CausesValidation = false;
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Name = "u_cancelButton";
			// 
			// NewFolderForm
			// 
			this.AcceptButton = this.u_okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.u_cancelButton;
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_nameTxtBox);
			this.Controls.Add(this.u_nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFolderForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NewFolderForm_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void u_okButton_Click(object sender, System.EventArgs e)
		{
			string newFolderName = u_nameTxtBox.Text.Trim();

			// Setting DialogResult to None cancels the OK button's DialogResult, so an invalid
			// name leaves the dialog open for correction.
			if (!m_rootFolder.ValidSubItemName(newFolderName))
			{
				DialogResult = DialogResult.None;
				return;
			}

			try
			{
				CpsSdk.MonitoringProfileFolder newFolder = m_rootFolder.SdkObject.FarmConnection.CreateObject<CpsSdk.MonitoringProfileFolder>();
				newFolder.Name = newFolderName;
				// Linking the new folder to the parent's key places it under m_rootFolder.
				newFolder.ParentFolderTypedKey = (Obrotro.CpsSdk.TypedKey<Obrotro.CpsSdk.MonitoringProfileFolder>)m_rootFolder.Key;
				newFolder.Save();
			}
			catch (Exception exception)
			{
				// After a failed save the error is reported, but DialogResult stays OK and the
				// dialog still closes.
				m_extension.SDKErrorHandler.HandleSdkException(exception);
			}
		}

		private void NewFolderForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if (m_extension != null)
				m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
		}
	}
}
