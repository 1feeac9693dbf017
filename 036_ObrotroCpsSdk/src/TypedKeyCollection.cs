using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk
{
	/// <summary>
	/// This is a strongly-typed collection of <see cref="TypedKey{T}"/>s. It
	/// interoperates with plain strings through the <see cref="IList{T}"/> interfaces,
	/// so that it can readily be bound to SRT properties.
	/// </summary>
    /// <example id="examples/CollectionExamples/cs/Program.cs" />
	///	<seealso cref="TypedKey{T}" />
	[Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
	public class TypedKeyCollection<T> : IList<TypedKey<T>>, ICollection, IProperty, IList<string> where T : KeyedObject
	{
        /// <summary>
        /// The dirty flag and the parent link are used by every mutator through OnModified.
        /// m_containingGroupId stays 0 while the collection is unbound.
        /// </summary>
        bool m_readOnly;
        bool m_fixedSize;
        IList<TypedKey<T>> m_List;
        IPropertyParent m_parent;
        bool m_dirty;
        int m_containingGroupId;
	    /// <summary>
	    /// Created on first request and then reused, so every string view of this collection is the
	    /// same wrapper object.
	    /// </summary>
	    StringCollection m_stringWrapper;

		/// <summary>
		/// Creates an empty <see cref="TypedKeyCollection{T}"/>.
		/// </summary>
		public TypedKeyCollection()
		{
			m_List = new List<TypedKey<T>>();
		}

		#region Read-Only and Fixed-Size Collections

		/// <summary>
		/// Marks this collection as read-only, managed internally.
		/// </summary>
		/// <param name="readOnly">Should the collection be read-only?</param>
		internal virtual void SetReadOnly(bool readOnly)
		{
			m_readOnly = readOnly;
		}

	    ///<summary>
		///Gets a value indicating whether the <see cref="TypedKeyCollection{T}"/> is read-only.
		///</summary>
        public virtual bool IsReadOnly
		{
			get { return m_readOnly; }
		}

		/// <summary>
		/// Throws an exception if the collection is read only.
        /// To be used by methods that change the content of the collection,
        /// but not it's number of elements itself.
		/// </summary>
		protected virtual void ThrowIfReadOnly()
		{
			if (m_readOnly)
			{
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_READONLY_COLLECTION"));
			}
		}

		/// <summary>
		/// Marks this collection as fixed-size, managed internally.
		/// </summary>
		/// <param name="fixedSize">Should the collection be fixed-size?</param>
		internal virtual void SetFixedSize(bool fixedSize)
		{
			m_fixedSize = fixedSize;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="TypedKeyCollection{T}"/> is fixed-size.&gt;
		/// </summary>
        public virtual bool IsFixedSize
		{
            // Read-only implies fixed-size. A read-only collection therefore refuses both growth
            // and replacement, while a fixed-size but writable one still lets the indexer
            // overwrite elements.
            get { return m_fixedSize || m_readOnly; }
		}

		/// <summary>
		/// Throws an exception if the collection is fixed size or read only.
        /// To be used by methods that add or remove elements.
		/// </summary>
		protected virtual void ThrowIfFixedSize()
		{
			if (IsFixedSize)
			{
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FIXEDSIZE_COLLECTION"));
			}
		}

		#endregion

		#region Typed IList

        public virtual int IndexOf(TypedKey<T> item)
        {
            return m_List.IndexOf(item);
        }

        public virtual void Insert(int index, TypedKey<T> item)
        {
            // Insert, RemoveAt, Add, Clear and Remove change the count, so they check fixed-size,
            // and that check also covers read-only.
            ThrowIfFixedSize();
            CheckItem(item, "item");

            m_List.Insert(index, item);
            OnModified();
        }

        public virtual void RemoveAt(int index)
        {
            ThrowIfFixedSize();

            m_List.RemoveAt(index);
            OnModified();
        }

		/// <summary>
		/// Gets/sets the <see cref="TypedKey{T}"/> at the given index.
		/// </summary>
        public TypedKey<T> this[int index]
		{
			get
			{
				return m_List[index];
			}
			set
			{
                // Replacing an element keeps the count, so only read-only blocks it. The
                // fixed-size branch of CopyFrom relies on this.
                ThrowIfReadOnly();
                CheckItem(value, "value");

				m_List[index] = value;
                OnModified();
			}
		}

        public virtual void Add(TypedKey<T> item)
		{
			ThrowIfFixedSize();
            CheckItem(item, "item");

			m_List.Add(item);
            OnModified();
		}

        public virtual void Clear()
		{
			ThrowIfFixedSize();

			// Clear counts as a modification even when the collection was already empty.
			m_List.Clear();
            OnModified();
		}

        public virtual bool Contains(TypedKey<T> item)
		{
			return m_List.Contains(item);
		}

        public virtual void CopyTo(TypedKey<T>[] array, int arrayIndex)
		{
			m_List.CopyTo(array, arrayIndex);
		}

        /// <summary>
        /// Gets the number of elements contained in this <see cref="IList{T}"/>.
        /// </summary>
        public int Count
        {
            get { return m_List.Count; }
        }

        public virtual bool Remove(TypedKey<T> item)
		{
			ThrowIfFixedSize();

            // Only a removal that finds the item is a modification. A missing item leaves the
            // dirty flag and the parent untouched.
            if (m_List.Remove(item))
            {
                OnModified();
                return true;
            }

		    return false;
		}

        IEnumerator<TypedKey<T>> IEnumerable<TypedKey<T>>.GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion

		#region IList Implememntation

        /// <summary>
        /// Returns an <see cref="IEnumerator"/> over all the <see cref="TypedKey{T}"/>s
        /// in this collection. Use this method only if your caller does not support generics.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

        public virtual void CopyTo(Array array, int index)
		{
			((ICollection)m_List).CopyTo(array, index);
		}

        public virtual bool IsSynchronized
		{
			get { return ((ICollection)m_List).IsSynchronized; }
		}

        public virtual object SyncRoot
		{
			get { return ((ICollection)m_List).SyncRoot; }
		}

	    private StringCollection GetStringCollectionWrapper()
	    {
	        if (m_stringWrapper == null)
	        {
	            m_stringWrapper = new StringCollection(this);
	        }

            return m_stringWrapper;
	    }

	    /// <summary>
	    /// Returns null for a null collection, so a property value can be passed straight through
	    /// without a separate check.
	    /// </summary>
	    internal static StringCollection NullableStringCollection(TypedKeyCollection<T> collectionToWrap)
	    {
	        if (collectionToWrap == null)
	        {
	            return null;
	        }

            return collectionToWrap.GetStringCollectionWrapper();
	    }

	    #endregion

		#region IProperty Implementation
        
        /// <summary>
        /// The parent hears only about the change from clean to dirty. It is not told again until
        /// NotifyLoaded, NotifySaved or NotifyUnloaded clears the flag. If no parent is bound at
        /// that first change, later changes will not notify a parent bound afterwards.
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

	    int ContainingGroupId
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

	    /// <summary>
	    /// Null keys are rejected with ArgumentNullException naming the caller's parameter. The
	    /// string members reach this check too, because they route through the typed members.
	    /// </summary>
	    private static void CheckItem(TypedKey<T> item, string paramName)
        {
            if (item == null)
            {
                throw new ArgumentNullException(paramName,
                    LocalisedStrings.GetString("ERROR_OBJECT_NULL_INVALID"));
            }
            
        }

	    /// <summary>
	    /// Loading, unloading and saving all leave the contents matching the repository. Each one
	    /// clears the flag without notifying the parent.
	    /// </summary>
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
			// Through IProperty, a read-only target ignores the copy silently. The public CopyFrom
			// checks first and throws instead.
			if (IsReadOnly)
			{
				return;
			}

			if(source == null)
			{
				throw new ArgumentNullException();
			}
			TypedKeyCollection<T> that = source as TypedKeyCollection<T>;
			if(that == null)
			{
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_SOURCE_TYPE_NOT_SAME"));
			}

			// A fixed-size target can neither Clear nor Add. It accepts only a source of equal
			// length and overwrites it element by element through the indexer.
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
				// Otherwise the contents are rebuilt by clearing and adding each source key. Every
				// key then passes CheckItem, and the parent is notified at most once.
				Clear();
				foreach(TypedKey<T> key in that)
				{
					Add(key);
				}
			}
		}

        /// <summary>
        /// Binding leaves the dirty flag as it is. The group id given here is the one reported on
        /// the next change from clean to dirty.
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

        #endregion

        #region New public methods

        /// <summary>
		/// Gets a <see cref="List{T}"/> of the <see cref="TypedKey{T}"/> instances in this
		/// collection.
		/// </summary>
        protected IList<TypedKey<T>> List
		{
			// This is the inner list itself. Changes made through it bypass the read-only and
			// fixed-size checks and the dirty tracking.
			get { return m_List; }
		}

		/// <summary>
		/// See docs for virtual version of this method
		/// </summary>
		/// <param name="source"></param>
        public virtual void CopyFrom(TypedKeyCollection<T> source)
		{
            // Checked here so a read-only target throws rather than being skipped silently as in
            // the IProperty version.
            ThrowIfReadOnly();
			((IProperty) this).CopyFrom(source);
		}

		#endregion

        #region IList<string> Methods

        int IList<string>.IndexOf(string item)
        {
            // Each string member converts through TypedKey<T>.FromString and then calls the typed
            // member, so the read-only, fixed-size and null checks apply the same way.
            TypedKey<T> typedKey = (TypedKey<T>)TypedKey<T>.FromString(item);

            return IndexOf(typedKey);
        }

        void IList<string>.Insert(int index, string item)
        {
            TypedKey<T> typedKey = (TypedKey<T>)TypedKey<T>.FromString(item);
            
            Insert(index, typedKey);
        }

        string IList<string>.this[int index]
        {
            get
            {
                TypedKey<T> typedKey = this[index];

                return typedKey.ToString();
            }
            set
            {
                TypedKey<T> typedKey = (TypedKey<T>)TypedKey<T>.FromString(value);

                this[index] = typedKey;
            }
        }

        void ICollection<string>.Add(string item)
        {
            TypedKey<T> typedKey = (TypedKey<T>)TypedKey<T>.FromString(item);

            Add(typedKey);
        }

        bool ICollection<string>.Contains(string item)
        {
            TypedKey<T> typedKey = (TypedKey<T>)TypedKey<T>.FromString(item);

            return Contains(typedKey);
        }

        void ICollection<string>.CopyTo(string[] array, int index)
        {
            if((array.Length - index) < List.Count)
            {
                throw new ArgumentException();
            }

            for (int i=0; i<List.Count; ++i)
            {
                array[index + i] = List[i].ToString();
            }
        }

        bool ICollection<string>.Remove(string item)
        {
            TypedKey<T> typedKey = (TypedKey<T>) TypedKey<T>.FromString(item);

            return Remove(typedKey);
        }

        /// <summary>
        /// Keys are converted to strings lazily, as the caller iterates.
        /// </summary>
        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            foreach (TypedKey<T> key in List)
            {
                yield return key.ToString();
            }
        }

        #endregion
	}
}
