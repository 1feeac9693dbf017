using System;
using System.Collections;

namespace Obrotro.CMI.CmiFramework.Controls.TaskBar
{
	/// <summary>
	/// Summary description for CollectionOfITaskBarTask.
	/// </summary>
	[Serializable()]
	public class CollectionOfTaskBarTasks : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the class. 
		/// </summary>
		public CollectionOfTaskBarTasks()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class based 
		/// on another CollectionOfITaskBarTask.
		/// </summary>
		/// <param name="source">A CollectionOfITaskBarTasks whose elements
		/// will be copied to the new collection.</param>
		public CollectionOfTaskBarTasks(CollectionOfTaskBarTasks source)
		{
			// A null source throws when its Count is read.
			this.AddRange(source);
		}

		/// <summary>
		/// Initializes a new instance of the class containing
		/// an array of ITaskBarTask.
		/// </summary>
		/// <param name="source">An array of ITaskBarTask
		/// with which to intialize the collection.</param>
		public CollectionOfTaskBarTasks(ITaskBarTask[] source)
		{
			// A null array throws when its Length is read.
			this.AddRange(source);
		}

		/// <summary>
		/// Represents the ITaskBarTask element at the specified index.
		/// </summary>
		public ITaskBarTask this[int index] 
		{
			// Throws ArgumentOutOfRangeException outside 0..Count-1, and InvalidCastException if
			// another type was added through the untyped IList interface.
			get { return (ITaskBarTask)this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Adds an ITaskBarTask to the end of the collection.
		/// </summary>
		/// <param name="item">The ITaskBarTask to be added to the end of the collection.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(ITaskBarTask item) 
		{
			// CollectionBase rejects null with ArgumentNullException; duplicates are accepted.
			// Returns the new zero-based index.
			return List.Add(item);
		}

		/// <summary>
		/// Adds the elements of an ITaskBarTask array to the end of the collection.
		/// </summary>
		/// <param name="item">The array whose elements are to be added to the end 
		/// of the collection.</param>
		public void AddRange(ITaskBarTask[] item) 
		{
			// Items are added one at a time, so a null element throws partway and leaves the
			// earlier ones added.
			for (int i = 0; i < item.Length; i++) 
			{
				this.Add(item[i]);
			}
		}

		/// <summary>
		/// Adds the contents of another CollectionOfITaskBarTask to the end of the collection.
		/// </summary>
		/// <param name="item">A CollectionOfITaskBarTask to be added to the end of the collection.</param>
		public void AddRange(CollectionOfTaskBarTasks item) 
		{
			for (int i = 0; i < item.Count; i++) 
			{
				this.Add(item[i]);
			}
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The index <paramref name="item"/></param>
		/// <param name="item">The ITaskBarTask to insert.</param>
		public void Insert(int index, ITaskBarTask item) 
		{
			// Index may equal Count to append; anything larger throws.
			this.List.Insert(index, item);
		}

		/// <summary>
		/// Removes a specific element from the collection.
		/// </summary>
		/// <param name="item">The element to remove.</param>
		public void Remove(ITaskBarTask item) 
		{
			// Removes only the first equal element; an element not present throws
			// ArgumentException.
			List.Remove(item);
		}

		/// <summary>
		/// Gets a value indicating whether the collection contains a specific element.
		/// </summary>
		/// <param name="item">The element to locate.</param>
		/// <returns><b>true</b> if the collection contains the element, otherwise <b>false</b>.</returns>
		public bool Contains(ITaskBarTask item) 
		{
			return List.Contains(item);
		}

		/// <summary>
		/// Returns the zero-based index of a specific ITaskBarTask in the collection.
		/// </summary>
		/// <param name="item">The element to locate.</param>
		/// <returns>The zero-based index of the element in the collection, or <b>-1</b> if the element was not found.</returns>
		public int IndexOf(ITaskBarTask item) 
		{
			return List.IndexOf(item);
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional array, starting 
		/// at the specified index of the target array. 
		/// </summary>
		/// <param name="array">The array that is the destination of the values copied from the collection.</param>
		/// <param name="index">Index of the location where the data is to be copied (default is 0).</param>
		public void CopyTo(ITaskBarTask[] array, int index) 
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Gets object for enumerator to use
		/// </summary>
		/// <returns>Object to enumerate with</returns>
		public EnumeratorOfTaskBarTask GetEnumerator()
		{
			// foreach binds to this typed enumerator, so loop variables need no cast.
			return new EnumeratorOfTaskBarTask(this);
		}

		/// <summary>
		/// Summary description for EnumeratorOfTaskBarTask.
		/// </summary>
		public class EnumeratorOfTaskBarTask : IEnumerator
		{

			/// <summary>
			/// Enum object
			/// </summary>
			private IEnumerator m_enum;

			/// <summary>
			/// Initializes a new instance of the class
			/// </summary>
			/// <param name="coll">Collection to enumerate</param>
			public EnumeratorOfTaskBarTask(
				CollectionOfTaskBarTasks coll)
			{
				// The cast reaches the base enumerator; calling the typed GetEnumerator here would
				// recurse without end.
				m_enum = ((IEnumerable)coll).GetEnumerator();
			}

			#region IEnumerator Members

			/// <summary>
			/// Move to next element
			/// </summary>
			/// <returns>bool on success or not</returns>
			public bool MoveNext()
			{
				// Changing the collection during enumeration makes the next MoveNext throw
				// InvalidOperationException.
				return m_enum.MoveNext();
			}

			/// <summary>
			/// Reset
			/// </summary>
			public void Reset()
			{
				m_enum.Reset();
			}

			/// <summary>
			/// Gets the curent element
			/// </summary>
			public ITaskBarTask Current
			{
				get
				{
					// Throws InvalidOperationException before the first MoveNext or after the last
					// element.
					return (ITaskBarTask)m_enum.Current;
				}
			}

			object IEnumerator.Current
			
			{
				get
				{
					return m_enum.Current;
				}
			}

			/// <summary>
			/// The explicit members forward to the same enumerator, so both paths share one
			/// position.
			/// </summary>
			bool IEnumerator.MoveNext()
			
			{
				return m_enum.MoveNext();
			}

			void IEnumerator.Reset()
			
			{
				m_enum.Reset();
			}

			#endregion
		}
	}
}
