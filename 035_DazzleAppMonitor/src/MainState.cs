/*
 * Holds the app-wide observable state that bindings and controller code read. This covers the
 * provider, resource and playlist-directory collections, the download, refresh and dialog flags,
 * overall progress, the status message handler and the current UI state. GlobalProgress and
 * CurrentUiState notify only when their value actually changes, and the other flags go through the
 * base class's SetProperty. Lookups scan the collections linearly, and DbDump writes a selectable
 * XML snapshot of it all.
 */
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Xml;
using Dazzle.DB;
using System.Linq;
using Dazzle.Model;
using System.Collections.Generic;
using System;

namespace Dazzle.AppMonitor
{
    /// <summary>
    /// Global singleton state used by the app
    /// </summary>
    public class MainState : ObservableBase, IGlobalState
    {
        private bool _hasDownloads;
        private bool _isRefreshInProgress;
        private bool _SecondaryDialogOpen;
        private readonly ObservableCollection<IProvider> _providers = new SmartObservableCollection<IProvider>();

        private readonly ObservableCollection<IResource> _resources = new SmartObservableCollection<IResource>();

        private readonly ObservableCollection<string> _playListsDirectories = new SmartObservableCollection<string>();

        /// <summary>
        /// Created once in the constructor with this instance as owner and exposed through
        /// StatusMessage; being readonly, it is never replaced.
        /// </summary>
        private readonly IStatusMessage statusMessage;

        /// <summary>
        /// Downloads start out paused until something sets this to false.
        /// </summary>
        private bool _downloadPaused = true;
        private Dazzle.Model.UIState _currentUiState;
        /// <summary>
        /// Starts as the shared null progress object rather than null.
        /// </summary>
        private IProgressInfo _globalProgress = NullProgressInfo.Singleton;

        /// <summary>
        /// Requred for use when running unit tests
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        public MainState()
        {
            statusMessage = new UIMessageHandler(this);
        }

        /// <summary>
        /// Used by the test provider
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="options"></param>
        public void DbDump(XmlElement parent, string options)
        {
            var stateNode = parent.AppendChild("State");
            try
            {
                // Each section is written unless options contains its exclusion token. The match
                // is a plain substring search, so options "!providers!playlists" skips both of
                // those sections and keeps the rest.
                if (options.IndexOf("!mainstate") == -1)
                {
                    var mainStateNode = stateNode.AppendChild("MainState");
                    mainStateNode.AppendChild("IsRefreshInProgress").InnerText = IsRefreshInProgress.ToString();
                    mainStateNode.AppendChild("CurrentUiState").InnerText = CurrentUiState.ToString();
                }

                if (options.IndexOf("!messages") == -1)
                {
                    ((IDbDump)StatusMessage).DbDumpChild(stateNode, options);
                }

                if (options.IndexOf("!providers") == -1)
                {
                    var node = stateNode.AppendChild("Providers");
                    foreach (var p in Providers)
                    {
                        ((IDbDump)p).DbDumpChild(node, options);
                    }
                    if (Providers is IDbDump)
                        ((IDbDump)Providers).DbDumpSelf(node, options);
                }

                if (options.IndexOf("!resources") == -1)
                {
                    var node = stateNode.AppendChild("Resources");
                    foreach (var r in Resources)
                    {
                        ((IDbDump)r).DbDumpChild(node, options);
                    }
                    if (Resources is IDbDump)
                        ((IDbDump)Resources).DbDumpSelf(node, options);
                }

                // Repeats resources already dumped above, limited to those whose State is anything
                // other than NotSubscribed.
                if (options.IndexOf("!subscribed") == -1)
                {
                    var node = stateNode.AppendChild("SubscribedResources");
                    foreach (var r in Resources)
                    {
                        if (r.State != SubscriptionState.NotSubscribed)
                            ((IDbDump)r).DbDumpChild(node, options);
                    }
                }

                if (options.IndexOf("!playlists") == -1)
                {
                    var node = stateNode.AppendChild("PlaylistDirectories");
                    foreach (var p in PlayListsDirectories)
                    {
                        node.AppendChild("PlayList").InnerText = p;
                    }
                    if (PlayListsDirectories is IDbDump)
                        ((IDbDump)PlayListsDirectories).DbDumpSelf(node, options);
                }
                // The base class's own state is appended last, under the same State node.
                base.DbDumpSelf(stateNode, options);
            }
            catch (Exception ex)
            {
                // An exception ends the dump at that point: sections already written stay, and the
                // message is added as an Exception node. A null options string also lands here, on
                // its first IndexOf call.
                stateNode.AppendChild("Exception").InnerText = ex.Message;
            }
        }

