using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonUI.Wizard
{
	/// <summary>
	/// The step or button that moves an editor off a page. Undefined is a check with no move.
	/// </summary>
	public enum EditorNavigation
	{
		Undefined,
		Back,
		Next,
		Finish,
		Ok,
		Cancel
	}

	/// <summary>Size of the editor window a page needs.</summary>
	public enum EditorSize
	{
		Small,
		Medium,
		Large
	}

	/// <summary>
	/// A page of a wizard (WizardForm) or of a property dialog (PropertyDialog). The editor calls
	/// PageActivate when the page is shown and PageValidate before it is left; a page that returns
	/// false stays.
	/// </summary>
	public class PageBase : UserControl
	{
		private EditorSize parentSize = EditorSize.Medium;

		public PageBase()
		{
			Size = new Size(456, 250);
		}
		private string propertyPageTitle = string.Empty;
		private string propertyPageDescription = string.Empty;
		private string wizardHeaderDescription = string.Empty;
		private string wizardPageDescription = string.Empty;
		private string wizardPageTitle = string.Empty;
		private string wizardStepCaption = string.Empty;

		public EditorSize ParentSize { get { return parentSize; } set { parentSize = value; } }
		public string PropertyPageTitle { get { return propertyPageTitle; } set { propertyPageTitle = value ?? string.Empty; } }
		public string PropertyPageDescription { get { return propertyPageDescription; } set { propertyPageDescription = value ?? string.Empty; } }
		public string WizardHeaderDescription { get { return wizardHeaderDescription; } set { wizardHeaderDescription = value ?? string.Empty; } }
		public string WizardPageDescription { get { return wizardPageDescription; } set { wizardPageDescription = value ?? string.Empty; } }
		public string WizardPageTitle { get { return wizardPageTitle; } set { wizardPageTitle = value ?? string.Empty; } }
		public string WizardStepCaption { get { return wizardStepCaption; } set { wizardStepCaption = value ?? string.Empty; } }

		public virtual void PageActivate(EditorNavigation navigation)
		{
		}

		public virtual bool PageValidate(EditorNavigation navigation)
		{
			return true;
		}

		/// <summary>Client size of the editor for a page of this size.</summary>
		internal static Size EditorClientSize(EditorSize size)
		{
			switch (size)
			{
				case EditorSize.Small: return new Size(420, 300);
				case EditorSize.Large: return new Size(560, 440);
				default: return new Size(480, 360);
			}
		}
	}

	/// <summary>
	/// Shows its pages one at a time, with Back, Next, Finish and Cancel. Finish on the last page
	/// calls OnFinish; the wizard closes with OK when that returns true.
	/// </summary>
	public class WizardForm : Form
	{
		private readonly System.Collections.Generic.List<PageBase> pages = new System.Collections.Generic.List<PageBase>();
		private int current = -1;
		private readonly Label titleLabel = new Label();
		private readonly Label descriptionLabel = new Label();
		private readonly Panel pagePanel = new Panel();
		private readonly Button backButton = new Button();
		private readonly Button nextButton = new Button();
		private readonly Button cancelButton = new Button();

		public WizardForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = PageBase.EditorClientSize(EditorSize.Medium);

			Panel header = new Panel();
			header.Dock = DockStyle.Top;
			header.Size = new Size(ClientSize.Width, 62);
			header.BackColor = SystemColors.Window;
			titleLabel.Font = new Font(Font, FontStyle.Bold);
			titleLabel.SetBounds(12, 8, 440, 18);
			titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			descriptionLabel.SetBounds(24, 26, 430, 34);
			descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			header.Controls.Add(titleLabel);
			header.Controls.Add(descriptionLabel);

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Size = new Size(ClientSize.Width, 40);
			SetButton(backButton, "Back", 3);
			SetButton(nextButton, "Next", 2);
			SetButton(cancelButton, "Cancel", 1);
			cancelButton.DialogResult = DialogResult.Cancel;
			CancelButton = cancelButton;
			buttons.Controls.AddRange(new Control[] { backButton, nextButton, cancelButton });
			backButton.Click += delegate { Move(-1, EditorNavigation.Back); };
			nextButton.Click += delegate { NextOrFinish(); };

			pagePanel.Dock = DockStyle.Fill;
			pagePanel.Padding = new Padding(12);
			Controls.Add(pagePanel);
			Controls.Add(buttons);
			Controls.Add(header);
		}

		private void SetButton(Button button, string key, int slot)
		{
			button.Text = Data.Globals.LocalizedStrings.Load("PasswordManager_Button_", key);
			button.SetBounds(ClientSize.Width - slot * 84, 8, 75, 23);
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		}

		public System.Collections.Generic.List<PageBase> Pages
		{
			get { return pages; }
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			EditorSize size = EditorSize.Small;
			foreach (PageBase page in pages)
				if (page.ParentSize > size) size = page.ParentSize;
			ClientSize = PageBase.EditorClientSize(size);
			if (pages.Count > 0)
				Move(1, EditorNavigation.Next);
		}

		/// <summary>
		/// Whether the page at index takes part, given what the earlier pages hold.
		/// </summary>
		protected virtual bool IsPageShown(int index)
		{
			return true;
		}

		private int NextShown(int from, int step)
		{
			for (int i = from + step; i >= 0 && i < pages.Count; i += step)
			{
				if (IsPageShown(i))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Runs when Finish is pressed on the last page and it is valid.
		/// </summary>
		protected virtual bool OnFinish()
		{
			return true;
		}

		private void NextOrFinish()
		{
			if (NextShown(current, 1) >= 0)
			{
				Move(1, EditorNavigation.Next);
			}
			else if (pages[current].PageValidate(EditorNavigation.Finish) && OnFinish())
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void Move(int step, EditorNavigation navigation)
		{
			if (current >= 0 && step > 0 && !pages[current].PageValidate(navigation))
				return;
			current = NextShown(current, step);
			pagePanel.Controls.Clear();
			PageBase page = pages[current];
			page.Dock = DockStyle.Fill;
			pagePanel.Controls.Add(page);
			titleLabel.Text = page.WizardPageTitle;
			descriptionLabel.Text = page.WizardHeaderDescription.Length > 0 ? page.WizardHeaderDescription : page.WizardPageDescription;
			backButton.Enabled = NextShown(current, -1) >= 0;
			nextButton.Text = Data.Globals.LocalizedStrings.Load("PasswordManager_Button_", NextShown(current, 1) < 0 ? "Finish" : "Next");
			page.PageActivate(navigation);
		}
	}

	/// <summary>
	/// Shows its pages as tabs, with OK and Cancel. OK validates every page, then calls OnApply;
	/// the dialog closes with OK when that returns true.
	/// </summary>
	public class PropertyDialog : Form
	{
		private readonly TabControl tabs = new TabControl();
		private readonly System.Collections.Generic.List<PageBase> pages = new System.Collections.Generic.List<PageBase>();

		public PropertyDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = PageBase.EditorClientSize(EditorSize.Medium);

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Size = new Size(ClientSize.Width, 40);
			Button ok = new Button();
			Button cancel = new Button();
			ok.Text = Data.Globals.LocalizedStrings.Load("PasswordManager_Button_", "OK");
			cancel.Text = Data.Globals.LocalizedStrings.Load("PasswordManager_Button_", "Cancel");
			ok.SetBounds(ClientSize.Width - 168, 8, 75, 23);
			cancel.SetBounds(ClientSize.Width - 84, 8, 75, 23);
			ok.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cancel.DialogResult = DialogResult.Cancel;
			CancelButton = cancel;
			ok.Click += delegate { Apply(); };
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);

			tabs.Dock = DockStyle.Fill;
			Controls.Add(tabs);
			Controls.Add(buttons);
		}

		public void AddPage(PageBase page)
		{
			pages.Add(page);
			TabPage tab = new TabPage(page.PropertyPageTitle);
			page.Dock = DockStyle.Fill;
			tab.Controls.Add(page);
			tabs.TabPages.Add(tab);
			if (page.ParentSize == EditorSize.Large)
				ClientSize = PageBase.EditorClientSize(EditorSize.Large);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			foreach (PageBase page in pages)
				page.PageActivate(EditorNavigation.Undefined);
		}

		/// <summary>Runs when OK is pressed and every page is valid.</summary>
		protected virtual bool OnApply()
		{
			return true;
		}

		private void Apply()
		{
			for (int i = 0; i < pages.Count; i++)
			{
				if (!pages[i].PageValidate(EditorNavigation.Ok))
				{
					tabs.SelectedIndex = i;
					return;
				}
			}
			if (OnApply())
				DialogResult = DialogResult.OK;
		}
	}
}
