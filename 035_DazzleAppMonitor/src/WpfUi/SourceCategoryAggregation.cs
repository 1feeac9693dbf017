/*
 * Presents the union of category names across a watched set of providers as a change-notifying
 * collection. It hooks the provider collection and each provider's Categories collection, and
 * turns their changes into Add and Remove notifications. Those notifications carry only names
 * whose overall presence changed: a name is reported added only if no other provider already had
 * it, and removed only if no other provider still has it. A snapshot of the hooked providers lets
 * a Reset be resolved into removals and additions. Dispose unhooks everything.
 */
namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    using Dazzle.Model;

    public class SourceCategoryAggregation : INotifyCollectionChanged, IDisposable
    {
        private ObservableCollection<IProvider> providersToWatch;

        /// <summary>
        /// Snapshot of the providers as last seen. Reset handling diffs it against the current
        /// list, because a Reset event carries no item lists.
        /// </summary>
        private List<IProvider> hookedProviders = new List<IProvider>();

        /// <summary>
        /// A null collection leaves the instance unhooked, with no providers to watch.
        /// </summary>
        public SourceCategoryAggregation(ObservableCollection<IProvider> providersToWatch)
        {
            if (providersToWatch == null)
            {
                return;
            }

            this.providersToWatch = providersToWatch;
            providersToWatch.CollectionChanged += providersToWatch_CollectionChanged;
            foreach (var provider in providersToWatch)
            {
                provider.Categories.CollectionChanged += Categories_CollectionChanged;
            }
            this.hookedProviders = providersToWatch.ToList();
        }

        private void providersToWatch_CollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs e)
        {
            // Move raises nothing here; Reset is taken as the removal of the providers that are
            // gone and the addition of the new ones. On Replace, the old items are reported
            // before the new ones.
            var previous = hookedProviders;
            // The snapshot is refreshed before dispatch, so the next Reset compares against this
            // state.
            hookedProviders = providersToWatch.ToList();
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    OnProvidersRemoved(previous.Except(hookedProviders).ToList());
                    OnProvidersAdded(hookedProviders.Except(previous).ToList());
                    break;
                case NotifyCollectionChangedAction.Add:
                    OnProvidersAdded(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnProvidersRemoved(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnProvidersRemoved(e.OldItems);
                    OnProvidersAdded(e.NewItems);
                    break;
            }
        }

        /// <summary>
        /// Unhooks each removed provider, then reports the distinct names it held that no
        /// still-watched provider lists. Passing null as sender excludes no provider; this works
        /// because the removed providers are already gone from providersToWatch. Example: A has x
        /// and y and B has y; removing A reports only x.
        /// </summary>
        private void OnProvidersRemoved(System.Collections.IList iList)
        {
            IEnumerable<IProvider> removedProviders = iList.Cast<IProvider>();
            foreach (var provider in removedProviders)
            {
                provider.Categories.CollectionChanged -= Categories_CollectionChanged;
            }

            {
                var deaggregatedNameCounts = removedProviders.SelectMany(p => p.Categories, (p, c) => c).Distinct();
                OnCategoriesRemoved(WhereCategoryNotInOtherProviders(null, deaggregatedNameCounts.ToList()));
            }
        }

        /// <summary>
        /// Hooks each new provider, then reports its distinct names that no previously present
        /// provider already lists. Example: A has x, and B with x and z is added; only z is
        /// reported.
        /// </summary>
        private void OnProvidersAdded(System.Collections.IList iList)
        {
            IEnumerable<IProvider> addedProviders = iList.Cast<IProvider>();
            foreach (var provider in addedProviders)
            {
                provider.Categories.CollectionChanged += Categories_CollectionChanged;
            }
            {
                var deaggregatedNameCounts = addedProviders.SelectMany(p => p.Categories, (p, c) => c).Distinct();
                var existing = providersToWatch.Where(p => !addedProviders.Contains(p)).SelectMany(p => p.Categories, (p, c) => c).ToList();
                OnCategoriesAdded(deaggregatedNameCounts.Where(c => !existing.Contains(c)).ToList());
            }
        }

        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raises an Add event even when items is empty, so listeners can receive empty item lists.
        /// </summary>
        private void OnCategoriesAdded(System.Collections.IList items)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items));
            }
        }

        private void OnCategoriesRemoved(System.Collections.IList items)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, items));
            }
        }

        #endregion

        #region Aggregation
        
        /// <summary>
        /// Evaluated lazily on each enumeration, so it reflects the providers and categories at
        /// that moment, with duplicates across providers removed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public IEnumerable<string> Categories
        {
            get
            {
                  return providersToWatch.SelectMany(p => p.Categories, (p, c) => c).Distinct();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        private void Categories_CollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The sender is a Categories collection, so the owning provider is looked up
                    // by reference and excluded from the filter. If no provider matches, null is
                    // passed and no provider is excluded.
                    OnCategoriesAdded(WhereCategoryNotInOtherProviders(
                        providersToWatch.FirstOrDefault(p => ReferenceEquals(p.Categories, sender)), e.NewItems));
                    break;
                case NotifyCollectionChangedAction.Remove:
                {
                    // Here the category collection itself is passed as sender, so the filter
                    // compares providers against that collection object.
                    var filtered = WhereCategoryNotInOtherProviders(sender, e.OldItems);
                    OnCategoriesRemoved(filtered);
                }
                    break;
                case NotifyCollectionChangedAction.Replace:
                {
                    var filtered = WhereCategoryNotInOtherProviders(sender, e.OldItems);
                    OnCategoriesRemoved(filtered);
                    // New names in a Replace are reported without checking other providers.
                    OnCategoriesAdded(e.NewItems);
                }
                    break;
            }
        }

        /// <summary>
        /// Returns, in their original order, the items that no watched provider other than sender
        /// lists. An item that is not a string is checked as null. The category sequence is lazy
        /// and is enumerated again for every item.
        /// </summary>
        private System.Collections.IList WhereCategoryNotInOtherProviders(object sender, System.Collections.IList iList)
        {
            var result = new List<object>();
            // get the categories associated with any other provider.
            var otherProviders = providersToWatch.Where(p => p != sender);
            var categories = otherProviders.SelectMany(p => p.Categories, (p, c) => c);

            foreach (object item in iList)
            {
                if (!categories.Contains(item as string))
                {
                    // this item is unique to the changed provider.
                    result.Add(item);
                }
            }

            return result;
        }

        #endregion

        #region IDisposable Members
        private bool disposed;

        /// <summary>
        /// Runs only once. It unhooks the handlers from every provider still in the collection and
        /// from the collection itself, then drops the reference.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (providersToWatch != null)
                {
                    foreach (var provider in providersToWatch)
                    {
                        provider.Categories.CollectionChanged -= Categories_CollectionChanged;
                    }

                    providersToWatch.CollectionChanged -= providersToWatch_CollectionChanged;
                }
                providersToWatch = null;
                disposed = true;
            }
        }
        #endregion
    }
}
