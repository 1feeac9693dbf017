/*
 * Holds KeyedObject items of one exact type and drives bulk loading and saving of their property
 * groups. Loading first narrows the requested group ids to those the type's metadata defines.
 * Unless refreshing, it also skips groups every item already holds. It then tags each item with
 * the groups in flight and hands each group to the LoadGroup override. Saving creates new items
 * through SaveNewObjects, then buckets items by dirty group and passes each bucket to the
 * SaveGroupForObjects override. The untyped interface members let COM callers reach the same list,
 * and its properties and methods by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Framework;
using static Obrotro.CpsSdk.Framework.ReflectionCache;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Strongly-typed collection of KeyedObject objects.
    /// </summary>
    /// <typeparam name="T">Element data type.</typeparam>
    [ComVisible(false)]
    public class KeyedObjectCollection<T> : System.Collections.ObjectModel.Collection<T>, IKeyedObjectCollection, IComWrappable
        where T : KeyedObject
    {
        /// <summary>
        /// Metadata for the underlying KeyedObject type
        /// </summary>
        private KeyedObjectInfo m_metadata = ReflectionCache.Instance.GetKeyedObjectInfo(typeof(T));

        /// <summary>
        /// Constructor.
        /// </summary>
        internal KeyedObjectCollection()
        {
        }

        #region Implementation of IKeyedObjectCollection

        object IKeyedObjectCollection.this[Int32 index]
        {
            get
            {
                return this[index];
            }

            set
            {
                // The check comes before the cast, so a null or wrongly typed value raises
                // ArgumentNullException or ArgumentException instead of an InvalidCastException.
                this.CheckKeyedObject(value);
                this[index] = (T) value;
            }
        }

        void IKeyedObjectCollection.Add(Object item)
        {
            // Items must be exactly T; an instance of a subclass of T is rejected by
            // CheckKeyedObject.
            this.CheckKeyedObject(item);
            this.Add((T) item);
        }

        Boolean IKeyedObjectCollection.Contains(Object item)
        {
            // Even a lookup validates its argument, so asking about a null or differently typed
            // object throws rather than returning false.
            this.CheckKeyedObject(item);
            return this.Contains((T) item);
        }

        Int32 IKeyedObjectCollection.IndexOf(Object item)
        {
            this.CheckKeyedObject(item);
            return this.IndexOf((T) item);
        }

        void IKeyedObjectCollection.Insert(Int32 index, Object item)
        {
            this.CheckKeyedObject(item);
            this.Insert(index, (T) item);
        }

        Boolean IKeyedObjectCollection.Remove(Object item)
        {
            this.CheckKeyedObject(item);
            return this.Remove((T) item);
        }

        IEnumerator IKeyedObjectCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        String IKeyedObjectCollection.GetStringProp(String propertyName)
        {
            // Each typed getter and setter below resolves the named member on this collection at
            // run time through ComInvokeHelper; the generic argument is the type the value is
            // returned or passed as.
            return ComInvokeHelper.InvokeGetProp<String>(this, propertyName);
        }

        void IKeyedObjectCollection.SetStringProp(String propertyName, String value)
        {
            ComInvokeHelper.InvokeSetProp<String>(this, propertyName, value);
        }

        Int32 IKeyedObjectCollection.GetInt32Prop(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int32>(this, propertyName);
        }

        void IKeyedObjectCollection.SetInt32Prop(String propertyName, Int32 value)
        {
            ComInvokeHelper.InvokeSetProp<Int32>(this, propertyName, value);
        }

        Int64 IKeyedObjectCollection.GetInt64Prop(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int64>(this, propertyName);
        }

        Boolean IKeyedObjectCollection.GetBoolProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Boolean>(this, propertyName);
        }

        void IKeyedObjectCollection.SetBoolProp(String propertyName, Boolean value)
        {
            ComInvokeHelper.InvokeSetProp<Boolean>(this, propertyName, value);
        }

        Object IKeyedObjectCollection.GetVarProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Object>(this, propertyName);
        }

        void IKeyedObjectCollection.SetVarProp(String propertyName, Object value)
        {
            ComInvokeHelper.InvokeSetProp<Object>(this, propertyName, value);
        }

        IStringCollection IKeyedObjectCollection.GetStringCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
        }

        Object IKeyedObjectCollection.GetInt32CollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Object>(this, propertyName);
        }

        IPropertyObject IKeyedObjectCollection.GetObjectProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);

        }

        IPropertyObjectCollection IKeyedObjectCollection.GetObjectCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
        }

        IValueCollection IKeyedObjectCollection.GetValueCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
        }

        Object IKeyedObjectCollection.ExecMethod(String methodName, params Object[] args)
        {
            // args go through unchanged to ComInvokeHelper, which invokes the named method on this
            // collection.
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        #endregion

        #region Implementation of IComWrappable

        Object IComWrappable.GetComWrapper()
        {
            // A new wrapper is created on each call, each wrapping this same collection.
            return new KeyedObjectCollectionWrapper(this);
        }

        #endregion

        /// <summary>
        /// Get the collection keys.
        /// </summary>
        /// <returns>Collection keys.</returns>
        public virtual TypedKeyCollection<T> GetKeys()
        {
            // A fresh collection is built on every call, so adding to it leaves this list
            // untouched; each item's TypedKey must be a TypedKey<T> or the cast throws.
            TypedKeyCollection<T> returnValue = new TypedKeyCollection<T>();

            foreach (T item in this.Items)
            {
                returnValue.Add((TypedKey<T>) item.TypedKey);
            }

            return returnValue;
        }

        internal virtual void InternalUnload()
        {
            // Unloading is delegated to each item in list order; nothing is removed from the
            // collection.
            foreach (T collectionObj in this.Items)
            {
                collectionObj.InternalUnload();
            }
        }

        internal virtual void InternalRefresh()
        {
            // Unions the groups loaded on any item: items with loaded groups {1} and {2,3} give
            // {1,2,3}, which are reloaded with refresh true so none is skipped. An empty
            // collection gives empty flags, and the load returns at once.
            Flags flags = Flags.Empty;

            foreach (T collectionObj in this.Items)
            {
                flags.SetTrue(collectionObj.LoadedGroups);
            }

            this.InternalLoadPropertyGroups((Int32) flags, true);
        }

        internal virtual void InternalLoad(Boolean refresh)
        {
            // Requests every group the metadata defines for T; with refresh false, groups already
            // loaded on every item are dropped in InternalLoadPropertyGroups.
            this.InternalLoadPropertyGroups(m_metadata.PropertyGroupInfo.GroupFlags.IntValue, refresh);
        }

        internal void InternalLoadPropertyGroups(Int32 groupIds, Boolean refresh)
        {
            Flags groupFlags = new Flags(groupIds);
            // Ids the type does not define are discarded here, so they never reach LoadGroup.
            groupFlags = groupFlags.And(m_metadata.PropertyGroupInfo.GroupFlags);

            if (!refresh)
            {
                // Starts from all bits and ANDs in each item's loaded groups, leaving only groups
                // every item already has. Example: request {1,2,3}, item A loaded {1,2}, item B
                // loaded {1}; remove is {1}, so {2,3} are loaded. With no items, remove stays all
                // set and nothing is loaded.
                Flags remove = Flags.AllSet;

                foreach (T collectionObj in this)
                {
                    remove = remove.And(collectionObj.LoadedGroups);
                }

                groupFlags.SetFalse(remove);
            }

            if (groupFlags.IsEmpty())
            {
                return;
            }

            try
            {
                // Every item is marked with the groups being loaded before the first LoadGroup
                // call, so the mark holds for the whole of LoadGroups.
                foreach (T collectionObj in this)
                {
                    KeyedObject keyedObject = collectionObj;
                    keyedObject.CurrentlyLoadingGroups = groupFlags;
                }

                this.LoadGroups(groupFlags);
            }
            finally
            {
                // Runs even when LoadGroups throws, so no item is left marked as loading.
                foreach (T collectionObj in this)
                {
                    KeyedObject keyedObject = collectionObj;
                    keyedObject.CurrentlyLoadingGroups.Clear();
                }
            }
        }

        internal virtual void LoadGroups(Flags groupIds)
        {
            // Errors that LoadGroup records are gathered across all groups and raised together
            // only after every group has been tried.
            List<ServerErrorTracker> exceptions = new List<ServerErrorTracker>();

            foreach (Int32 group in groupIds)
            {
                this.LoadGroup(group, exceptions);
            }

            ServerErrorTracker.ThrowIfErrors(exceptions, true);
        }

        /// <summary>
        /// Does nothing here; overriding classes load one group for the items and can append
        /// failures to errors for LoadGroups to raise later.
        /// </summary>
        internal virtual void LoadGroup(Int32 groupId, List<ServerErrorTracker> errors)
        {
        }

        internal virtual void InternalSave()
        {
            List<T> objectsToCreate = new List<T>();

            /* Description:
             * 1. Figure out all the new things (they need their own request)
             *
             * 2. Figure out all the existing things and their associated group
             *
             * 3. Figure out what changes are in each group for those existing
             *
             * 4. For each group slot, do the operation (new things first, then
             *    the group changes)
            */

            // Accumulate the new objects
            foreach (T collectionObj in this.Items)
            {
                // New items are collected so they can be created before any group save; a new item
                // that also has dirty groups is still placed in those group slots below.
                if (collectionObj.IsNew)
                {
                    objectsToCreate.Add(collectionObj);
                }
            }

            if (objectsToCreate.Count > 0)
            {
                // SaveNewObjects gives each created item its key; an exception from it propagates
                // at once, before any group is saved.
                this.SaveNewObjects(objectsToCreate);
            }

            // Organise everything into the group slots, and save all the changes
            {
                Dictionary<Int32, List<T>> groupSlots = new Dictionary<Int32, List<T>>();

                foreach (T modifiableObject in this.Items)
                {
                    // An item goes into one slot per dirty group: an item dirty in groups 2 and 5
                    // is added to both lists, and a clean item is in none.
                    Flags changedGroups = modifiableObject.DirtyGroups;

                    foreach (Int32 groupId in changedGroups)
                    {
                        if (!groupSlots.ContainsKey(groupId))
                        {
                            groupSlots.Add(groupId, new List<T>());
                        }

                        groupSlots[groupId].Add(modifiableObject);
                    }
                }

                // groupSlots should contain a list of bundles keyed to each group
                {
                    List<ServerErrorTracker> saveExceptions = new List<ServerErrorTracker>();

                    foreach (Int32 groupId in groupSlots.Keys)
                    {
                        // Every slot shares one error list, and errors recorded there are raised
                        // only after all slots have been handed over.
                        this.SaveGroupForObjects(groupId, groupSlots[groupId], saveExceptions);
                    }

                    foreach (T newObject in objectsToCreate)
                    {
                        // IsNew is cleared before recorded errors are thrown, so new items count
                        // as created even when a group save reported a failure.
                        newObject.IsNew = false;
                    }

                    ServerErrorTracker.ThrowIfErrors(saveExceptions, true);
                }
            }
        }

        internal virtual void SaveNewObjects(List<T> objectsToCreate)
        {
            foreach (T newObject in objectsToCreate)
            {
                // Items are created one at a time, and each key is set right after its create call
                // returns.
                TypedKeyBase key = newObject.SaveNewObject();
                newObject.SetKey(key);
            }
        }

        /// <summary>
        /// Does nothing here; overriding classes save one group's changes for the listed items and
        /// can append failures to errors.
        /// </summary>
        internal virtual void SaveGroupForObjects(Int32 groupId, List<T> objectsToSave, List<ServerErrorTracker> errors)
        {
        }

        protected void CheckKeyedObject(Object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(LocalisedStrings.GetString("ERROR_OBJECT_NULL_INVALID"));
            }

            Type itemType = item.GetType();

            // The comparison is by exact runtime type, so a subclass of T fails here too; the
            // message names both types.
            if (itemType != typeof(T))
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_WRONG_KEYED_OBJECT_TYPE", itemType.Name, typeof(T).Name));
            }
        }

        protected override void InsertItem(Int32 index, T item)
        {
            // Only the first item is compared against, so the first item placed in an empty
            // collection fixes the farm connection that each later Add or Insert must match.
            if (this.Items.Count > 0)
            {
                T firstItem = this.Items[0];

                if (firstItem.FarmConnection != item.FarmConnection)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_COLLECTION_DIFFERENT_FARM"));
                }
            }

            this.Items.Insert(index, item);
        }

        /// <summary>
        /// Returns all items of this collection as an IList
        /// </summary>
        /// <returns></returns>
        protected IList GetItemsList()
        {
            // Copying into an array gives callers a snapshot; the array is a fixed-size IList, so
            // Add or Remove on it throws NotSupportedException.
            T[] tempArray = new T[this.Items.Count];
            this.Items.CopyTo(tempArray, 0);

            return tempArray;
        }
    }
}
