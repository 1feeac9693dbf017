/*
 * Lets each subscriber receive collection-change notifications on its own thread.
 * CollectionChanged is redeclared so its handlers can be walked one at a time. A handler whose
 * target is a dispatcher object that the current thread can't access is invoked synchronously
 * through that object's dispatcher. Property-change notifications are raised directly on the
 * calling thread.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;

namespace Dazzle
{
    /// <summary>
    /// An observable collection that may be changed from any thread: each handler of its events
    /// that belongs to a dispatcher object (a view) is called on that object's thread.
    /// </summary>
    public class SmartObservableCollection<T> : ObservableCollection<T>
    {
        public SmartObservableCollection()
        {
        }

        public SmartObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// The handler list is stored in this class, and OnCollectionChanged raises only this
        /// event.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override event PropertyChangedEventHandler PropertyChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handlers = CollectionChanged;
            if (handlers == null)
                return;
            // Held for the whole loop, so the collection is marked busy while handlers run.
            using (BlockReentrancy())
            {
                foreach (NotifyCollectionChangedEventHandler handler in handlers.GetInvocationList())
                {
                    DispatcherObject owner = handler.Target as DispatcherObject;
                    if (owner != null && !owner.CheckAccess())
                        owner.Dispatcher.Invoke(handler, this, e);
                    else
                        handler(this, e);
                }
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Property changes such as Count and the indexer go to handlers on the changing
            // thread, with no dispatching.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
