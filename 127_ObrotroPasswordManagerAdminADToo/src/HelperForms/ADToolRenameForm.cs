/*
 * Renames an application in storage from a dialog with a new-name text box and a progress control.
 * IsValid checks the trimmed name. ProcessTask validates the application taken from the inherited
 * entityInfo, then calls RenameApplication, which reports progress back through ShowCurrentStatus.
 * Every failure path hides the progress control and shows a message key. Validation failures and a
 * name already in use return ERROR, while a missing application returns SUCCEEDED.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Validations;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.ADTool.Enumerations;

#endregion

namespace Obrotro.PasswordManager.Admin.ADTool.HelperForms
{
	#region using directives
	#endregion
	/// <summary>
	/// Form class for renaming an application
	/// </summary>
	internal class ADToolRenameForm : Obrotro.PasswordManager.Admin.ADTool.Forms.ADToolFormBase
	{
		#region TextBox/Label/ProgressStatusDetails attributes
		private System.Windows.Forms.TextBox textBoxNewName;
		private System.Windows.Forms.Label labelMessage;
		private Obrotro.PasswordManager.Admin.CommonControls.ProgressStatusDetails progressStatus;
		#endregion
		private System.ComponentModel.IContainer components;
		
		#region constructor
		/// <summary>
		/// Initializes a new instance of the ADToolRenameForm class.
		/// </summary>
		public ADToolRenameForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Obrotro.PasswordManager.Admin.ADTool.HelperForms.ADToolRenameForm));
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.progressStatus = new Obrotro.PasswordManager.Admin.CommonControls.ProgressStatusDetails();
            this.SuspendLayout();
            // 
            // textBoxNewName
            // 
            this.textBoxNewName.AccessibleDescription = resources.GetString("textBoxNewName.AccessibleDescription");
            this.textBoxNewName.AccessibleName = resources.GetString("textBoxNewName.AccessibleName");
            this.textBoxNewName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNewName.Anchor")));
            this.textBoxNewName.AutoSize = ((bool)(resources.GetObject("textBoxNewName.AutoSize")));
            this.textBoxNewName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNewName.BackgroundImage")));
            this.textBoxNewName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNewName.Dock")));
            this.textBoxNewName.Enabled = ((bool)(resources.GetObject("textBoxNewName.Enabled")));
            this.textBoxNewName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNewName.Font")));
            this.textBoxNewName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNewName.ImeMode")));
            this.textBoxNewName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNewName.Location")));
            this.textBoxNewName.MaxLength = ((int)(resources.GetObject("textBoxNewName.MaxLength")));
            this.textBoxNewName.Multiline = ((bool)(resources.GetObject("textBoxNewName.Multiline")));
            this.textBoxNewName.Name = "textBoxNewName";
            this.textBoxNewName.PasswordChar = ((char)(resources.GetObject("textBoxNewName.PasswordChar")));
            this.textBoxNewName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNewName.RightToLeft")));
            this.textBoxNewName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNewName.ScrollBars")));
            this.textBoxNewName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNewName.Size")));
            this.textBoxNewName.TabIndex = ((int)(resources.GetObject("textBoxNewName.TabIndex")));
            this.textBoxNewName.Text = resources.GetString("textBoxNewName.Text");
            this.textBoxNewName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNewName.TextAlign")));
            this.textBoxNewName.Visible = ((bool)(resources.GetObject("textBoxNewName.Visible")));
            this.textBoxNewName.WordWrap = ((bool)(resources.GetObject("textBoxNewName.WordWrap")));
            // 
            // labelMessage
            // 
            this.labelMessage.AccessibleDescription = resources.GetString("labelMessage.AccessibleDescription");
            this.labelMessage.AccessibleName = resources.GetString("labelMessage.AccessibleName");
            this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMessage.Anchor")));
            this.labelMessage.AutoSize = ((bool)(resources.GetObject("labelMessage.AutoSize")));
            this.labelMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMessage.Dock")));
            this.labelMessage.Enabled = ((bool)(resources.GetObject("labelMessage.Enabled")));
            this.labelMessage.Font = ((System.Drawing.Font)(resources.GetObject("labelMessage.Font")));
            this.labelMessage.Image = ((System.Drawing.Image)(resources.GetObject("labelMessage.Image")));
            this.labelMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMessage.ImageAlign")));
            this.labelMessage.ImageIndex = ((int)(resources.GetObject("labelMessage.ImageIndex")));
            this.labelMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMessage.ImeMode")));
            this.labelMessage.Location = ((System.Drawing.Point)(resources.GetObject("labelMessage.Location")));
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMessage.RightToLeft")));
            this.labelMessage.Size = ((System.Drawing.Size)(resources.GetObject("labelMessage.Size")));
            this.labelMessage.TabIndex = ((int)(resources.GetObject("labelMessage.TabIndex")));
            this.labelMessage.Text = resources.GetString("labelMessage.Text");
            this.labelMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMessage.TextAlign")));
            this.labelMessage.Visible = ((bool)(resources.GetObject("labelMessage.Visible")));
            // 
            // progressStatus
            // 
            this.progressStatus.AccessibleDescription = resources.GetString("progressStatus.AccessibleDescription");
            this.progressStatus.AccessibleName = resources.GetString("progressStatus.AccessibleName");
            this.progressStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressStatus.Anchor")));
            this.progressStatus.AutoScroll = ((bool)(resources.GetObject("progressStatus.AutoScroll")));
            this.progressStatus.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("progressStatus.AutoScrollMargin")));
            this.progressStatus.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("progressStatus.AutoScrollMinSize")));
            this.progressStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressStatus.BackgroundImage")));
            this.progressStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressStatus.Dock")));
            this.progressStatus.Enabled = ((bool)(resources.GetObject("progressStatus.Enabled")));
            this.progressStatus.Font = ((System.Drawing.Font)(resources.GetObject("progressStatus.Font")));
            this.progressStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressStatus.ImeMode")));
            this.progressStatus.Location = ((System.Drawing.Point)(resources.GetObject("progressStatus.Location")));
            this.progressStatus.Name = "progressStatus";
            this.progressStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressStatus.RightToLeft")));
            this.progressStatus.Size = ((System.Drawing.Size)(resources.GetObject("progressStatus.Size")));
            this.progressStatus.TabIndex = ((int)(resources.GetObject("progressStatus.TabIndex")));
            this.progressStatus.Visible = ((bool)(resources.GetObject("progressStatus.Visible")));
            // 
            // RenameCmoForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.progressStatus);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.textBoxNewName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "RenameCmoForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.textBoxNewName, 0);
            this.Controls.SetChildIndex(this.labelMessage, 0);
            this.Controls.SetChildIndex(this.progressStatus, 0);
            this.ResumeLayout(false);
		}
		#endregion

		#region properties
		/// <summary>
		/// Returns the text without surrounding whitespace, the same value that IsValid checks and
		/// ProcessTask passes on. The setter stores the value unchanged.
		/// </summary>
		public string NewName
		{
			get {return textBoxNewName.Text.Trim();}
			set {textBoxNewName.Text = value;}
		}
		#endregion

		#region overridden methods
		/// <summary>
		/// All three checks run even after one fails. For example, a 70-character name containing
		/// '*' shows both NameTooLong and NameContainsIllegalCharacter. Any failure moves focus
		/// back to the text box.
		/// </summary>
		protected override bool IsValid()
		{
			string name = textBoxNewName.Text.Trim();
			bool aresult = true;

			if (name.Length == 0)
			{
				Display.Error("NameCannotBeBlank");
				aresult = false;
			}

			// The limit counts characters after trimming, so 64 characters with padding spaces
			// still pass.
			if (name.Length > 64)
			{
				Display.Error("NameTooLong");
				aresult = false;
			}

			// A name fails if it contains any of these characters, wherever they appear.
			if (name.IndexOfAny("[]\\|:*?<>\"".ToCharArray()) >= 0)
			{
				Display.Error("NameContainsIllegalCharacter");
				aresult = false;
			}

			if (!aresult)
				textBoxNewName.Focus();

			return aresult;
		}

		protected override TaskStatus ProcessTask()
		{
			UpdateProgress progressHandler = new UpdateProgress(ShowCurrentStatus);
			try 
			{
				// Any other kind of entity leaves storage untouched and still reports SUCCEEDED.
				if (entityInfo is IApplication)
				{
					IApplication app = (IApplication)entityInfo;
					IApplicationManager cmoManager = new ApplicationManager();
					// The rename only runs when the application validates; a false result shows
					// the first issue and returns ERROR.
					ValidationIssueList issues = new ValidationIssueList();
					if (app.Validate(issues) == false)
					{
						HideStatusBar();
						foreach (IValidationIssue issue in issues)
						{
							Display.Error(issue.Target + issue.Code);
							break;
						}
						return TaskStatus.ERROR;
					}
					// Passes the trimmed text, the same value that NewName returns.
					cmoManager.RenameApplication(StorageReference, app, textBoxNewName.Text.Trim(), progressHandler);
					return TaskStatus.SUCCEEDED;
				}
				else
					return TaskStatus.SUCCEEDED;
			}
			catch(ValidationException ex)
			{
				HideStatusBar();
				// Only the first issue is shown, and its Target and Code joined together form the
				// message key.
				IValidationIssue issue = ex.FirstValidationIssue;
				Display.Error(issue.Target + issue.Code);
				return TaskStatus.ERROR;
			}
			catch(EntityAlreadyExistsException ex)
			{
				// A name already in use returns ERROR, while a missing application below returns
				// SUCCEEDED after its message.
				HideStatusBar();
				Display.Error(ex.ExceptionId);
				return TaskStatus.ERROR;
			}
			catch(EntityNotFoundException ex)
			{
				HideStatusBar();
				Display.Error(ex.ExceptionId);
				return TaskStatus.SUCCEEDED;
			}
			catch(Exception exception)
			{
				HideStatusBar();
				// Any display action other than NONE gives SUCCEEDED, and only NONE gives FAILED.
				if (Obrotro.PasswordManager.Admin.CommonUI.Helpers.Helper.ProcessGeneralException(exception) != Obrotro.PasswordManager.Admin.CommonUI.Helpers.Helper.DisplayAction.NONE)
					return TaskStatus.SUCCEEDED;
				else
					return TaskStatus.FAILED;
			}
		}

		/// <summary>
		/// Called by every failure path, so the progress control is gone before the message shows.
		/// </summary>
		private void HideStatusBar()
		{
			if (progressStatus.Visible == true)
				progressStatus.Visible = false;
		}

		/// <summary>
		/// ProcessTask passes this method as the UpdateProgress delegate. The first notification
		/// makes the progress control visible.
		/// </summary>
		public void ShowCurrentStatus(IProgressNotification notification)
		{
			if (progressStatus.Visible == false)
				progressStatus.Visible = true;

			// Looks up the label text by the notification type's enum name under the
			// PasswordManager_Progress_ prefix.
			string type = Obrotro.PasswordManager.Admin.CommonUI.Data.Globals.LocalizedStrings.Load("PasswordManager_Progress_", notification.Type.ToString());
			progressStatus.UpdateStatus(type, notification.CurrentItemName, notification.TotalItems);
		}
		#endregion
	}
}
