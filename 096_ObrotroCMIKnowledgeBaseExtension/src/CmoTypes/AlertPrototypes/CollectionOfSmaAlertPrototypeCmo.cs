/*
 * Typed list of SmaAlertPrototypeCmo built on CollectionBase. Every member forwards to the inner
 * List and casts elements back from object, and the nested enumerator wraps the base enumerator so
 * foreach gets typed items. Elements are stored as references, so a copied collection shares the
 * same prototype objects.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes 
{
	[System.SerializableAttribute()]
	public class CollectionOfSmaAlertPrototypeCmo : System.Collections.CollectionBase 
	{
        public CollectionOfSmaAlertPrototypeCmo() {}

        /// <summary>
        /// Copies the element references of source in order; a null source throws.
        /// </summary>
        public CollectionOfSmaAlertPrototypeCmo(CollectionOfSmaAlertPrototypeCmo source)
        {
            for( int i = 0; i < source.Count; ++i )
            {
                List.Add( source[i] );
            }
        }
        
        public CollectionOfSmaAlertPrototypeCmo(SmaAlertPrototypeCmo[] source)
        {
            for( int i = 0; i < source.Length; ++i )
            {
                List.Add( source[i] );
            }
        }

		/// <summary>
		/// Typed enumerator: Current casts the base item, and MoveNext and Reset forward to it, so
		/// it follows the base collection's rules for changes made during enumeration.
		/// </summary>
		public class SmaAlertPrototypeCmoEnumerator 
			: IEnumerator 		
		{
			// Enumerator
			public SmaAlertPrototypeCmoEnumerator( CollectionOfSmaAlertPrototypeCmo coll )
			{
				// Casting to IEnumerable reaches the base CollectionBase enumerator; calling the
				// hiding GetEnumerator here would recurse into this constructor without end.
				m_enum = ((IEnumerable)coll).GetEnumerator();
			}

			// Shadow CollectionBase members
			public SmaAlertPrototypeCmo Current
			{
				get{ return (SmaAlertPrototypeCmo)m_enum.Current; }
			}

			// Explicitly implement IEnumerator
			object IEnumerator.Current { get{ return m_enum.Current; } }
			public bool MoveNext() { return m_enum.MoveNext(); }
			bool IEnumerator.MoveNext() { return m_enum.MoveNext(); }
			public void Reset() { m_enum.Reset(); }
			void IEnumerator.Reset() { m_enum.Reset(); }

			private IEnumerator m_enum;
		}

		public SmaAlertPrototypeCmo this[int index]
		{
			get
			{
				return (SmaAlertPrototypeCmo)List[index];
			}
			set { List[index] = value;  }
		}

		/// <summary>
		/// Returns the index at which the item was appended, which equals the previous Count.
		/// </summary>
		public virtual int Add( SmaAlertPrototypeCmo item )
		{
			return List.Add(item); 
		}

		public virtual void AddRange( SmaAlertPrototypeCmo[] item )
		{
			for(int i = 0; i < item.Length; ++i)
			{
				Add( item[i] );
			}
		}

		public virtual void AddRange (CollectionOfSmaAlertPrototypeCmo item)
		{
			for (int i = 0; i < item.Count; ++i)
			{
				Add(item[i]);
			}
		}
		
		public virtual void Insert( int index, SmaAlertPrototypeCmo item )
		{
			List.Insert( index, item); 
		}

		/// <summary>
		/// CollectionBase removes the first element equal to item and throws ArgumentException when
		/// none is found.
		/// </summary>
		public virtual void Remove( SmaAlertPrototypeCmo item )
		{
			List.Remove(item); 
		}

        public virtual void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }


		public virtual void Clear()
		{
			List.Clear();
		}
		
		
		public bool Contains( SmaAlertPrototypeCmo item )
		{
			return List.Contains( item ); 
		}
		
		
		public int IndexOf( SmaAlertPrototypeCmo item )
		{
			return List.IndexOf( item ); 
		}
		
		public void CopyTo(SmaAlertPrototypeCmo[] array, int index)
		{
			List.CopyTo(array, index); 
		}

		// Custom enumerator
		public new SmaAlertPrototypeCmoEnumerator GetEnumerator()
		{
			// Hiding the base GetEnumerator with new lets foreach over this type yield
			// SmaAlertPrototypeCmo directly; code holding it as IEnumerable still gets the untyped
			// base enumerator.
			return new SmaAlertPrototypeCmoEnumerator( this); 
		}
	}
}
