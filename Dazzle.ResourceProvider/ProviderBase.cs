using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Dazzle.Model;
using Microsoft.Win32;

namespace Dazzle.ResourceProvider
{
    /// <summary>
    /// Base of the providers: keeps the global state and the provider's registry key, and merges
    /// the resources the store publishes into the global resource list.
    /// </summary>
    public abstract class ProviderBase : ObservableBase, IProvider
    {
        protected ProviderBase(IGlobalState global, RegistryKey key)
        {
            Global = global;
            // The key's path below its hive, e.g. "HKEY_CURRENT_USER\Software\X" gives "Software\X".
            int i = key.Name.IndexOf('\\');
            RegistryKeyUnderCU = i < 0 ? string.Empty : key.Name.Substring(i + 1);
        }

        public IGlobalState Global { get; private set; }

        /// <summary>
        /// The provider's key path under HKEY_CURRENT_USER, where its per-user values are written.
        /// </summary>
        public string RegistryKeyUnderCU { get; private set; }

        public abstract IProviderFactory Factory { get; }
        public abstract string ID { get; }
        public abstract string FriendlyName { get; set; }
        public abstract string Description { get; set; }
        public abstract string ConfigURL { get; set; }
        public abstract bool EnabledByAdmin { get; set; }
        public abstract bool? EnabledUserOverride { get; set; }
        public abstract bool ConfiguredByAdministator { get; }
        public abstract bool GotCredentials { get; }
        public abstract bool Available { get; }
        public abstract CredChangeStatus GetCredentials(CredentialsFailure credentialsProblem, Dispatcher dispatcher);
        public abstract void FlushCredentials(bool keepUsername);

        /// <summary>
        /// The user's choice, when made, overrides the administrator's.
        /// </summary>
        public bool Enabled
        {
            get { return EnabledUserOverride ?? EnabledByAdmin; }
        }

        public ObservableCollection<string> Categories
        {
            get { return categories; }
        }
        private readonly ObservableCollection<string> categories = new SmartObservableCollection<string>();

        public LastRefreshStatus LastRefreshStatus
        {
            get { return lastRefreshStatus; }
            protected set { SetProperty(ref lastRefreshStatus, value, "LastRefreshStatus"); }
        }
        private LastRefreshStatus lastRefreshStatus;

        /// <summary>
        /// The resources the store publishes now.
        /// </summary>
        protected abstract IList<IResource> GetResources();

        /// <summary>
        /// Brings the global resource list in line with the store: a known resource takes the
        /// store's changes (one known only locally is replaced by it; a subscribed one whose name or
        /// description changed has UpdatesAvailable), a new one is added, and one
        /// of this provider that the store no longer publishes is marked ProviderRemovedResource
        /// when subscribed, or dropped otherwise.
        /// </summary>
        public void RefreshResources()
        {
            IList<IResource> fromServer;
            try
            {
                fromServer = GetResources();
            }
            catch (Exception)
            {
                LastRefreshStatus = LastRefreshStatus.Failure;
                throw;
            }
            HashSet<string> published = new HashSet<string>();
            foreach (IResource r in fromServer)
            {
                published.Add(r.RID);
                IResource known = Global.Resources.FirstOrDefault(x => x.RID == r.RID);
                if (known != null)
                {
                    // A subscribed resource the store renamed or described anew has an update
                    // for its shortcuts (one known only locally has no description to compare).
                    bool update = known.State == SubscriptionState.Subscribed
                        && (known.FriendlyName != r.FriendlyName || (known.Description ?? "") != (r.Description ?? ""));
                    // A resource known only locally hands its place to the published one, which
                    // takes over its subscription and shortcuts.
                    IResource merged = known.MergeChangesFromServer(r);
                    if (merged != known)
                    {
                        merged.State = known.State;
                        foreach (string link in known.Playlists.Where(l => !merged.Playlists.Contains(l)).ToList())
                            merged.Playlists.Add(link);
                        Global.Resources[Global.Resources.IndexOf(known)] = merged;
                    }
                    else if (update)
                        known.State = SubscriptionState.UpdatesAvailable;
                }
                else
                    Global.Resources.Add(r);
            }
            foreach (IResource r in Global.Resources.Where(x => x.Provider == this && !published.Contains(x.RID)).ToList())
            {
                if (SubscriptionStateUtils.IsSubscribed(r.State))
                    r.State = SubscriptionState.ProviderRemovedResource;
                else
                    Global.Resources.Remove(r);
            }
            UpdateCategories();
            LastRefreshStatus = LastRefreshStatus.Success;
        }

        /// <summary>
        /// Categories holds each category of this provider's resources once, in the order found.
        /// </summary>
        private void UpdateCategories()
        {
            List<string> now = Global.Resources.Where(r => r.Provider == this).SelectMany(r => r.PublishedCategories).Distinct().ToList();
            foreach (string c in categories.Where(c => !now.Contains(c)).ToList())
                categories.Remove(c);
            foreach (string c in now.Where(c => !categories.Contains(c)))
                categories.Add(c);
        }
    }
}
