/*
 * Two task forms built on ADToolFormBase, whose entityInfo and StorageReference they use and whose
 * ProcessTask and IsValid they override. The delete form shows a prompt and the object's name and,
 * when run, deletes the entity only if it is an application, showing progress as notifications
 * arrive. The copy form builds its prompt from the original name, checks the new name against the
 * application name rules, and then copies the application.
 */
using System;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.ADTool.Enumerations;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.Entities;

namespace Obrotro.PasswordManager.Admin.ADTool.HelperForms
{
	/// <summary>
	/// Asks whether to delete an entity (Prompt, ObjectName) and deletes it on OK.
	/// </summary>
	internal class ADToolDeleteForm : Obrotro.PasswordManager.Admin.ADTool.Forms.ADToolFormBase
	{
		protected Label labelPrompt = new Label();
		protected Label labelObjectName = new Label();
		/// <summary>
		/// Hidden until the first progress notification, and hidden again when deletion throws.
		/// </summary>
		protected Obrotro.PasswordManager.Admin.CommonControls.ProgressStatusDetails progressStatus = new Obrotro.PasswordManager.Admin.CommonControls.ProgressStatusDetails();

		public ADToolDeleteForm()
		{
			ClientSize = new System.Drawing.Size(400, 160);
			labelPrompt.SetBounds(12, 12, 376, 32);
			labelObjectName.SetBounds(24, 48, 364, 20);
			labelObjectName.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
			progressStatus.SetBounds(12, 72, 376, 44);
			progressStatus.Visible = false;
			Controls.Add(labelPrompt);
			Controls.Add(labelObjectName);
			Controls.Add(progressStatus);
		}

		public string Prompt
		{
			get { return labelPrompt.Text; }
			set { labelPrompt.Text = value; }
		}

		public string ObjectName
		{
			get { return labelObjectName.Text; }
			set { labelObjectName.Text = value; }
		}

		/// <summary>
		/// Deletes the application; one that is already gone counts as deleted.
		/// </summary>
		protected override TaskStatus ProcessTask()
		{
			try
			{
				// An entity that is not an application is skipped and still reported as SUCCEEDED.
				IApplication application = entityInfo as IApplication;
				if (application != null)
					new ApplicationManager().DeleteApplication(StorageReference, application, new UpdateProgress(ShowCurrentStatus));
				return TaskStatus.SUCCEEDED;
			}
			catch (Exception ex)
			{
				progressStatus.Visible = false;
				// Any display action other than NONE counts as success; only an exception the
				// helper answers with NONE fails the task.
				if (Helper.ProcessGeneralException(ex) != Helper.DisplayAction.NONE)
					return TaskStatus.SUCCEEDED;
				return TaskStatus.FAILED;
			}
		}

		public void ShowCurrentStatus(IProgressNotification notification)
		{
			progressStatus.Visible = true;
			// The notification type's enum name is the resource key for its label.
			string type = Globals.LocalizedStrings.Load("PasswordManager_Progress_", notification.Type.ToString());
			progressStatus.UpdateStatus(type, notification.CurrentItemName, notification.TotalItems);
		}
	}

	/// <summary>
	/// Copies an application under a new name (CopyName, proposed by the caller).
	/// </summary>
	internal class ADToolCopyForm : Obrotro.PasswordManager.Admin.ADTool.Forms.ADToolFormBase
	{
		private readonly Label labelMessage = new Label();
		private readonly TextBox textBoxCopyName = new TextBox();
		private string originalName;

		public ADToolCopyForm()
		{
			ClientSize = new System.Drawing.Size(400, 120);
			labelMessage.SetBounds(12, 12, 376, 32);
			textBoxCopyName.SetBounds(12, 48, 376, 20);
			// The box enforces the same maximum length that Application defines.
			textBoxCopyName.MaxLength = Entities.Application.MaxNameLength;
			Controls.Add(labelMessage);
			Controls.Add(textBoxCopyName);
		}

		public string OriginalName
		{
			get { return originalName; }
			set
			{
				originalName = value;
				// Setting the original name also rewrites the prompt text.
				labelMessage.Text = Globals.LocalizedStrings.Load("PasswordManager_Task_", "Copy_Application_Prompt", value);
			}
		}

		public string CopyName
		{
			get { return textBoxCopyName.Text.Trim(); }
			set { textBoxCopyName.Text = value; }
		}

		protected override bool IsValid()
		{
			Utilities.Validations.ValidationIssueList issues = new Utilities.Validations.ValidationIssueList();
			// Issues are collected under the target Application, and only the first one is shown.
			Entities.Application.ValidateName("Application", CopyName, issues);
			if (issues.Count == 0)
				return true;
			// Target and code are joined into one message key; target T and code C give the key
			// TC.
			Display.Error(issues[0].Target + issues[0].Code);
			textBoxCopyName.Focus();
			return false;
		}

		/// <summary>
		/// A name already taken keeps the dialog open for another.
		/// </summary>
		protected override TaskStatus ProcessTask()
		{
			try
			{
				// The cast throws for an entity that is not an application, and that exception
				// reaches the general handler and returns FAILED.
				new ApplicationManager().CopyApplication(StorageReference, (IApplication)entityInfo, CopyName, null);
				return TaskStatus.SUCCEEDED;
			}
			catch (Entities.Exceptions.EntityAlreadyExistsException ex)
			{
				Display.Error(ex.ExceptionId);
				return TaskStatus.ERROR;
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
				return TaskStatus.FAILED;
			}
		}
	}
}
