/*
 * Wraps CollectionBase's list with a typed indexer that casts each element to TLinkLabel, and
 * AddRange appends another collection's items one at a time in index order.
 */
using System;
using System.Collections;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// A typed collection of TLinkLabel controls.
	/// </summary>
	[Serializable]
	public class CollectionOfTLinkLabel : CollectionBase
	{
		public TLinkLabel this[int index]
		{
			get { return (TLinkLabel)List[index]; }
			set { List[index] = value; }
		}

		public int Add(TLinkLabel item) { return List.Add(item); }
		public void AddRange(CollectionOfTLinkLabel items) { for (int i = 0; i < items.Count; i++) Add(items[i]); }
		public void Remove(TLinkLabel item) { List.Remove(item); }
	}
}
