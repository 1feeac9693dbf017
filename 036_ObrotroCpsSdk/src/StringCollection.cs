/*
 * Holds a list of strings behind the IList<string> and COM-facing IStringCollection interfaces,
 * and reports edits to a bound parent. Each mutating member first checks the read-only or
 * fixed-size flag, then changes the wrapped list, then calls OnModified, which tells the parent
 * which property group changed once per clean-to-dirty transition. Bind supplies the parent and
 * group id. The IProperty Notify methods clear the dirty flag after a load, unload or save, so the
 * next edit notifies again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk
{
	/// <summary>
	/// This is a <see cref="List{T}"/> of strings. It can be used directly as an unqualified
    /// <see cref="ValueCollection{T}"/> complex value type within the SDK. 
    /// <p/>Note that duplicate and
	/// empty values in this collection are always valid, whereas you will throw an exception
	/// if you attempt to add those things to a <see cref="TypedKeyCollection{T}"/>.
	/// </summary>
	///<example id="examples/CollectionExamples/cs/Program.cs" />
	[Serializable]
    [Guid("fad79307-b668-11d9-ad97-005056c00008")]
    [ProgId("Obrotro.CpsSdk.StringCollection")]
    public class StringCollection :
        IList<string>, IProperty, ICollection, System.Collections.IEnumerable, IStringCollection
	{
        /// <summary>
        /// Read-only also makes IsFixedSize true, so Add, Insert, Remove, RemoveAt and Clear fail
        /// as well as the indexer setter.
        /// </summary>
        bool m_readOnly;
        bool m_fixedSize;
        IList<string> m_list;
        IPropertyParent m_parent;
        /// <summary>
        /// Set by OnModified and cleared by the three IProperty Notify methods; while it is set,
        /// further edits send no notification.
        /// </summary>
        bool m_dirty;
        int m_containingGroupId;

        /// <summary>
        /// Creates an empty <see cref="StringCollection"/>.
        /// </summary>
        public StringCollection()
        {
            m_list = new List<string>();
        }

		/// <summary>
		/// Wraps the given list without copying, so edits go straight to it. Both flags come from
		/// the wrapped list's IsReadOnly, so a writable wrapped list gives a collection that can
		/// grow and shrink.
		/// </summary>
		internal StringCollection(IList<string> collectionToWrap)
		{
		    m_list = collectionToWrap;
            m_readOnly = collectionToWrap.IsReadOnly;
            m_fixedSize = collectionToWrap.IsReadOnly;
		}

        void IProperty.NotifyLoaded(int propertyGroup)
		{
			m_dirty = false;
		}

		void IProperty.NotifyUnloaded(int propertyGroup)
		{
            m_dirty = false;
		}

		void IProperty.NotifySaved(int propertyGroup)
		{
            m_dirty = false;
		}

        void IProperty.CopyFrom(object source)
		{
			// A read-only target ignores the copy without error; the public CopyFrom throws
			// instead because it checks first.
			if (IsReadOnly)
			{
				return;
			}

			if(source == null)
			{
				throw new ArgumentNullException();
			}
			StringCollection that = source as StringCollection;
			if(that == null)
			{
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_SOURCE_TYPE_NOT_SAME"));
			}

			// A fixed-size target keeps its count, so the source must have exactly as many items.
			// Each item is replaced in place through the indexer, which marks the collection
			// dirty.
			if(IsFixedSize)
			{
				if(this.Count != that.Count)
				{
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FIXEDSIZE_COLLECTION"));
				}
				for(int i=0;i<that.Count;i++)
				{
					this[i] = that[i];
				}
			}
			else
			{
				// Otherwise the contents are replaced by Clear and then an Add for each source
				// string, keeping duplicates and empty strings in their order.
				Clear();
				foreach(string str in that)
				{
					Add(str);
				}
			}
		}

        /// <summary>
        /// Stores the parent and group id that OnModified reports to; Unbind clears both, and after
        /// that edits only set the dirty flag.
        /// </summary>
        void IProperty.Bind(int groupId, IPropertyParent parent)
        {
            m_parent = parent;
            m_containingGroupId = groupId;
        }
        
        void IProperty.Unbind(int groupId)
        {
            m_parent = null;
            m_containingGroupId = 0;   
        }

        /// <summary>
		/// As per documentation on <see cref="IProperty"/> interface.
		/// </summary>
		/// <param name="source">The string collection to copy values from.</param>
        public virtual void CopyFrom([MarshalAs(UnmanagedType.IDispatch)]StringCollection source)
		{
			// Throwing here makes a read-only target fail loudly, whereas the interface method it
			// calls would return silently.
			ThrowIfReadOnly();
			((IProperty) this).CopyFrom(source);
		}

        internal virtual void SetReadOnly(bool readOnly)
        {
            m_readOnly = readOnly;
        }

        public virtual bool IsReadOnly
        {
            get { return m_readOnly; }
        }

        protected virtual void ThrowIfReadOnly()
        {
            if (m_readOnly)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_READONLY_COLLECTION"));
            }
        }

        internal virtual void SetFixedSize(bool fixedSize)
        {
            m_fixedSize = fixedSize;
        }

        public virtual bool IsFixedSize
        {
            get { return m_fixedSize || m_readOnly; }
        }

        protected virtual void ThrowIfFixedSize()
        {
            if (IsFixedSize)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FIXEDSIZE_COLLECTION"));
            }
        }

	    public virtual int IndexOf(string item)
        {
            return m_list.IndexOf(item);
        }

        public virtual void Insert(int index, string item)
        {
            ThrowIfFixedSize();

            m_list.Insert(index, item);
            OnModified();
        }

        public virtual void RemoveAt(int index)
        {
            ThrowIfFixedSize();

            m_list.RemoveAt(index);
            OnModified();
        }
        
        public virtual string this[int index]
        {
            get
            {
                return m_list[index];
            }
            set
            {
                // Replacement keeps the count, so only read-only blocks it, not fixed size.
                ThrowIfReadOnly();

                m_list[index] = value;
                OnModified();
            }
        }
        
        public virtual void Add(string item)
        {
            ThrowIfFixedSize();

            m_list.Add(item);
            OnModified();
        }
        
        public virtual void Clear()
        {
            ThrowIfFixedSize();

            m_list.Clear();
            OnModified();
        }

        public virtual bool Contains(string item)
        {
            return m_list.Contains(item);
        }

        [ComVisible(false)]
        public virtual void CopyTo(string[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

	    public virtual bool Remove(string item)
        {
            ThrowIfFixedSize();

            // Only a removal that found the item counts as a change, so removing an absent string
            // leaves the dirty state and the parent untouched.
            if (m_list.Remove(item))
            {
                OnModified();
                return true;
            }

            return false;
        }

        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        [ComVisible(false)]
        public virtual void CopyTo(Array array, int index)
        {
            ((ICollection)m_list).CopyTo(array, index);
        }

        public virtual bool IsSynchronized
        {
            get { return ((ICollection)m_list).IsSynchronized; }
        }

        public virtual object SyncRoot
        {
            get { return ((ICollection)m_list).SyncRoot; }
        }
        
        /// <summary>
        /// For a clean collection bound to group 3, the first Add sets m_dirty and calls
        /// NotifyGroupModified(3). A second Add sees wasDirty true and makes no call, until a
        /// Notify method clears the flag.
        /// </summary>
        private void OnModified()
        {
            bool wasDirty = m_dirty;

            m_dirty = true;

            if (!wasDirty && m_parent != null)
            {
                m_parent.NotifyGroupModified(ContainingGroupId);
            }
        }
        
        private int ContainingGroupId
        {
            get { return m_containingGroupId; }
        }

        ///<summary>
        ///Gets a value indicating whether the collection's contents currently
        /// differ from those stored in the repository.
        ///</summary>
		public bool IsDirty
		{
			get { return m_dirty; }
		}
	}
}
