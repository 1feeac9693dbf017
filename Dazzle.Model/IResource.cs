using System.ComponentModel;
using Dazzle.DB;

namespace Dazzle.Model
{
    /// <summary>
    /// An application published by a store (provider), as the user sees and subscribes to it.
    /// RID is "providerID@@idWithinProvider".
    /// </summary>
    public interface IResource : INotifyPropertyChanged, IDbDump
    {
        string RID { get; }
        IProvider Provider { get; }
        string FriendlyName { get; set; }
        string Description { get; set; }
        bool SupportsOfflineUse { get; set; }
        bool HaveSuitableClient { get; set; }
        string ImageFile16 { get; set; }
        string ImageFile32 { get; set; }
        string ImageFile48 { get; set; }
        string ImageFile256 { get; set; }
        OwnedObservableCollection<IResource, string> PublishedCategories { get; }
        RecommendedMode Recommended { get; set; }
        string SubscriptionWorkflowURL { get; }
        SubscriptionState State { get; set; }
        bool CanSubscribe { get; }
        OwnedObservableCollection<IResource, string> Playlists { get; }
        IProgressInfo Progress { get; set; }

        /// <summary>
        /// Takes over the server-published values of newVersion and returns the merged resource.
        /// </summary>
        IResource MergeChangesFromServer(IResource newVersion);

        InstallerJob GetInstallTemplate();
    }
}
