using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Holds PropertyObject children and tracks which were added or removed since the last load or
    /// save. The first change marks it dirty and tells the parent. Bind, unbind and notifications
    /// pass down to every child.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class PropertyObjectCollection<T> : ICollection, IEnumerable<T>,
        IPropertyObjectCollection, IProperty, IPropertyParent, IComWrappable
        where T : PropertyObject
    {
        private IList<T> m_List;
        private IPropertyParent m_parent;
        private bool m_dirty = false;
        private int m_containingGroupId = 0;
        /// <summary>
        /// Starts fixed-size, so IsReadOnly is true and InternalCopyFrom updates children in place
        /// until SetFixedSize(false) is called.
        /// </summary>
        private bool m_fixedSize = true;
        /// <summary>
        /// Items inserted since the last load or save. An item that is added and then removed ends
        /// up in neither list.
        /// </summary>
        private List<T> m_newItems = new List<T>();
        /// <summary>
        /// Items removed since the last load or save that were not themselves new.
        /// </summary>
        private List<T> m_removedItems = new List<T>();

        internal delegate void ChildActionDelegate(IProperty child);

        internal PropertyObjectCollection()
        {
            m_List = new List<T>();
        }

        #region IProperty Members

        /// <summary>
        /// Resets this collection's own state first, then each child's.
        /// </summary>
        void IProperty.NotifyLoaded(int groupId)
        {
            this.OnLoaded();
            PropagateAction(delegate(IProperty child) { child.NotifyLoaded(groupId); });
        }

        void IProperty.NotifyUnloaded(int groupId)
        {
            this.OnUnloaded();
            PropagateAction(delegate(IProperty child) { child.NotifyUnloaded(groupId); });
        }

        void IProperty.NotifySaved(int groupId)
        {
            this.OnSaved();
            PropagateAction(delegate(IProperty child) { child.NotifySaved(groupId); });
        }

        protected virtual void InternalCopyFrom(PropertyObjectCollection<T> sourceCollection)
        {
            if (sourceCollection == null)
            {
                throw new ArgumentNullException();
            }

            // When we have a fixed size collection, copying items from a collection is really
            // intended to update the collection's existing children.  The sizes of the collections
            // must then be the same for it to work
            if (this.IsFixedSize)
            {
                // Counts must match; on mismatch nothing is copied.
                if (this.Count != sourceCollection.Count)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_FIXEDSIZE_COLLECTION"));
                }
                for (int i = 0; i < sourceCollection.Count; i++)
                {
                    T item = this[i];
                    item.CopyFrom(sourceCollection[i]);
                }
            }
            else
            {                
                ConstructorInfo ctor = typeof(T).GetConstructor(
                    BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[0], null);
                // If the owner type has a public default constructor then all children 
                // should have as well.  In this case it is meaningless to construct
                // an object without adding to the Collection.
                if (ctor == null)
                {
                    // Nothing is cleared or copied on this path, so the collection keeps its
                    // current items.
                    return;
                }

                // Clearing first records the existing items as removed, or drops them from the new
                // list, before the copies are added as new.
                this.ClearItems();
                foreach (T item in sourceCollection)
                {
                    T newItem = (T)ctor.Invoke(new object[0]);
                    // Inserted before CopyFrom so the new item is already bound to this collection
                    // and group while its values are copied.
                    this.InsertItem(this.Count, newItem);
                    newItem.CopyFrom(item);
                }
            }
        }

        void IProperty.CopyFrom(object source)
        {
            PropertyObjectCollection<T> collection = source as PropertyObjectCollection<T>;                
            if (collection == null)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_SOURCE_TYPE_NOT_SAME"));                
            }
            InternalCopyFrom(collection);
        }

        /// <summary>
        /// Children are bound to this collection rather than to the given parent, so their changes
        /// come back through NotifyGroupModified.
        /// </summary>
        void IProperty.Bind(int groupId, IPropertyParent parent)
        {
            m_parent = parent;
            m_containingGroupId = groupId;
            PropagateAction(delegate(IProperty child) { child.Bind(groupId, this); });
        }

        void IProperty.Unbind(int groupId)
        {
            m_parent = null;
            m_containingGroupId = 0;
            PropagateAction(delegate(IProperty child) { child.Unbind(groupId); });
        }

        /// <summary>
        /// Iterates the live list, so an action must not add or remove items here or the enumerator
        /// throws.
        /// </summary>
        internal virtual void PropagateAction(ChildActionDelegate action)
        {
            foreach (T child in m_List)
            {
                // The null test only skips null entries; a child that is not an IProperty makes
                // this cast throw.
                IProperty temp = (IProperty)child;
                if (temp != null)
                {
                    action(temp);
                }
            }
        }        

        #endregion

        #region ICollection (Compiliant) Members

        public virtual void CopyFrom(PropertyObjectCollection<T> source)
        {
            this.InternalCopyFrom(source);
        }

        public virtual bool IsReadOnly
        {
            get { return IsFixedSize; }
        }

        internal virtual void SetFixedSize(bool fixedSize)
        {
            m_fixedSize = fixedSize;
        }

        public virtual bool IsFixedSize
        {
            get { return m_fixedSize; }
        }

        protected virtual void ThrowIfFixedSize()
        {
            if (IsFixedSize)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_FIXEDSIZE_COLLECTION"));
            }
        }

        internal virtual void Add(T item)
        {
            InsertItem(Count, item);
        }

        /// <summary>
        /// Activator accepts a non-public parameterless constructor but throws if T has none. The
        /// item is appended and recorded as new.
        /// </summary>
        protected virtual T InternalAddNew()
        {
            // create a new item
            T item = (T)Activator.CreateInstance(typeof(T), true /* true = non public */);

            // add it to the collection
            this.Add(item);

            // return the item as the return type of the method
            return item;
        }

        /// <summary>
        /// Returns false with no change, and no dirty flag, when the item is not present.
        /// </summary>
        protected virtual bool InternalRemove(T item)
        {
            int index = this.IndexOf(item);
            if (index == -1)
            {
                return false;
            }

            this.RemoveItem(index);
            return true;
        }

        /// <summary>
        /// The wrapper is a live view of the list rather than a copy. It empties after a save or
        /// load.
        /// </summary>
        internal ReadOnlyCollection<T> RemovedItems
        {
            get
            {
                return new ReadOnlyCollection<T>(m_removedItems);
            }
        }

        internal ReadOnlyCollection<T> NewItems
        {
            get
            {
                return new ReadOnlyCollection<T>(m_newItems);
            }
        }

        public virtual int IndexOf(T item)
        {
            return m_List.IndexOf(item);
        }

        public virtual T this[int index]
        {
            get { return this.m_List[index]; }
        }

        public virtual bool Contains(T item)
        {
            return m_List.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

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

        /// <summary>
        /// A null argument casts to null without throwing. A wrong type becomes an
        /// ArgumentException naming both type names.
        /// </summary>
        protected T ConvertType(object obj)
        {
            try
            {
                return (T)obj;
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_WRONG_PROPERTY_OBJECT_TYPE", obj.GetType().Name, typeof(T).Name));                
            }
        }

        #endregion

        #region IList Members
        // We are not going to implement these for a couple of reasons.

        // This class is not fully IList compliant because there is a base and a derived class that
        // implement a fixed size version and a variable size version.  In the case of a fixed size,
        // collection the template argument for the base class will of the object type (PropertyObject)
        // while the derived class will be generic.  The issue in this case is the signatures for the
        // methods in the Ilist_Xxxx interface are written for the template argument type.

        // Secondly, In the case of the variable size collection, you would have to eliminate other methods
        // over which you have no control.  For example, for Add there is an InsertItem.  The Add method
        // can't be overridden to do anything because it will probably be hidden.

        // Each of these issues is overcome with varying degree of difficulty, but ultimately just serves
        // to add a level of complexity to the API that is unecessary.  As such, we are not implemting them
        // and instead focusing on a generically available collection.

        // Third... The PropertyObjectCollection is generally populated by COM actions, so making it
        // behave exactly like an IList is not that important since we have no control of that.  The only
        // solution to that would be using a dummy COM dispose-able object to handle all COM actions,
        // but this would bring up too many complications as well.

        #endregion

        #region IPropertyObjectCollection  Members

        object IPropertyObjectCollection.this[int index]
        {
            get { return this[index]; }
        }

        bool IPropertyObjectCollection.Contains(object item)
        {
            return Contains(ConvertType(item));
        }

        int IPropertyObjectCollection.IndexOf(object item)
        {
            return IndexOf(ConvertType(item));
        }


        /// <summary>
        /// These COM-facing accessors resolve the named member through ComInvokeHelper on this
        /// instance.
        /// </summary>
        string IPropertyObjectCollection.GetStringProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
        }

        void IPropertyObjectCollection.SetStringProp(string propertyName, string value)
        {
            ComInvokeHelper.InvokeSetProp<string>(this, propertyName, value);
        }

        int IPropertyObjectCollection.GetInt32Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        void IPropertyObjectCollection.SetInt32Prop(string propertyName, int value)
        {
            ComInvokeHelper.InvokeSetProp<int>(this, propertyName, value);
        }

        long IPropertyObjectCollection.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
        }

        bool IPropertyObjectCollection.GetBoolProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
        }

        void IPropertyObjectCollection.SetBoolProp(string propertyName, bool value)
        {
            ComInvokeHelper.InvokeSetProp<bool>(this, propertyName, value);
        }

        object IPropertyObjectCollection.GetVarProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }
        
        void IPropertyObjectCollection.SetVarProp(string propertyName, object value)
        {
            ComInvokeHelper.InvokeSetProp<object>(this, propertyName, value);
        }

        IStringCollection IPropertyObjectCollection.GetStringCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
        }

        object IPropertyObjectCollection.GetInt32CollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        IPropertyObject IPropertyObjectCollection.GetObjectProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
        }

        IPropertyObjectCollection IPropertyObjectCollection.GetObjectCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
        }

        IValueCollection IPropertyObjectCollection.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
        }

        object IPropertyObjectCollection.ExecMethod(string methodName, params object[] args)
        {
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        /// <summary>
        /// Dispatched by name through ComInvokeHelper, so the member the runtime type exposes under
        /// that name is what runs.
        /// </summary>
        IPropertyObject IPropertyObjectCollection.AddNew(params object[] args)
        {
            return (IPropertyObject)((IPropertyObjectCollection)this).ExecMethod("AddNew", args);
        }

        void IPropertyObjectCollection.Clear()
        {
            ((IPropertyObjectCollection)this).ExecMethod("Clear");
        }

        bool IPropertyObjectCollection.Remove(object item)
        {
            // Unboxing throws if the invoked method returns null or a non-bool.
            return (bool)(((IPropertyObjectCollection)this).ExecMethod("Remove", item));
        }

        void IPropertyObjectCollection.RemoveAt(int index)
        {
            ((IPropertyObjectCollection)this).ExecMethod("RemoveAt", index);
        }        

        #endregion

        #region Writeable members

        public bool IsDirty
        {
            get { return m_dirty; }
        }

        /// <summary>
        /// The parent is told only on the clean-to-dirty transition, so it gets one
        /// NotifyGroupModified per dirty period. Without a parent, only the flag is set.
        /// </summary>
        protected void OnModified()
        {
            bool isDirty = this.IsDirty;
            m_dirty = true;
            if (m_parent != null && !isDirty)
            {
                m_parent.NotifyGroupModified(this.ContainingGroupId);
            }
        }

        /// <summary>
        /// The change lists restart from the saved state.
        /// </summary>
        protected virtual void OnSaved()
        {
            m_removedItems.Clear();
            m_newItems.Clear();

            m_dirty = false;
        }

        protected virtual void OnLoaded()
        {
            m_removedItems.Clear();
            m_newItems.Clear();
            
            m_dirty = false;
        }

        /// <summary>
        /// Clears the dirty flag but, unlike OnSaved and OnLoaded, keeps the new and removed lists.
        /// </summary>
        protected virtual void OnUnloaded()
        {
            m_dirty = false;            
        }

        /// <summary>
        /// Each item is unbound. Items added since the last load or save drop out of tracking; the
        /// rest are recorded as removed. OnModified runs even when the list was already empty.
        /// </summary>
        protected virtual void ClearItems()
        {
            foreach (T item in this.List)
            {
                ((IProperty)item).Unbind(ContainingGroupId);
                if (!m_newItems.Remove(item))
                {
                    m_removedItems.Add(item);
                }
            }
            this.List.Clear();
            this.OnModified();
        }

        /// <summary>
        /// The item is bound before it joins the list. It is recorded as new even if it was removed
        /// earlier, in which case it sits in both lists. An index above Count throws from
        /// List.Insert after the item is already bound and recorded.
        /// </summary>
        protected virtual void InsertItem(int index, T item)
        {
            ((IProperty)item).Bind(ContainingGroupId, this);
            m_newItems.Add(item);
            if (index == Count)
            {
                this.List.Add(item);
            }
            else
            {
                this.List.Insert(index, item);
            }
            this.OnModified();
        }

        /// <summary>
        /// Mirrors ClearItems for a single item.
        /// </summary>
        protected virtual void RemoveItem(int index)
        {
            T item = this.List[index];
            ((IProperty)this.List[index]).Unbind(ContainingGroupId);
            if (!m_newItems.Remove(item))
            {
                m_removedItems.Add(item);
            }
            this.List.RemoveAt(index);

            
            this.OnModified();
        }

        /// <summary>
        /// Only the bindings are swapped. Neither tracking list records the replacement, but the
        /// collection is still marked modified.
        /// </summary>
        protected virtual void SetItem(int index, T item)
        {
            ((IProperty)this.List[index]).Unbind(ContainingGroupId);
            ((IProperty)item).Bind(ContainingGroupId, this);
            this.List[index] = item;

            this.OnModified();
        }

        protected IList<T> List
        {
            get { return m_List; }
        }

        protected int ContainingGroupId
        {
            get { return m_containingGroupId; }
        }

        #endregion

        #region IWriteableParent Members

        /// <summary>
        /// The group id is ignored: any child change dirties the whole collection.
        /// </summary>
        void IPropertyParent.NotifyGroupModified(int propertyGroup)
        {
            this.OnModified();
        }

        void IPropertyParent.NotifyGroupAccessed(int propertyGroup)
        {
        }

        void IPropertyParent.NotifyAnyGroupAccessed(int propertyGroup, int defaultGroup)
        {
        }

        /// <summary>
        /// Walks up the parent chain; throws InvalidOperationException while unbound.
        /// </summary>
        KeyedObject IPropertyParent.GetKeyedObject()
        {
            ThrowIfNotBound();
            return m_parent.GetKeyedObject();
        }

        private void ThrowIfNotBound()
        {
            if (m_parent == null)
            {
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_UNBOUND_OBJECT"));
            }
        }

        #endregion

        #region IComWrappable

        /// <summary>
        /// Returns a new wrapper on each call.
        /// </summary>
        object IComWrappable.GetComWrapper()
        {
            return new PropertyObjectCollectionWrapper(this);            
        }

        #endregion
    }
}
