using System;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Represents a panel item.
	/// </summary>
	public class PanelItemInfo : ICloneable
	{
		#region Private fields

		private bool _expanded;
		private PanelItemInfoCollection _items;
		private PageInfo _navigatePage;
		private string _text;
		private string _desc;
		private string _img;
		private NameValueCollection _resourceKeys;
		private PageInfoCollection _subPages;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelItemInfo"/> class.
		/// </summary>
		public PanelItemInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelItemInfo"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		public PanelItemInfo(string text)
			: this(text, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelItemInfo"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="navigatePage">The navigate page.</param>
		public PanelItemInfo(string text, PageInfo navigatePage)
			: this(text, navigatePage, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelItemInfo"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="navigatePage">The navigate page.</param>
		/// <param name="expanded">if set to <c>true</c> [expanded].</param>
		public PanelItemInfo(string text, PageInfo navigatePage, bool expanded)
			: this(text, null, null, navigatePage, expanded, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelItemInfo"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="desc">The desc.</param>
		/// <param name="img">The img.</param>
		/// <param name="navigatePage">The navigate page.</param>
		/// <param name="expanded">if set to <c>true</c> [expanded].</param>
		/// <param name="resourceKeys">The resource keys.</param>
		public PanelItemInfo(string text, string desc, string img, PageInfo navigatePage, bool expanded, NameValueCollection resourceKeys)
		{
			this._text = text;
			this._desc = desc;
			this._img = img;
			this._expanded = expanded;
			this._navigatePage = navigatePage;
			this._resourceKeys = resourceKeys;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="PanelItemInfo"/> is expanded.
		/// </summary>
		/// <value><c>true</c> if expanded; otherwise, <c>false</c>.</value>
		public bool Expanded
		{
			get { return this._expanded; }
			set { this._expanded = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has items.
		/// </summary>
		/// <value><c>true</c> if this instance has items; otherwise, <c>false</c>.</value>
		public bool HasItems
		{
			// Reads the field directly, so the Items getter does not create an empty collection.
			get { return (this._items != null && this._items.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has sub pages.
		/// </summary>
		/// <value><c>true</c> if this instance has sub pages; otherwise, <c>false</c>.</value>
		public bool HasSubPages
		{
			get { return (this._subPages != null && this._subPages.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is valid for user.
		/// </summary>
		/// <value><c>true</c> if this instance is valid for user; otherwise, <c>false</c>.</value>
		public bool IsValidForUser
		{
			get
			{
				// Only the navigate page is checked. Sub pages do not affect whether the item is
				// visible.
				return (this._navigatePage == null || this._navigatePage.IsValidForUser);
			}
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public PanelItemInfoCollection Items
		{
			get
			{
				if (this._items == null)
				{
					this._items = new PanelItemInfoCollection();
				}
				return this._items;
			}
		}

		/// <summary>
		/// Gets or sets the navigate page.
		/// </summary>
		/// <value>The navigate page.</value>
		public PageInfo NavigatePage
		{
			get { return this._navigatePage; }
			set { this._navigatePage = value; }
		}

		/// <summary>
		/// Gets the sub pages.
		/// </summary>
		/// <value>The sub pages.</value>
		public PageInfoCollection SubPages
		{
			get
			{
				if (this._subPages == null)
				{
					this._subPages = new PageInfoCollection();
				}
				return this._subPages;
			}
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get
			{
				// The lookup order is: localized resource, then the raw text, then an empty
				// string. The raw text is also passed in as the resource's default value.
				string explicitText = GetExplicitLocalizationString("Text", this._text, false);
				if (explicitText != null)
				{
					return explicitText;
				}

				if (this._text != null)
				{
					return this._text;
				}

				return String.Empty;
			}
			set { this._text = value; }
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Desc
		{
			get
			{
				string explicitText = GetExplicitLocalizationString("Desc", this._desc, false);
				if (explicitText != null)
				{
					return explicitText;
				}

				if (this._desc != null)
				{
					return this._desc;
				}

				return String.Empty;
			}
			set { this._desc = value; }
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		/// <value>The image.</value>
		public string Img
		{
			get
			{
				if (this._img != null)
				{
					return this._img;
				}

				return String.Empty;
			}
			set { this._img = value; }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Returns a new copy of this instance.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			PanelItemInfo clone = new PanelItemInfo();

			clone._text = this._text;
			clone._desc = this._desc;
			clone._img = this._img;
			clone._expanded = this._expanded;
			// This is a deep copy, so filtering a per-user clone never changes the shared tree it
			// was copied from.
			if (this._navigatePage != null)
			{
				clone._navigatePage = (PageInfo) this._navigatePage.Clone();
			}
			if (this._resourceKeys != null)
			{
				clone._resourceKeys = new NameValueCollection(this._resourceKeys);
			}
			// Enumerating Items and SubPages here creates empty collections on this instance as
			// well. HasItems and HasSubPages still report false afterwards.
			foreach (PanelItemInfo item in Items)
			{
				clone.Items.Add((PanelItemInfo) item.Clone());
			}
			foreach (PageInfo page in SubPages)
			{
				clone.SubPages.Add((PageInfo) page.Clone());
			}

			return clone;
		}

		/// <summary>
		/// Gets the explicit localization string.
		/// </summary>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="throwIfNotFound">if set to <c>true</c> [throw if not found].</param>
		/// <returns></returns>
		protected string GetExplicitLocalizationString(string attributeName, string defaultValue, bool throwIfNotFound)
		{
			if (attributeName == null)
			{
				throw new ArgumentNullException("attributeName");
			}

			string explicitValue = null;

			if (this._resourceKeys != null)
			{
				// HandleResourceAttribute adds two values per attribute in a fixed order: the
				// class key, then the resource key.
				string[] keys = this._resourceKeys.GetValues(attributeName);
				// If no pair is stored, null is returned and the getter falls back to the raw
				// value.
				if (keys == null || keys.Length <= 1)
				{
					return null;
				}

				explicitValue = LocalizationUtility.GetExplicitLocalizationString(keys[0], keys[1], defaultValue, throwIfNotFound);
			}
			return explicitValue;
		}

		/// <summary>
		/// Determines whether the <see cref="PageInfo.Url"/> property of the <see cref="NavigatePage"/> property or any of the <see cref="SubPages"/> instances matches the specified <paramref name="url"/>.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns>
		/// 	<c>true</c> if this instance matches the specified <paramref name="url"/>; otherwise, <c>false</c>.
		/// </returns>
		public bool MatchesUrl(Uri url)
		{
			// The navigate page is checked before the sub pages, and the sub pages are checked in
			// file order. The first match wins.
			if (NavigatePage != null && NavigatePage.MatchesUrl(url))
			{
				return true;
			}

			if (HasSubPages)
			{
				foreach (PageInfo subPage in SubPages)
				{
					if (subPage.MatchesUrl(url))
					{
						return true;
					}
				}
			}

			return false;
		}

		#endregion
	}
}
