namespace Obrotro.CMI.KnowledgeBaseExtension.KBArticles
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// A collection that stores <see cref='KnowledgeArticle'/> objects.
	/// </summary>
	[Serializable()]
	public class CollectionOfKnowledgeArticle : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref='CollectionOfKnowledgeArticle'/>.
		/// </summary>
		public CollectionOfKnowledgeArticle()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref='CollectionOfKnowledgeArticle'/> based on another <see cref='CollectionOfKnowledgeArticle'/>.
		/// </summary>
		/// <param name='source'>
		/// A <see cref='CollectionOfKnowledgeArticle'/> from which the contents are copied
		/// </param>
		public CollectionOfKnowledgeArticle(CollectionOfKnowledgeArticle source)
		{
			// The copy shares the same article objects as source; nothing is cloned. A null source
			// throws.
			this.AddRange(source);
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref='CollectionOfKnowledgeArticle'/> containing any array of <see cref='KnowledgeArticle'/> objects.
		/// </summary>
		/// <param name='source'>
		/// A array of <see cref='KnowledgeArticle'/> objects with which to intialize the collection
		/// </param>
		public CollectionOfKnowledgeArticle(KnowledgeArticle[] source)
		{
			this.AddRange(source);
		}
		
		/// <summary>
		/// Represents the entry at the specified index of the <see cref='KnowledgeArticle'/>.
		/// </summary>
		/// <param name='index'><para>The zero-based index of the entry to locate in the collection.</para></param>
		/// <value>
		/// The entry at the specified index of the collection.
		/// </value>
		/// <exception cref='System.ArgumentOutOfRangeException'><paramref name='index'/> is outside the valid range of indexes for the collection.</exception>
		public KnowledgeArticle this[int index]
		{
			get
			{
				return ((KnowledgeArticle)(List[index]));
			}
			set
			{
				// Replacing an entry does not renumber any OrderIndex.
				List[index] = value;
			}
		}
		
		/// <summary>
		/// Adds a <see cref='KnowledgeArticle'/> with the specified value to the 
		/// <see cref='CollectionOfKnowledgeArticle'/> .
		/// </summary>
		/// <param name="item">The <see cref='KnowledgeArticle'/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		/// <seealso cref='CollectionOfKnowledgeArticle.AddRange'/>
		public virtual int Add(KnowledgeArticle item)
		{
			return List.Add(item);
		}
		
		/// <summary>
		/// Copies the elements of an array to the end of the <see cref='CollectionOfKnowledgeArticle'/>.
		/// </summary>
		/// <param name='item'>
		/// An array of type <see cref='KnowledgeArticle'/> containing the objects to add to the collection.
		/// </param>
		/// <returns>
		/// None.
		/// </returns>
		/// <seealso cref='CollectionOfKnowledgeArticle'/>
		/// <seealso cref='CollectionOfKnowledgeArticle.Add'/>
		public virtual void AddRange(KnowledgeArticle[] item)
		{
			// A null array throws. Null elements are added as they are.
			for ( int i = 0; i < item.Length; i++ )
			{
				this.Add( item[ i ] );
			}
		}
		
		/// <summary>
		/// Adds the contents of another <see cref='CollectionOfKnowledgeArticle'/> to the end of the collection.
		/// </summary>
		/// <param name='item'>
		/// A <see cref='CollectionOfKnowledgeArticle'/> containing the objects to add to the collection.
		/// </param>
		/// <returns>
		/// None.
		/// </returns>
		///
		/// <seealso cref='CollectionOfKnowledgeArticle'/>
		/// <seealso cref='CollectionOfKnowledgeArticle.Add'/>
		public virtual void AddRange(CollectionOfKnowledgeArticle item)
		{
			for ( int i = 0; i < item.Count; i = i + 1 )
			{
				this.Add( item[ i ] );
			}
		}
		
		/// <summary>
		/// Inserts a <see cref='KnowledgeArticle'/> into the <see cref='CollectionOfKnowledgeArticle'/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index where <paramref name="item"/> should be inserted.</param>
		/// <param name="item">The <see cref='KnowledgeArticle'/> to insert.</param>
		/// <returns>None.</returns>
		///
		/// <seealso cref='CollectionOfKnowledgeArticle.Add'/>
		public virtual void Insert(int index, KnowledgeArticle item)
		{
			List.Insert(index, item);
		}
		
		/// <summary>
		/// Removes a specific <see cref='KnowledgeArticle'/> from the <see cref='CollectionOfKnowledgeArticle'/> .
		/// </summary>
		/// <param name="item">The <see cref='KnowledgeArticle'/> to remove from the <see cref='CollectionOfKnowledgeArticle'/>.</param>
		/// <returns>None.</returns>
		/// <exception cref='System.ArgumentException'><paramref name="item"/> is not found in the Collection. </exception>
		public virtual void Remove(KnowledgeArticle item)
		{

			// Every article ordered after the removed one moves down by one, so orders 0,1,2
			// become 0,1 after removing 1. A null item throws here. The renumbering runs before
			// List.Remove, so if item is absent the indexes are already shifted when that call
			// throws.
			CollectionOfKnowledgeArticle.KnowledgeArticleEnumerator e = this.GetEnumerator();
			while ( e.MoveNext() )
			{
				KnowledgeArticle ka = e.Current;
				if ( ka.OrderIndex > item.OrderIndex )
				{
					ka.OrderIndex = ka.OrderIndex - 1;
				}
			}

			List.Remove( item );
		}
	
		/// <summary>
		/// This hides CollectionBase.Clear. It does not reset OrderIndex on the articles it drops.
		/// </summary>
		public virtual void Clear()
		{
			this.List.Clear();
		}
	
		/// <summary>
		/// Determines if a specified <see cref='KnowledgeArticle'/> is in the <see cref='CollectionOfKnowledgeArticle'/> .
		/// </summary>
		/// <param name="item">The <see cref='KnowledgeArticle'/> to locate in the <see cref='CollectionOfKnowledgeArticle'/>.</param>
		/// <returns>
		/// <see langword='true'/> if the <see cref='KnowledgeArticle'/> is contained in the collection; 
		/// otherwise, <see langword='false'/>.
		/// </returns>
		/// <seealso cref='CollectionOfKnowledgeArticle.IndexOf'/>
		public bool Contains(KnowledgeArticle item)
		{
			return List.Contains(item);
		}
		
		/// <summary>
		/// Returns the index of a <see cref='KnowledgeArticle'/> in 
		/// the <see cref='CollectionOfKnowledgeArticle'/> .
		/// </summary>
		/// <param name="item">The <see cref='KnowledgeArticle'/> to locate in the <see cref='CollectionOfKnowledgeArticle'/>.</param>
		/// <returns>
		/// The index, if <paramref name="item"/> is found in the collection; otherwise, <c>-1</c>.
		/// </returns>
		/// <seealso cref='CollectionOfKnowledgeArticle.Contains'/>
		public int IndexOf(KnowledgeArticle item)
		{
			return List.IndexOf(item);
		}
		
		/// <summary>
		/// Copies the entire <see cref='CollectionOfKnowledgeArticle'/> to a compatible one-dimensional <see cref='System.Array'/>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref='System.Array'/> that is the destination of the values copied from <see cref='CollectionOfKnowledgeArticle'/>.</param>
		/// <param name="index">The index in <paramref name="array"/> where copying begins.</param>
		/// <returns>None.</returns>
		/// <exception cref='System.ArgumentException'><para><paramref name="array"/> is multidimensional.</para> <para>-or-</para> <para>The number of elements in the <see cref='CollectionOfKnowledgeArticle'/> is greater than the available space between <paramref name="index"/> and the end of <paramref name="array"/>.</para></exception>
		/// <exception cref='System.ArgumentNullException'><paramref name="array"/> is <see langword='null'/>. </exception>
		/// <exception cref='System.ArgumentOutOfRangeException'><paramref name="index"/> is less than <paramref name="array"/>'s lowbound. </exception>
		/// <seealso cref='System.Array'/>
		public void CopyTo(KnowledgeArticle[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		/// <summary>
		/// Sorts the articles in the <see cref='CollectionOfKnowledgeArticle'/> using the given comparer.
		/// </summary>
		public void Sort(System.Collections.IComparer comparer)
		{
			// Sorts InnerList directly, so the CollectionBase change hooks are not raised and
			// OrderIndex values are not rewritten. With KnowledgeArticleOrderComparer the highest
			// OrderIndex comes first. ArrayList.Sort is not stable, so equal indexes may swap.
			InnerList.Sort(comparer);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through 
		/// the <see cref='CollectionOfKnowledgeArticle'/>.
		/// </summary>
		/// <returns>None.</returns>
		/// <seealso cref='System.Collections.IEnumerator'/>
		public CollectionOfKnowledgeArticle.KnowledgeArticleEnumerator GetEnumerator()
		{
			// Wraps the list's own enumerator: MoveNext throws if items are added or removed
			// during enumeration. Changing article properties, as Remove does, is allowed.
			return new CollectionOfKnowledgeArticle.KnowledgeArticleEnumerator(this);
		}
		
		/// <summary>
		/// Enumerator that can iterate through a CollectionOfKnowledgeArticle.
		/// </summary>
		/// <seealso cref='System.Collections.IEnumerator'/>
		public class KnowledgeArticleEnumerator : IEnumerator
		{
			private IEnumerator m_enum;
			
			/// <summary>
			/// Initializes a new instance of <see cref='KnowledgeArticleEnumerator'/>.
			/// </summary>
			/// <param name="coll">The <see cref='CollectionOfKnowledgeArticle'/> to enumerate.</param>
			public KnowledgeArticleEnumerator(CollectionOfKnowledgeArticle coll)
			{
				// The cast selects the non-generic IEnumerable enumerator of CollectionBase rather
				// than this class's GetEnumerator.
				m_enum = ( coll as IEnumerable ).GetEnumerator();
			}
			
			/// <summary>
			/// Gets the current <see cref='KnowledgeArticle'/> in 
			/// the <see cref='CollectionOfKnowledgeArticle'/>.
			/// </summary>
			/// <value>
			/// The current element in the collection.
			/// </value>
			public KnowledgeArticle Current
			{
				get
				{
					return (KnowledgeArticle) m_enum.Current;
				}
			}
			
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return m_enum.Current;
				}
			}
			
			/// <summary>
			/// Advances the enumerator to the next element in the collection.
			/// </summary>
			/// <returns>
			/// <c>true</c> if the enumerator was successfully advanced to the next element; 
			/// <c>false</c> if the enumerator has passed the end of the collection.	
			/// <exception cref='System.InvalidOperationException'>The collection was modified after the enumerator was created.</exception>
			/// </returns>
			public bool MoveNext()
			{
				return m_enum.MoveNext();
			}
			
			bool System.Collections.IEnumerator.MoveNext()
			{
				return m_enum.MoveNext();
			}
			
			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				m_enum.Reset();
			}
			
			void System.Collections.IEnumerator.Reset()
			{
				m_enum.Reset();
			}
		}
	}
} 
