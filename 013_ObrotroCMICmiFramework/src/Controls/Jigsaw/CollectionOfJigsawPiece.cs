using System.Collections;
using System;

namespace Obrotro.CMI.CmiFramework.Controls.Jigsaw
{
	/// <summary>
	/// A strongly-typed collection of JigsawPiece user controls.
	/// </summary>
	public class CollectionOfJigsawPiece : CollectionBase
	{
		/// <summary>
		/// Initializes a new empty instance of the CollectionOfJigsawPiece class.
		/// </summary>
		public CollectionOfJigsawPiece()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the CollectionOfJigsawPiece class, containing elements
		/// copied from another CollectionOfJigsawPiece.
		/// </summary>
		/// <param name="source">The collection whose elements are to be added to the new CollectionOfJigsawPiece.</param>
		public CollectionOfJigsawPiece(CollectionOfJigsawPiece source)
		{
			// A null source throws NullReferenceException. Elements go in one at a time through
			// Add, so any override of Add applies.
			this.AddRange(source);
		}
			
		/// <summary>
		/// Initializes a new instance of the CollectionOfJigsawPiece class, containing elements
		/// copied from an array.
		/// </summary>
		/// <param name="source">The array whose elements are to be added to the new CollectionOfJigsawPiece.</param>
		public CollectionOfJigsawPiece(JigsawPiece[] source)
		{
			this.AddRange(source);
		}
			
		/// <summary>
		/// Sets/gets the element at the specified index.
		/// </summary>
		public JigsawPiece this[int index]
		{
			// An out-of-range index throws ArgumentOutOfRangeException. Setting null throws
			// ArgumentNullException from CollectionBase validation.
			get { return ( (JigsawPiece) List[index] ); }
			set { List[index] = value; }
		}
		
		/// <summary>
		/// Adds a JigsawPiece with the specified value to the 
		/// CollectionOfJigsawPiece.
		/// </summary>
		/// <param name="item">The JigsawPiece to add.</param>
		/// <returns>The index at which the new
		/// element was inserted.</returns>
		public virtual int Add(JigsawPiece item)
		{
			// Duplicates are allowed. Null is rejected by CollectionBase with
			// ArgumentNullException.
			return List.Add(item);
		}
		
		/// <summary>
		/// Copies the elements of an array to the end of the CollectionOfJigsawPiece.
		/// </summary>
		/// <param name="item">
		/// An array of type JigsawPiece containing the
		/// elements to be added.
		/// </param>
		public virtual void AddRange(JigsawPiece[] item)
		{
			for (int i = 0; i < item.Length; i++)
			{
				this.Add(item[i]);
			}
		}

		/// <summary>
		/// Adds the contents of another CollectionOfJigsawPiece to the end of the collection.
		/// </summary>
		/// <param name="item">
		/// A CollectionOfJigsawPiece containing the elements to be added to the collection.
		/// </param>
		public virtual void AddRange(CollectionOfJigsawPiece item)
		{
			for (int i = 0; i < item.Count; i++)
			{
				this.Add(item[i]);
			}
		}
		
		/// <summary>
		/// Inserts the specified value into the
		/// CollectionOfJigsawPiece.
		/// </summary>
		/// <param name="index">
		/// The zero-based index at which JigsawPiece should be inserted.
		/// </param>
		/// <param name="item">The JigsawPiece to insert.</param>
		public virtual void Insert(int index, JigsawPiece item)
		{
			List.Insert(index, item);
		}

		/// <summary>
		/// Removes the first occurrence of the specified value from the 
		/// CollectionOfJigsawPiece.
		/// </summary>
		/// <param name="item">The JigsawPiece to remove.</param>
		public virtual void Remove(JigsawPiece item)
		{
			// CollectionBase throws ArgumentException when the item is not in the collection.
			// Matching uses Equals, which for controls means the same instance.
			List.Remove(item);
		}
		
		/// <summary>
		/// Returns <c>true</c> if the collection contains the given value 
		/// </summary>
		/// <param name="item">The JigsawPiece to check for.</param>
		/// <returns></returns>
		public bool Contains(JigsawPiece item)
		{
			// Uses Equals, so for controls this checks for the same instance.
			return (List.Contains(item));
		}

		/// <summary>
		/// Returns the index of the given collection value.
		/// </summary>
		/// <param name="item">The JigsawPiece to find.</param>
		/// <returns>The index of the value, or -1 of not found.</returns>
		public int IndexOf(JigsawPiece item)
		{
			return List.IndexOf(item);
		}
		
		/// <summary>
		/// Copies the CollectionOfJigsawPiece or a portion of it to an array.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional Array that is the destination of the elements copied 
		/// from CollectionOfJigsawPiece. The Array must have zero-based indexing.
		/// </param>
		/// <param name="index">
		/// The zero-based index in array at which copying begins.
		/// </param>
		public void CopyTo(JigsawPiece[] array, int index)
		{
			// Throws ArgumentException when array has too little room from index onward.
			List.CopyTo(array, index);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through 
        /// the CollectionOfJigsawPiece.
		/// </summary>
		public JigsawPieceEnumerator GetEnumerator()
		{
			// The typed enumerator lets foreach yield JigsawPiece without casts.
			return new JigsawPieceEnumerator(this);
		}

		#region Nested enumerator class
		
		/// <summary>
		/// A strongly Typed enumerator for JigsawPiece instances
		/// </summary>
		public class JigsawPieceEnumerator: System.Collections.IEnumerator 
		{
			System.Collections.IEnumerator m_enum;
			
			/// <summary>
			/// Constructor: requires a collection of which to enumerate
			/// </summary>
			/// <param name="coll"/>
			public JigsawPieceEnumerator(CollectionOfJigsawPiece coll) 
			{
				// Wraps the CollectionBase enumerator, so adding or removing items while
				// enumerating makes MoveNext throw InvalidOperationException.
				m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator();
			}
			
			/// <summary>
			/// Returns the element at the current position in the enumerator as a JigsawPiece
			/// </summary>
			/// <returns>A JigsawPiece describing the current position in the collection.</returns>
			public JigsawPiece Current
			{
				// Throws InvalidOperationException before the first MoveNext and after the last
				// element.
				get { return (JigsawPiece)(m_enum.Current);	}
			}
			
			/// <summary>
			/// And object supporting IEnumberator being the current position in the collection
			/// </summary>
			object System.Collections.IEnumerator.Current
			{
				get { return m_enum.Current; }
			}
			
			/// <summary>
			/// Move to next position in the collection.  Return <c>true</c> if there
			/// are still more elements.
			/// </summary>
			/// <returns><c>true</c> if moved to a new slot, <c>false</c> otherwise.</returns>
			public bool MoveNext()
			{
				return m_enum.MoveNext();
			}
			/// <summary>
			/// The public and explicit members forward to the same inner enumerator, so mixing them
			/// advances one shared position.
			/// </summary>
			bool System.Collections.IEnumerator.MoveNext()
			{
				return m_enum.MoveNext();
			}
			
			/// <summary>
			/// Reposition the enumerator to the start of the collection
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
		#endregion
	}
}
