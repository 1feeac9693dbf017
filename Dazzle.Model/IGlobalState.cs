using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;

namespace Dazzle.Model
{
    /// <summary>
    /// The state shared by the whole program: the providers and the resources they publish, the
    /// user's playlist (start menu) folders, and where the refresh, downloads and windows stand.
    /// </summary>
    public interface IGlobalState : INotifyPropertyChanged
    {
        ObservableCollection<IProvider> Providers { get; }
        ObservableCollection<IResource> Resources { get; }
        ObservableCollection<string> PlayListsDirectories { get; }
        string DefaultPlayListDirectory { get; }
        bool DownloadPaused { get; }
        bool HasDownloads { get; }
        bool IsRefreshInProgress { get; }
        bool SecondaryDialogOpen { get; }
        UIState CurrentUiState { get; }
        Dispatcher Dispatcher { get; }
        IProgressInfo GlobalProgress { get; }
        IStatusMessage StatusMessage { get; }
        IProvider GetProviderById(string pid);
        IList<IResource> GetResourcesSubscribedButRemovedFromProvider();
        IList<IResource> GetResourcesWithUpdatesAvailable();
    }
}
