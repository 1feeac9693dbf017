/*
 * Hosts the app picker window. On load it moves through a splash movie, a welcome screen and the
 * main picker pane, making one visible and collapsing the other two. Routed commands and drag-drop
 * events from the shared DragDrop singleton become Controller calls: subscribe, unsubscribe, move,
 * delete playlist folder and refresh. Each successful action is followed by a flying-icon,
 * collapse or flash animation. A RuntimeViewModel bound to Root holds the resource and playlist
 * lists. In first-use mode, tutorial bubbles advance through a small state machine driven by
 * global-state property changes and by subscriptions. Dispose detaches every handler the
 * constructor attached and clears the view model.
 */
namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;
    using Dazzle.AppMonitor.Control;
    using Dazzle.DB;
    using Dazzle.Model;

    public partial class WpfAppPicker : Window, IDisposable
    {
        /// <summary>
        /// Tutorial progress in first-use mode. It only moves forward: None becomes First when the
        /// first bubble is shown, and First becomes Second when the second bubble is shown. Nothing
        /// in this class resets it.
        /// </summary>
        private enum TutorialState
        {
            None,
            First,
            Second,
        }

        /// <summary>
        /// Result of MoveResource. Moved means an existing playlist entry was relocated. Subscribed
        /// means an unsubscribed resource was subscribed straight into the target folder. Failed
        /// means nothing was done.
        /// </summary>
        private enum MoveResult
        {
            Moved,
            Subscribed,
            Failed,
        }

        public RuntimeViewModel ViewModel { get; private set; }

        /// <summary>
        /// Shared application state. Its Dispatcher runs the tutorial timers and bubble fades, and
        /// its PropertyChanged event is what starts the tutorial.
        /// </summary>
        private readonly IGlobalState mainState;
        public static WpfAppPicker InstanceForTemplateSelector;
        /// <summary>
        /// When true, ShowSplashMovie and ShowWelcomeScreen both jump straight to the picker.
        /// </summary>
        private readonly bool hideWelcomeScreen;
        /// <summary>
        /// First-use mode turns on the tutorial bubbles. It also hides the welcome screen's hide
        /// checkbox, so that setting is never saved in this mode.
        /// </summary>
        private readonly bool firstUseMode;
        private TutorialState tutorialState;
        private readonly PlaylistAddEditManager playlistAddEditManager;

        /// <summary>
        /// Scroll viewers inside the two views, looked up on first need and then cached. If a
        /// lookup finds nothing the field stays null, and the lookup runs again next time.
        /// </summary>
        private ScrollViewer listViewScroller;
        private ScrollViewer iconsViewScroller;
        /// <summary>
        /// Optional callback run by ShowManageStoresDialog. If it is null, the request is ignored.
        /// </summary>
        private Action ShowManageStoresDialogCallback;

        public WpfAppPicker(IGlobalState mainState, bool hideWelcomeScreen, bool firstUseMode, Action ShowManageStoresDialogCallback)
        {
            this.mainState = mainState;
            this.ShowManageStoresDialogCallback = ShowManageStoresDialogCallback;

            // InitializeComponent must run first, because Root and the other named elements used
            // below only exist after it.
            InitializeComponent();
            // The view model gets this window's dispatcher and becomes Root's DataContext. Dispose
            // clears both.
            this.Root.DataContext = this.ViewModel = new RuntimeViewModel(mainState, base.Dispatcher);
            this.ViewModel.ResourceListChanged += this.ViewModel_ResourceListChanged;

            // DragDrop is one shared instance, so this window registers itself and its three drag
            // handlers on it. Dispose removes them and sets windowInstance back to null.
            DragDrop.Instance.windowInstance = this;
            DragDrop.Instance.Dropped += new EventHandler<DragDropEvent>(this.DragDrop_Completed);
            DragDrop.Instance.DragStarted += new EventHandler(this.DragStarted);
            DragDrop.Instance.DragFinished += new EventHandler(this.DragFinished);

            this.hideWelcomeScreen = hideWelcomeScreen;
            this.firstUseMode = firstUseMode;

            mainState.StatusMessage.FadeInAndPause += this.StatusMessageFadeInAndPause;
            mainState.StatusMessage.FadeOut += this.StatusMessageFadeOut;
            // NoteRegistered is called only after both fade handlers are attached, so a message
            // can never start fading with no handler to animate it.
            mainState.StatusMessage.NoteRegistered();

            mainState.PropertyChanged += mainState_PropertyChanged;

            // The playlist editor works on the view model's Playlists collection and this window's
            // dispatcher, so it must be built after the view model.
            this.playlistAddEditManager = new PlaylistAddEditManager(this.ViewModel.Playlists, base.Dispatcher);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // ViewModel is null after Dispose, so closing a disposed window skips PrepareForClose.
            if (this.ViewModel != null)
            {
                this.ViewModel.PrepareForClose();
            }

            base.OnClosing(e);
        }

        private void DragStarted(object sender, EventArgs e)
        {
            // During a drag the spotlight highlights MyAppsBorder within WindowPanel. DragFinished
            // removes it.
            SpotlightEffect.Apply(WindowPanel, MyAppsBorder);
        }

        private void DragFinished(object sender, EventArgs e)
        {
            SpotlightEffect.Remove();
        }

        void mainState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the global state tries to start tutorial phase one, whatever
            // the property's name. Once tutorialState has left None, these calls do nothing.
            StartTutorialPhase1();
        }

        /// <summary>
        /// When the resource list changes, each visible view scrolls back to its top, so a new list
        /// does not open part-way down. A hidden view keeps its scroll position.
        /// </summary>
        private void ViewModel_ResourceListChanged(object sender, EventArgs e)
        {
            if (this.ListView.Visibility == Visibility.Visible)
            {
                if (this.listViewScroller == null)
                {
                    this.listViewScroller = (ScrollViewer)XAMLUtils.GetChildrenByType(this.ListView, typeof(ScrollViewer)).FirstOrDefault();
                }

                if (this.listViewScroller != null)
                {
                    this.listViewScroller.ScrollToTop();
                }
            }

            if (this.IconsView.Visibility == Visibility.Visible)
            {
                if (this.iconsViewScroller == null)
                {
                    this.iconsViewScroller = (ScrollViewer)XAMLUtils.GetChildrenByType(this.IconsView, typeof(ScrollViewer)).FirstOrDefault();
                }

                if (this.iconsViewScroller != null)
                {
                    this.iconsViewScroller.ScrollToTop();
                }
            }
        }

        void StatusMessageFadeOut(Action callback)
        {
            // The callback runs when this cloned fade-out storyboard completes.
            Storyboard story = AttachCompletedEventHandlerToStoryboard("StatusMessageFadeOutAnimation", callback);
            story.Begin();
        }

        void StatusMessageFadeInAndPause(Action callback, TimeSpan pause)
        {
            Storyboard story = AttachCompletedEventHandlerToStoryboard("StatusMessageFadeInAnimation", callback);
            // The second child of the cloned fade-in storyboard gets the pause as its Duration.
            // For example, a 3-second pause sets that child to 3 seconds. The resource must
            // therefore have at least two children.
            story.Children[1].Duration = new Duration(pause);
            story.Begin();
        }

        private Storyboard AttachCompletedEventHandlerToStoryboard(string key, Action callback)
        {
            // Clones the named storyboard so that the Duration change and the Completed handler
            // apply only to this run. Attaching to the shared resource would add one more callback
            // on every call. The clone is stored under the key plus "Temp", replacing any earlier
            // copy.
            Storyboard originalStory = (Storyboard)Resources[key];

            //
            // Work on a copy of the storyboard rather than on the original resource.
            //
            Storyboard story = originalStory.Clone();
            Resources[key + "Temp"] = story;

            story.Completed += (sender, e) => { callback(); };

            return story;
        }

        private void Subscribe(object sender, ExecutedRoutedEventArgs e)
        {
            StopTutorialPhase1();

            // The command parameter must be a SubscribeAction, and its Container is where the
            // flying icon starts.
            var args = (SubscribeAction)e.Parameter;
            var resource = args.Resource;

            if (resource.HaveSuitableClient)
            {
                // No target folder is given. The animation still flies to the playlist whose name
                // matches MainState.DefaultPlayListDirectory.
                Controller.Subscribe(resource, null, null);
                var iconAnimation = Resources["SubscribeAnimationResources"] as SubscribeAnimationResources;
                // The animation and its completion callback run only if the
                // SubscribeAnimationResources resource exists. The subscription itself has already
                // been made either way.
                if (iconAnimation != null)
                {
                    var targetPlaylist = GetDefaultPlaylist();

                    var animationArgs = new FlyingIconArgs
                    {
                        IconVisualAncestor = args.Container,
                        AdornerLayerRoot = RootLayout,
                        StoryboardForAnimation = iconAnimation.Storyboard,
                        IconTemplateForAnimation = iconAnimation.Template,
                        PlaylistTreeview = PlaylistTreeView,
                        TargetPlaylist = targetPlaylist,
                        AnimationCompleteCallback = () =>
                            {
                                // When the icon lands, the default playlist flashes and tutorial
                                // phase two may start.
                                FlashCategory(targetPlaylist);
                                StartTutorialPhase2();
                            }
                    };
                    FlyingIcons.Animate(animationArgs);
                }
            }
            else
            {   // No client available to install with so inform user and abandon install.
                WarnNoClient(false);
            }
        }

        private PlaylistCategory GetDefaultPlaylist()
        {
            // Matches playlists by name against the default directory. Returns null if none match,
            // and that null is passed on as the animation target.
            return ViewModel.Playlists.FirstOrDefault(p => p.Name == ViewModel.MainState.DefaultPlayListDirectory);
        }

        private void WarnNoClient(bool onlySome)
        {
            // onlySome picks the message for a batch where just part of the items lack a client.
            MessageBox.Show(this, onlySome ? WpfAppPickerRes.Resource.NoSuitableClientForSome : WpfAppPickerRes.Resource.NoSuitableClient,
                        CommonResource.MessageBoxTitle,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void UnSubscribe(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is cast with as, so a non-resource parameter reaches
            // Controller.Unsubscribe as null.
            var resource = e.Parameter as IResource;

            Controller.Unsubscribe(resource);
            // Only the Playlist view fades the entry out of the list. Other views run no animation
            // here.
            if (this.ViewModel.View == ViewType.Playlist)
            {
                var container = GetResourceDomElement(resource);
                CollapseResourceAnimation(container, resource);
            }
        }

        private void SubscribeAll(object sender, ExecutedRoutedEventArgs e)
        {
            StopTutorialPhase1();
            // For example, with 5 unsubscribed resources of which 3 have a client: those 3 are
            // subscribed in one call, 3 icons fly from the visible view, and the partial warning
            // is shown. With 2 unsubscribed and none having a client, the full warning is shown.
            // With none unsubscribed, nothing happens.
            var unsubscribed = ViewModel.Resources.Where(r => r.State == SubscriptionState.NotSubscribed).ToList();
            var canSubscribe = unsubscribed.Where(r => r.HaveSuitableClient).ToList();
            
            if (canSubscribe.Count > 0)
            {   // Subscribe to things for which we have a client.
                Controller.Subscribe(canSubscribe, null);

                FrameworkElement domVisual;
                if (ListView.Visibility == Visibility.Visible)
                {
                    domVisual = ListView;
                }
                else if (IconsView.Visibility == Visibility.Visible)
                {
                    domVisual = IconsView;
                }
                else
                {
                    domVisual = null;
                }

                // If neither view is visible the animation is skipped, but the subscription has
                // already been made.
                if (domVisual != null)
                {
                    var iconAnimation = Resources["SubscribeAnimationResources"] as SubscribeAnimationResources;
                    if (iconAnimation != null)
                    {
                        var targetPlaylist = GetDefaultPlaylist();
                        var animationArgs = new FlyingIconArgs
                        {
                            MultipleIcons = true,
                            IconVisualAncestor = domVisual,
                            AdornerLayerRoot = RootLayout,
                            StoryboardForAnimation = iconAnimation.Storyboard,
                            IconTemplateForAnimation = iconAnimation.Template,
                            PlaylistTreeview = PlaylistTreeView,
                            TargetPlaylist = targetPlaylist,
                            AnimationCompleteCallback = () => { FlashCategory(targetPlaylist); StartTutorialPhase2(); },
                            DataContextTargets = canSubscribe.Cast<object>()
                        };

                        FlyingIcons.Animate(animationArgs);
                    }
                }

                if (canSubscribe.Count != unsubscribed.Count)
                {   // There are some unsubscribed items for which there is no client - warn.
                    WarnNoClient(true);
                }
            }
            else if (unsubscribed.Count > 0)
            {   // There are some unsubscribed items for which there is no client - warn.
                WarnNoClient(false);
            }
            
        }

        private void FadeOutBubbleAfterTimeout(Action fadeOutAnimation)
        {
            // One-shot timer on the global state's dispatcher. After Config.TutorialBubbleTimeOut,
            // the first tick detaches its handler, runs the fade-out and stops the timer, so the
            // fade runs once.
            var timer = new DispatcherTimer(DispatcherPriority.Normal, this.mainState.Dispatcher);
            EventHandler fadeOutBubble = null;
            fadeOutBubble = (sender, e) => 
                {
                    timer.Tick -= fadeOutBubble;
                    fadeOutAnimation();
                    timer.Stop();
                };

            timer.Tick += fadeOutBubble;
            timer.Interval = Config.TutorialBubbleTimeOut;
            timer.Start();
        }

        private void FadeInBubble(UIElement bubble)
        {
            // Calls from another thread are re-run synchronously on the global state's dispatcher,
            // because WPF elements may only be touched on their owning thread.
            if (this.mainState.Dispatcher != null && this.mainState.Dispatcher.Thread != Thread.CurrentThread)
            {
                Action action = () => FadeInBubble(bubble);
                this.mainState.Dispatcher.Invoke(action);
                return;
            }

            // The bubble is made visible before the animation, so the fade can be seen. Opacity
            // then animates from its current value to 1 over one second.
            bubble.Visibility = Visibility.Visible;

            var doubleAnimation = new DoubleAnimation(1.0, new Duration(new TimeSpan(0, 0, 1)));
            var clock = doubleAnimation.CreateClock();
            bubble.ApplyAnimationClock(UIElement.OpacityProperty, clock);
        }
        
        private void FadeOutBubble(UIElement bubble)
        {
            if (this.mainState.Dispatcher != null && this.mainState.Dispatcher.Thread != Thread.CurrentThread)
            {
                Action action = () => FadeOutBubble(bubble);
                this.mainState.Dispatcher.Invoke(action);
                return;
            }

            // A bubble that is already hidden is left alone. Otherwise it fades to 0 over one
            // second and is collapsed when the clock completes, and the handler removes itself.
            if (bubble.Visibility == Visibility.Visible)
            {
                var doubleAnimation = new DoubleAnimation(0.0, new Duration(new TimeSpan(0, 0, 1)));
                var clock = doubleAnimation.CreateClock();
                EventHandler hideBubble = null;
                hideBubble = (sender, args) =>
                    {
                        bubble.Visibility = Visibility.Collapsed;
                        clock.Completed -= hideBubble;
                    };
                clock.Completed += hideBubble;
                
                bubble.ApplyAnimationClock(UIElement.OpacityProperty, clock);
            }
        }

        private void StartTutorialPhase1()
        {
            // Phase one runs at most once. It needs first-use mode, tutorialState still at None,
            // and at least one resource in the global state.
            if (this.firstUseMode && this.tutorialState == TutorialState.None &&
                this.mainState.Resources.Any())
            {
                this.tutorialState = TutorialState.First;

                FadeInBubble(AppPickerBubble);

                FadeOutBubbleAfterTimeout(() => FadeOutBubble(AppPickerBubble));
            }
        }

        void StopTutorialPhase1()
        {
            // Hides the first bubble at once without touching tutorialState, so phase two can
            // still follow.
            if (this.firstUseMode)
            {
                AppPickerBubble.Visibility = Visibility.Collapsed;
            }
        }

        private void StartTutorialPhase2()
        {
            // Phase two only follows phase one. A subscription made before the first bubble
            // appeared leaves the state at None, and no second bubble is shown.
            if (this.firstUseMode && this.tutorialState == TutorialState.First)
            {
                StopTutorialPhase1();
                this.tutorialState = TutorialState.Second;

                FadeInBubble(this.StartMenuBubble);

                FadeOutBubbleAfterTimeout(() => FadeOutBubble(this.StartMenuBubble));
            }
        }

        private void ClearSearch(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.SearchText = "";

            // After clearing, focus returns to the first TextBox inside SearchBoxBorder, if there
            // is one.
            TextBox searchTextBox = XAMLUtils.GetChildrenByType(SearchBoxBorder, typeof(TextBox)).FirstOrDefault() as TextBox;
            if (searchTextBox != null)
            {
                searchTextBox.Focus();
            }
        }

        private void AddPlaylist(object sender, ExecutedRoutedEventArgs e)
        {
            this.playlistAddEditManager.BeginAdd();
        }

        private void EditPlaylist(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing without a selected playlist, matching CommandBinding_CanEditPlaylist.
            if (this.ViewModel.SelectedPlaylist != null)
            {
                this.playlistAddEditManager.BeginEdit(this.ViewModel.SelectedPlaylist);
            }
        }

        public void RemovePlaylist(object sender, ExecutedRoutedEventArgs e)
        {
            // Refuses when nothing is selected or only one playlist remains, so the last playlist
            // is always kept.
            if (this.ViewModel.SelectedPlaylist == null || this.ViewModel.Playlists.Count < 2)
            {
                return;
            }

            string playlistDirectory;
            var playlistSize = this.mainState.Resources.Where(r => IsInPlaylist(r, this.ViewModel.SelectedPlaylist.Name)).Count();
            // Only empty playlists are deleted. For example, a selected playlist holding 4
            // resources shows the warning with 4 and removes nothing.
            if (playlistSize == 0)
            {
                playlistDirectory = this.ViewModel.SelectedPlaylist.Name;

                // While the folder is deleted, a temporary handler catches selection of the first
                // tree item. It marks the event handled, deselects that item and selects the
                // default playlist instead.
                var startMenuItem = this.PlaylistTreeView.Items[0] as TreeViewItem;
                RoutedEventHandler handler = null;
                if (startMenuItem != null)
                {
                    handler = (s, a) =>
                    {
                        a.Handled = true;
                        startMenuItem.IsSelected = false;
                        SelectDefaultPlaylist();
                        startMenuItem.Selected -= handler;
                    };
                    startMenuItem.Selected += handler;
                }

                Controller.DeletePlaylistDirectory(playlistDirectory);
                SelectDefaultPlaylist();

                if (startMenuItem != null)
                {
                    Action detach = () => { startMenuItem.Selected -= handler; };
                    // The handler is detached at Background priority rather than at once. That way
                    // it still redirects selections raised by dispatcher work queued at higher
                    // priority. It also detaches itself if it fires.
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Background, detach);
                }
            }
            else
            {
                ShowPlaylistNotEmptyWarning(playlistSize);
            }
        }

        private bool IsInPlaylist(IResource resource, string playlistDirectory)
        {
            // True when any of the resource's playlist paths has a directory name, as
            // Utils.DirectoryNameFromFilePath computes it, equal to the given name.
            return resource.Playlists.Where(p => Utils.DirectoryNameFromFilePath(p) == playlistDirectory).Any();
        }

        private void SelectDefaultPlaylist()
        {
            // Uses the same name match as GetDefaultPlaylist. Nothing is selected if no playlist
            // matches.
            var dp = ViewModel.Playlists.FirstOrDefault(p => p.Name == ViewModel.MainState.DefaultPlayListDirectory);
            if (dp != null)
            {
                dp.IsSelected = true;
            }
        }

        private void ShowPlaylistNotEmptyWarning(int appCount)
        {
            MessageBox.Show(string.Format(AMResource.RemoveFolderWithAppsWarning, appCount), CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        private void CancelDownload(object sender, ExecutedRoutedEventArgs e)
        {
            // Takes the same path as UnSubscribe, including the collapse animation in the Playlist
            // view.
            this.UnSubscribe(sender, e);
        }

        private void Help(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void Refresh(object sender, ExecutedRoutedEventArgs e)
        {
            Controller.RefreshStart();
        }

        private void SortColumn(object sender, ExecutedRoutedEventArgs e)
        {

        }

        private void DragDrop_Completed(object sender, DragDropEvent e)
        {
            var sourceElem = e.SourceElement;

            var resource = e.Source as IResource;

            string targetPlaylist;
            // The drop target is either a PlaylistCategory or a plain folder name string. Any
            // other type is reported to the tracer and the drop is ignored.
            if (e.Target is PlaylistCategory)
            {
                targetPlaylist = ((PlaylistCategory)e.Target).Name;
            }
            else if (e.Target is string)
            {
                targetPlaylist = (string)e.Target;
            }
            else
            {
                Tracer.UI.AssertFailed("DragDrop to non playlist target.Type={0}", e.Target.GetType().Name);
                return;
            }

            FrameworkElement container = null;
            // Finds the visual to collapse: the nearest ListViewItem in List style, or the nearest
            // Border in Icons style. In any other style it stays null.
            if (this.ViewModel.ViewStyle == ViewStyleType.List)
            {
                container = (FrameworkElement)XAMLUtils.GetAncestor(sourceElem, typeof(ListViewItem));
            }
            else if (this.ViewModel.ViewStyle == ViewStyleType.Icons)
            {
                container = (FrameworkElement)XAMLUtils.GetAncestor(sourceElem, typeof(Border));
            }

            var moveResult = this.MoveResource(resource, targetPlaylist);

            if (moveResult == MoveResult.Moved)
            {
                this.CollapseResourceAnimation(container, resource);
            }
            else if (moveResult == MoveResult.Subscribed)
            {
                StopTutorialPhase1();
                StartTutorialPhase2();
            }

            // The drop target flashes whatever the move result, including Failed.
            FlashCategory(e.Target);
        }

        private void FlashCategory(object targetCategoryData)
        {
            // Finds the tree item that shows the given data and raises its alert. Nothing happens
            // if no item is found.
            var targetCategoryContainer = (FullRowSelectTreeViewItem)XAMLUtils.FindItemInTree(PlaylistTreeView, targetCategoryData);
            if (targetCategoryContainer != null)
            {
                targetCategoryContainer.RaiseAlertEvent();
            }
        }

        private MoveResult MoveResource(IResource resource, string targetFolder)
        {
            string selectedPlaylist = (this.ViewModel.SelectedPlaylist != null) ? this.ViewModel.SelectedPlaylist.Name : null;

            if (resource != null)
            {
                // An unsubscribed resource is subscribed directly into targetFolder instead of
                // being moved, provided a client exists.
                if (resource.State == SubscriptionState.NotSubscribed)
                {
                    if (resource.HaveSuitableClient)
                    {
                        Controller.Subscribe(resource, targetFolder, null);
                        return MoveResult.Subscribed;
                    }
                    else
                    { 
                        WarnNoClient(false);
                        return MoveResult.Failed;
                    }
                }
                else if (!string.IsNullOrEmpty(selectedPlaylist))
                {
                    var playlistResource = resource.Playlists.Where(p => Utils.DirectoryNameFromFilePath(p) == selectedPlaylist).FirstOrDefault();
                    if (playlistResource != null)
                    {
                        // If FilenameFromPath gives "Chess" and targetFolder is "Work",
                        // Path.Combine gives Work\Chess. If that equals the current path, as when
                        // an item is dropped on its own folder, no move is made and the result is
                        // Failed.
                        var targetResource = System.IO.Path.Combine(targetFolder, Utils.FilenameFromPath(playlistResource));
                        if (playlistResource != targetResource)
                        {
                            Controller.MovePlayList(resource, playlistResource, targetResource);
                            return MoveResult.Moved;
                        }
                    }
                }
            }

            return MoveResult.Failed;
        }

        private void CollapseResourceAnimation(FrameworkElement container, IResource resource)
        {
            // A null container means no animation runs, and the view model is not asked to remove
            // the resource either.
            if (container != null)
            {
                var doubleAnimation = new DoubleAnimation(0.0, new Duration(new TimeSpan(0, 0, 1)));
                // One clock drives every animated property. In List style both Height and Opacity
                // go to 0 over one second; in Icons style only Opacity does.
                var clock = doubleAnimation.CreateClock();
                EventHandler removeResourceFromView = null;
                removeResourceFromView = (_, __) =>
                    {
                        container.Visibility = Visibility.Collapsed;
                        // The container is collapsed first. The view model is then asked to drop
                        // the resource, unless it was disposed while the animation ran.
                        if (this.ViewModel != null)
                        {
                            this.ViewModel.RemoveResourceFromCurrentViewWhereRequired(resource);
                        }
                        clock.Completed -= removeResourceFromView;
                    };
                clock.Completed += removeResourceFromView;

                if (this.ViewModel.ViewStyle == ViewStyleType.List)
                {
                    container.ApplyAnimationClock(FrameworkElement.HeightProperty, clock);
                    container.ApplyAnimationClock(UIElement.OpacityProperty, clock);
                }
                else if (this.ViewModel.ViewStyle == ViewStyleType.Icons)
                {
                    container.ApplyAnimationClock(UIElement.OpacityProperty, clock);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ShowSplashMovie();
        }

        private void SplashMovie_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Errors from closing the player are only traced.
                this.SplashMovie.Close();
            }
            catch (Exception ex)
            {
                Tracer.UI.UninterestingError(ex, "Error in SplashMove_MediaEnded.Close");
            }

            // If the splash screen is already hidden, for example because the user clicked past
            // it, the welcome screen is not shown again.
            if (this.SplashMovieScreen.Visibility != Visibility.Visible)
            {
                return;
            }

            ShowWelcomeScreen();
        }

        private void SplashMovie_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the movie skips ahead. Any later MediaEnded or MediaFailed then finds the
            // splash hidden and returns early.
            ShowWelcomeScreen();
        }

        private void SplashMovie_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // A failed movie is handled like an ended one: it is traced, closed, and the welcome
            // screen follows unless it has already been skipped.
            Tracer.UI.UninterestingError(e.ErrorException, "Failed to load dazzle startup movie");

            try
            {
                this.SplashMovie.Close();
            }
            catch (Exception ex)
            {
                Tracer.UI.UninterestingError(ex, "Error in SplashMove_MediaFailed.Close");
            }

            if (this.SplashMovieScreen.Visibility != Visibility.Visible)
            {
                return;
            }

            ShowWelcomeScreen();
        }

        private void WelcomeScreen_Button_Click(object sender, RoutedEventArgs e)
        {
            if (!this.firstUseMode)
            {
                // The checkbox is read only outside first-use mode, where it is visible. The ==
                // true comparison treats an unset (null) state as false.
                Config.HideWelcomeScreen = this.HideWelcomeScreenCheckBox.IsChecked == true;
            }

            ShowAppPicker();
        }

        private void ShowSplashMovie()
        {
            if (this.hideWelcomeScreen)
            {
                ShowAppPicker();
                return;
            }

            // Config.SplashMovie must be a string the Uri constructor accepts, otherwise it throws
            // before anything is shown.
            this.SplashMovie.Source = new Uri(Config.SplashMovie);
            this.SplashMovieScreen.Visibility = Visibility.Visible;
            this.WelcomeScreen.Visibility = Visibility.Collapsed;
            this.Root.Visibility = Visibility.Collapsed;
            this.SplashMovie.Play();
        }

        private void ShowWelcomeScreen()
        {
            if (this.hideWelcomeScreen)
            {
                ShowAppPicker();
                return;
            }

            this.SplashMovieScreen.Visibility = Visibility.Collapsed;
            this.WelcomeScreen.Visibility = Visibility.Visible;
            this.Root.Visibility = Visibility.Collapsed;

            if (this.firstUseMode)
            {
                this.HideWelcomeScreenCheckBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.HideWelcomeScreenCheckBox.IsChecked = Config.HideWelcomeScreen;
            }
        }

        private void ShowAppPicker()
        {
            // The controller is switched to the main state and a refresh is started before Root is
            // revealed.
            Controller.SetUIState(UIState.Main);
            Controller.RefreshStart();
            this.SplashMovieScreen.Visibility = Visibility.Collapsed;
            this.WelcomeScreen.Visibility = Visibility.Collapsed;
            this.Root.Visibility = Visibility.Visible;
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // These bindings are always enabled, and marking the query handled stops it from being
            // routed further.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void ListView_HeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                // Only headers whose Header is a ListViewHeaderData toggle sorting. Other header
                // clicks, and clicks that did not come from a header, are ignored.
                var columnData = headerClicked.Column.Header as ListViewHeaderData;
                if (columnData != null)
                {
                    this.ViewModel.ToggleSortBy(columnData.Column);
                }
            }
        }

        private void ResourceListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ListView list = sender as ListView;
                if (list != null)
                {   // Disable selection in the list.
                    // Resetting to -1 raises SelectionChanged again. On that second pass the -1
                    // check ends the loop.
                    if (list.SelectedIndex != -1)
                    {
                        list.SelectedIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.UI.UninterestingError(ex, "Unexpected error disabling list view selection");
            }
        }

        private void PlaylistNameTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both visibility changes and load hand the textbox to the manager. If the sender is
            // not a TextBox, null is passed.
            this.playlistAddEditManager.PlaylistEditBoxActivated(sender as TextBox);
        }

        private void PlaylistNameTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.playlistAddEditManager.PlaylistEditBoxActivated(sender as TextBox);
        }

        private void CommandBinding_CanAddPlaylist(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_CanEditPlaylist(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mirrors the guard in EditPlaylist.
            e.CanExecute = this.ViewModel.SelectedPlaylist != null;
        }

        private void CommandBinding_CanRemovePlaylist(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mirrors the guard in RemovePlaylist: a selected playlist and more than one playlist.
            e.CanExecute = this.ViewModel.SelectedPlaylist != null && this.ViewModel.Playlists.Count > 1;
        }

        private void AppPickerBubbleCloseClick(object sender, RoutedEventArgs e)
        {
            this.AppPickerBubble.Visibility = Visibility.Collapsed;
        }

        private void StartMenuBubbleCloseClick(object sender, RoutedEventArgs e)
        {
            this.StartMenuBubble.Visibility = Visibility.Collapsed;
        }

        private void MoveResource(object sender, ExecutedRoutedEventArgs e)
        {
            StopTutorialPhase1();

            var commandParam = e.Parameter as ResourceMoveAction;
            // The parameter must be a ResourceMoveAction with both a resource and a destination
            // playlist. Otherwise an error is traced and nothing changes.
            if (commandParam == null || commandParam.Resource == null || commandParam.DestinationPlaylist == null)
            {
                Tracer.UI.Error("Couldn't move the resource as not all required parameters were passed in");
                return;
            }

            var moveResult = this.MoveResource(commandParam.Resource, commandParam.DestinationPlaylist.Name);
            if (moveResult != MoveResult.Failed)
            {
                var resource = commandParam.Resource;
                // The container may be null when no visual exists for the resource. It is still
                // passed on as the icon's starting visual.
                var container = GetResourceDomElement(resource);
                var iconAnimation = Resources["SubscribeAnimationResources"] as SubscribeAnimationResources;
                if (iconAnimation != null)
                {
                    var animationArgs = new FlyingIconArgs
                        {
                            IconVisualAncestor = container, 
                            AdornerLayerRoot = RootLayout,
                            StoryboardForAnimation = iconAnimation.Storyboard,
                            IconTemplateForAnimation = iconAnimation.Template,
                            PlaylistTreeview = PlaylistTreeView,
                            TargetPlaylist = commandParam.DestinationPlaylist
                        };

                    // For a move, the entry collapses and the destination flashes once the icon
                    // lands. For a subscription, the destination flashes and tutorial phase two
                    // may start.
                    if (moveResult == MoveResult.Moved)
                    {
                        animationArgs.AnimationCompleteCallback = () =>
                            {
                                CollapseResourceAnimation(container, resource);
                                FlashCategory(commandParam.DestinationPlaylist);
                            };
                    }
                    else
                    {   // subscribe.
                        animationArgs.AnimationCompleteCallback = () =>
                        {
                            FlashCategory(commandParam.DestinationPlaylist);
                            StartTutorialPhase2();
                        };
                    }

                    FlyingIcons.Animate(animationArgs);
                }
            }
            else
            {
                Tracer.UI.Error("Couldn't move resource, or could not animate the move as we don't have the container");
            }
        }

        /// <summary>
        /// Returns the generated container for the resource in the current view style: a
        /// ListViewItem from the first ListView under Root, or the container from the first
        /// VirtualizingTilePanel. It returns null when no container exists, for example for an item
        /// scrolled out of a virtualizing panel, or when the view style is neither List nor Icons.
        /// </summary>
        private FrameworkElement GetResourceDomElement(IResource resource)
        {
            FrameworkElement container = null;

            if (this.ViewModel.ViewStyle == ViewStyleType.List)
            {
                var listView = XAMLUtils.GetChildrenByType(this.Root, typeof(ListView)).FirstOrDefault() as ListView;
                if (listView != null)
                {
                    var listItem = listView.ItemContainerGenerator.ContainerFromItem(resource) as ListViewItem;
                    if (listItem != null)
                    {
                        container = listItem;
                    }
                }
            }
            else if (this.ViewModel.ViewStyle == ViewStyleType.Icons)
            {
                var stackPanel = XAMLUtils.GetChildrenByType(this.Root, typeof(VirtualizingTilePanel)).FirstOrDefault() as VirtualizingTilePanel;
                if (stackPanel != null)
                {
                    var containerGenerator = stackPanel.ItemContainerGenerator.GetItemContainerGeneratorForPanel(stackPanel);
                    var lisViewItem = containerGenerator.ContainerFromItem(resource) as FrameworkElement;
                    if (lisViewItem != null)
                    {
                        container = lisViewItem;
                    }
                }
            }

            return container;
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                this.SplashMovie.Close();
            }
            catch (Exception ex)
            {
                Tracer.UI.UninterestingError(ex, "Error in SplashMove_MediaEnded.Close during dispose");
            }

            mainState.PropertyChanged -= mainState_PropertyChanged;
            this.ViewModel.ResourceListChanged -= this.ViewModel_ResourceListChanged;

            // Removing a freshly created delegate works because delegates compare equal when their
            // target and method match.
            DragDrop.Instance.Dropped -= new EventHandler<DragDropEvent>(this.DragDrop_Completed);
            DragDrop.Instance.DragStarted -= new EventHandler(this.DragStarted);
            DragDrop.Instance.DragFinished -= new EventHandler(this.DragFinished);
            DragDrop.Instance.windowInstance = null;

            this.mainState.StatusMessage.FadeInAndPause -= StatusMessageFadeInAndPause;
            this.mainState.StatusMessage.FadeOut -= StatusMessageFadeOut;
            this.mainState.StatusMessage.Clear();

            this.ViewModel.Dispose();
            // ViewModel is nulled last. OnClosing, CollapseResourceAnimation and
            // CommandBinding_CanSubscribeAll all check for this null afterwards.
            this.ViewModel = null;
            Root.DataContext = null;
        }

        #endregion

        private void SearchBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            // Focusing the search box selects all of its text, so typing replaces the previous
            // query.
            textBox.SelectAll();
        }

        private void SearchBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textBox = (TextBox)sender;

            // The first click on an unfocused box suppresses the TextBox's own mouse handling and
            // focuses it instead, so placing the caret does not undo the SelectAll from GotFocus.
            // Later clicks behave normally.
            if (!textBox.IsFocused)
            {
                e.Handled = true;
                textBox.Focus();
            }
        }

        private void SearchAllApplications(object sender, RoutedEventArgs e)
        {
            // The text is captured before the store category is selected and written back
            // afterwards, so it survives whatever the selection does to SearchText.
            string searchText = this.ViewModel.SearchText;
            this.ViewModel.DazzleStoreCategory.IsSelected = true;
            this.ViewModel.SearchText = searchText;
        }

        private void CommandBinding_CanSubscribeAll(object sender, CanExecuteRoutedEventArgs e)
        {
            // Also disabled once Dispose has set ViewModel to null.
            e.CanExecute = this.ViewModel != null && this.ViewModel.CanAddAll == CanAddAllState.Enabled;
        }

        private void TryContactStoreAgain(object sender, RoutedEventArgs e)
        {
            Controller.RefreshStart();
        }

        private void DownloadErrorCancel(object sender, ExecutedRoutedEventArgs e)
        {
            Controller.CancelDownloads(e.Parameter as IResource);
        }

        private void DownloadErrorRetry(object sender, ExecutedRoutedEventArgs e)
        {
            Controller.RetryDownload(e.Parameter as IResource);
        }

        void StoreSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;

            // If we have added the manage stores command the we always re-select the original store.
            if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0 && e.AddedItems[0] is ManageStoresCommandPlaceholder)
            {
                // The handler is detached while the previous store is reselected, so restoring the
                // selection does not re-enter this method. The dialog opens after the handler is
                // reattached.
                cb.SelectionChanged -= new SelectionChangedEventHandler(StoreSelect_SelectionChanged);
                cb.SelectedItem = e.RemovedItems[0];
                cb.SelectionChanged += new SelectionChangedEventHandler(StoreSelect_SelectionChanged);
                ShowManageStoresDialog();
            }
        }
        
        internal void ShowManageStoresDialog()
        {
            // Without a callback, the request is silently ignored.
            if (ShowManageStoresDialogCallback != null)
            {
                ShowManageStoresDialogCallback();
            }
        }
    }
}
