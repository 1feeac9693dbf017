using System;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonControls;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.CommonUI.Wizard;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;

namespace Obrotro.PasswordManager.Admin.CommonUI
{
	/// <summary>Work that reports its progress through updateProgress.</summary>
	public delegate void ProcessWithProgress(UpdateProgress updateProgress);

	/// <summary>
	/// Saves one application to the data store, telling the user when it can't.
	/// </summary>
	public class ApplicationData
	{
		private readonly IApplication application;

		public ApplicationData(IApplication application)
		{
			this.application = application;
		}

		/// <summary>
		/// Writes the edited application back: ERROR when it is not valid, FAILED when it can't be
		/// written.
		/// </summary>
		public ValueData.TaskStatus Edit(UpdateProgress updateProgress)
		{
			try
			{
				new ApplicationManager().UpdateApplication(ValueData.StoreInfo, application, updateProgress);
				return ValueData.TaskStatus.SUCCEEDED;
			}
			catch (ValidationException ex)
			{
				Display.Error(ex.FirstValidationIssue.Target + ex.FirstValidationIssue.Code);
				return ValueData.TaskStatus.ERROR;
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
				return ValueData.TaskStatus.FAILED;
			}
		}

		/// <summary>
		/// Creates the application: false, after telling the user, when it can't be.
		/// </summary>
		internal static bool Create(IStorageReference sRef, IApplication application)
		{
			try
			{
				new ApplicationManager().CreateApplication(sRef, application, null);
				return true;
			}
			catch (ValidationException ex)
			{
				Display.Error(ex.FirstValidationIssue.Target + ex.FirstValidationIssue.Code);
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
			}
			return false;
		}
	}

	/// <summary>
	/// Creates an application with its first form: the application's page, the form's page, and
	/// for a host application the host form's options.
	/// </summary>
	public class AppDefinitionWizard : WizardForm
	{
		private readonly IStorageReference sRef;
		private readonly Entities.Application application = new Entities.Application();
		private readonly HostPage form = new HostPage();
		private readonly ApplicationGeneralPage applicationPage;

		public AppDefinitionWizard(IStorageReference sRef)
		{
			this.sRef = sRef;
			Text = Globals.LocalizedStrings.Load("PasswordManager", "_CreateApplicationTask");
			form.Name = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "DefaultFormName");
			applicationPage = new ApplicationGeneralPage(application, true);
			Pages.Add(applicationPage);
			Pages.Add(new FormGeneralPage(form));
			Pages.Add(new HostAdvancedOptions(form));
		}

		/// <summary>The application being created.</summary>
		public IApplication AppData
		{
			get { return application; }
		}

		/// <summary>The host options are shown only for a host application.</summary>
		protected override bool IsPageShown(int index)
		{
			return index < 2 || applicationPage.SelectedType == AppType.Host;
		}

		/// <summary>
		/// A host application keeps its host form; any other gets a plain form with the same
		/// name, purpose and window title.
		/// </summary>
		protected override bool OnFinish()
		{
			IPage page = form;
			if (application.Type != AppType.Host)
			{
				page = new Page(form.Guid);
				page.Name = form.Name;
				page.FormType = form.FormType;
				page.WindowTitle = form.WindowTitle;
			}
			application.Pages = new PageList();
			application.Pages.Add(page);
			return ApplicationData.Create(sRef, application);
		}
	}

	/// <summary>
	/// Edits the description of a stored application.
	/// </summary>
	public class ApplicationEditingPropertyDialog : PropertyDialog
	{
		private readonly IStorageReference sRef;
		private readonly IApplication application;

		public ApplicationEditingPropertyDialog(IStorageReference sRef, IApplication application)
		{
			this.sRef = sRef;
			this.application = application;
			Text = application.Name;
			AddPage(new ApplicationGeneralPage(application, false));
		}

		protected override bool OnApply()
		{
			try
			{
				new ApplicationManager().UpdateApplication(sRef, application, null);
				return true;
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
				return false;
			}
		}
	}

	/// <summary>
	/// Edits one form of an application in place; the caller saves the application.
	/// </summary>
	public class EditFormPropertyDialog : PropertyDialog
	{
		public EditFormPropertyDialog(IApplication application, IPage page)
		{
			Text = application.Name + " - " + page.Name;
			AddPage(new FormGeneralPage(page));
			if (page is IHostPage)
				AddPage(new HostAdvancedOptions((IHostPage)page));
		}
	}

	/// <summary>
	/// Runs a process while showing its progress, and closes when it ends.
	/// </summary>
	public class ShowProgressStatusForm : Form
	{
		private readonly ProcessWithProgress process;
		private readonly ProgressStatusDetails progressStatus = new ProgressStatusDetails();

		public ShowProgressStatusForm(ProcessWithProgress process)
		{
			this.process = process;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(400, 110);
			Text = Globals.LocalizedStrings.Load("PasswordManager_", "Caption");
			progressStatus.Dock = DockStyle.Fill;
			Controls.Add(progressStatus);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			try
			{
				process(new UpdateProgress(ShowCurrentStatus));
			}
			finally
			{
				Close();
			}
		}

		private void ShowCurrentStatus(IProgressNotification notification)
		{
			string type = Globals.LocalizedStrings.Load("PasswordManager_Progress_", notification.Type.ToString());
			progressStatus.UpdateStatus(type, notification.CurrentItemName, notification.TotalItems);
			System.Windows.Forms.Application.DoEvents();
		}
	}
}
