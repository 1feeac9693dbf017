/*
 * Holds Job objects in the list kept by CollectionBase, with typed add, insert, remove and lookup
 * methods. Reads cast back to Job, so an item of another type added through the untyped IList
 * interface fails with InvalidCastException when it is read. GetEnumerator returns a typed
 * enumerator so foreach over this class yields Job without a cast.
 */
using System;
using System.Collections;

#region namespace ReportCentreExtension.ReportGenerator

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
    #region class CollectionOfJob

    internal class CollectionOfJob : CollectionBase
    {
        public CollectionOfJob()
        {
        }

        /// <summary>
        /// Copies the Job references from source in order. A null source throws
        /// NullReferenceException inside AddRange.
        /// </summary>
        public CollectionOfJob(CollectionOfJob source)
        {
            this.AddRange(source);
        }

        public CollectionOfJob(Job[] source)
        {
            this.AddRange(source);
        }

        public Job this[int index]
        {
            get 
            { 
                return ((Job)(this.List[index])); 
            }
            set 
            { 
                this.List[index] = value; 
            }
        }

        /// <summary>
        /// Returns the new item's index. CollectionBase validates through OnValidate, which rejects
        /// null with ArgumentNullException.
        /// </summary>
        public int Add(Job item)
        {
            return this.List.Add(item);
        }

        public void AddRange(Job[] item)
        {
            for (int i = 0; (i < item.Length); i = (i + 1))
            {
                this.Add(item[i]);
            }
        }

        public void AddRange(CollectionOfJob item)
        {
            for (int i = 0; (i < item.Count); i = (i + 1))
            {
                this.Add(item[i]);
            }
        }

        public void Insert(int index, Job item)
        {
            this.List.Insert(index, item);
        }

        /// <summary>
        /// CollectionBase throws ArgumentException when the item isn't in the list. Only the first
        /// equal item is removed.
        /// </summary>
        public void Remove(Job item)
        {
            this.List.Remove(item);
        }

        public bool Contains(Job item)
        {
            return List.Contains(item);
        }

        public int IndexOf(Job item)
        {
            return this.List.IndexOf(item);
        }

        public void CopyTo(Job[] array, int index)
        {
            this.List.CopyTo(array, index);
        }

        /// <summary>
        /// This hides the base GetEnumerator, so foreach on a CollectionOfJob variable binds to the
        /// typed Current.
        /// </summary>
        public CollectionOfJob.EnumeratorOfJob GetEnumerator()
        {
            return new CollectionOfJob.EnumeratorOfJob(this);
        }

        /// <summary>
        /// Wraps the base list's enumerator and forwards to it. Adding or removing items during
        /// enumeration makes the next MoveNext throw InvalidOperationException.
        /// </summary>
        public class EnumeratorOfJob : IEnumerator
        {
            private IEnumerator m_Enum;

            public EnumeratorOfJob(CollectionOfJob coll)
            {
                this.m_Enum = ((IEnumerable)coll).GetEnumerator();
            }

            public Job Current
            {
                get 
                { 
                    return ((Job)(this.m_Enum.Current)); 
                }
            }

            object IEnumerator.Current
            {
                get 
                { 
                    return this.m_Enum.Current; 
                }
            }

            public bool MoveNext()
            {
                return this.m_Enum.MoveNext();
            }

            bool IEnumerator.MoveNext()
            {
                return this.m_Enum.MoveNext();
            }

            void IEnumerator.Reset()
            {
                this.m_Enum.Reset();
            }
        }
    }

    #endregion
}

#endregion
