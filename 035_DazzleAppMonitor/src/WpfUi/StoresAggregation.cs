/*
 * Keeps an observable list of UI wrappers that mirrors a provider collection, with an AllProviders
 * entry built from Controller.State at the front. Provider adds, removals and replacements are
 * applied item by item, a Reset rebuilds the whole list, and Move is ignored. Dispose unhooks the
 * source and clears the list.
 */
namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    using Dazzle.AppMonitor.Control;
    using Dazzle.Model;

    public class StoresAggregation : ObservableCollection<IUiProvider>, IDisposable
    {
        private ObservableCollection<IProvider> providersToAggregate;

        public StoresAggregation(ObservableCollection<IProvider> providersToAggregate)
        {
            this.providersToAggregate = providersToAggregate;
            providersToAggregate.CollectionChanged += ProvidersChanged;
            // Builds the initial list after subscribing, so the list starts in step with the
            // source.
            RebuildStoresList();
        }

        private void RebuildStoresList()
        {
            this.Clear();

            // After a rebuild the combined entry is always first. Later additions are appended
            // after the existing wrappers, not at the provider's index in the source.
            this.Add(new AllProviders(Controller.State));

            foreach (var provider in providersToAggregate)
            {
                this.Add(new UiProvider(provider));
            }
        }

        private void ProvidersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnStoresAdded(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnStoresRemoved(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnStoresRemoved(e.OldItems);
                    OnStoresAdded(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RebuildStoresList();
                    break;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        private void OnStoresRemoved(System.Collections.IList iList)
        {
            foreach (object item in iList)
            {
                IProvider asProv = item as IProvider;
                if (asProv != null)
                {
                    // Only the first wrapper whose Provider matches is removed, and a provider
                    // with no wrapper is skipped.
                    IUiProvider uiProv = this.Items.FirstOrDefault(p => p.Provider == asProv);
                    if (uiProv != null)
                    {
                        this.Remove(uiProv);
                    }
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        private void OnStoresAdded(System.Collections.IList iList)
        {
            foreach (object item in iList)
            {
                // Items that are not IProvider are ignored.
                IProvider asProv = item as IProvider;
                if (asProv != null)
                {
                    this.Add(new UiProvider(asProv));
                }
            }
        }

        #region IDisposable Members
        private bool disposed;

        /// <summary>
        /// Runs only once. Clearing raises a Reset to anything bound to this list.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                providersToAggregate.CollectionChanged -= ProvidersChanged;
                providersToAggregate = null;
                this.Clear();
                disposed = true;
            }
        }
        #endregion
    }
}
