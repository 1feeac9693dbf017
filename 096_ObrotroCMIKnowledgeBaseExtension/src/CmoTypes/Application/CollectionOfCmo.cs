/*
 * Typed list of Application.Cmo wrappers on CollectionBase, shaped like the alert prototype
 * collection. Members forward to the inner List and cast back to Cmo, and the nested enumerator
 * gives foreach typed items.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application 
{
	[System.SerializableAttribute()]
	public class CollectionOfCmo : System.Collections.CollectionBase 
	{
        public CollectionOfCmo() {}

        /// <summary>
        /// Shallow copy: the same Cmo objects end up in both collections. A null source throws.
        /// </summary>
        public CollectionOfCmo(CollectionOfCmo source)
        {
            for( int i = 0; i < source.Count; ++i )
            {
                List.Add( source[i] );
            }
        }
        
        public CollectionOfCmo(Cmo[] source)
        {
            for( int i = 0; i < source.Length; ++i )
            {
                List.Add( source[i] );
            }
        }

		public class CmoEnumerator 
			: IEnumerator 		
		{
			// Enumerator
			public CmoEnumerator( CollectionOfCmo coll )
			{
				// The IEnumerable cast picks the base enumerator; calling the hiding GetEnumerator
				// here would build another CmoEnumerator without end.
				m_enum = ((IEnumerable)coll).GetEnumerator();
			}

			// Shadow CollectionBase members
			public Cmo Current
			{
				get{ return (Cmo)m_enum.Current; }
			}

			// Explicitly implement IEnumerator
			object IEnumerator.Current { get{ return m_enum.Current; } }
			public bool MoveNext() { return m_enum.MoveNext(); }
			bool IEnumerator.MoveNext() { return m_enum.MoveNext(); }
			public void Reset() { m_enum.Reset(); }
			void IEnumerator.Reset() { m_enum.Reset(); }

			private IEnumerator m_enum;
		}

		public Cmo this[int index]
		{
			get
			{
				return (Cmo)List[index];
			}
			set { List[index] = value;  }
		}

		public virtual int Add( Cmo item )
		{
			return List.Add(item); 
		}

		public virtual void AddRange( Cmo[] item )
		{
			for(int i = 0; i < item.Length; ++i)
			{
				Add( item[i] );
			}
		}

		public virtual void AddRange (CollectionOfCmo item)
		{
			for (int i = 0; i < item.Count; ++i)
			{
				Add(item[i]);
			}
		}
		
		public virtual void Insert( int index, Cmo item )
		{
			List.Insert( index, item); 
		}

		/// <summary>
		/// Removes the first equal element; CollectionBase throws ArgumentException if the item is
		/// absent.
		/// </summary>
		public virtual void Remove( Cmo item )
		{
			List.Remove(item); 
		}
		
		
		public virtual void Clear()
		{
			List.Clear();
		}
		
		
		public bool Contains( Cmo item )
		{
			return List.Contains( item ); 
		}
		
		
		/// <summary>
		/// Compares with Equals and returns -1 when the item is absent.
		/// </summary>
		public int IndexOf( Cmo item )
		{
			return List.IndexOf( item ); 
		}
		
		public void CopyTo(Cmo[] array, int index)
		{
			List.CopyTo(array, index); 
		}

		// Custom enumerator
		public new CmoEnumerator GetEnumerator()
		{
			return new CmoEnumerator( this); 
		}
	}
}
