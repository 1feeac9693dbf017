/*
 * Builds the resource list the UI shows and keeps it filtered, searchable and sorted according to
 * the selected store and category. Construction runs InitialiseForDazzle, which creates the fixed
 * categories, playlists, store list and category tree, and wires CollectionChangeHandler instances
 * so the local Stores, Playlists, Resources and tree collections follow the matching collections
 * on mainState. A category's Selected event goes to OnCategorySelectionChanged, which chooses
 * View, ResourceFilter and the reaction to resource property changes, then rebuilds Resources from
 * mainState.Resources. Search text adds a second filter on the collection's default view, and
 * sorting goes through a CustomSort built from an ordered column sequence. Dispose detaches the
 * handlers and disposes the syncers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using Dazzle.ResourceProvider;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using Dazzle.Model;
using Dazzle.DB;
using System.ComponentModel;
using System.Threading;
using Dazzle.Install;
using System.Windows.Controls;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// The view model sits between the shared IGlobalState and the bound UI; every list it exposes
    /// is rebuilt or patched from mainState rather than owned independently.
    /// </summary>
    public class RuntimeViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Source of Resources, Providers and PlayListsDirectories; its Dispatcher decides whether
        /// RefreshCurrentView runs inline or is marshalled.
        /// </summary>
        readonly IGlobalState mainState;
        /// <summary>
        /// Only handed to the ResourceChangeWatcher created in SetupResourcePropertyChangeWatcher.
        /// </summary>
        readonly Dispatcher dispatcher;

        /// <summary>
        /// Handlers whose lifetime matches the view model; Dispose disposes each one and then sets
        /// the list to null.
        /// </summary>
        List<IDisposable> disposeList = new List<IDisposable>();

        /// <summary>
        /// Feeds category additions and removals of the currently selected store into the tree;
        /// replaced each time the tree is rebuilt.
        /// </summary>
        CollectionChangeHandler<string> treeSyncer;

        public RuntimeViewModel(IGlobalState state, Dispatcher dispatcher)
        {
            // The same state object is stored both in the base MainState property and in the
            // readonly field used throughout this class.
            MainState = this.mainState = state;
            this.dispatcher = dispatcher;

            // Dispose removes exactly these two value-changed handlers, so any handler added here
            // needs a matching removal there.
            DependencyPropertyDescriptor.FromProperty(ViewStyleProperty, typeof(BaseViewModel)).AddValueChanged(this, ViewStyleChanged);
            DependencyPropertyDescriptor.FromProperty(SearchTextProperty, typeof(BaseViewModel)).AddValueChanged(this, OnSearchTextChanged);
            InitialiseForDazzle();
        }

        void ViewStyleChanged(object sender, EventArgs args)
        {
            RefreshCurrentView();
        }

        /// <summary>
        /// Rebuilding replaces Resources with a new collection, which has its own default view, so
        /// the search filter must be applied again afterwards.
        /// </summary>
        void RefreshCurrentView()
        {
            Action doActionOnUiThread = () =>
                {
                    Tracer.UI.Trace("RefreshCurrentView()");
                    this.RebuildResourcesView();
                    OnSearchTextChanged();
                };

            // Runs inline when there is no dispatcher or the caller is already on its thread;
            // otherwise Invoke blocks the calling thread until the UI thread has finished.
            if (mainState.Dispatcher == null || (mainState.Dispatcher.Thread == Thread.CurrentThread))
            {
                doActionOnUiThread();
                return;
            }

            mainState.Dispatcher.Invoke(doActionOnUiThread);
        }

        /// <summary>
        /// The categories, playlists and tree root are created before the store list because
        /// OnSelectedStoreChanged reads DazzleStoreCategory and rebuilds the tree from
        /// categoriesTreeRoot.
        /// </summary>
        public void InitialiseForDazzle()
        {
            SetupDazzleFolderCategory();
            SetupStartMenuCateogry();
            SetupPlaylists();
            SetupCategoriesTreeRoot();

            SetupDazzleStoreCategory();

            SetupRecommendedCategory();

            //HasMultipleStores(set from inside) needs to be turned on before setting selected store from inside
            SetupStoresList();

            //if this is done before stores list, every property notification will hit the slow
            //clearing in the resourceChangeWatcher's ctor.
            SetupResourcePropertyChangeWatcher();

            SetupStatusMessage();

            // Both of these subscribe to resourceChangeWatcher, so they must run after
            // SetupResourcePropertyChangeWatcher or they would dereference null.
            SetupCanAddAllFlag();
            SetupSelectedStoreHasRecommendedAppsFlag();

            // Only the end of a refresh matters to this handler; see mainState_PropertyChanged.
            mainState.PropertyChanged += mainState_PropertyChanged;

            // InitialView is set when any provider's last refresh did not succeed; while it stays
            // true a newly recommended resource auto-selects the Recommended category. With no
            // providers at all, All returns true and InitialView stays false.
            if (!mainState.Providers.All(p => p.LastRefreshStatus == LastRefreshStatus.Success))
            {
                InitialView = true;
            }
        }

        /// <summary>
        /// CanAddAll is recomputed whenever a watched resource changes, the emptiness flag changes
        /// or the search text changes; TearDownCanAddAllFlag undoes all three subscriptions.
        /// </summary>
        void SetupCanAddAllFlag()
        {
            resourceChangeWatcher.ResourceChanged += UpdateCanAddAllFlag;
            DependencyPropertyDescriptor.FromProperty(ResourcesIsEmptyProperty, typeof(BaseViewModel)).AddValueChanged(this, UpdateCanAddAllFlag);
            DependencyPropertyDescriptor.FromProperty(SearchTextProperty, typeof(BaseViewModel)).AddValueChanged(this, UpdateCanAddAllFlag);
        }

        void TearDownCanAddAllFlag()
        {
            resourceChangeWatcher.ResourceChanged -= UpdateCanAddAllFlag;
            DependencyPropertyDescriptor.FromProperty(ResourcesIsEmptyProperty, typeof(BaseViewModel)).RemoveValueChanged(this, UpdateCanAddAllFlag);
            DependencyPropertyDescriptor.FromProperty(SearchTextProperty, typeof(BaseViewModel)).RemoveValueChanged(this, UpdateCanAddAllFlag);
        }

        /// <summary>
        /// Reacts only when IsRefreshInProgress flips to false, and marshals the follow-up onto the
        /// view model's Dispatcher when called from another thread.
        /// </summary>
        void mainState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsRefreshInProgress")
            {
                return;
            }

            if (!mainState.IsRefreshInProgress)
            {
                if (this.Dispatcher == null || this.Dispatcher.CheckAccess())
                {
                    OnMainStateRefreshFinished();
                }
                else
                {
                    this.Dispatcher.Invoke(() => { OnMainStateRefreshFinished(); });
                }
            }
        }

        /// <summary>
        /// Ends the initial-view phase. Playlist views only ever add resources on change
        /// (ApplyFilterAddOnly), so a full refresh is the point where resources that left the
        /// playlist are dropped.
        /// </summary>
        void OnMainStateRefreshFinished()
        {
            InitialView = false;

            if (SelectedCategory is PlaylistCategory)
            {
                RefreshCurrentView();
            }
        }

        void SetupStatusMessage()
        {
            StatusMessage = "Click on the Add button to download individual application.";
        }

        /// <summary>
        /// Every resource already in mainState is registered now, and the handler in disposeList
        /// keeps registrations in step as resources are added or removed later.
        /// </summary>
        void SetupResourcePropertyChangeWatcher()
        {
            resourceChangeWatcher = new ResourceChangeWatcher(dispatcher);
            foreach (var res in mainState.Resources)
            {
                resourceChangeWatcher.Register(res);
            }
            // Property changes are forwarded to whatever OnResourcePropertyChanged strategy the
            // selected category installed.
            resourceChangeWatcher.ResourceChanged += resourceChangeWatcher_ResourceChanged;

            disposeList.Add(
                    new CollectionChangeHandler<IResource>
                    {
                        Source = mainState.Resources,
                        OnAdd = resourceChangeWatcher.Register,
                        OnRemove = resourceChangeWatcher.DeRegister
                    }
                );
        }

        /// <summary>
        /// Each fixed category routes its Selected event to OnCategorySelectionChanged, which tells
        /// them apart by reference.
        /// </summary>
        void SetupRecommendedCategory()
        {
            RecommendedCategory = new RecommendedCateogry();
            RecommendedCategory.Selected += OnCategorySelectionChanged;
        }

        void SetupDazzleStoreCategory()
        {
            DazzleStoreCategory = new DazzleStoreCategory();
            DazzleStoreCategory.Selected += OnCategorySelectionChanged;
        }

        void SetupDazzleFolderCategory()
        {
            DazzleFolderCategory = new DazzleFolderCategory();
            DazzleFolderCategory.Selected += OnCategorySelectionChanged;
        }

        void SetupStartMenuCateogry()
        {
            StartMenuCategory = new StartMenuCategory();
            StartMenuCategory.Selected += OnCategorySelectionChanged;
        }

        /// <summary>
        /// Wraps each provider in a UiProvider, then puts the AllProviders entry at index 0.
        /// dummyStoreCount records how many entries do not stand for a real provider: with 3
        /// providers Count goes from 3 to 4, giving 1.
        /// </summary>
        void SetupStoresList()
        {
            var stores = from p in mainState.Providers
                         select (IUiProvider)new UiProvider(p);
            Stores = new ObservableCollection<IUiProvider>(stores);

            foreach (var store in Stores)
            {
                AddStoreWatcher(store);
            }

            int indexStart = Stores.Count;

            allProviders = new AllProviders(mainState);
            Stores.Insert(0, allProviders);

            this.dummyStoreCount = Stores.Count - indexStart;

            // Mirrors later provider additions and removals into Stores; on removal the selection
            // falls back to AllProviders if the selected store disappeared, and on dispose the
            // PropertyChanged handler is detached from every provider still in mainState.
            disposeList.Add(new CollectionChangeHandler<IUiProvider>
            {
                Source = mainState.Providers,
                Converter = o => new UiProvider(o as IProvider),
                OnAdd = (IUiProvider p) =>
                {
                    Stores.Add(p);
                    UpdateMultipleStoresProperty();
                    AddStoreWatcher(p);
                },
                OnRemove = (IUiProvider p) =>
                {
                    Stores.Remove(p);
                    UpdateMultipleStoresProperty();
                    RemoveStoreWatcher(p);
                    ValidateSelectedStore();
                },
                OnDispose = () => DisposeStoreWatchers(this.mainState.Providers)
            });

            // Run once after the AllProviders entry is in place so the count already includes it.
            UpdateMultipleStoresProperty();

            // AllProviders is the starting selection, so every store's resources are visible at
            // first.
            SelectedStore = allProviders;

            // The combo box source is the live Stores list, a separator and a placeholder entry;
            // OnSelectedStoreChanged ignores selection of the placeholder so the current view is
            // left as it is.
            var c = new CompositeCollection();
            {
                var cc = new CollectionContainer();
                cc.Collection = Stores;
                c.Add(cc);

                c.Add(new Separator());

                c.Add(new ManageStoresCommandPlaceholder());

                this.StoresAndStoreCommands = c;
            
            }
        }

        /// <summary>
        /// Falls back to the AllProviders entry whenever the selected store is no longer in Stores.
        /// </summary>
        void ValidateSelectedStore()
        {
            if (!Stores.Contains( SelectedStore))
            {
                SelectedStore = allProviders;
            }
        }

        /// <summary>
        /// Entries whose Provider is null are skipped, so only real providers get a PropertyChanged
        /// handler.
        /// </summary>
        void AddStoreWatcher(IUiProvider uiProvider)
        {
            if (uiProvider.Provider == null)
                return;

            uiProvider.Provider.PropertyChanged += Provider_PropertyChanged;
        }

        void RemoveStoreWatcher(IUiProvider uiProvider)
        {
            if (uiProvider.Provider == null)
                return;

            uiProvider.Provider.PropertyChanged -= Provider_PropertyChanged;
        }

        /// <summary>
        /// Walks mainState.Providers directly rather than Stores, detaching the handler from each
        /// provider without going through UiProvider.
        /// </summary>
        void DisposeStoreWatchers(IEnumerable<IProvider> Providers)
        {
            foreach (var p in Providers)
            {
                p.PropertyChanged -= Provider_PropertyChanged;
            }
        }

        /// <summary>
        /// Only LastRefreshStatus triggers a refresh, because SelectedStoreFilter admits resources
        /// only from providers whose last refresh succeeded.
        /// </summary>
        void Provider_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var p = sender as IProvider;
            if (p == null)
            {
                return;
            }

            if (e.PropertyName == "LastRefreshStatus")
            {
                RefreshCurrentView();
            }
        }

        /// <summary>
        /// True only when there is more than one real store. Example: 2 providers plus AllProviders
        /// gives Count 3, and 3 &gt; 1 + 1 is true; a single provider gives 2 &gt; 2, which is
        /// false.
        /// </summary>
        void UpdateMultipleStoresProperty()
        {
            this.HasMultipleStores = Stores.Count > dummyStoreCount + 1;
        }

        StoreTreeCategory categoriesTreeRoot;

        /// <summary>
        /// Children added to or removed from the tree are hooked to or unhooked from
        /// OnCategorySelectionChanged, so store sub-categories become selectable as soon as they
        /// appear.
        /// </summary>
        void SetupCategoriesTreeRoot()
        {
            categoriesTreeRoot = new StoreTreeCategory("DazzleStore");
            categoriesTreeRoot.ChildAdded += (sender, args) => { args.Value.Selected += OnCategorySelectionChanged; };
            categoriesTreeRoot.ChildRemoved += (sender, args) => { args.Value.Selected -= OnCategorySelectionChanged; };

            Categories = categoriesTreeRoot.Categories;
        }

        /// <summary>
        /// Clearing first drops the previous store's categories and disposes the old syncer before
        /// the new source is attached.
        /// </summary>
        void RebuildCategoriesTree()
        {
            ClearCategoriesTree();

            INotifyCollectionChanged collectionToWatchForChanges;
            IEnumerable<string> categoriesForTree;

            BuildFlatCategoryList(out collectionToWatchForChanges, out categoriesForTree);
            PopulateCategoryTree(collectionToWatchForChanges, categoriesForTree);
        }

        /// <summary>
        /// Disposing the old syncer stops the previous store's category changes from reaching the
        /// tree.
        /// </summary>
        void ClearCategoriesTree()
        {
            if (categoriesTreeRoot != null)
            {
                categoriesTreeRoot.Clear();
            }

            if (treeSyncer != null)
            {
                treeSyncer.Dispose();
                treeSyncer = null;
            }
        }

        /// <summary>
        /// With AllProviders selected, an aggregated category list across all providers is created
        /// once and reused; selecting a specific store disposes that aggregation and uses the
        /// provider's own Categories as both the items and the change source. If no store or
        /// provider is available, both outputs stay null and the tree stays empty.
        /// </summary>
        void BuildFlatCategoryList(out INotifyCollectionChanged collectionToWatchForChanges, out IEnumerable<string> categoriesForTree)
        {
            collectionToWatchForChanges = null;
            categoriesForTree = null;

            if (SelectedStore is AllProviders)
            {
                if (aggregateCategoryList == null)
                {
                    aggregateCategoryList = new SourceCategoryAggregation(mainState.Providers);
                }
                categoriesForTree = aggregateCategoryList.Categories;
                collectionToWatchForChanges = aggregateCategoryList;
            }
            else
            {
                if (aggregateCategoryList != null)
                {
                    aggregateCategoryList.Dispose();
                    aggregateCategoryList = null;
                }

                if (SelectedStore != null && SelectedStore.Provider != null)
                {
                    categoriesForTree = SelectedStore.Provider.Categories;
                    collectionToWatchForChanges = SelectedStore.Provider.Categories;
                }
            }
        }

        /// <summary>
        /// Existing categories are added first and only then is the syncer created, so later
        /// changes apply on top of the initial contents.
        /// </summary>
        void PopulateCategoryTree(INotifyCollectionChanged collectionToWatchForChanges, IEnumerable<string> categoriesForTree)
        {
            if (collectionToWatchForChanges != null)
            {
                foreach (string category in categoriesForTree)
                {
                    categoriesTreeRoot.Add(category);
                }

                treeSyncer = new CollectionChangeHandler<string>()
                {
                    Source = collectionToWatchForChanges,
                    OnAdd = categoriesTreeRoot.Add,
                    OnRemove = categoriesTreeRoot.Remove
                };
            }
        }

        /// <summary>
        /// Same pattern as the store list: one PlaylistCategory per playlist directory, kept in
        /// sync with mainState.PlayListsDirectories, and each one wired to
        /// OnCategorySelectionChanged.
        /// </summary>
        void SetupPlaylists()
        {
            var playlists = from p in mainState.PlayListsDirectories
                            select new PlaylistCategory(p);
            Playlists = new ObservableCollection<PlaylistCategory>(playlists);

            foreach (var playlist in Playlists)
            {
                playlist.Selected += OnCategorySelectionChanged;
            }

            disposeList.Add(new CollectionChangeHandler<PlaylistCategory>
            {
                Source = mainState.PlayListsDirectories,
                Converter = o => new PlaylistCategory(o as string),
                OnAdd = (PlaylistCategory p) =>
                {
                    p.Selected += OnCategorySelectionChanged;
                    Playlists.Add(p);
                },
                OnRemove = (PlaylistCategory p) =>
                {
                    p.Selected -= OnCategorySelectionChanged;
                    Playlists.Remove(p);
                },
                OnReplace = (PlaylistCategory pOld, PlaylistCategory pNew) =>
                {
                    pOld.Selected -= OnCategorySelectionChanged;
                    pNew.Selected += OnCategorySelectionChanged;
                    int index = Playlists.IndexOf(pOld);
                    Playlists[index] = pNew;
                }

            });
        }

        ResourceCategory _SelectedCategory;

        public ResourceCategory SelectedCategory
        {
            get { return _SelectedCategory; }
            // Raises a change notification only when the value actually changes.
            private set
            {
                if (_SelectedCategory != value)
                {
                    _SelectedCategory = value;
                    OnPropertyChanged("SelectedCategory");
                }
            }
        }

        PlaylistCategory _SelectedPlaylist;

        public PlaylistCategory SelectedPlaylist
        {
            get { return _SelectedPlaylist; }
            private set
            {
                if (_SelectedPlaylist != value)
                {
                    _SelectedPlaylist = value;
                    OnPropertyChanged("SelectedPlaylist");
                }
            }
        }

        /// <summary>
        /// Handles the Selected event of every category. The previous selection is cleared first so
        /// only one category appears selected across the separate lists. Fixed categories are
        /// matched by reference before the type tests, so each fixed instance is handled by its own
        /// branch even if its type would also match a later test.
        /// </summary>
        void OnCategorySelectionChanged(object sender, EventArgs e)
        {
            InitialView = false;
            var selected = sender as ResourceCategory;

            if (selected != SelectedCategory)
            {
                if (SelectedCategory != null)
                {
                    SelectedCategory.IsSelected = false;
                }
            }

            SelectedCategory = selected;

            SelectedPlaylist = SelectedCategory is PlaylistCategory ? (PlaylistCategory)SelectedCategory : null;

            if (SelectedCategory == RecommendedCategory)
            {
                OnRecommendedCategorySelected();
            }
            else if (SelectedCategory == DazzleStoreCategory)
            {
                OnDazzleStoreCategorySelected();
            }
            else if (SelectedCategory == DazzleFolderCategory)
            {
                OnDazzleFolderCategorySelected();
            }
            else if (sender is PlaylistCategory)
            {
                OnPlaylistCategorySelected();
            }
            else if (sender is StoreTreeCategory)
            {
                OnStoreSubCategorySelected();
            }
            else if (sender is StartMenuCategory)
            {
                OnStartMenuCategorySelected();
            }
            else
            {
                OnNullCategorySelected();
            }

            // Uses the raw count; UpdateResourcesEmptyFlag, called elsewhere, uses the view and so
            // reflects the search filter as well.
            ResourcesIsEmpty = Resources.Count < 1;

            UpdateCanAddAllFlag();

            OnResourceListChanged();
        }

        public event EventHandler<EventArgs> ResourceListChanged;
        void OnResourceListChanged()
        {
            var handler = ResourceListChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows recommended resources from the selected store; ApplyFilter both adds and removes
        /// entries as their properties change.
        /// </summary>
        void OnRecommendedCategorySelected()
        {
            View = ViewType.Store;
            ResetSearchField();
            ResourceFilter = Combine<IResource>(SelectedStoreFilter, RecommendedFilter);
            OnResourcePropertyChanged = ApplyFilter;
            this.RebuildResourcesView();
        }

        void OnDazzleStoreCategorySelected()
        {
            View = ViewType.Store;
            ResetSearchField();
            ResourceFilter = SelectedStoreFilter;
            OnResourcePropertyChanged = ApplyFilter;
            this.RebuildResourcesView();
        }

        void OnStoreSubCategorySelected()
        {
            View = ViewType.Store;
            ResetSearchField();
            // The category filter is read from SelectedStoreCategoryFilter now, so it captures the
            // tree category selected at this moment.
            ResourceFilter = Combine<IResource>(SelectedStoreFilter, SelectedStoreCategoryFilter);
            OnResourcePropertyChanged = ApplyFilter;
            this.RebuildResourcesView();
        }

        /// <summary>
        /// Playlist-type views use add-only updates, so a resource that stops matching stays listed
        /// until the next rebuild.
        /// </summary>
        void OnDazzleFolderCategorySelected()
        {
            View = ViewType.Playlist;
            ResetSearchField();
            ResourceFilter = PlaylistCategoryFilter;
            OnResourcePropertyChanged = ApplyFilterAddOnly;
            this.RebuildResourcesView();
        }

        void OnPlaylistCategorySelected()
        {
            View = ViewType.Playlist;
            ResetSearchField();
            ResourceFilter = PlaylistCategoryFilter;
            OnResourcePropertyChanged = ApplyFilterAddOnly;
            this.RebuildResourcesView();
        }

        /// <summary>
        /// The start-menu view empties the list instead of rebuilding it from mainState.
        /// </summary>
        void OnStartMenuCategorySelected()
        {
            View = ViewType.StartMenu;
            ResetSearchField();
            ResourceFilter = null;
            OnResourcePropertyChanged = null;
            Resources.Clear();
        }

        /// <summary>
        /// With no filter, the rebuild shows every resource in mainState.
        /// </summary>
        void OnNullCategorySelected()
        {
            View = ViewType.StartMenu;
            ResetSearchField();
            ResourceFilter = null;
            OnResourcePropertyChanged = null;
            this.RebuildResourcesView();
        }

        /// <summary>
        /// Setting SearchText also fires the value-changed handlers registered for
        /// SearchTextProperty (search refresh and CanAddAll update).
        /// </summary>
        void ResetSearchField()
        {
            SearchText = "";
        }

        /// <summary>
        /// A resource passes when it belongs to the selected store (or any store when none or
        /// AllProviders is selected), its provider's last refresh succeeded, and it is not a
        /// LocalResource. A resource whose provider is null always fails.
        /// </summary>
        bool SelectedStoreFilter(IResource r)
        {
            if (SelectedStore == null || SelectedStore is AllProviders || r.Provider == SelectedStore.Provider)
            {
                if (r.Provider != null && r.Provider.LastRefreshStatus == LastRefreshStatus.Success)
                {
                    return !(r is LocalResource);
                }
            }
            return false;
        }

        bool RecommendedFilter(IResource r)
        {
            return r.Recommended == RecommendedMode.Yes;
        }

        /// <summary>
        /// A new predicate is built on each read; when the selection is not a tree category, it
        /// rejects every resource.
        /// </summary>
        Func<IResource, bool> SelectedStoreCategoryFilter
        {
            get
            {
                var storeCat = SelectedCategory as StoreTreeCategory;
                if (storeCat != null)
                {
                    return r => r.PublishedCategories.Contains(storeCat.Path);
                }
                return r => false;
            }
        }

        /// <summary>
        /// Accepts a subscribed resource only if one of its playlist entries, reduced with ChopLast
        /// on a backslash, equals the selected playlist's name. A selected name of a single
        /// backslash is compared as the empty string, and resources with no playlists always fail.
        /// </summary>
        bool PlaylistCategoryFilter(IResource resource)
        {
            if (resource == null || resource.Playlists.Count == 0)
            {
                return false;
            }

            if (SelectedPlaylist == null)
            {
                return false;
            }

            var playlist = SelectedPlaylist.Name;

            if (playlist == "\\")
            {
                playlist = "";
            }

            var playlistNamesOfResource = from p in resource.Playlists
                                          select p.ChopLast('\\').Fst;

            return playlistNamesOfResource.Contains(playlist) && SubscriptionStateUtils.IsSubscribed(resource.State);
        }

        // Like AND but for predicates.
        Func<T, bool> Combine<T>(params Func<T, bool>[] predicates)
        {
            if (predicates == null || predicates.Length == 0)
                return null;

            return arg =>
                {
                    foreach (var f in predicates)
                        if (f != null && !f(arg))
                            return false;
                    return true;
                };
        }

        /// <summary>
        /// Removes a resource that no longer passes the current filter, which add-only views never
        /// do on their own; nothing happens when no filter is set.
        /// </summary>
        internal void RemoveResourceFromCurrentViewWhereRequired(IResource resource)
        {
            if (this.ResourceFilter != null && this.Resources != null)
            {
                if (!this.ResourceFilter(resource))
                {
                    this.Resources.Remove(resource);
                    UpdateResourcesEmptyFlag();
                }
            }
        }

        /// <summary>
        /// The old syncer is disposed first so it stops writing into the collection being replaced.
        /// The new collection is a filtered snapshot of mainState.Resources, and the new syncer
        /// reads ResourceFilter when each event arrives. Removal is unconditional because removing
        /// an absent item from an ObservableCollection does nothing.
        /// </summary>
        void RebuildResourcesView()
        {
            if (ResourcesCollectionSyncer != null)
            {
                ResourcesCollectionSyncer.Dispose();
                ResourcesCollectionSyncer = null;
            }

            if (ResourceFilter == null)
            {
                Resources = new ObservableCollection<IResource>(mainState.Resources);
            }
            else
            {
                Resources = new ObservableCollection<IResource>(mainState.Resources.Where(ResourceFilter));
            }

            UpdateResourcesEmptyFlag();

            ResourcesCollectionSyncer = new CollectionChangeHandler<IResource>
            {
                Source = mainState.Resources,
                OnAdd = (IResource x) => { if (ResourceFilter == null || ResourceFilter(x)) { Resources.Add(x); UpdateResourcesEmptyFlag(); } },
                OnRemove = (IResource x) => { Resources.Remove(x); UpdateResourcesEmptyFlag(); },

            };

            // The new collection has its own default view, so the custom sort must be assigned to
            // it again.
            AssignSortToCollectionView();
            // Mostly needed for when we are called because THE sortOrder has changed, as opposed to the ViewStyle has changed.
            // If the ViewStyle has changed, we will enter this function twice, the second time with default sortorder.
            SortListview();
        }

        /// <summary>
        /// Per-category reaction to a resource property change: ApplyFilter, ApplyFilterAddOnly or
        /// null for none.
        /// </summary>
        Action<IResource> OnResourcePropertyChanged { get; set; }

        void resourceChangeWatcher_ResourceChanged(object sender, EventArgs e)
        {
            if (OnResourcePropertyChanged != null)
            {
                OnResourcePropertyChanged(sender as IResource);
            }
        }

        /// <summary>
        /// Compares membership with the filter result. A listed resource that now fails is removed,
        /// and an unlisted one that now passes is added; when both agree nothing changes.
        /// </summary>
        void ApplyFilter(IResource resource)
        {
            if (resource == null)
            {
                return;
            }

            bool isInList = this.Resources.Contains(resource);
            bool shouldBeInList = ResourceFilter == null || ResourceFilter(resource);

            if (isInList && !shouldBeInList)
            {
                Resources.Remove(resource);
                UpdateResourcesEmptyFlag();
                return;
            }

            if (shouldBeInList && !isInList)
            {
                Resources.Add(resource);
                UpdateResourcesEmptyFlag();
                return;
            }
        }

        /// <summary>
        /// Same as ApplyFilter but never removes, so a resource that stops matching stays listed
        /// until the next rebuild.
        /// </summary>
        void ApplyFilterAddOnly(IResource resource)
        {
            if (resource == null)
            {
                return;
            }

            bool isInList = this.Resources.Contains(resource);
            bool shouldBeInList = ResourceFilter == null || ResourceFilter(resource);

            if (shouldBeInList && !isInList)
            {
                Resources.Add(resource);
                UpdateResourcesEmptyFlag();
                return;
            }
        }

        /// <summary>
        /// Repeated notifications for the same store are ignored. Picking the placeholder returns
        /// before previousSelectedStore is updated, so the real previous store is still remembered.
        /// </summary>
        IUiProvider previousSelectedStore;
        protected override void OnSelectedStoreChanged()
        {
            if (this.SelectedStore is ManageStoresCommandPlaceholder || previousSelectedStore == this.SelectedStore)
            {
                return;
            }

            previousSelectedStore = SelectedStore;

            // If the store category is already selected, its handler is called directly so the
            // store filter is reapplied for the new store; otherwise selecting it runs the handler
            // through its Selected event.
            if (DazzleStoreCategory != null)
            {
                if ( !DazzleStoreCategory.IsSelected )
                {
                    DazzleStoreCategory.IsSelected = true;
                }
                else
                {
                    OnDazzleStoreCategorySelected();
                }
            }

            // The tree and the recommended flag both depend on the selected store, so they are
            // recomputed here.
            RebuildCategoriesTree();
            SelectedStoreHasRecommendedApps = CheckSelectedStoreHasRecommendedApps();
            OnResourceListChanged();
        }

        private void OnSearchTextChanged(object sender, EventArgs args)
        {
            OnSearchTextChanged();
        }

        /// <summary>
        /// The search applies to the default view of the current Resources collection, which is why
        /// RefreshCurrentView calls this after every rebuild.
        /// </summary>
        void OnSearchTextChanged()
        {
            var view = CollectionViewSource.GetDefaultView(Resources); // may be null in some cases
            if (view != null)
            {
                if (!string.IsNullOrEmpty(SearchText))
                {
                    view.Filter = SearchFilter;
                }
                else
                {
                    view.Filter = null;
                }
                view.Refresh();
                UpdateResourcesEmptyFlag();
                OnResourceListChanged();
            }
        }

        /// <summary>
        /// IsEmpty on the view counts only items that also pass the search filter.
        /// </summary>
        internal void UpdateResourcesEmptyFlag()
        {
            var view = CollectionViewSource.GetDefaultView(Resources);
            this.ResourcesIsEmpty = view.IsEmpty;
        }

        void UpdateCanAddAllFlag(object sender, EventArgs args)
        {
            UpdateCanAddAllFlag();
        }

        /// <summary>
        /// Add All is hidden unless the Recommended category is shown with no search text and a
        /// non-empty list; it is disabled when no listed resource can be subscribed and enabled
        /// otherwise. Example: three recommended resources with one subscribable gives Enabled.
        /// </summary>
        void UpdateCanAddAllFlag()
        {
            if (
                    SelectedCategory != RecommendedCategory
                    ||
                    !string.IsNullOrEmpty(SearchText)
                    ||
                    this.Resources == null 
                    ||
                    this.Resources.Count == 0
                )
            {
                CanAddAll = CanAddAllState.Hidden;
            }
            else if ( this.Resources.All(r => !r.CanSubscribe))
            {
                CanAddAll = CanAddAllState.Disabled;
            }
            else
            {
                CanAddAll = CanAddAllState.Enabled;
            }

            
            // This is the only way to tell WPF about changes in the results of CanExecute().
            // There is no way to set it up to automatically requery when the results will change.
            CommandManager.InvalidateRequerySuggested(); 
        }

        /// <summary>
        /// At start the Recommended category is selected if the selected store already has
        /// recommended resources; later changes and additions to mainState.Resources can only
        /// switch the flag on.
        /// </summary>
        void SetupSelectedStoreHasRecommendedAppsFlag()
        {
            SelectedStoreHasRecommendedApps = CheckSelectedStoreHasRecommendedApps();
            if (SelectedStoreHasRecommendedApps)
            {
                //assuming this is the first time app has started BaseViewModel is created with recommmended cateogory as selected cateogory
                RecommendedCategory.IsSelected = true;
            }

            resourceChangeWatcher.ResourceChanged += UpdateSelectedStoreHasRecommendedApps;
            var watchForAddOfNewResource = new CollectionChangeHandler<IResource>() { Source = mainState.Resources, OnAdd = resource => { UpdateSelectedStoreHasRecommendedApps(resource); } };
            this.disposeList.Add(watchForAddOfNewResource);
        }

        /// <summary>
        /// Only the event subscription is removed here; the add handler lives in disposeList and is
        /// disposed with it.
        /// </summary>
        void TearDownSelectedStoreHasRecommendedAppsFlag()
        {
            resourceChangeWatcher.ResourceChanged -= UpdateSelectedStoreHasRecommendedApps;
        }

        /// <summary>
        /// Only a change of the property named "Recommended" is relevant to this flag.
        /// </summary>
        void UpdateSelectedStoreHasRecommendedApps(object sender, EventArgs<string> args)
        {
            if (args.Value != "Recommended")
                return;
            UpdateSelectedStoreHasRecommendedApps((IResource)sender);
        }

        /// <summary>
        /// Sets the flag to true only, never back to false; a full recomputation happens when the
        /// selected store changes. While InitialView is true, the Recommended category is also
        /// selected.
        /// </summary>
        void UpdateSelectedStoreHasRecommendedApps(IResource changedResource)
        {
            if (SelectedStore is AllProviders || changedResource.Provider == SelectedStore.Provider)
            {
                if (changedResource.Recommended == RecommendedMode.Yes)
                {
                    SelectedStoreHasRecommendedApps = true;
                    if (InitialView)
                    {
                        //user has not manually trigered refresh
                        RecommendedCategory.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Both queries are deferred, so only the one returned for the current selection is
        /// evaluated.
        /// </summary>
        bool CheckSelectedStoreHasRecommendedApps()
        {
            if (SelectedStore == null)
            {
                return false;
            }

            var recommended = from r in mainState.Resources
                              where r.Recommended == RecommendedMode.Yes
                              select r;
            //all recommended resources belonging to selected provider
            var selectedRecommended = from r in recommended where r.Provider == SelectedStore.Provider select r;

            //for all store have any resource been recommended
            if (SelectedStore is AllProviders)
                return recommended.Any();

            //for specific store, if any resource from this store been recommended
            return selectedRecommended.Any();
        }

        /// <summary>
        /// Every space-separated term must occur in FriendlyName, ignoring case under the current
        /// culture. Example: "foo  bar" splits into "foo", "" and "bar"; the empty term is skipped,
        /// so "Bar Foo App" matches. Objects that are not IResource never match.
        /// </summary>
        bool SearchFilter(object obj)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                return true;
            }

            var res = obj as IResource;

            if (res != null)
            {
                var text = res.FriendlyName;

                string[] terms = SearchText.Split(' ');

                foreach (var term in terms)
                {
                    if (term != string.Empty && text.IndexOf(term, StringComparison.CurrentCultureIgnoreCase) == -1)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        #region IDisposable Members
        /// <summary>
        /// Handlers are detached and syncers disposed before resourceChangeWatcher is set to null,
        /// because the tear-down calls and deregistration still use it.
        /// </summary>
        public override void Dispose()
        {
            mainState.PropertyChanged -= mainState_PropertyChanged;

            if (disposeList != null)
            {
                foreach (var x in disposeList)
                    x.Dispose();
                disposeList.Clear();
                disposeList = null;
            }

            if (this.aggregateCategoryList != null)
            {
                this.aggregateCategoryList.Dispose();
                this.aggregateCategoryList = null;
            }

            if (treeSyncer != null)
            {
                treeSyncer.Dispose();
                treeSyncer = null;
            }

            if (categoriesTreeRoot != null)
            {
                categoriesTreeRoot.Dispose();
                categoriesTreeRoot = null;
            }

            if (ResourcesCollectionSyncer != null)
            {
                ResourcesCollectionSyncer.Dispose();
                ResourcesCollectionSyncer = null;
            }

            TearDownCanAddAllFlag();
            TearDownSelectedStoreHasRecommendedAppsFlag();
            foreach (var res in mainState.Resources)
            {
                resourceChangeWatcher.DeRegister(res);
            }
            resourceChangeWatcher = null;

            DependencyPropertyDescriptor.FromProperty(ViewStyleProperty, typeof(BaseViewModel)).RemoveValueChanged(this, ViewStyleChanged);
            DependencyPropertyDescriptor.FromProperty(SearchTextProperty, typeof(BaseViewModel)).RemoveValueChanged(this, OnSearchTextChanged);

            base.Dispose();
        }
        #endregion

        /// <summary>
        /// Re-sorts the current view with whatever CustomSort is already assigned.
        /// </summary>
        public void SortListview()
        {
            var view = CollectionViewSource.GetDefaultView(this.Resources) as ListCollectionView;
            if (view != null)
            {
                view.Refresh();
            }
        }

        /// <summary>
        /// A new column moves to the front of the sequence in ascending order, with its older entry
        /// removed so it appears once; choosing the same column again flips the order of the front
        /// entry. Example: toggling Action on Name, Description, WorksOffline, Action gives Action
        /// asc, Name, Description, WorksOffline; toggling again makes it Action desc.
        /// </summary>
        public void ToggleSortBy(SortListviewColumn column)
        {
            if (SortListviewColumn != column)
            {
                SortListviewColumn = column;
                SortListviewOrder = SortOrder.Ascending; // if col is different start with new col getting ascending
                ListViewColumnSortSequence.RemoveAll(p => p.Column == column);
                ListViewColumnSortSequence.Insert(0, new SortPair(SortListviewColumn, SortListviewOrder));
            }
            else
            {
                SortListviewOrder = SortListviewOrder == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending;
                ListViewColumnSortSequence[0] = new SortPair(ListViewColumnSortSequence[0].Column, SortListviewOrder);
            }
            AssignSortToCollectionView();
        }

        /// <summary>
        /// The user's column sequence applies only in List view style; every other style uses the
        /// fixed default sequence.
        /// </summary>
        void AssignSortToCollectionView()
        {
            var view = CollectionViewSource.GetDefaultView(this.Resources) as ListCollectionView;
            if (view != null)
            {
                var sortPairs = ViewStyle == ViewStyleType.List ? ListViewColumnSortSequence : DefaultColumnSortSequence;
                var orderedComparers = sortPairs.Select(col => ConvertSortPairToCompareFunc(col));
                view.CustomSort = ConvertFuncsToIComparer(orderedComparers);
            }
        }


        /// <summary>
        /// CustomSort takes a non-generic IComparer, so the ordered comparison functions are
        /// wrapped in a CombinedComparer.
        /// </summary>
        IComparer ConvertFuncsToIComparer<T>(IEnumerable<Func<T, T, int>> sortFuncs) where T : class
        {
            return new CombinedComparer<T>(sortFuncs);
        }

        /// <summary>
        /// Descending order negates the ascending comparer's result.
        /// </summary>
        Func<IResource, IResource, int> ConvertSortPairToCompareFunc(SortPair sortPair)
        {
            Func<IResource, IResource, int> ascendingComparer = ColumnToComparerMapping[sortPair.Column];
            return sortPair.Order == SortOrder.Ascending ? ascendingComparer : (x, y) => ascendingComparer(x, y) * -1;
        }

        static int CompareResourceName(IResource lhs, IResource rhs)
        {
            return String.Compare(lhs.FriendlyName, rhs.FriendlyName, StringComparison.CurrentCultureIgnoreCase);
        }

        static int CompareResourceDescription(IResource lhs, IResource rhs)
        {
            return String.Compare(lhs.Description, rhs.Description, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// In ascending order, resources that support offline use come first.
        /// </summary>
        static int CompareResourceWorksOffline(IResource lhs, IResource rhs)
        {
            if (lhs.SupportsOfflineUse && !rhs.SupportsOfflineUse)
                return -1;

            if (!lhs.SupportsOfflineUse && rhs.SupportsOfflineUse)
                return 1;

            return 0;
        }

        /// <summary>
        /// In ascending order, resources that can be subscribed come first.
        /// </summary>
        static int CompareResourceAction(IResource lhs, IResource rhs)
        {
            if (lhs.CanSubscribe && !rhs.CanSubscribe)
                return -1;

            if (!lhs.CanSubscribe && rhs.CanSubscribe)
                return 1;

            return 0;
        }

        // This function was added to avoid the list being rebuild when the app was restarted.
        // When app was being closed the action was triggered by the event of Resources list becoming empty
        // and the function RebuildResourcesView ran and triggered the whole list to flash.
        // This function disables the syncer that actually causes the ResourcesViewModel
        // to be rebuild and then clears it.
        internal void PrepareForClose()
        {
            if (ResourcesCollectionSyncer != null)
            {
                ResourcesCollectionSyncer.Dispose();
                ResourcesCollectionSyncer = null;
            }
            if (Resources != null)
            {
                Resources.Clear();
            }
        }

        /// <summary>
        /// Name, then Description, WorksOffline and Action, all ascending; also the starting order
        /// for the list view's own sequence.
        /// </summary>
        static readonly List<SortPair> DefaultColumnSortSequence =
            new List<SortPair>
                {
                    new SortPair(SortListviewColumn.Name, SortOrder.Ascending),
                    new SortPair(SortListviewColumn.Description, SortOrder.Ascending),
                    new SortPair(SortListviewColumn.WorksOffline, SortOrder.Ascending),
                    new SortPair(SortListviewColumn.Action, SortOrder.Ascending)
                };

        /// <summary>
        /// Any column used in a sort sequence must have an entry here, or the dictionary lookup in
        /// ConvertSortPairToCompareFunc throws.
        /// </summary>
        static Dictionary<SortListviewColumn, Func<IResource, IResource, int>> ColumnToComparerMapping =
          new Dictionary<SortListviewColumn, Func<IResource, IResource, int>>
                {
                    {SortListviewColumn.Name, CompareResourceName}, 
                    {SortListviewColumn.Description, CompareResourceDescription}, 
                    {SortListviewColumn.WorksOffline, CompareResourceWorksOffline}, 
                    {SortListviewColumn.Action, CompareResourceAction}
                };

        class SortPair
        {
            public SortPair(SortListviewColumn column, SortOrder order)
            {
                Column = column;
                Order = order;
            }

            public SortListviewColumn Column { get; set; }
            public SortOrder Order { get; set; }
        }

        /// <summary>
        /// A per-instance copy, so toggling columns never alters DefaultColumnSortSequence.
        /// </summary>
        readonly List<SortPair> ListViewColumnSortSequence = new List<SortPair>(DefaultColumnSortSequence);
        /// <summary>
        /// True until the user selects a category or a refresh finishes; while true, newly
        /// recommended resources select the Recommended category.
        /// </summary>
        bool InitialView;

        ResourceChangeWatcher resourceChangeWatcher;
        AllProviders allProviders;
        /// <summary>
        /// Number of entries in Stores that do not wrap a real provider; used by
        /// UpdateMultipleStoresProperty.
        /// </summary>
        int dummyStoreCount;

        /// <summary>
        /// Exists only while AllProviders is the selected store; disposed when a specific store is
        /// chosen and again in Dispose.
        /// </summary>
        SourceCategoryAggregation aggregateCategoryList;

        /// <summary>
        /// Null means every resource in mainState is shown.
        /// </summary>
        Func<IResource, bool> ResourceFilter;
        /// <summary>
        /// Keeps Resources in step with mainState.Resources; replaced by each rebuild and disposed
        /// in PrepareForClose and Dispose.
        /// </summary>
        CollectionChangeHandler<IResource> ResourcesCollectionSyncer;
    }
}
