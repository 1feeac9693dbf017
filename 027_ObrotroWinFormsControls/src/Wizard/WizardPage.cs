using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Wizard
{
	/// <summary>
	/// One step of a WizardBase. The wizard links the pages through NextPageIndex and
	/// PrevPageIndex (indexes into its Pages; -1 before the first, Count after the last) and
	/// asks the page, through the OnWizard* methods, whether it may move.
	/// </summary>
	public class WizardPage : System.Windows.Forms.UserControl
	{
		private WizardBase m_parentWizard;
		private int m_nextPageIndex;
		private int m_prevPageIndex = -1;
		private string m_pageTitle = string.Empty;
		private string m_pageDescription = string.Empty;
		private string m_pageStepDescription = string.Empty;
		private int m_pageStepIndent;
		private bool m_introFinal;
		private bool m_placeholder;
		private bool m_disabled;
		private WizardSize m_parentSize = WizardSize.Normal;
		private bool m_parentSizeSet;

		/// <summary>The wizard holding this page, or null before it is added.</summary>
		[Browsable(false)]
		public WizardBase ParentWizard
		{
			get { return m_parentWizard; }
		}

		/// <summary>
		/// The size this page needs from its wizard; the wizard takes it when the page is added.
		/// </summary>
		[Category("Wizard"), DefaultValue(WizardSize.Normal)]
		public WizardSize ParentSize
		{
			get { return m_parentSize; }
			set
			{
				m_parentSize = value;
				m_parentSizeSet = true;
				if (m_parentWizard != null)
				{
					m_parentWizard.WizardSize = value;
				}
			}
		}

		[Browsable(false)]
		public int NextPageIndex
		{
			get { return m_nextPageIndex; }
			set { m_nextPageIndex = value; }
		}

		[Browsable(false)]
		public int PrevPageIndex
		{
			get { return m_prevPageIndex; }
			set { m_prevPageIndex = value; }
		}

		/// <summary>The page NextPageIndex points at, or null past the last page.</summary>
		[Browsable(false)]
		public WizardPage NextPage
		{
			get { return PageAt(m_nextPageIndex); }
		}

		/// <summary>The page PrevPageIndex points at, or null before the first page.</summary>
		[Browsable(false)]
		public WizardPage PrevPage
		{
			get { return PageAt(m_prevPageIndex); }
		}

		[Category("Wizard"), Localizable(true)]
		public string PageTitle
		{
			get { return m_pageTitle; }
			set { m_pageTitle = value; }
		}

		[Category("Wizard"), Localizable(true)]
		public string PageDescription
		{
			get { return m_pageDescription; }
			set { m_pageDescription = value; }
		}

		/// <summary>Text of this page in the steps list; empty shows the title.</summary>
		[Category("Wizard"), Localizable(true)]
		public string PageStepDescription
		{
			get { return m_pageStepDescription; }
			set { m_pageStepDescription = value; }
		}

		/// <summary>Indent level of this page in the steps list.</summary>
		[Category("Wizard"), DefaultValue(0)]
		public int PageStepIndent
		{
			get { return m_pageStepIndent; }
			set { m_pageStepIndent = value; }
		}

		/// <summary>An intro or final page: no header, the intro graphic beside it.</summary>
		[Category("Wizard"), DefaultValue(false)]
		public bool IntroFinal
		{
			get { return m_introFinal; }
			set { m_introFinal = value; }
		}

		/// <summary>A page that stands for steps added later: listed, skipped, not counted.</summary>
		[Category("Wizard"), DefaultValue(false)]
		public bool Placeholder
		{
			get { return m_placeholder; }
			set { m_placeholder = value; }
		}

		/// <summary>A disabled page is skipped by Next and Back and greyed in the steps.</summary>
		[Category("Wizard"), DefaultValue(false)]
		public bool Disabled
		{
			get { return m_disabled; }
			set { m_disabled = value; }
		}

		/// <summary>Makes this page the last one: Next leads past the last page, so Finish shows.</summary>
		public void MakeFinishPage()
		{
			SetNextPage(ParentWizard.Pages.Count);
		}

		/// <summary>Links this page to the page at the index: Next leads there, and that page's Back leads here.</summary>
		public void SetNextPage(int index)
		{
			m_nextPageIndex = index;
			WizardPage next = PageAt(index);
			if (next != null)
			{
				next.m_prevPageIndex = m_parentWizard.Pages.IndexOf(this);
			}
		}

		/// <summary>Links this page to the page at the index: Back leads there, and that page's Next leads here.</summary>
		public void SetPrevPage(int index)
		{
			m_prevPageIndex = index;
			WizardPage prev = PageAt(index);
			if (prev != null)
			{
				prev.m_nextPageIndex = m_parentWizard.Pages.IndexOf(this);
			}
		}

		public void SetParent(WizardBase wizard)
		{
			m_parentWizard = wizard;
			if (wizard != null && m_parentSizeSet)
			{
				wizard.WizardSize = m_parentSize;
			}
		}

		/// <summary>Gives the focus to the first control of the page that takes it.</summary>
		public virtual void SetPageFocus()
		{
			SelectNextControl(null, true, true, true, false);
		}

		/// <summary>Called when the page becomes the current one.</summary>
		public virtual void OnActivate()
		{
		}

		public virtual bool OnWizardNext()
		{
			return true;
		}

		public virtual bool OnWizardBack()
		{
			return true;
		}

		public virtual bool OnWizardFinish()
		{
			return true;
		}

		public virtual bool OnWizardCancel()
		{
			return true;
		}

		public virtual void OnWizardHelp()
		{
		}

		private WizardPage PageAt(int index)
		{
			if (m_parentWizard == null || index < 0 || index >= m_parentWizard.Pages.Count)
			{
				return null;
			}
			return m_parentWizard.Pages[index];
		}
	}
}
