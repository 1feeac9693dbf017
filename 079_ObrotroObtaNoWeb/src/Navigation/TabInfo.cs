using System;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Represents a tab of the tabstrip: its pages and its panelbars.
	/// </summary>
	public class TabInfo : ICloneable
	{
		#region Private fields

		private string _name;
		private string _text;
		private string _preferenceName;
		private NameValueCollection _resourceKeys;
		private PageInfoCollection _pages;
		private PanelbarInfoCollection _panelbars;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TabInfo"/> class.
		/// </summary>
		public TabInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TabInfo"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="text">The text.</param>
		/// <param name="preferenceName">Name of the preference.</param>
		/// <param name="resourceKeys">The resource keys.</param>
		public TabInfo(string name, string text, string preferenceName, NameValueCollection resourceKeys)
		{
			this._name = name;
			this._text = text;
			this._preferenceName = preferenceName;
			this._resourceKeys = resourceKeys;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name
		{
			get { return this._name; }
		}

		/// <summary>
		/// Gets the name of the user preference this tab stands for.
		/// </summary>
		public string PreferenceName
		{
			get { return this._preferenceName; }
		}

		/// <summary>
		/// Gets the text: the localized resource, then the raw text, then an empty string.
		/// </summary>
		public string Text
		{
			get
			{
				if (this._resourceKeys != null)
				{
					string[] keys = this._resourceKeys.GetValues("Text");
					if (keys != null && keys.Length > 1)
					{
						string explicitText = LocalizationUtility.GetExplicitLocalizationString(keys[0], keys[1], this._text, false);
						if (explicitText != null)
						{
							return explicitText;
						}
					}
				}

				return this._text ?? String.Empty;
			}
		}

		/// <summary>
		/// Gets the pages.
		/// </summary>
		public PageInfoCollection Pages
		{
			get
			{
				if (this._pages == null)
				{
					this._pages = new PageInfoCollection();
				}
				return this._pages;
			}
		}

		/// <summary>
		/// Gets the panelbars.
		/// </summary>
		public PanelbarInfoCollection Panelbars
		{
			get
			{
				if (this._panelbars == null)
				{
					this._panelbars = new PanelbarInfoCollection();
				}
				return this._panelbars;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Removes the pages that are not valid for the current user and filters the panelbars.
		/// </summary>
		public void AssertVisibility()
		{
			for (int i = 0; i < Pages.Count; i++)
			{
				if (!Pages[i].IsValidForUser)
				{
					Pages.RemoveAt(i);
					i--;
				}
			}

			foreach (PanelbarInfo panelbar in Panelbars)
			{
				panelbar.AssertVisibility();
			}
		}

		/// <summary>
		/// Returns a new copy of this instance. Panel items that navigate to a page of the tab
		/// point at the copied page, as they do in the parsed tab.
		/// </summary>
		public object Clone()
		{
			TabInfo clone = new TabInfo(this._name, this._text, this._preferenceName,
				this._resourceKeys == null ? null : new NameValueCollection(this._resourceKeys));
			foreach (PageInfo page in Pages)
			{
				clone.Pages.Add((PageInfo) page.Clone());
			}
			foreach (PanelbarInfo panelbar in Panelbars)
			{
				PanelbarInfo panelbarClone = (PanelbarInfo) panelbar.Clone();
				RelinkPages(panelbarClone.Items, clone.Pages);
				clone.Panelbars.Add(panelbarClone);
			}

			return clone;
		}

		/// <summary>
		/// Returns <c>true</c> if a page or a panel item of this tab matches the specified <paramref name="url"/>.
		/// </summary>
		public bool MatchesUrl(Uri url)
		{
			if (Pages.FindByUrl(url) != null)
			{
				return true;
			}
			foreach (PanelbarInfo panelbar in Panelbars)
			{
				if (panelbar.GetPanelItemForUrl(url) != null)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Private methods

		private static void RelinkPages(PanelItemInfoCollection items, PageInfoCollection pages)
		{
			foreach (PanelItemInfo item in items)
			{
				if (item.NavigatePage != null && item.NavigatePage.ID != null)
				{
					PageInfo page = pages.FindByID(item.NavigatePage.ID);
					if (page != null)
					{
						item.NavigatePage = page;
					}
				}
				RelinkPages(item.Items, pages);
			}
		}

		#endregion
	}
}
