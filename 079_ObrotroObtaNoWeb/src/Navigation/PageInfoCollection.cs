using System;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Defines a collection of <see cref="PageInfo"/>.
	/// </summary>
	public class PageInfoCollection : System.Collections.ObjectModel.Collection<PageInfo>
	{
		#region Public methods

		/// <summary>
		/// Returns a <see cref="PageInfo"/> by ID. 
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public PageInfo FindByID(string id)
		{
			for (int i = 0; i < Count; i++)
			{
				PageInfo item = this[i];
				// This comparison is case-sensitive. With duplicate IDs, the first page in
				// collection order is returned.
				if (String.Compare(id, item.ID) == 0)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a <see cref="PageInfo"/> by URL.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns></returns>
		public PageInfo FindByUrl(Uri url)
		{
			for (int i = 0; i < Count; i++)
			{
				PageInfo item = this[i];
				// The first match in collection order wins. PageInfo matching is by substring, so
				// a broader entry listed earlier can shadow a later one.
				if (item.MatchesUrl(url))
				{
					return item;
				}
			}

			return null;
		}

		#endregion
	}
}
