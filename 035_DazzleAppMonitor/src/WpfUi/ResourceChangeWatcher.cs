/*
 * Relays changes from resources to one ResourceChanged event, whose sender is the resource and
 * whose argument names the changed property or collection. It listens to a resource's
 * PropertyChanged and to the CollectionChanged events of its Playlists and PublishedCategories.
 * The event is raised on the dispatcher's thread, and the calling thread is blocked until the
 * handlers finish. Register and DeRegister must be paired, because registering a resource twice
 * subscribes twice and doubles its events.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;
using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ResourceChangeWatcher
    {
        private Dispatcher dispatcher;

        public ResourceChangeWatcher( Dispatcher dispatcher )
        {
            this.dispatcher = dispatcher;
        }

        public void Register( IResource resource )
        {
            resource.PropertyChanged += PropertyChanged;
            resource.Playlists.CollectionChanged += PlaylistsCollectionChanged;
            resource.PublishedCategories.CollectionChanged += PublishedCategoriesCollectionChanged;
        }

        public void DeRegister( IResource resource )
        {
            resource.PropertyChanged -= PropertyChanged;
            resource.Playlists.CollectionChanged -= PlaylistsCollectionChanged;
            resource.PublishedCategories.CollectionChanged -= PublishedCategoriesCollectionChanged;
        }

        public event EventHandler<EventArgs<string>> ResourceChanged;

        /// <summary>
        /// Does nothing when no one listens. Off the dispatcher's thread it uses the synchronous
        /// Invoke, so handlers always run on the dispatcher thread; the lambda's array parameter is
        /// unused and receives null.
        /// </summary>
        private void OnResourceChanged( IResource resource, string property )
        {            
            if (ResourceChanged != null)
            {
                if ( dispatcher.CheckAccess() )
                {
                    ResourceChanged( resource, new EventArgs<string>(property) );
                }
                else
                {
                    dispatcher.Invoke(DispatcherPriority.Normal, (Action<object[]>)((args) =>
                                                                                    {
                                                                                        ResourceChanged(resource,
                                                                                                        new EventArgs
                                                                                                            <string>(
                                                                                                            property));
                                                                                    }), null);                    
                }
            }
        }

        /// <summary>
        /// Senders that are not IResource are ignored, and the property name is passed on
        /// unchanged.
        /// </summary>
        private void PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            IResource resource = sender as IResource;
            if ( resource != null )
            {
                OnResourceChanged(resource, e.PropertyName);
            }            
        }

        private void PublishedCategoriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged(sender, e, "PublishedCategories");
        }

        private void PlaylistsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged(sender, e, "Playlists");
        }

        /// <summary>
        /// Only Add, Remove and Replace are relayed; Move and Reset are dropped. The owning
        /// resource is found through IOwned&lt;IResource&gt; on the collection, so a collection
        /// without it produces no event. For example, adding to a resource's Playlists raises
        /// ResourceChanged with that owner as sender and "Playlists" as the argument.
        /// </summary>
        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e, string collectionName)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    IOwned<IResource> owned = sender as IOwned<IResource>;
                    if (owned != null)
                    {
                        OnResourceChanged(owned.Owner, collectionName);
                    }

                    break;
            }
        }
    }
}
