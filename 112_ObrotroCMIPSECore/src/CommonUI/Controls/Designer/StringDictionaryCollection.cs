using System;
using System.Collections;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls.Designer
{
	/// <summary>
	/// This class holds the collection of string dictionary items.
    /// design-time support for displaying controls with the dictionary attached.
	/// </summary>
	public class StringDictionaryCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public StringDictionaryCollection()
		{
		}

		/// <summary>
		/// The Add method of the collection.
		/// </summary>
		/// <param name="si">StringDictionaryItem, the item to be added</param>
		/// <returns>StringDictionaryItem, the item that was added</returns>
		public StringDictionaryItem Add(StringDictionaryItem si)
		{
			// Returns the same instance it was given. Null and duplicate items are accepted as
			// they are.
			InnerList.Add(si);
			return si;
		}

		/// <summary>
		/// The Insert method of the collection
		/// Adds the item in the position specified.
		/// </summary>
		/// <param name="index">int, the position to insert the item</param>
		/// <param name="si">StringDictionaryItem, the item to insert</param>
		public void Insert(int index, StringDictionaryItem si)
		{
			InnerList.Insert(index, si);
		}

		/// <summary>
		/// The Remove method of the collection
		/// Removes a single item from the collection
		/// </summary>
		/// <param name="si">StringDictionaryItem, the item to remove from the collection</param>
		public void Remove(StringDictionaryItem si)
		{
			InnerList.Remove(si);
		}

		/// <summary>
		/// The Contains method of the collection
		/// Find out if an item exists in the collection
		/// </summary>
		/// <param name="si">StringDictionaryItem, the item to look for</param>
		/// <returns>bool, true if it exists in the collection, false otherwise.</returns>
		public bool Contains(StringDictionaryItem si)
		{
			return InnerList.Contains(si);
		}

		/// <summary>
		/// The StringDictionaryItem indexer.  Allows for integer accessing of the collection
        /// Like: <example>collection[3]</example>
		/// </summary>
		public StringDictionaryItem this[int i]
		{
			get
			{
				// The cast throws InvalidCastException if the list holds an item of another type;
				// the setter below does not check type.
				return (StringDictionaryItem) InnerList[i];
			}
			set
			{
				 InnerList[i] = value;
			}
		}

		/// <summary>
		/// The StringDictionaryItem indexer.  Allows for string acessing of the collection.
		/// Acceses based on the string Key and not on the value
		/// </summary>
		public StringDictionaryItem this[string s]
		{
			get
			{
				// compare
				foreach (StringDictionaryItem si in InnerList)
				{
					// Keys match ignoring case under the current culture, so "Key" and "KEY" reach
					// the same item, and the first match in list order wins.
					if (si.Key.Equals(s, StringComparison.CurrentCultureIgnoreCase))
						return si;
				}
				// A missing key yields null rather than throwing.
				return null;
			}
			set
			{
				// see if it's in the list
				for (int i = 0; i < InnerList.Count; i++)
				{
					StringDictionaryItem si = (StringDictionaryItem) InnerList[i];
					// Uses the same match as the getter, so a set replaces exactly the item a get
					// would return.
					if (si.Key.Equals(s, StringComparison.CurrentCultureIgnoreCase))
					{
						// The whole item is swapped, so the stored key becomes value's own Key
						// even if it differs from s.
						InnerList[i] = value;
						return;
					}
				}
				// nope, add it to the list.
				this.Add(value);
			}
		}

        /// <summary>
        /// Returns the index of the given StringDictionaryItem in the collection.
        /// </summary>
        /// <param name="item">The item to search for.</param>
        /// <returns>The index in the collection.</returns>
        public int IndexOf(StringDictionaryItem item)
        {
            return InnerList.IndexOf(item);
        }

        /// <summary>
        /// Copies all of the items in this collection to the specified array.
        /// </summary>
        /// <param name="array">The array to store the copied items in.</param>
        /// <param name="arrayIndex">The index to start copying items into.</param>
        public void CopyTo(StringDictionaryItem[] array, int arrayIndex)
        {
            InnerList.CopyTo(array, arrayIndex);
        }
	}
}
