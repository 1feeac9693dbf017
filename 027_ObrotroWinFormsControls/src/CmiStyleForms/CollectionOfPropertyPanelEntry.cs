/*
 * A typed list of PropertyPanelEntry objects built on CollectionBase, which keeps every item in
 * its inner List. The constructors and both AddRange overloads copy entries from an array or from
 * another collection in index order. The indexer and the nested enumerator cast each stored object
 * back to PropertyPanelEntry, so callers get typed items without casting them.
 */
using System.Collections;

#pragma warning disable CA1034

namespace Obrotro.WinFormsControls.CmiStyleForms
{
   /// <summary>
   /// Summary description for CollectionOfPropertyPanelEntry.
   /// </summary>
   public class CollectionOfPropertyPanelEntry : CollectionBase
   {
         /// <summary>
      /// Constructor.
      /// </summary>
      public CollectionOfPropertyPanelEntry()
      {
      }

      /// <summary>
      /// Copies the entries of source one by one, so the new collection starts with the same items
      /// in the same order; a null source throws NullReferenceException when source.Count is read.
      /// </summary>
      public CollectionOfPropertyPanelEntry(CollectionOfPropertyPanelEntry source)
      {
         for (int i = 0; i < source.Count; i++)
         {
            this.List.Add(source[i]);
         }
      }

      public CollectionOfPropertyPanelEntry(PropertyPanelEntry[] source)
      {
         for (int i = 0; i < source.Length; i++)
         {
            this.List.Add(source[i]);
         }
      }

      /// <summary>
      /// The getter casts the stored object; an index outside 0 to Count-1 throws
      /// ArgumentOutOfRangeException from the inner list.
      /// </summary>
      public PropertyPanelEntry this [int index]
      {
         get
         {
            return (PropertyPanelEntry)List[index];
         }
         set
         {
            List[index]=value;
         }
      }

      public virtual int Add (PropertyPanelEntry item)
      {
         return List.Add(item);
      }

      /// <summary>
      /// Each element goes through the virtual Add, so a subclass that overrides Add sees every
      /// item, whereas the constructors write to List directly.
      /// </summary>
      public virtual void AddRange (PropertyPanelEntry[] item)
      {
         for(int i=0;i<item.Length;i++)
         {
            Add(item[i]);
         }
      }

      public virtual void AddRange(CollectionOfPropertyPanelEntry item)
      {
         for(int i=0; i<item.Count; i++)
         {
            Add(item[i]);
         }
      }

      public virtual void Insert (int index, PropertyPanelEntry item)
      {
         List.Insert(index,item);
      }

      public virtual void Remove(PropertyPanelEntry item)
      {
         List.Remove(item);
      }

      public bool Contains(PropertyPanelEntry item)
      {
         return List.Contains(item);
      }

      public int IndexOf(PropertyPanelEntry item)
      {
         return List.IndexOf(item);
      }

      public void CopyTo(PropertyPanelEntry[] array, int index)
      {
         List.CopyTo(array,index);
      }

      /// <summary>
      /// The new modifier hides CollectionBase.GetEnumerator, so foreach over a variable of this
      /// type gets a typed Current, while code that holds only IEnumerable still gets the base
      /// enumerator.
      /// </summary>
      public new PropertyPanelEntryEnumerator GetEnumerator()
      {
         return new PropertyPanelEntryEnumerator(this);
      }

      public class PropertyPanelEntryEnumerator : IEnumerator
      {
         private IEnumerator m_enum;

          public PropertyPanelEntryEnumerator(CollectionOfPropertyPanelEntry coll)
         {
            // The cast to IEnumerable reaches CollectionBase's enumerator rather than the hiding
            // method above, which would otherwise construct this enumerator again and recurse.
            m_enum = ((IEnumerable)coll).GetEnumerator();
         }

         public PropertyPanelEntry Current
         {
            get
            {
               return (PropertyPanelEntry)m_enum.Current;
            }
         }

         object IEnumerator.Current
         {
            get
            {
               return m_enum.Current;
            }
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
