/*
 * Three dialogs built on the template manager. NamePromptForm asks for one trimmed name and closes
 * with OK only when that name is not blank. SaveApplicationAsTemplateForm reuses it and saves
 * while the form closes with OK; it asks before replacing an existing template and stays open if
 * saving fails. ManageTemplateForm lists the store's template names, deletes the selected one or
 * creates an application from it under a prompted name, and reports through a flag whether any
 * application was created.
 */
using System;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonControls;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;

namespace Obrotro.PasswordManager.Admin.CommonUI
{
	/// <summary>A small dialog: one text box, OK and Cancel.</summary>
	public class NamePromptForm : Form
	{
		private readonly TextBox nameBox = new TextBox();

		public NamePromptForm(string caption, string prompt, string name)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 110);
			Label label = new Label();
			label.Text = prompt;
			label.SetBounds(12, 12, 336, 20);
			nameBox.SetBounds(12, 36, 336, 20);
			nameBox.Text = name;
			Button ok = new Button();
			Button cancel = new Button();
			ok.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "OK");
			cancel.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "Cancel");
			ok.SetBounds(192, 72, 75, 23);
			cancel.SetBounds(273, 72, 75, 23);
			// OK has no DialogResult of its own, so a blank or all-space name leaves the dialog
			// open instead of closing it.
			ok.Click += delegate { if (EnteredName.Length > 0) DialogResult = DialogResult.OK; };
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { label, nameBox, ok, cancel });
		}

		public string EnteredName
		{
			get { return nameBox.Text.Trim(); }
		}
	}

	/// <summary>
	/// Saves an application as a template under a name the user gives; replacing a template of
	/// that name needs the user's consent.
	/// </summary>
	public class SaveApplicationAsTemplateForm : NamePromptForm
	{
		private readonly string applicationName;

		/// <summary>
		/// The application's name is also proposed as the template name.
		/// </summary>
		public SaveApplicationAsTemplateForm(string applicationName)
			: base(Globals.LocalizedStrings.Load("PasswordManager", "_SaveAppAsTemplateTask"),
				Globals.LocalizedStrings.Load("PasswordManager_Prop_", "TemplateName"), applicationName)
		{
			this.applicationName = applicationName;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Saving runs while the form closes with OK; cancelling the close after a failure or a
			// refused replace keeps the dialog up with the name still editable.
			if (DialogResult == DialogResult.OK && !Save(false))
				e.Cancel = true;
		}

		private bool Save(bool replace)
		{
			ITemplateManager templates = new TemplateManager();
			try
			{
				// The application is read by name on every call, including the retry with replace
				// set.
				IApplication application = new ApplicationManager().ReadApplicationByName(ValueData.StoreInfo, applicationName, true);
				templates.SaveAsTemplate(ValueData.StoreInfo, application, EnteredName, replace);
				return true;
			}
			catch (EntityAlreadyExistsException)
			{
				ConfirmReplaceMessageBox confirm = new ConfirmReplaceMessageBox();
				string message = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "TemplateExists", EnteredName);
				if (confirm.Show(Text, message) == DialogAction.Yes)
					return Save(true);
				return false;
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
				return false;
			}
		}
	}

	/// <summary>
	/// Lists the templates of the data store; a template can be deleted, or used to create an
	/// application.
	/// </summary>
	public class ManageTemplateForm : Form
	{
		private readonly IStorageReference sRef;
		private readonly ListBox templateList = new ListBox();
		private bool applicationCreatedFromTemplate;

		public ManageTemplateForm(IStorageReference sRef)
		{
			this.sRef = sRef;
			Text = Globals.LocalizedStrings.Load("PasswordManager", "_ManageTemplateTask");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(420, 260);
			templateList.SetBounds(12, 12, 300, 236);
			Button create = MakeButton("CreateFromTemplate", 12);
			Button delete = MakeButton("Delete", 44);
			Button close = MakeButton("Close", 225);
			// Close ends the dialog with OK, and Escape does the same through CancelButton.
			close.DialogResult = DialogResult.OK;
			CancelButton = close;
			create.Click += delegate { CreateApplication(); };
			delete.Click += delegate { DeleteTemplate(); };
			Controls.Add(templateList);
			// The list is filled once at construction; only DeleteTemplate refills it, so creating
			// an application leaves the list unchanged.
			FillList();
		}

		/// <summary>True once an application was created from a template.</summary>
		public bool ApplicationCreatedFromTemplate
		{
			get { return applicationCreatedFromTemplate; }
		}

		private Button MakeButton(string key, int y)
		{
			Button button = new Button();
			button.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", key);
			button.SetBounds(320, y, 90, 23);
			Controls.Add(button);
			return button;
		}

		private void FillList()
		{
			templateList.Items.Clear();
			try
			{
				foreach (string name in new TemplateManager().ReadAllTemplateNames(sRef))
					templateList.Items.Add(name);
			}
			catch (Exception ex)
			{
				// A read failure is reported and leaves the list empty or partly filled.
				Helper.ProcessGeneralException(ex);
			}
		}

		private void CreateApplication()
		{
			string template = templateList.SelectedItem as string;
			if (template == null)
				return;
			// The template's name is proposed as the new application's name.
			NamePromptForm prompt = new NamePromptForm(Text, Globals.LocalizedStrings.Load("PasswordManager_Prop_", "ApplicationName"), template);
			if (prompt.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				new TemplateManager().CreateApplicationFromTemplate(sRef, template, prompt.EnteredName);
				// Set only after a successful create; a failure leaves the flag as it was.
				applicationCreatedFromTemplate = true;
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
			}
		}

		private void DeleteTemplate()
		{
			string template = templateList.SelectedItem as string;
			if (template == null)
				return;
			try
			{
				new TemplateManager().DeleteTemplate(sRef, template);
			}
			catch (Exception ex)
			{
				Helper.ProcessGeneralException(ex);
			}
			// The list is refilled whether or not the delete succeeded.
			FillList();
		}
	}
}
