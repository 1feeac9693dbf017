/*
 * Holds the state a WPF view binds to: resource, playlist, store and tree-category collections,
 * the selected store, sort choices, status and download text, and which of the list, icons and
 * start-menu panes is shown. Most values are dependency properties, so WPF's property system
 * stores them and notifies bindings. MainState, SelectedStore and the two sort properties are
 * plain fields that report changes through PropertyChanged instead. Changing View or ViewStyle
 * runs OnViewChanged, which recomputes three read-only visibility values from the pair. As a
 * DependencyObject, an instance may only be read or written on the thread that created it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Dazzle.DB;
using System.Runtime.CompilerServices;
using Dazzle.Model;
using System.Windows.Threading;

namespace Dazzle.AppMonitor.WpfUi
{
    public class BaseViewModel : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// The collection properties are registered with no default value, so without these
        /// assignments they would read as null. Creating them here gives each instance its own
        /// empty collections. StoresAndStoreCommands is not assigned here and stays null until a
        /// caller sets it.
        /// </summary>
        public BaseViewModel()
        {
            Resources = new ObservableCollection<IResource>();
            Playlists = new ObservableCollection<PlaylistCategory>();
            Stores = new ObservableCollection<IUiProvider>();
            Categories = new ObservableCollection<StoreTreeCategory>();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the field-backed properties only. The name passed must match
        /// the property name exactly, so renaming a property means updating its string too.
        /// Dependency properties do not use this method, because WPF notifies their bindings
        /// itself.
        /// </summary>
        protected void OnPropertyChanged(String s)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(s));
        }

        #endregion

        private Dazzle.Model.IGlobalState _mainState;
        public Dazzle.Model.IGlobalState MainState
        {
            get { return _mainState; }
            set
            {
                // Notifies only when a different object is assigned, so assigning the same state
                // again raises no event.
                if (_mainState != value)
                {
                    _mainState = value;
                    OnPropertyChanged("MainState");
                }
            }
        }

        /// <summary>
        /// Defaults to an empty string rather than null, so the search text has a value before
        /// anything is entered.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register(
                "SearchText", typeof(String), typeof(BaseViewModel),
                new UIPropertyMetadata(String.Empty));
        public String SearchText
        {
            get { return (String)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        private IUiProvider _selectedStore;
        public IUiProvider SelectedStore
        {
            get { return _selectedStore; } 
            set
            {
                // The field is updated first, then the event is raised, then
                // OnSelectedStoreChanged runs, so an override reading SelectedStore sees the new
                // store.
                if (_selectedStore != value)
                {
                    _selectedStore = value;

                    OnPropertyChanged("SelectedStore");
                    OnSelectedStoreChanged();
                }
            }
        }

        /// <summary>
        /// Hook for derived view models that runs only when SelectedStore changes to a different
        /// object. The base version does nothing.
        /// </summary>
        protected virtual void OnSelectedStoreChanged()
        {
        }

        /// <summary>
        /// SortListviewColumn and SortListviewOrder only hold the current sort choice and notify
        /// listeners; no sorting happens in this class.
        /// </summary>
        private SortListviewColumn _sortListviewColumn;
        public SortListviewColumn SortListviewColumn
        {
            get { return _sortListviewColumn; }
            set
            {
                if (_sortListviewColumn != value)
                {
                    _sortListviewColumn = value;
                    OnPropertyChanged("SortListviewColumn");
                }
            }
        }

        private SortOrder _sortListviewOrder;
        public SortOrder SortListviewOrder
        {
            get { return _sortListviewOrder; }
            set
            {
                if (_sortListviewOrder != value)
                {
                    _sortListviewOrder = value;
                    OnPropertyChanged("SortListviewOrder");
                }
            }
        }

        /// <summary>
        /// HasMultipleStores and the dependency properties after it take their starting values from
        /// their metadata: false, Hidden, empty strings, 0 and Messages.
        /// </summary>
        private static readonly DependencyProperty HasMultipleStoresProperty =
            DependencyProperty.Register(
                "HasMultipleStores", typeof(bool), typeof(RuntimeViewModel),
                new UIPropertyMetadata(false));
        public bool HasMultipleStores
        {
            get { return (bool)GetValue(HasMultipleStoresProperty); }
            set { SetValue(HasMultipleStoresProperty, value); }
        }

        private static readonly DependencyProperty CanAddAllProperty =
            DependencyProperty.Register(
                "CanAddAll", typeof(CanAddAllState), typeof(RuntimeViewModel),
                new UIPropertyMetadata(CanAddAllState.Hidden));
        public CanAddAllState CanAddAll
        {
            get { return (CanAddAllState)GetValue(CanAddAllProperty); }
            set { SetValue(CanAddAllProperty, value); }
        }

        public static readonly DependencyProperty ResourcesIsEmptyProperty =
            DependencyProperty.Register(
                "ResourcesIsEmpty", typeof(bool), typeof(RuntimeViewModel),
                new UIPropertyMetadata(false));
        public bool ResourcesIsEmpty
        {
            get { return (bool)GetValue(ResourcesIsEmptyProperty); }
            set { SetValue(ResourcesIsEmptyProperty, value); }
        }

        private static readonly DependencyProperty StatusMessageProperty =
            DependencyProperty.Register(
                "StatusMessage", typeof(String), typeof(RuntimeViewModel),
                new UIPropertyMetadata(String.Empty));
        public String StatusMessage
        {
            get { return (String)GetValue(StatusMessageProperty); }
            set { SetValue(StatusMessageProperty, value); }
        }

        private static readonly DependencyProperty DownloadStatusMessageProperty =
            DependencyProperty.Register(
                "DownloadStatusMessage", typeof(String), typeof(RuntimeViewModel),
                new UIPropertyMetadata(String.Empty));
        public String DownloadStatusMessage
        {
            get { return (String)GetValue(DownloadStatusMessageProperty); }
            set { SetValue(DownloadStatusMessageProperty, value); }
        }

        private static readonly DependencyProperty DownloadOverallProgressProperty =
            DependencyProperty.Register(
                "DownloadOverallProgress", typeof(int), typeof(RuntimeViewModel),
                new UIPropertyMetadata(0));
        public int DownloadOverallProgress
        {
            get { return (int)GetValue(DownloadOverallProgressProperty); }
            set { SetValue(DownloadOverallProgressProperty, value); }
        }

        private static readonly DependencyProperty StatusPanelViewProperty =
            DependencyProperty.Register(
                "StatusPanelView", typeof(StatusPanelViewType), typeof(RuntimeViewModel),
                new UIPropertyMetadata(StatusPanelViewType.Messages));
        public StatusPanelViewType StatusPanelView
        {
            get { return (StatusPanelViewType)GetValue(StatusPanelViewProperty); }
            set { SetValue(StatusPanelViewProperty, value); }
        }
        
        /// <summary>
        /// Both ViewStyle and View register OnViewChanged, so changing either one recomputes the
        /// three pane visibilities. The callback fires only on an actual change, so the visibility
        /// keys' defaults must match what List plus Store produces: list Visible, icons and start
        /// menu Collapsed.
        /// </summary>
        public static readonly DependencyProperty ViewStyleProperty =
            DependencyProperty.Register(
                "ViewStyle", typeof(ViewStyleType), typeof(RuntimeViewModel),
                new PropertyMetadata(ViewStyleType.List, OnViewChanged));
        public ViewStyleType ViewStyle
        {
            get { return (ViewStyleType)GetValue(ViewStyleProperty); }
            set { SetValue(ViewStyleProperty, value); }
        }

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View",
                                                                                                 typeof(ViewType),
                                                                                                 typeof(RuntimeViewModel),
                                                                                                 new PropertyMetadata(
                                                                                                     ViewType.Store,
                                                                                                     OnViewChanged));

        public ViewType View
        {
            get { return (ViewType)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// Registered with parameterless metadata, so RecommendedCategory and the following
        /// category properties read as null until assigned.
        /// </summary>
        private static readonly DependencyProperty RecommendedCategoryProperty =
            DependencyProperty.Register(
                "RecommendedCategory", typeof(RecommendedCateogry), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public RecommendedCateogry RecommendedCategory
        {
            get { return (RecommendedCateogry)GetValue(RecommendedCategoryProperty); }
            set { SetValue(RecommendedCategoryProperty, value); }
        }

        private static readonly DependencyProperty DazzleStoreCategoryProperty =
    DependencyProperty.Register(
    "DazzleStoreCategory", typeof(DazzleStoreCategory), typeof(RuntimeViewModel),
    new UIPropertyMetadata());
        public DazzleStoreCategory DazzleStoreCategory
        {
            get { return (DazzleStoreCategory)GetValue(DazzleStoreCategoryProperty); }
            set { SetValue(DazzleStoreCategoryProperty, value); }
        }

        private static readonly DependencyProperty StartMenuCategoryProperty =
            DependencyProperty.Register(
                "StartMenuCategory", typeof(StartMenuCategory), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public StartMenuCategory StartMenuCategory
        {
            get { return (StartMenuCategory)GetValue(StartMenuCategoryProperty); }
            set { SetValue(StartMenuCategoryProperty, value); }
        }

        private static readonly DependencyProperty DazzleFolderCategoryProperty =
            DependencyProperty.Register(
                "DazzleFolderCategory", typeof(DazzleFolderCategory), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public DazzleFolderCategory DazzleFolderCategory
        {
            get { return (DazzleFolderCategory)GetValue(DazzleFolderCategoryProperty); }
            set { SetValue(DazzleFolderCategoryProperty, value); }
        }
        
        /// <summary>
        /// Replacing the whole collection through this setter notifies bindings. Adding items to it
        /// or removing them relies on ObservableCollection's own change events.
        /// </summary>
        private static readonly DependencyProperty CategoriesProperty =
            DependencyProperty.Register(
                "Categories", typeof(ObservableCollection<StoreTreeCategory>), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public ObservableCollection<StoreTreeCategory> Categories
        {
            get { return (ObservableCollection<StoreTreeCategory>)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        private static readonly DependencyProperty PlaylistsProperty =
            DependencyProperty.Register(
                "Playlists", typeof(ObservableCollection<PlaylistCategory>), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public ObservableCollection<PlaylistCategory> Playlists
        {
            get { return (ObservableCollection<PlaylistCategory>)GetValue(PlaylistsProperty); }
            set { SetValue(PlaylistsProperty, value); }
        }

        private static readonly DependencyProperty StoresProperty =
            DependencyProperty.Register(
                "Stores", typeof(ObservableCollection<IUiProvider>), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public ObservableCollection<IUiProvider> Stores
        {
            get { return (ObservableCollection<IUiProvider>)GetValue(StoresProperty); }
            set { SetValue(StoresProperty, value); }
        }

        public static readonly DependencyProperty StoresAndStoreCommandsProperty =
            DependencyProperty.Register(
                "StoresAndStoreCommands", typeof(IList), typeof(BaseViewModel),
                new UIPropertyMetadata());
        public IList StoresAndStoreCommands
        {
            get { return (IList)GetValue(StoresAndStoreCommandsProperty); }
            set { SetValue(StoresAndStoreCommandsProperty, value); }
        }

        private static readonly DependencyProperty ResourcesProperty =
            DependencyProperty.Register(
                "Resources", typeof(ObservableCollection<IResource>), typeof(RuntimeViewModel),
                new UIPropertyMetadata());
        public ObservableCollection<IResource> Resources
        {
            get { return (ObservableCollection<IResource>)GetValue(ResourcesProperty); }
            set { SetValue(ResourcesProperty, value); }
        }

        /// <summary>
        /// These are read-only dependency properties: only code holding the private keys can write
        /// them, and only OnViewChanged does so in this class.
        /// </summary>
        private static readonly DependencyPropertyKey ListViewVisibilityProperty =
            DependencyProperty.RegisterReadOnly(
                "ListViewVisibility", typeof(Visibility), typeof(BaseViewModel),
                new UIPropertyMetadata(Visibility.Visible));

        private static readonly DependencyPropertyKey IconsViewVisibilityProperty =
            DependencyProperty.RegisterReadOnly(
                "IconsViewVisibility", typeof(Visibility), typeof(BaseViewModel),
                new UIPropertyMetadata(Visibility.Collapsed));

        private static readonly DependencyPropertyKey StartMenuViewVisibilityProperty =
            DependencyProperty.RegisterReadOnly(
                "StartMenuViewVisibility", typeof(Visibility), typeof(BaseViewModel),
                new UIPropertyMetadata(Visibility.Collapsed));


        /// <summary>
        /// Shared change callback for View and ViewStyle. It reads both current values instead of
        /// using e, so the result is the same whichever property changed. For example, Icons with
        /// Playlist makes the icons pane Visible and the other two Collapsed. StartMenu shows only
        /// the start-menu pane, whatever the style. A View other than Store, Playlist or StartMenu
        /// collapses all three panes.
        /// </summary>
        private static void OnViewChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var model = (BaseViewModel) sender;

            bool listv = model.ViewStyle == ViewStyleType.List &&
                         (model.View == ViewType.Store || model.View == ViewType.Playlist);
            bool iconsv = model.ViewStyle == ViewStyleType.Icons &&
                         (model.View == ViewType.Store || model.View == ViewType.Playlist);
            bool startmenu = model.View == ViewType.StartMenu;
            model.SetValue(ListViewVisibilityProperty, listv ? Visibility.Visible : Visibility.Collapsed);
            model.SetValue(IconsViewVisibilityProperty, iconsv ? Visibility.Visible : Visibility.Collapsed);
            model.SetValue(StartMenuViewVisibilityProperty, startmenu ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Set from outside this class; nothing here derives it from SelectedStore.
        /// </summary>
        public static readonly DependencyProperty SelectedStoreHasRecommendedAppsProperty =
            DependencyProperty.Register(
                "SelectedStoreHasRecommendedApps", typeof(Boolean), typeof(BaseViewModel),
                new UIPropertyMetadata(false));
        public Boolean SelectedStoreHasRecommendedApps
        {
            get { return (Boolean)GetValue(SelectedStoreHasRecommendedAppsProperty); }
            set { SetValue(SelectedStoreHasRecommendedAppsProperty, value); }
        }

        /// <summary>
        /// Does nothing here. It is virtual so derived view models can add their own cleanup.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
