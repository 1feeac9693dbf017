using System;
using System.Collections;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// Encapsulates a collection of <see cref="Disseminator"/>.
	/// </summary>
    [Serializable]
	public class CollectionOfDisseminator : CollectionBase
	{
		/// <summary>
		/// Parameterless constructor.
		/// </summary>
		public CollectionOfDisseminator()
		{
		}
		
		/// <summary>
		/// Constructor that initalises the collection with an existing collection.
		/// </summary>
		/// <param name="source">An existing collection whose items to add into this new collection.</param>
		public CollectionOfDisseminator(CollectionOfDisseminator source)
		{
			// Copies references, not disseminators, so both collections share the same objects.
			AddRange(source);
		}
		
		/// <summary>
		/// Constructor that initialises the collection with an array of existing disseminator objects.
		/// </summary>
		/// <param name="source">An array of existing <see cref="Disseminator"/>s to add into this new collection.</param>
		public CollectionOfDisseminator(Disseminator[] source)
		{
			// A null array throws NullReferenceException in AddRange. Items are added in array
			// order.
			AddRange(source);
		}

		/// <summary>
		/// Get an index value
		/// </summary>
		public Disseminator this[int index]
		{
			get { return (Disseminator)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Add an object to list
		/// </summary>
		public virtual int Add( Disseminator item )
		{
			// CollectionBase's default validation rejects null with ArgumentNullException. The
			// return value is the new item's index.
			return List.Add( item );
		}

		/// <summary>
		/// Add a range of objects to list
		/// </summary>
		public virtual void AddRange( Disseminator[] item )
		{
			for ( int i = 0; i < item.Length; i++ )
			{
				Add( item[i] );
			}
		}
		/// <summary>
		/// Add a range of objects to list
		/// </summary>
		public virtual void AddRange( CollectionOfDisseminator item )
		{
			for ( int i = 0; i < item.Count; i++ )
			{
				Add( item[i] );
			}
		}

		/// <summary>
		/// Insert an object into list
		/// </summary>
		public virtual void Insert( int index, Disseminator item )
		{
			List.Insert( index, item );
		}

		/// <summary>
		/// Remove an object from list
		/// </summary>
		public virtual void Remove( Disseminator item )
		{
			List.Remove( item );
		}

		/// <summary>
		/// Determine if list contains an object
		/// </summary>
		public bool Contains( Disseminator item )
		{
			return List.Contains( item );
		}

		/// <summary>
		/// Get index of object in list
		/// </summary>
		public int IndexOf( Disseminator item )
		{
			return List.IndexOf( item );
		}

		/// <summary>
		/// Copy items from this collection to another
		/// </summary>
		public void CopyTo( Disseminator[] array, int index )
		{
			List.CopyTo( array, index );
		}

		/// <summary>
		/// Typesafe enumerator for objects in the list
		/// </summary>
		public EnumeratorOfDisseminator GetEnumerator()
		{
			// Hides CollectionBase.GetEnumerator so that foreach yields Disseminator without
			// casts.
			return new EnumeratorOfDisseminator( this );
		}

		/// <summary>
		/// Typesafe enumerator class for dissemination objects 
		/// </summary>
		public class EnumeratorOfDisseminator : IEnumerator
		{
			private IEnumerator m_enum;

			/// <summary>
			/// Constructor
			/// </summary>
			public EnumeratorOfDisseminator( CollectionOfDisseminator coll )
			{
				// The cast reaches CollectionBase's enumerator, not the method above, so there is
				// no recursion. Changing the collection while enumerating invalidates this
				// enumerator.
				m_enum = ( (IEnumerable)coll ).GetEnumerator();
			}

			/// <summary>
			/// Get the Disseminator from this instance.
			/// </summary>
			public Disseminator Current 
			{
				get { return (Disseminator)m_enum.Current; }
			}

			/// <summary>
			/// Get next object
			/// </summary>
			public bool MoveNext()
			{
				return m_enum.MoveNext();
			}

			#region IEnumerator Members

			object IEnumerator.Current 
			{
				get { return m_enum.Current; }
			}

			bool IEnumerator.MoveNext()
			{
				return m_enum.MoveNext();
			}

			void IEnumerator.Reset()
			{
				m_enum.Reset();
			}

			#endregion

			/// <summary>
			/// Resets this enum to the beginning of the collection.
			/// </summary>
			public void Reset()
			{
				m_enum.Reset();
			}
		}
	}
}
