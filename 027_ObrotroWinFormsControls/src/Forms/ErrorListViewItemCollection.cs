using System;
using System.Collections;
using System.Security.Permissions;

namespace Obrotro.WinFormsControls.Forms
{
   /// <summary>
   /// A collection of ErrorListViewItems.
   /// </summary>
   [Serializable]
   public class ErrorListViewItemCollection : CollectionBase
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public ErrorListViewItemCollection()
      {
      }
      /// <summary>
      /// Constructor.
      /// </summary>
      public ErrorListViewItemCollection(ErrorListViewItemCollection source)
      {
         // Shallow copy: both collections share the same item objects. source must not be null.
         for( int i = 0; i < source.Count; i++)
         {
            this.List.Add(source[i]);
         }
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      public ErrorListViewItemCollection(ErrorListViewItem[] source)
      {
         // Shallow copy of the array's items; source must not be null.
         for(int i = 0; i < source.Length; i++)
         {
            this.List.Add(source[i]);
         }
      }

      /// <summary>
      /// Accesses the ErrorListViewItem in the ErrorListViewItemCollection with the specified index.
      /// </summary>
      /// <param name="index">index of the ErrorListViewItem.</param>
      /// <value>Returns the ErrorListViewItem with the specified index.</value>
      public ErrorListViewItem this [int index]
      {
         get
         {
            // Casts back to the typed item; the setter passes through CollectionBase validation,
            // so null throws ArgumentNullException.
            return (ErrorListViewItem)List[index];
         }
         set
         {
            List[index] = value;
         }
      }

      /// <summary>
      /// Add a ErrorListViewItem to the ErrorListViewItemCollection.
      /// </summary>
      public virtual int Add (ErrorListViewItem item)
      {
         // Returns the new item's index. Null throws ArgumentNullException; duplicates are
         // allowed.
         return List.Add(item);
      }

      /// <summary>
      /// Add an array of ErrorListViewItems to the ErrorListViewItemCollection.
      /// </summary>
      public virtual void AddRange(ErrorListViewItem[] item)
      {
         // Items are added one at a time, so if one is null, those before it stay added.
         for(int i = 0; i < item.Length; i++)
         {
            Add(item[i]);
         }
      }


      /// <summary>
      /// Add a ErrorListViewItemCollection to the ErrorListViewItemCollection.
      /// </summary>
      public virtual void AddRange(ErrorListViewItemCollection item)
      {
         for(int i = 0; i < item.Count; i++)
         {
            Add(item[i]);
         }
      }


      /// <summary>
      /// Insert a ErrorListViewItem to the ErrorListViewItemCollection at the specified index.
      /// </summary>
      public virtual void Insert (int index, ErrorListViewItem item)
      {
         // index may range from 0 to Count; anything else throws ArgumentOutOfRangeException.
         List.Insert(index,item);
      }

      /// <summary>
      /// Remove a ErrorListViewItem from the ErrorListViewItemCollection.
      /// </summary>
      public virtual void Remove(ErrorListViewItem item)
      {
         // Matches with Equals, which ErrorListViewItem does not override, so only the same
         // instance matches; an item not in the list throws ArgumentException.
         List.Remove(item);
      }

      /// <summary>
      /// Check if the specified item is contained in the ErrorListViewItemCollection.
      /// </summary>
      /// <param name="item">ErrorListViewItem to check if it is contained in the ErrorListViewItemCollection.</param>
      public bool Contains(ErrorListViewItem item)
      {
         // Reference equality, so a separate instance with the same message and type is not found.
         return List.Contains(item);
      }

      /// <summary>
      /// Return the index of the specified item in the ErrorListViewItemCollection.
      /// </summary>
      /// <param name="item">ErrorListViewItem to find the index of.</param>
      public int IndexOf(ErrorListViewItem item)
      {
         return List.IndexOf(item);
      }

      /// <summary>
      /// Copies the ErrorListViewItemCollection to an ErrorListViewItem array.
      /// </summary>
      /// <param name="array">ErrorListViewItem to copy of.</param>
      /// <param name="index">int starting index to copy from.</param>
      public void CopyTo(ErrorListViewItem[] array, int index)
      {
         // array needs room for Count items starting at index.
         List.CopyTo(array,index);
      }

      /// <summary>
      /// Returns the Enumeroator for an EnumeratorOfErrorListViewItem. Used for itterating over all items in the 
      /// ErrorListViewItemCollection.
      /// </summary>
      /// <returns>Returns the EnumeratorOfErrorListViewItem.</returns>
      public new EnumeratorOfErrorListViewItem GetEnumerator()
      {
         // Hides CollectionBase.GetEnumerator, so foreach over this type yields ErrorListViewItem
         // directly.
         return new EnumeratorOfErrorListViewItem(this);
      }

      /// <summary>
      /// EnumeratorOfErrorListViewItem class. Used for itterating over all items in the ErrorListViewItemCollection.
      /// </summary>
      public class EnumeratorOfErrorListViewItem : IEnumerator
      {
         /// <summary>
         /// Wraps the list's own enumerator; adding or removing items during enumeration makes
         /// MoveNext throw InvalidOperationException.
         /// </summary>
         private IEnumerator m_enum;
         /// <summary>
         /// Constructor.
         /// </summary>
         public EnumeratorOfErrorListViewItem(ErrorListViewItemCollection coll)
         {
            m_enum = ((IEnumerable)coll).GetEnumerator();
         }

         /// <summary>
         /// Returns the current ErrorListViewItem.
         /// </summary>
         /// <value>Returns the current ErrorListViewItem.</value>
         public ErrorListViewItem Current
         {
            get
            {
               // Throws InvalidOperationException before the first MoveNext or after the last
               // item.
               return (ErrorListViewItem)m_enum.Current;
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
         /// Moves to the next ErrorListViewItem in the ErrorListViewItemCollection.
         /// </summary>
         /// <returns>true if there are more ErrorListViewItems.</returns>
         public bool MoveNext()
         {
            return m_enum.MoveNext();
         }

         bool IEnumerator.MoveNext()
         {
            return m_enum.MoveNext();
         }

         /// <summary>
         /// Resets the Enumerator.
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
   }
}
