/*
 * Holds a list of values of type T, reports edits to a bound parent property group, and exposes
 * itself to COM through IValueCollection. Typed list members check the read-only and fixed-size
 * flags, change the private List<T> and call OnModified. OnModified notifies the parent only when
 * the collection goes from clean to dirty, and the IProperty Notify methods clear that flag again.
 * The object-typed IValueCollection members cast their argument to T with ConvertType and then
 * call the typed members, so they share the same checks and notifications. Named property and
 * method access from COM is forwarded to ComInvokeHelper, and GetComWrapper hands out a
 * ValueCollectionWrapper around this instance.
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
	/// This is a <see cref="List{T}"/> of values.
	/// </summary>
	///<example id="examples/CollectionExamples/cs/Program.cs" />
	[Serializable]
    [ComVisible(false)]
	public class ValueCollection<T> :
        IList<T>, IProperty, ICollection, System.Collections.IEnumerable, IValueCollection, IComWrappable
	{
        /// <summary>
        /// Read-only makes IsFixedSize true as well, so every change, including the indexer setter,
        /// is refused.
        /// </summary>
        bool m_readOnly;
        bool m_fixedSize;
        IList<T> m_list;
        IPropertyParent m_parent;
        /// <summary>
        /// Set by OnModified and cleared by NotifyLoaded, NotifyUnloaded and NotifySaved; while it
        /// is set, further edits send no notification.
        /// </summary>
        bool m_dirty;
        int m_containingGroupId;

        /// <summary>
        /// Creates an empty <see cref="ValueCollection{T}"/>.
        /// </summary>
        public ValueCollection()
        {
            m_list = new List<T>();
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

        /// <summary>
        /// A read-only target ignores the copy silently. The source must implement IList&lt;T&gt;,
        /// as List&lt;T&gt; and ValueCollection&lt;T&gt; do. Any other type fails the
        /// cast and raises ArgumentException.
        /// </summary>
        void IProperty.CopyFrom(object source)
		{
			if (IsReadOnly)
			{
				return;
			}

			if(source == null)
			{
				throw new ArgumentNullException();
			}
            // Any IList<T> is accepted, not only ValueCollection<T>, so a plain List<T> or an
            // array of T can also be a source.
            IList<T> that = source as IList<T>;
			if(that == null)
			{
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_SOURCE_TYPE_NOT_SAME"));
			}

			// A fixed-size target must match the source count exactly; items are then replaced one
			// by one through the indexer, which marks the collection dirty.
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
				// The source is copied before Clear so that copying this collection onto itself
				// still supplies its items. For example, a self-copy of [1, 2] leaves [1, 2]
				// rather than an empty list.
				List<T> items = new List<T>(that);
				Clear();
                foreach (T t in items)
				{
                    Add(t);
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
        public virtual void CopyFrom(StringCollection source)
		{
			// Throwing here makes a read-only target fail, where the interface method would return
			// silently. Because the interface method casts the source to IList<T>, a
			// StringCollection is accepted only when T is string; any other T raises
			// ArgumentException.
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
        #region IList Implementation

        public virtual int IndexOf(T item)
        {
            return m_list.IndexOf(item);
        }

        public virtual void Insert(int index, T item)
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
        
        public virtual T this[int index]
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
        
        public virtual void Add(T item)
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

        public virtual bool Contains(T item)
        {
            return m_list.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

	    public virtual bool Remove(T item)
        {
            ThrowIfFixedSize();

            // Nothing is marked dirty when the item was not found.
            if (m_list.Remove(item))
            {
                OnModified();
                return true;
            }

            return false;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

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
        /// With the collection clean and bound to group 5, Add(x) sets m_dirty and calls
        /// NotifyGroupModified(5). A following Remove sees wasDirty true and stays silent.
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

	    /// <summary>
	    /// Gives subclasses the list itself; changes made through it skip the flag checks and
	    /// OnModified, so neither the dirty state nor the parent is updated.
	    /// </summary>
	    protected IList<T> List
	    {
	        get { return m_list; }
	    }
        
	    #endregion

        #region Properties needed for COM interop

        /// <summary>
        /// Unboxing needs the exact type: with T as long, a boxed int throws InvalidCastException,
        /// which becomes an ArgumentException naming both type names. A null argument with a
        /// reference type T casts to null and passes on.
        /// </summary>
        protected T ConvertType(object obj)
        {
            try
            {
                return (T)obj;
            }
            catch(InvalidCastException)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_WRONG_PROPERTY_OBJECT_TYPE", obj.GetType().Name, typeof(T).Name));
            }
        }

        #endregion

        #region Explicit IValueCollection implementation
        /// <summary>
        /// Read-only from COM: the typed getter's value is returned boxed, and there is no setter
        /// here.
        /// </summary>
        object IValueCollection.this[int index]
        {
            get
            {
                return this[index];
            }
        }

	    /// <summary>
	    /// Each object-typed member converts its argument with ConvertType first, so a wrong type
	    /// fails before the list is touched. The typed member then applies its own flag checks.
	    /// </summary>
	    bool IValueCollection.Contains(object item)
	    {
            return Contains(ConvertType(item));
	    }

	    int IValueCollection.IndexOf(object item)
	    {
            return IndexOf(ConvertType(item));
	    }

	    void IValueCollection.Add(object item)
	    {
            Add(ConvertType(item));
	    }

	    bool IValueCollection.Remove(object item)
	    {
            return Remove(ConvertType(item));
	    }

        #region Getters and Setters to be used by the COM value collection wrapper class

        /// <summary>
        /// Each getter and setter passes this collection and the property name to ComInvokeHelper,
        /// and the generic argument chooses the expected result type.
        /// </summary>
        string IValueCollection.GetStringProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
        }

        void IValueCollection.SetStringProp(string propertyName, string value)
        {
            ComInvokeHelper.InvokeSetProp(this, propertyName, value);
        }

        int IValueCollection.GetInt32Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        void IValueCollection.SetInt32Prop(string propertyName, int value)
        {
            ComInvokeHelper.InvokeSetProp(this, propertyName, value);
        }

        Int64 IValueCollection.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int64>(this, propertyName);
        }

        bool IValueCollection.GetBoolProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
        }

        void IValueCollection.SetBoolProp(string propertyName, bool value)
        {
            ComInvokeHelper.InvokeSetProp(this, propertyName, value);
        }

        object IValueCollection.GetVarProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        void IValueCollection.SetVarProp(string propertyName, object value)
        {
            ComInvokeHelper.InvokeSetProp(this, propertyName, value);
        }

        IStringCollection IValueCollection.GetStringCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
        }

        /// <summary>
        /// The Int32 collection result is requested as object, unlike the other collection getters,
        /// which ask for a typed interface.
        /// </summary>
        object IValueCollection.GetInt32CollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        IPropertyObject IValueCollection.GetObjectProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
        }

        IPropertyObjectCollection IValueCollection.GetObjectCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
        }

        IValueCollection IValueCollection.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
        }

        #endregion

	    #region Methods

	    object IValueCollection.ExecMethod(string methodName, params object[] args)
        {
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        /// <summary>
        /// Routes through ExecMethod with the name AddNew, so it takes the same path as any other
        /// named method call from COM.
        /// </summary>
        object IValueCollection.AddNew(params object[] args)
        {
            return ((IValueCollection)this).ExecMethod("AddNew", args);
        }       

        #endregion

		#endregion

        #region IComParticipant Members

        object IComWrappable.GetComWrapper()
        {
            // A new wrapper is created on every call, around this same collection.
            return new ValueCollectionWrapper(this);
        }

        #endregion
	}
}
