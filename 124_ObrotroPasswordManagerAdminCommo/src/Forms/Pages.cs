/*
 * Builds the general property pages for an application and for one of its forms, used both in the
 * create wizard and in the property dialogs. Each page lays out its caption-and-control rows
 * through Rows.Add and fills the controls from its entity. PageValidate lets Back and Cancel
 * through unchecked; for any other move it checks the input and only then writes the values into
 * the entity. Validation failures show the first issue through Display.Error, keyed by Target +
 * Code.
 */
using System;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.CommonUI.Wizard;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Utilities.Validations;

namespace Obrotro.PasswordManager.Admin.CommonUI
{
	/// <summary>Places a caption and its control on one row of a page.</summary>
	internal static class Rows
	{
		/// <summary>
		/// Rows are 32 pixels apart with the control 2 pixels above its caption, e.g. row 1 puts
		/// the caption at y 44 and the control at y 42. A multiline text box is 60 high, so it
		/// reaches into the next row's space.
		/// </summary>
		internal static T Add<T>(Control parent, string captionKey, T control, int row) where T : Control
		{
			Label caption = new Label();
			caption.Text = Globals.LocalizedStrings.Load("PasswordManager_Prop_", captionKey);
			caption.SetBounds(8, 12 + row * 32, 130, 20);
			control.SetBounds(140, 10 + row * 32, 280, control is TextBox && ((TextBox)(Control)control).Multiline ? 60 : 20);
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			parent.Controls.Add(caption);
			parent.Controls.Add(control);
			return control;
		}

		/// <summary>
		/// Shows the first issue of a failed validation, by the message id Target + Code.
		/// </summary>
		internal static bool Check(IEntityInfo entity)
		{
			// Relies on Validate adding at least one issue whenever it returns false, since
			// issues[0] is read on failure.
			ValidationIssueList issues = new ValidationIssueList();
			if (entity.Validate(issues))
				return true;
			Display.Error(issues[0].Target + issues[0].Code);
			return false;
		}
	}

	/// <summary>
	/// Name, description and type of an application. The name and type can be set only while the
	/// application is created; renaming is a task of its own.
	/// </summary>
	public class ApplicationGeneralPage : PageBase
	{
		private readonly IApplication application;
		private readonly TextBox nameBox = new TextBox();
		private readonly TextBox descriptionBox = new TextBox();
		private readonly ComboBox typeBox = new ComboBox();

		public ApplicationGeneralPage(IApplication application, bool creating)
		{
			this.application = application;
			PropertyPageTitle = WizardPageTitle = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "Application_Title");
			WizardHeaderDescription = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "Application_Description");
			descriptionBox.Multiline = true;
			typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// The items are the AppType values themselves, so SelectedItem can be cast straight
			// back to AppType.
			typeBox.Items.AddRange(new object[] { AppType.Desktop, AppType.Web, AppType.Host });
			Rows.Add(this, "Name", nameBox, 0);
			Rows.Add(this, "Description", descriptionBox, 1);
			// Row 3 rather than 2: the multiline description at row 1 spans y 42 to 102, which
			// would cover a control at row 2 (y 74).
			Rows.Add(this, "Type", typeBox, 3);
			nameBox.Text = application.Name;
			descriptionBox.Text = application.Description;
			typeBox.SelectedItem = application.Type;
			// When editing, the name is shown but can't be changed and the type is fixed.
			nameBox.ReadOnly = !creating;
			typeBox.Enabled = creating;
		}

		/// <summary>The type chosen on the page.</summary>
		public AppType SelectedType
		{
			get { return (AppType)typeBox.SelectedItem; }
		}

		/// <summary>
		/// Stores the page's values when moving on; the name must be valid.
		/// </summary>
		public override bool PageValidate(EditorNavigation navigation)
		{
			// Leaving backwards or cancelling never blocks on invalid input and writes nothing.
			if (navigation == EditorNavigation.Back || navigation == EditorNavigation.Cancel)
				return true;
			ValidationIssueList issues = new ValidationIssueList();
			string name = nameBox.Text.Trim();
			Entities.Application.ValidateName("Application", name, issues);
			if (issues.Count > 0)
			{
				Display.Error(issues[0].Target + issues[0].Code);
				nameBox.Focus();
				return false;
			}
			// The entity changes only after the name passes, so a rejected page leaves the
			// application as it was.
			application.Name = name;
			application.Description = descriptionBox.Text.Trim();
			application.Type = SelectedType;
			return true;
		}
	}

	/// <summary>
	/// Name, purpose and window title of one form of an application.
	/// </summary>
	public class FormGeneralPage : PageBase
	{
		private readonly IPage page;
		private readonly TextBox nameBox = new TextBox();
		private readonly ComboBox actionBox = new ComboBox();
		private readonly TextBox titleBox = new TextBox();

		public FormGeneralPage(IPage page)
		{
			this.page = page;
			PropertyPageTitle = WizardPageTitle = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "Form_Title");
			WizardHeaderDescription = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "Form_Description");
			actionBox.DropDownStyle = ComboBoxStyle.DropDownList;
			Utilities helper = new Utilities();
			// One entry per FormType in enum value order; a probe page turns each type into its
			// window-action description.
			foreach (FormType type in Enum.GetValues(typeof(FormType)))
			{
				IPage probe = new Page();
				probe.FormType = type;
				actionBox.Items.Add(helper.GetEnumDescription(helper.ConvertFormTypeIntoWindowAction(probe)));
			}
			Rows.Add(this, "Name", nameBox, 0);
			Rows.Add(this, "FormType", actionBox, 1);
			Rows.Add(this, "WindowTitle", titleBox, 2);
			nameBox.Text = page.Name;
			actionBox.SelectedIndex = (int)page.FormType;
			titleBox.Text = page.WindowTitle;
		}

		public override bool PageValidate(EditorNavigation navigation)
		{
			if (navigation == EditorNavigation.Back || navigation == EditorNavigation.Cancel)
				return true;
			string oldName = page.Name, oldTitle = page.WindowTitle;
			FormType oldType = page.FormType;
			// The values go into the page first because the check validates the entity itself.
			page.Name = nameBox.Text.Trim();
			page.FormType = (FormType)actionBox.SelectedIndex;
			page.WindowTitle = titleBox.Text.Trim();
			// The host form's own settings are checked on their page.
			IHostPage hostPage = page as IHostPage;
			bool valid = hostPage != null ? CheckFormOnly() : Rows.Check(page);
			if (!valid)
			{
				// On failure the earlier values are put back, so the page object is unchanged
				// after a rejected edit.
				page.Name = oldName;
				page.FormType = oldType;
				page.WindowTitle = oldTitle;
				nameBox.Focus();
			}
			return valid;
		}

		private bool CheckFormOnly()
		{
			// The copy keeps the Guid, name and window title, and leaves FormType at the new
			// Page's own value.
			Page form = new Page(page.Guid);
			form.Name = page.Name;
			form.WindowTitle = page.WindowTitle;
			return Rows.Check(form);
		}
	}
}
