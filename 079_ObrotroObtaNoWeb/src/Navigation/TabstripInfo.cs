using System;
using System.Web;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Represents the tabstrip: the site's tabs in file order.
	/// </summary>
	public class TabstripInfo : ICloneable
	{
		#region Private fields

		private static readonly string _tabQueryKey = "tab";
		private TabInfoCollection _tabs;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the tabs.
		/// </summary>
		public TabInfoCollection Tabs
		{
			get
			{
				if (this._tabs == null)
				{
					this._tabs = new TabInfoCollection();
				}
				return this._tabs;
			}
		}

		/// <summary>
		/// Gets the tab of the current request: the tab named by the "tab" query string item, else
		/// the first tab with a page that matches the request URL, else the first tab.
		/// </summary>
		public TabInfo SelectedTab
		{
			get
			{
				HttpRequest request = HttpContext.Current.Request;
				string tabName = request.QueryString[_tabQueryKey];
				if (!string.IsNullOrEmpty(tabName))
				{
					foreach (TabInfo tab in Tabs)
					{
						if (string.Compare(tab.Name, tabName, true) == 0)
						{
							return tab;
						}
					}
				}

				foreach (TabInfo tab in Tabs)
				{
					if (tab.MatchesUrl(request.Url))
					{
						return tab;
					}
				}

				return Tabs.Count > 0 ? Tabs[0] : null;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Filters each tab for the current user and removes the tabs left without pages.
		/// </summary>
		public void AssertVisibility()
		{
			for (int i = 0; i < Tabs.Count; i++)
			{
				TabInfo tab = Tabs[i];
				tab.AssertVisibility();
				if (tab.Pages.Count == 0)
				{
					Tabs.RemoveAt(i);
					i--;
				}
			}
		}

		/// <summary>
		/// Returns a deep copy of this instance, so that filtering the copy leaves the cached tabstrip whole.
		/// </summary>
		public object Clone()
		{
			TabstripInfo clone = new TabstripInfo();
			foreach (TabInfo tab in Tabs)
			{
				clone.Tabs.Add((TabInfo) tab.Clone());
			}
			return clone;
		}

		#endregion
	}
}
