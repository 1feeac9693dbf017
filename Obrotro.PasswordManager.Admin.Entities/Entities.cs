using System;
using System.Collections.Generic;
using Obrotro.PasswordManager.Admin.Utilities.Validations;

namespace Obrotro.PasswordManager.Admin.Entities
{
	[Serializable]
	public class Application : IApplication
	{
		/// <summary>Longest name the store accepts.</summary>
		public const int MaxNameLength = 64;
		/// <summary>Characters a name may not hold.</summary>
		public const string IllegalNameCharacters = "[]\\|:*?<>\"";

		private string name = string.Empty;
		private string description = string.Empty;
		private AppType type;
		private IPageList pages = new PageList();

		public string Name { get { return name; } set { name = value ?? string.Empty; } }
		public string Description { get { return description; } set { description = value ?? string.Empty; } }
		public AppType Type { get { return type; } set { type = value; } }
		public IPageList Pages { get { return pages; } set { pages = value; } }

		/// <summary>
		/// The name must be non-blank, at most MaxNameLength characters and free of
		/// IllegalNameCharacters; the application needs at least one form, and each form must be
		/// valid with a name no other form of it has.
		/// </summary>
		bool IEntityInfo.Validate(ValidationIssueList issues)
		{
			int before = issues.Count;
			ValidateName("Application", name, issues);
			if (pages == null || pages.Count == 0)
			{
				issues.Add(new ValidationIssue("Application", "HasNoForms"));
			}
			else
			{
				List<string> names = new List<string>();
				foreach (IPage page in pages)
				{
					page.Validate(issues);
					string key = page.Name.Trim().ToLowerInvariant();
					if (names.Contains(key))
						issues.Add(new ValidationIssue("ApplicationForm", "NameNotUnique"));
					names.Add(key);
				}
			}
			return issues.Count == before;
		}

		public static void ValidateName(string target, string value, ValidationIssueList issues)
		{
			string trimmed = (value ?? string.Empty).Trim();
			if (trimmed.Length == 0)
				issues.Add(new ValidationIssue(target, "NameCannotBeBlank"));
			if (trimmed.Length > MaxNameLength)
				issues.Add(new ValidationIssue(target, "NameTooLong"));
			if (trimmed.IndexOfAny(IllegalNameCharacters.ToCharArray()) >= 0)
				issues.Add(new ValidationIssue(target, "NameContainsIllegalCharacter"));
		}
	}

	[Serializable]
	public class ApplicationList : List<IApplication>, IApplicationList
	{
	}

	[Serializable]
	public class Page : IPage
	{
		private string name = string.Empty;
		private string guid;
		private FormType formType;
		private string windowTitle = string.Empty;

		public Page() : this(System.Guid.NewGuid().ToString())
		{
		}

		public Page(string guid)
		{
			this.guid = guid;
		}

		public string Name { get { return name; } set { name = value ?? string.Empty; } }
		public string Guid { get { return guid; } }
		public FormType FormType { get { return formType; } set { formType = value; } }
		public string WindowTitle { get { return windowTitle; } set { windowTitle = value ?? string.Empty; } }

		/// <summary>
		/// A form needs a valid name and the title of the window it matches.
		/// </summary>
		public virtual bool Validate(ValidationIssueList issues)
		{
			int before = issues.Count;
			Application.ValidateName("ApplicationForm", name, issues);
			if (windowTitle.Trim().Length == 0)
				issues.Add(new ValidationIssue("ApplicationForm", "WindowTitleCannotBeBlank"));
			return issues.Count == before;
		}
	}

	[Serializable]
	public class HostPage : Page, IHostPage
	{
		private int delayField;
		private string preKey = string.Empty;
		private bool useAltTab;
		private IHostFieldList fields = new HostFieldList();

		public HostPage()
		{
		}

		public HostPage(string guid) : base(guid)
		{
		}

		public int DelayField { get { return delayField; } set { delayField = value; } }
		public string PreKey { get { return preKey; } set { preKey = value ?? string.Empty; } }
		public bool UseAltTab { get { return useAltTab; } set { useAltTab = value; } }
		public IHostFieldList Fields { get { return fields; } set { fields = value; } }

		/// <summary>
		/// Besides the form's own checks: the delay may not be negative, and Alt+Tab can't be used
		/// together with pre-keys, keys after a field or a changed field order.
		/// </summary>
		public override bool Validate(ValidationIssueList issues)
		{
			int before = issues.Count;
			base.Validate(issues);
			if (delayField < 0)
				issues.Add(new ValidationIssue("HostForm", "DelayCannotBeNegative"));
			if (useAltTab && (preKey.Trim().Length > 0 || (fields != null && (fields.HasKeysAfter || !fields.IsDefaultControlOrder()))))
				issues.Add(new ValidationIssue("HostForm", "UseAltTabCannotBeUsed"));
			return issues.Count == before;
		}
	}

	[Serializable]
	public class PageList : List<IPage>, IPageList
	{
		bool IPageList.Remove(IPage page)
		{
			return Remove(page);
		}
	}

	[Serializable]
	public class HostField : IHostField
	{
		private string name = string.Empty;
		private int controlOrder;
		private string keysAfter = string.Empty;

		public string Name { get { return name; } set { name = value ?? string.Empty; } }
		public int ControlOrder { get { return controlOrder; } set { controlOrder = value; } }
		public string KeysAfter { get { return keysAfter; } set { keysAfter = value ?? string.Empty; } }
	}

	[Serializable]
	public class HostFieldList : List<IHostField>, IHostFieldList
	{
		public bool HasKeysAfter
		{
			get
			{
				foreach (IHostField field in this)
				{
					if (field.KeysAfter != null && field.KeysAfter.Length > 0)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The default order fills the fields as listed: the field at index i has ControlOrder i.
		/// </summary>
		public bool IsDefaultControlOrder()
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].ControlOrder != i)
					return false;
			}
			return true;
		}
	}
}
