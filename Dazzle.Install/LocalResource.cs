using System.Xml;
using Dazzle.DB;
using Dazzle.Model;
using Dazzle.ResourceProvider;

namespace Dazzle.Install
{
    /// <summary>
    /// An installed application that no loaded store publishes (yet): known only from its install
    /// record. It keeps the application in the user's folders until its store lists it again, or
    /// marks it ProviderRemovedResource so the user is asked to remove it.
    /// </summary>
    public class LocalResource : ObservableBase, IResource
    {
        private readonly InstalledApp app;
        private SubscriptionState state = SubscriptionState.Subscribed;

        public LocalResource(InstalledApp app, IProvider provider)
        {
            this.app = app;
            Provider = provider;
            PublishedCategories = new OwnedObservableCollection<IResource, string>(this);
            Playlists = new OwnedObservableCollection<IResource, string>(this);
            foreach (string link in app.Shortcuts)
                Playlists.Add(link);
            FriendlyName = app.DisplayName ?? ResourceUtils.IdWithinProviderFromRID(app.ObrotroId);
        }

        public string RID { get { return app.ObrotroId; } }
        public IProvider Provider { get; private set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public bool SupportsOfflineUse { get; set; }
        public bool HaveSuitableClient { get; set; }
        public string ImageFile16 { get; set; }
        public string ImageFile32 { get; set; }
        public string ImageFile48 { get; set; }
        public string ImageFile256 { get; set; }
        public OwnedObservableCollection<IResource, string> PublishedCategories { get; private set; }
        public RecommendedMode Recommended { get; set; }
        public string SubscriptionWorkflowURL { get { return null; } }

        public SubscriptionState State
        {
            get { return state; }
            set { SetProperty(ref state, value, "State"); }
        }

        public bool CanSubscribe { get { return false; } }
        public OwnedObservableCollection<IResource, string> Playlists { get; private set; }
        public IProgressInfo Progress { get; set; }

        public IResource MergeChangesFromServer(IResource newVersion)
        {
            return newVersion;
        }

        /// <summary>
        /// Nothing to install: the application is known only from its record.
        /// </summary>
        public InstallerJob GetInstallTemplate()
        {
            return null;
        }

        public override void DbDumpSelf(XmlElement e, string options)
        {
            e.AppendChild("RID").InnerText = RID;
            e.AppendChild("State").InnerText = State.ToString();
            base.DbDumpSelf(e, options);
        }
    }
}
