using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// ChangeTrackingCollection&lt;T&gt; is a collection that allows you to detect when the elements
    /// are added or removed, and also to track the order in which it happens.
    /// </summary>
    /// <typeparam name="T">the type of item</typeparam>
    public class ChangeTrackingCollection<T> : Collection<T>, IDirtyable, ICloneable
    {
        #region event definition
        /// <summary>
        /// Occurs when an item is added or removed.
        /// </summary>
        public event CollectionChangeEventHandler CollectionChanged;
        #endregion

        #region constructors
        
        /// <summary>
        /// A collection made with this constructor reports Default while it is empty and has no
        /// logged changes.
        /// </summary>
        public ChangeTrackingCollection()
            : this(true)
        {
        }


        public ChangeTrackingCollection(bool isDefault)
        {
            m_isDefault = isDefault;
        }
        #endregion

        #region properties

        /// <summary>
        /// Each add and remove is logged in order. A replacement is logged as a Remove followed by
        /// an Add.
        /// </summary>
        private Collection<CollectionChangeEventArgs> m_changes
                = new Collection<CollectionChangeEventArgs>();
        /// <summary>
        /// Returns a the collection of changes in the order they occured.
        /// </summary>
        public Collection<CollectionChangeEventArgs> ChangeLog
        {
            get { return m_changes; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Differs from CopyFrom in that it does not clear the changed list.
        /// </summary>
        public void MakeEquivalent(ICollection<T> other)
        {
            // start by just reverting everything
            while(ChangeLog.Count > 0)
            {
                // Logged changes are undone newest first, which restores the contents as they were
                // when the log was last cleared.
                RevertLastChange();
            }
            // now, remove any items in this not in other
            for (int i = this.Count-1; i >= 0; i--)
            {
                // The loop runs backwards so that removals don't shift indices still to be
                // visited. These removals are logged.
                if (!other.Contains(this.Items[i]))
                {
                    RemoveItem(i);
                }
            }
            // finally - just add all the values from other
            foreach (T otherValue in other)
            {
                if (!this.Contains(otherValue))
                {
                    this.Add(otherValue);
                }
                else
                {
                    // base.SetItem skips the override, so swapping in the instance from other is
                    // neither logged nor raised as CollectionChanged.
                    base.SetItem(this.IndexOf(otherValue), otherValue);
                }
            }

            // From here on the state cannot be Default, even if the collection is empty.
            m_isDefault = false;
        }


        /// <summary>
        /// Performs the inverse of the last operation
        /// </summary>
        public void RevertLastChange()
        {
            // Throws when the log is empty.
            if (ChangeLog.Count <= 0)
            {
                throw new InvalidOperationException("Nothing left to revert");
            }

            CollectionChangeEventArgs prev = ChangeLog[ChangeLog.Count - 1];
            switch (prev.Action)
            {
                case CollectionChangeAction.Add:
                    // The base methods skip the overrides, so the undo itself is not logged. The
                    // log keeps no index, so a removed item comes back at position 0.
                    base.RemoveItem(base.IndexOf((T)prev.Element));
                    break;
                case CollectionChangeAction.Remove:
                    base.InsertItem(0, (T)prev.Element);
                    break;
            }

            // The entry is dropped only after the inverse succeeds, so an inverse that throws
            // leaves the log intact.
            ChangeLog.RemoveAt(ChangeLog.Count - 1); 
        }
        
        #endregion

        #region overrides
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            FireChangedEvent(CollectionChangeAction.Add, item);
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this.Items[index];
            base.SetItem(index, item);
            // Remove is logged before Add, so reverting undoes the Add first.
            FireChangedEvent(CollectionChangeAction.Remove, oldItem);
            FireChangedEvent(CollectionChangeAction.Add, item);
        }

        protected override void RemoveItem(int index)
        {
            T oldItem = this.Items[index];
            base.RemoveItem(index);
            FireChangedEvent(CollectionChangeAction.Remove, oldItem);
        }

        protected override void ClearItems()
        {
            // Items is empty after the clear, so it is snapshotted first. Clearing [a,b,c] logs
            // Remove a, b, c. Three reverts insert c, then b, then a at 0, giving [a,b,c] again.
            List<T> removedItems = new List<T>(this.Items);
            base.ClearItems();
            foreach (T item in removedItems)
            {
                FireChangedEvent(CollectionChangeAction.Remove, item);
            }
        }
        #endregion

        #region Dirty Handling

        bool m_isDefault;

        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return (DirtyState == DirtyableState.Dirty);
            }
            set
            {
                this.DirtyState = value ? DirtyableState.Dirty : DirtyableState.Clean;
            }
        }

        public DirtyableState DirtyState
        {
            get
            {
                // A non-empty log means Dirty, regardless of what the items report.
                if (this.ChangeLog.Count > 0)
                {
                    return DirtyableState.Dirty;
                }

                // are the items in this collection dirtyable?
                if (typeof(IDirtyable).IsAssignableFrom(typeof(T)))
                {
                    foreach (IDirtyable item in this)
                    {
                        if (item.IsDirty)
                            return DirtyableState.Dirty;
                    }
                }
                if (this.Count == 0 && m_isDefault)
                {
                    return DirtyableState.Default;
                }
                return DirtyableState.Clean;
            }
            set
            {
                // are the items in this collection dirtyable?
                if (typeof(IDirtyable).IsAssignableFrom(typeof(T)))
                {
                    foreach (IDirtyable item in this)
                    {
                        item.DirtyState = value;
                    }
                }

                // Setting Clean or Default accepts the current contents as the baseline, so later
                // reverts cannot go past this point.
                if (value != DirtyableState.Dirty)
                {
                    this.ChangeLog.Clear();
                }
                // Default is reported only while the collection is also empty.
                m_isDefault = (value == DirtyableState.Default);              
            }
        }



        #endregion

        #region Clonable Interface
        /// <summary>
        /// Clone isn't very fast, because clone makes a copy, and the items add themselves to the changelog as the
        /// copy is being made.. as soon as we make the copy, we clear the changelog, so that there are no changes.
        /// You can thus still use Clone(), but we should avoid making too many copies.
        /// </summary>
        /// <returns>a copy of this object</returns>
        public object Clone()
        {
            // The copy keeps the original's Default flag, so it reports the same state. Items
            // that are not ICloneable are shared with the original, not copied.
            ChangeTrackingCollection<T> listcopy = new ChangeTrackingCollection<T>(m_isDefault);
            foreach (object obj in this.Items)
            {
                ICloneable iClone = obj as ICloneable;
                if (iClone != null)
                {
                    listcopy.Add((T)iClone.Clone());
                }
                else
                {
                    listcopy.Add((T)obj);
                }
            }

            // protection against changes after updates
            listcopy.ChangeLog.Clear();

            // Since we can't just do a typed clone of ChangeLog, we re-create it.
            foreach (CollectionChangeEventArgs change in this.ChangeLog)
            {
                // The copy's log is rebuilt from the original's, keeping the same order and
                // actions.
                T current = (T)change.Element;
                T currentCopy = default(T);
                bool found = false;
                if (change.Action == CollectionChangeAction.Add)
                {
                    // for added elements, we want to refer to the new item in
                    // the list rather than making an extra copy.
                    foreach (T itemCopy in listcopy.Items)
                    {
                        // A match is found when the item's clone Equals the original item.
                        // Under reference equality, the clone at the original item's position is used.
                        if (itemCopy.Equals(current))
                        {
                            currentCopy = itemCopy;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        int index = this.Items.IndexOf(current);
                        if (index >= 0)
                        {
                            currentCopy = listcopy.Items[index];
                            found = true;
                        }
                    }
                }
                // Remove entries and unmatched Add entries get their own
                // clone, or share the element if it is not ICloneable.
                if (!found)
                {
                    // need to make a copy
                    ICloneable iClone = current as ICloneable;
                    if (iClone != null)
                    {
                        currentCopy = (T)iClone.Clone();
                    }
                    else
                    {
                        currentCopy = current;
                    }
                }
                // Entries are written straight to the log, so the copy raises no
                // CollectionChanged.
                listcopy.ChangeLog.Add(
                        new CollectionChangeEventArgs(
                                change.Action, currentCopy
                        )
                );
            }

            return listcopy;
        }
        #endregion

        #region Events
        private void FireChangedEvent(CollectionChangeAction change, T item)
        {
            CollectionChangeEventArgs eventData =
                            new CollectionChangeEventArgs(change, item);
            // The change is logged before the handlers run, so a handler already sees it in
            // ChangeLog.
            m_changes.Add(eventData);
            if (CollectionChanged != null)
            {
                CollectionChanged(this, eventData);
            }
        }
        #endregion
    }
}
