/*
 * Forwards an observable collection's changes to per-item callbacks. Each added, removed or
 * replaced item is converted to a T by Converter and passed to OnAdd, OnRemove or OnReplace.
 * Assigning Source moves the subscription from the old collection to the new one, and Dispose
 * detaches it and clears every callback. Move and Reset notifications are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Dazzle.DB;

namespace Dazzle.AppMonitor.WpfUi
{
    public class CollectionChangeHandler<T> : IDisposable
    {
        private INotifyCollectionChanged _source;
        public INotifyCollectionChanged Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Unsubscribes before switching, so the handler never listens to two collections
                // at once. Assigning null simply detaches it.
                if (_source != value)
                {
                    if (      _source != null) _source.CollectionChanged -= CollectionChanged;
                    _source = value;
                    if(_source != null) _source.CollectionChanged += CollectionChanged;
                }
            }
        }

        public Action<T> OnAdd { get; set; }
        public Action<T> OnRemove { get; set; }
        public Action OnDispose { get; set; }
        public Action<T, T> OnReplace { get; set; }
        public Func<Object, T > Converter { get; set; }

        /// <summary>
        /// Callbacks are left to be set afterwards. The default replace splits each replacement
        /// into a remove followed by an add.
        /// </summary>
        public CollectionChangeHandler( )
        {
            Converter = DefaultConverter;
            OnReplace = DefaultReplaceAction;
        }

        /// <summary>
        /// Uses the plain cast as the converter but keeps replaceAction as given, so passing null
        /// here makes Replace notifications do nothing.
        /// </summary>
        public CollectionChangeHandler(INotifyCollectionChanged sourceCollection, Action<T> addAction, Action<T> removeAction, Action<T, T> replaceAction)
            : this(sourceCollection, DefaultConverter, addAction, removeAction, replaceAction)
        {
        }


        public CollectionChangeHandler(INotifyCollectionChanged sourceCollection, Func<Object, T> converter, Action<T> addAction, Action<T> removeAction, Action<T, T> replaceAction)
        {
            Source = sourceCollection;
            OnAdd = addAction;
            OnRemove = removeAction;
            OnReplace = replaceAction;
            Converter = converter;
        }

        /// <summary>
        /// This is a direct cast, so an item that is not a T makes it throw.
        /// </summary>
        static T DefaultConverter(Object o)
        {
            return (T)o;
        }

        /// <summary>
        /// Reads OnRemove and OnAdd at call time, so callbacks assigned after construction are
        /// still used.
        /// </summary>
        void DefaultReplaceAction(T removed, T added)
        {
            if (OnRemove != null) OnRemove(removed);
            if (OnAdd != null) OnAdd(added);
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A notification arriving after Dispose is logged and dropped instead of reaching the
            // cleared callbacks.
            if (disposed)
            {
                Tracer.Misc.Trace("Warning CollectionChangedHandler called after displosed");
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnItemsAdded(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnItemsRemoved(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnItemsReplaced(e.OldItems, e.NewItems);
                    break;
            }
        }

        private void OnItemsAdded(IList iList)
        {
            if (OnAdd == null) return;

            foreach (var o in iList)
            {
                T t = Converter(o);
                OnAdd(t);
            }
        }

        private void OnItemsRemoved(IList iList)
        {
            if (OnRemove == null) return;

            foreach (var o in iList)
            {
                T t = Converter(o);
                OnRemove(t);
            }
        }

        private void OnItemsReplaced(IList oldItems, IList newItems)
        {
            if (OnReplace == null) return;

            if (Converter == null)
            {
                Tracer.Misc.Trace("Warning Converter null");
                return;
            }

            // Items are paired by index, and the loop stops at the shorter list. With 3 old and 2
            // new items, OnReplace runs twice and the third old item is not reported.
            for(int i = 0; i < oldItems.Count && i < newItems.Count; i++)
            {
                T removed = Converter(oldItems[i]);
                T added = Converter(newItems[i]);
                OnReplace(removed, added);
            }
        }

        bool disposed;

        /// <summary>
        /// Runs once: OnDispose is invoked and cleared, all callbacks are set to null and the flag
        /// is set, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                Source = null;
                if (OnDispose != null)
                {
                    OnDispose();
                    OnDispose = null;
                }
                OnAdd = null;
                OnRemove = null;
                OnReplace = null;
                Converter = null;
                disposed = true;
            }
        }
    }
}
