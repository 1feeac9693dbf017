/*
 * A strongly typed list of RationalisedViewTreeNode built on CollectionBase. The typed members
 * forward to the base List, which stores items as object, and cast back on the way out. Sort goes
 * to InnerList instead. The nested enumerator wraps the base enumerator and casts Current, so
 * foreach over the collection yields typed nodes without casts at the call site.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.CmiFramework.Discovery
{
	[Serializable]
	internal class CollectionOfRationalisedViewTreeNode : CollectionBase
	{
		public CollectionOfRationalisedViewTreeNode()
		{
		}

		/// <summary>
		/// Adds the source's items one by one in their order. A null source throws as soon as
		/// AddRange reads its Count.
		/// </summary>
		public CollectionOfRationalisedViewTreeNode(CollectionOfRationalisedViewTreeNode source)
		{
			AddRange(source);
		}

		public CollectionOfRationalisedViewTreeNode(RationalisedViewTreeNode[] source)
		{
			AddRange(source);
		}

		public RationalisedViewTreeNode this[int index]
		{
			// The cast depends on the typed members having stored only RationalisedViewTreeNode
			// items.
			get { return (RationalisedViewTreeNode) List[index]; }
			set { List[index] = value; }
		}

		public int Add(RationalisedViewTreeNode item)
		{
			// Returns the index at which the item was appended. For example, this returns 3 when
			// the list already held three items.
			return List.Add(item);
		}

		public void AddRange(RationalisedViewTreeNode[] item)
		{
			for (int i=0; i<item.Length; i++)
				Add(item[i]);
		}

		public void AddRange(CollectionOfRationalisedViewTreeNode item)
		{
			for (int i=0; i<item.Count; i++)
				Add(item[i]);
		}

		public void Insert(int index, RationalisedViewTreeNode item)
		{
			List.Insert(index, item);
		}

		public void Remove(RationalisedViewTreeNode item)
		{
			List.Remove(item);
		}

		public bool Contains(RationalisedViewTreeNode item)
		{
			return List.Contains(item);
		}

		public int IndexOf(RationalisedViewTreeNode item)
		{
			return List.IndexOf(item);
		}

		public void CopyTo(RationalisedViewTreeNode[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public void Sort()
		{
			// Sorts InnerList directly, so CollectionBase's validation hooks are not called.
			// Sorting without a comparer needs the nodes to implement IComparable, otherwise
			// ArrayList throws.
			InnerList.Sort();
		}

		public void Sort(IComparer comparer)
		{
			InnerList.Sort(comparer);
		}

		public EnumeratorOfRationalisedViewTreeNode GetEnumerator()
		{
			return new EnumeratorOfRationalisedViewTreeNode(this);
		}

		public class EnumeratorOfRationalisedViewTreeNode : IEnumerator
		{
            private IEnumerator m_enum;

            public EnumeratorOfRationalisedViewTreeNode(CollectionOfRationalisedViewTreeNode coll)
			{
				// The cast to IEnumerable is needed. Without it, coll.GetEnumerator() would bind
				// to the typed method that creates this enumerator and recurse without end.
				m_enum = ((IEnumerable) coll).GetEnumerator();
			}

			public RationalisedViewTreeNode Current
			{
				// Casts lazily, so an item of the wrong type fails here rather than when it was
				// added.
				get { return (RationalisedViewTreeNode) m_enum.Current; }
			}

			object IEnumerator.Current
			{
				get { return m_enum.Current; }
			}

			public bool MoveNext()
			{
				return m_enum.MoveNext();
			}

			bool IEnumerator.MoveNext()
			{
				return m_enum.MoveNext();
			}

			public void Reset()
			{
				m_enum.Reset();
			}

			void IEnumerator.Reset()
			{
				m_enum.Reset();
			}
		}
	}
}