        #region IGlobalState Members

        public ObservableCollection<IProvider> Providers
        {
            get { return _providers; }
        }

        public ObservableCollection<IResource> Resources
        {
            get { return _resources; }
        }

        public ObservableCollection<string> PlayListsDirectories
        {
            get { return _playListsDirectories; }
        }

        public string DefaultPlayListDirectory
        {
            get
            {
                // Backed by Config rather than a field, so the value is shared with any other
                // reader of Config.StartMenuRootUnderPrograms.
                return Config.StartMenuRootUnderPrograms;
            }
            set
            {
                Config.StartMenuRootUnderPrograms = value;
                // The notification is raised on every set, even when the value is unchanged.
                base.NotifyPropertyChanged("DefaultPlayListDirectory");
            }
        }

        public bool DownloadPaused
        {
            get { return _downloadPaused; }
            set { SetProperty(ref _downloadPaused, value, "DownloadPaused"); }
        }

        public bool HasDownloads
        {
            get { return _hasDownloads; }
            set
            {
                SetProperty(ref _hasDownloads, value, "HasDownloads");
            }
        }

        public bool IsRefreshInProgress
        {
            get { return _isRefreshInProgress; }
            set
            {
                SetProperty(ref _isRefreshInProgress, value, "IsRefreshInProgress");
            }
        }

        public bool SecondaryDialogOpen
        {
            get { return _SecondaryDialogOpen; }
            set
            {
                SetProperty(ref _SecondaryDialogOpen, value, "SecondaryDialogOpen");
            }
        }

        public IProgressInfo GlobalProgress
        {
            get { return _globalProgress; }
            set
            {
                // Compares by reference, since the property type is an interface.
                if (_globalProgress != value)
                {
                    _globalProgress = value;
                    NotifyPropertyChanged("GlobalProgress");
                }
            }
        }

        public IStatusMessage StatusMessage
        {
            get
            {
                return statusMessage;
            }
        }

        public Dazzle.Model.UIState CurrentUiState
        {
            get { return _currentUiState; }
            set
            {
                // Skipping equal values avoids a redundant CurrentUiState notification.
                if (value == _currentUiState)
                    return;
                _currentUiState = value;
                NotifyPropertyChanged("CurrentUiState");
            }
        }

        public bool IsAppPickerOpen
        {
            // Computed from CurrentUiState on each read; it has no backing field of its own.
            get { return (CurrentUiState == Dazzle.Model.UIState.PickerVisible); }
        }

        #endregion

        /// <summary>
        /// Both filters return a new list, so callers may change Resources afterwards without
        /// affecting the result.
        /// </summary>
        public IList<IResource> GetResourcesSubscribedButRemovedFromProvider()
        {
            var removedResources = Resources.Where(resource => resource.State == SubscriptionState.ProviderRemovedResource);
            return removedResources.ToList();
        }

        public IList<IResource> GetResourcesWithUpdatesAvailable()
        {
            var updatedResources = Resources.Where(resource => resource.State == SubscriptionState.UpdatesAvailable);
            return updatedResources.ToList();
        }


        /// <summary>
        /// Linear scan returning the first provider whose ID equals pid under ordinal,
        /// case-sensitive comparison, or null if none does. DBController relies on that null to
        /// skip unknown IDs.
        /// </summary>
        public IProvider GetProviderById(string pid)
        {
            foreach (var p in Providers)
                if (p.ID == pid)
                    return p;
            return null;
        }

        /// <summary>
        /// The same first-match scan, over Resources by RID.
        /// </summary>
        public IResource GetResourceById(string rid)
        {
            foreach (var r in Resources)
                if (r.RID == rid)
                    return r;
            return null;
        }
    }
}
