using System;
using System.Collections.Generic;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Represents a panelbar.
	/// </summary>
	public class PanelbarInfo : ICloneable
	{
		#region Private fields

		private PanelItemInfoCollection _items;
		private PanelbarType _type;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelbarInfo"/> class.
		/// </summary>
		public PanelbarInfo()
			: this(PanelbarType.Custom)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PanelbarInfo"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public PanelbarInfo(PanelbarType type)
		{
			this._type = type;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets a value indicating whether this instance has items.
		/// </summary>
		/// <value><c>true</c> if this instance has items; otherwise, <c>false</c>.</value>
		public bool HasItems
		{
			get { return (this._items != null && this._items.Count > 0); }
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
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public PanelbarType Type
		{
			get { return this._type; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Removes the items that are not valid for the current user.
		/// </summary>
		public void AssertVisibility()
		{
			// Other types never get items from parsing, so there is nothing to filter.
			if (Type == PanelbarType.Custom && HasItems)
			{
				AssertVisibility(Items);
			}
		}

		/// <summary>
		/// Returns a new copy of this instance.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// Type has no setter, so the field is copied directly after construction.
			PanelbarInfo clone = new PanelbarInfo();

			clone._type = this._type;
			foreach (PanelItemInfo item in Items)
			{
				clone.Items.Add((PanelItemInfo) item.Clone());
			}

			return clone;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Returns the <see cref="PanelItemInfo"/> that matches the specified <paramref name="url"/>.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns></returns>
		internal PanelItemInfo GetPanelItemForUrl(Uri url)
		{
			return GetPanelItemForUrl(url, Items);
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Removes the items that are not valid for the current user, and the parent items left without children.
		/// </summary>
		/// <param name="items">The items.</param>
		protected void AssertVisibility(PanelItemInfoCollection items)
		{
			// Removing an item shifts the later items down one place. Decrementing i makes the
			// loop revisit the same index.
			for (int i = 0; i < items.Count; i++)
			{
				PanelItemInfo item = items[i];
				if (!item.IsValidForUser)
				{
					items.Remove(item);
					i--;
				}
				else if (item.HasItems)
				{
					AssertVisibility(item.Items);
					// A parent whose children were all removed is removed too. An item that had no
					// children to begin with is kept if it is valid.
					if (!item.HasItems)
					{
						items.Remove(item);
						i--;
					}
				}
			}
		}

		/// <summary>
		/// Returns the <see cref="PanelItemInfo"/> in the specified collection or its children that matches the specified <paramref name="url"/>.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="items">The items.</param>
		/// <returns></returns>
		protected PanelItemInfo GetPanelItemForUrl(Uri url, PanelItemInfoCollection items)
		{
			// This is depth-first and in file order. A parent is tested before its children, so a
			// matching parent hides any matching child.
			foreach (PanelItemInfo item in items)
			{
				if (item.MatchesUrl(url))
				{
					return item;
				}

				if (item.HasItems)
				{
					PanelItemInfo childItem = GetPanelItemForUrl(url, item.Items);
					if (childItem != null)
					{
						return childItem;
					}
				}
			}

			return null;
		}

		#endregion
	}
}
