using System.Collections;

namespace Obrotro.WinFormsControls.Wizard
{
	/// <summary>
	/// The pages of a WizardBase in step order; a page's index here is what NextPageIndex and
	/// PrevPageIndex point at.
	/// </summary>
	public class CollectionOfWizardPage : CollectionBase
	{
		public WizardPage this[int index]
		{
			get { return (WizardPage)List[index]; }
			set { List[index] = value; }
		}

		public int Add(WizardPage page)
		{
			return List.Add(page);
		}

		public void Insert(int index, WizardPage page)
		{
			List.Insert(index, page);
		}

		public void Remove(WizardPage page)
		{
			List.Remove(page);
		}

		public bool Contains(WizardPage page)
		{
			return List.Contains(page);
		}

		public int IndexOf(WizardPage page)
		{
			return List.IndexOf(page);
		}
	}
}
