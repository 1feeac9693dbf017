using System;
using System.Collections;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm
{
	#region CollectionOfCmo
	/// <summary>
	/// Typed list of farm CMOs over CollectionBase. Every change goes through List, so
	/// CollectionBase validation applies and a null item is rejected with ArgumentNullException.
	/// </summary>
	public class CollectionOfCmo : CollectionBase
	{
		#region constructors
		/// <summary>
		/// Creates an empty collection
		/// </summary>
		public CollectionOfCmo() {}
		/// <summary>
		/// Creates an collection filled with CMO's from the supplied collection
		/// </summary>
		/// <param name="source">source CMO collection</param>
		public CollectionOfCmo(CollectionOfCmo source) 
		{
			// A null source throws. Items are copied by reference, so both collections hold the
			// same CMOs.
			for (int i=0; i<source.Count; i++)
			{
				this.List.Add(source[i]);
			}
		}
		/// <summary>
		/// Creates an collection filled with CMO's from the supplied array
		/// </summary>
		/// <param name="source">source CMO array</param>
		public CollectionOfCmo(Cmo[] source)
		{
			for (int i=0; i<source.Length; i++)
			{
				this.List.Add(source[i]);
			}
		}
		#endregion
		
		#region public members
		/// <summary>
		/// Reading casts to Cmo. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public Cmo this[int index]
		{
			get { return (Cmo)this.List[index]; }
			set { this.List[index] = value; }
		}
		/// <summary>
		/// Adds an CMO to the collection
		/// </summary>
		/// <param name="item">CMO to be added</param>
		/// <returns>index at which item has been added</returns>
		public virtual int Add(Cmo item) 
		{
			return this.List.Add(item);
		}
		/// <summary>
		/// Adds an array of CMO's to the collection
		/// </summary>
		/// <param name="item">CMO's to be added</param>
		public virtual void AddRange(Cmo[] item)
		{
			// Each item goes through Add, so an override of Add also applies here. An exception
			// stops the loop and leaves the earlier items added.
			for (int i=0; i<item.Length; i++)
			{
				this.Add(item[i]);
			}
		}
		/// <summary>
		/// Adds a collection of CMO's 
		/// </summary>
		/// <param name="item">CMO's to be added</param>
		public virtual void AddRange(CollectionOfCmo item)
		{
			for (int i=0; i<item.Count; i++)
			{
				this.Add(item[i]);
			}
		}
		/// <summary>
		/// Inserts an CMO at the specified index
		/// </summary>
		/// <param name="index">index to be used for insert</param>
		/// <param name="item">CMO to be added</param>
		public virtual void Insert(int index, Cmo item) 
		{
			// An index below 0 or above Count throws ArgumentOutOfRangeException.
			this.List.Insert(index, item);
		}
		/// <summary>
		/// Removes and CMO from the collection
		/// </summary>
		/// <param name="item">CMO to be removed</param>
		public virtual void Remove(Cmo item) 
		{
			// Removing an item that is not in the list throws ArgumentException.
			this.List.Remove(item);
		}
		/// <summary>
		/// Clears all entries from the collection
		/// </summary>
		public virtual new void Clear() 
		{
			// Hides CollectionBase.Clear instead of overriding it. A call through a CollectionBase
			// reference runs the base method.
			this.List.Clear();
		}
		/// <summary>
		/// Determines if an CMO is present in the collection
		/// </summary>
		/// <param name="item">CMO to be looked for</param>
		/// <returns>true if present, false otherwise</returns>
		public bool Contains(Cmo item) 
		{
			// Matching uses Equals, so the result depends on how Cmo defines equality. IndexOf
			// gives -1 when the item is absent.
			return this.List.Contains(item);
		}
		/// <summary>
		/// Determines the index of an CMO in the collection
		/// </summary>
		/// <param name="item">CMO to be looked for</param>
		/// <returns>index in the collection</returns>
		public int IndexOf(Cmo item) 
		{
			return this.List.IndexOf(item);
		}
		/// <summary>
		/// Copies all CMO's to an array
		/// </summary>
		/// <param name="array">array to be filled with CMO's</param>
		/// <param name="index">starting index in the array</param>
		public void CopyTo(Cmo[] array, int index) 
		{
			this.List.CopyTo(array, index);
		}
		/// <summary>
		/// Exposes the enumerator for iteration over all CMO's
		/// </summary>
		/// <returns>an enumerator for the collection</returns>
		public new CmoEnumerator GetEnumerator() 
		{
			// Hides the base enumerator, so foreach over a CollectionOfCmo variable yields typed
			// Cmo items. Changing the collection during enumeration makes MoveNext throw.
			return new CmoEnumerator(this);
		}

		/// <summary>
		/// Enumerator for iterating the collection
		/// </summary>
		/// <seealso cref="Cmo" />
		/// <seealso cref="CollectionOfCmo"/>
		public class CmoEnumerator : IEnumerator 
		{
			/// <summary>
			/// The underlying enumerator used
			/// </summary>
			private IEnumerator m_enum;

			/// <summary>
			/// Creates an enumerator for the specified collection
			/// </summary>
			/// <param name="coll">the collection to be exposed</param>
			public CmoEnumerator(CollectionOfCmo coll) 
			{
				m_enum = ((IEnumerable)coll).GetEnumerator();
			}

			/// <summary>
			/// Returns the current CMO
			/// </summary>
			public Cmo Current 
			{
				get 
				{
					return (Cmo)m_enum.Current;
				}
			}
			/// <summary>
			/// The interface members forward to the same underlying enumerator as the typed ones.
			/// </summary>
			object IEnumerator.Current 
			{
				get 
				{
					return m_enum.Current;
				}
			}

			/// <summary>
			/// Moves the enumerator to the next entry
			/// </summary>
			/// <returns>true if it was possible, false if no more entries</returns>
			public bool MoveNext() 
			{
				return m_enum.MoveNext();
			}
			bool IEnumerator.MoveNext() 
			{
				return m_enum.MoveNext();
			}

			/// <summary>
			/// Resets the enumerator
			/// </summary>
			public void Reset() 
			{
				m_enum.Reset();
			}
			void IEnumerator.Reset() 
			{
				m_enum.Reset();
			}
		}
		#endregion
	}
	#endregion
}
