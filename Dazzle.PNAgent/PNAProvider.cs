/*
 * Implements a store reached over the web and its applications. The provider reads its settings
 * from its registry key once, at construction, and writes each changed setting back under the
 * current user. Its resource list comes from downloading the configuration URL with the current
 * credentials and turning each Application element into a resource. Credentials come from the
 * session cache first, then from the stored encrypted file. An application starts through a launch
 * file downloaded from its launch URL, which is resolved against the configuration URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Threading;
using System.Xml;
using Dazzle.Credentials;
using Dazzle.DB;
using Dazzle.Launcher;
using Dazzle.Model;
using Dazzle.ResourceProvider;
using Microsoft.Win32;

namespace Dazzle.PNAgent
{
    /// <summary>
    /// A store reached over the web. Its configuration URL answers with the list of the
    /// applications the user may have:
    /// &lt;Applications&gt;&lt;Application id="" name="" description="" categories="A\B;C"
    /// recommended="true" launch="URL of the file that starts it, relative to the store's"/&gt;...
    /// Its settings are values of its key under Sites (name, url, description, enabledByAdmin,
    /// enabledUserOverride, configuredByAdmin).
    /// </summary>
    public class PNAProvider : ProviderBase
    {
        /// <summary>
        /// id is fixed for the provider's life. The other strings mirror registry values and change
        /// only through their setters.
        /// </summary>
        private readonly string id;
        private string friendlyName, description, configURL;
        private bool enabledByAdmin;
        private bool? enabledUserOverride;
        private readonly bool configuredByAdmin;

        public PNAProvider(IGlobalState global, string id, RegistryKey key)
            : base(global, key)
        {
            this.id = id;
            friendlyName = key.GetValue("name") as string;
            description = key.GetValue("description") as string ?? "";
            configURL = key.GetValue("url") as string;
            // Enabled unless the value is exactly the string "False". A missing value, a number or
            // a lowercase "false" all count as enabled.
            enabledByAdmin = !"False".Equals(key.GetValue("enabledByAdmin"));
            bool b;
            // bool.TryParse ignores case, so "true" and "False" both parse. A missing or
            // unreadable value means no override (null).
            enabledUserOverride = bool.TryParse(key.GetValue("enabledUserOverride") as string, out b) ? b : (bool?)null;
            // Unlike the enabled flag, only the exact string "True" marks the store as set up by
            // the administrator; anything else means false.
            configuredByAdmin = "True".Equals(key.GetValue("configuredByAdmin"));
        }

        public override IProviderFactory Factory { get { return PNAProviderFactory.Static; } }
        public override string ID { get { return id; } }
        /// <summary>
        /// Each setter updates the field and saves the same value. A null name, description or URL
        /// removes the registry value.
        /// </summary>
        public override string FriendlyName { get { return friendlyName; } set { Save("name", friendlyName = value); } }
        public override string Description { get { return description; } set { Save("description", description = value); } }
        public override string ConfigURL { get { return configURL; } set { Save("url", configURL = value); } }
        public override bool ConfiguredByAdministator { get { return configuredByAdmin; } }
        /// <summary>
        /// Available means only that the last refresh didn't fail.
        /// </summary>
        public override bool Available { get { return LastRefreshStatus != LastRefreshStatus.Failure; } }
        /// <summary>
        /// True when either the session cache or the stored file holds credentials. Each read may
        /// decrypt the stored file again.
        /// </summary>
        public override bool GotCredentials { get { return Credential != null; } }

        public override bool EnabledByAdmin
        {
            get { return enabledByAdmin; }
            // Enabled is read before and after the change, and NotifyPropertyChanged("Enabled") is
            // raised only when its value differs.
            set { bool was = Enabled; Save("enabledByAdmin", (enabledByAdmin = value).ToString()); if (was != Enabled) NotifyPropertyChanged("Enabled"); }
        }

        public override bool? EnabledUserOverride
        {
            get { return enabledUserOverride; }
            // A null override is saved as the empty string, because a null bool? gives "" from
            // ToString. Save keeps that value rather than deleting it, and at construction
            // TryParse reads "" back as null.
            set { bool was = Enabled; Save("enabledUserOverride", (enabledUserOverride = value).ToString()); if (was != Enabled) NotifyPropertyChanged("Enabled"); }
        }

        private void Save(string name, string value)
        {
            // If the key under the current user doesn't exist, nothing is saved, although the
            // field already holds the new value.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyUnderCU, true))
            {
                if (key == null)
                    return;
                if (value == null)
                    key.DeleteValue(name, false);
                else
                    key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The credentials given this session, else those stored for the store.
        /// </summary>
        private NetworkCredential Credential
        {
            get { return CredManager.Get(id) ?? CredentialStorage.Read(id); }
        }

        public override CredChangeStatus GetCredentials(CredentialsFailure credentialsProblem, Dispatcher dispatcher)
        {
            // Only the stored file is consulted. If it exists and the failure wasn't wrong
            // credentials, it is copied into the session cache and Yes is returned; otherwise the
            // answer is No. So after a wrong-credentials failure the stored pair is not offered
            // again.
            NetworkCredential stored = CredentialStorage.Read(id);
            if (stored == null || credentialsProblem == CredentialsFailure.WrongCredentials)
                return CredChangeStatus.No;
            CredManager.Set(id, stored);
            return CredChangeStatus.Yes;
        }

        public override void FlushCredentials(bool keepUsername)
        {
            NetworkCredential c = CredManager.Get(id);
            // With keepUsername and a cached credential, the cache keeps the user name with an
            // empty password and the domain is dropped. That non-null entry then shadows the
            // stored file in Credential. Otherwise the entry is set to null, and Credential falls
            // back to the file.
            CredManager.Set(id, keepUsername && c != null ? new NetworkCredential(c.UserName, "") : null);
        }

        internal byte[] Download(string url)
        {
            using (WebClient client = new WebClient())
            {
                // A null Credential leaves the client with no credentials.
                client.Credentials = Credential;
                return client.DownloadData(new Uri(new Uri(configURL), url));
            }
        }

        protected override IList<IResource> GetResources()
        {
            using (Tracer.Misc.Block("PNA GetResources {0}", configURL))
            {
                // A null XmlResolver stops loading from fetching external DTDs or entities.
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                using (MemoryStream data = new MemoryStream(Download(configURL)))
                    doc.Load(data);
                List<IResource> list = new List<IResource>();
                // Only Application elements directly under a root Applications element are read.
                // An answer without any gives an empty list.
                foreach (XmlElement app in doc.SelectNodes("/Applications/Application"))
                {
                    // A missing attribute comes back from GetAttribute as an empty string, not
                    // null. Only the exact lowercase "true" marks an application as recommended.
                    PNAResource r = new PNAResource(this, app.GetAttribute("id"))
                    {
                        FriendlyName = app.GetAttribute("name"),
                        Description = app.GetAttribute("description"),
                        LaunchURL = app.GetAttribute("launch"),
                        Recommended = app.GetAttribute("recommended") == "true" ? RecommendedMode.Yes : RecommendedMode.NOT_RECOMMENDED
                    };
                    // Categories are split on ';' and empty parts are dropped: "A\B;;C" gives
                    // "A\B" and "C", with the backslash kept inside the name.
                    foreach (string category in app.GetAttribute("categories").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        r.PublishedCategories.Add(category);
                    list.Add(r);
                }
                return list;
            }
        }

        public override void DbDumpSelf(XmlElement e, string options)
        {
            e.AppendChild("ID").InnerText = id;
            e.AppendChild("ConfigURL").InnerText = configURL;
            e.AppendChild("LastRefreshStatus").InnerText = LastRefreshStatus.ToString();
            base.DbDumpSelf(e, options);
        }
    }

    /// <summary>
    /// An application of a web store. Started through the file its launch URL answers with,
    /// opened by the client registered for it.
    /// </summary>
    public class PNAResource : ObservableBase, IResource, ILaunchable
    {
        /// <summary>
        /// The owning provider supplies the store id for RID and performs the downloads.
        /// </summary>
        private readonly PNAProvider provider;
        private readonly string id;
        private string friendlyName, description;
        private SubscriptionState state;
        private RecommendedMode recommended;

        public PNAResource(PNAProvider provider, string id)
        {
            this.provider = provider;
            this.id = id;
            PublishedCategories = new OwnedObservableCollection<IResource, string>(this);
            Playlists = new OwnedObservableCollection<IResource, string>(this);
        }

        public string RID { get { return provider.ID + "@@" + id; } }
        public IProvider Provider { get { return provider; } }
        public string FriendlyName { get { return friendlyName; } set { SetProperty(ref friendlyName, value, "FriendlyName"); } }
        public string Description { get { return description; } set { SetProperty(ref description, value, "Description"); } }
        public SubscriptionState State { get { return state; } set { SetProperty(ref state, value, "State"); } }
        public RecommendedMode Recommended { get { return recommended; } set { SetProperty(ref recommended, value, "Recommended"); } }
        public string LaunchURL { get; set; }
        public bool SupportsOfflineUse { get; set; }
        public string ImageFile16 { get; set; }
        public string ImageFile32 { get; set; }
        public string ImageFile48 { get; set; }
        public string ImageFile256 { get; set; }
        public OwnedObservableCollection<IResource, string> PublishedCategories { get; private set; }
        public OwnedObservableCollection<IResource, string> Playlists { get; private set; }
        public string SubscriptionWorkflowURL { get { return null; } }
        /// <summary>
        /// An application can be subscribed until it is subscribed or requested.
        /// </summary>
        public bool CanSubscribe { get { return !SubscriptionStateUtils.IsSubscribedOrRequested(State); } }
        public IProgressInfo Progress { get; set; }

        /// <summary>
        /// The client that opens launch (.ica) files is registered on this machine.
        /// </summary>
        public bool HaveSuitableClient
        {
            get
            {
                // Checks only that the .ica extension has a key under classes root. The setter
                // ignores its value, so the answer is read live each time.
                using (RegistryKey ica = Registry.ClassesRoot.OpenSubKey(".ica"))
                    return ica != null;
            }
            set { }
        }

        public IResource MergeChangesFromServer(IResource newVersion)
        {
            // Copies name, description, recommendation and categories into this object and returns
            // it, so existing bindings keep the same instance. The launch URL is copied only from
            // another PNAResource. State, progress, playlists and image fields stay as they were.
            FriendlyName = newVersion.FriendlyName;
            Description = newVersion.Description;
            Recommended = newVersion.Recommended;
            PNAResource other = newVersion as PNAResource;
            if (other != null)
                LaunchURL = other.LaunchURL;
            // Clearing and re-adding raises a collection change for the clear and one for each
            // category.
            PublishedCategories.Clear();
            foreach (string c in newVersion.PublishedCategories)
                PublishedCategories.Add(c);
            return this;
        }

        public InstallerJob GetInstallTemplate()
        {
            InstallerJob job = new InstallerJob();
            job.LauncherProgram = Config.AppPickerProg;
            // The launcher gets fixed flags with the store id and RID, and the template ends with
            // -cmdline with no value after it.
            job.LauncherProgramArgs.AddRange(new[] { "-launch", "-s", provider.ID, "-ica", RID, "-cmdline" });
            job.ProgramName = FriendlyName;
            job.ProgramDescription = Description;
            job.CtxId = RID;
            return job;
        }

        /// <summary>
        /// Fetches the launch file (with the command line as parameter cmdline) into the temp
        /// folder as "RID.ica".
        /// </summary>
        public string GetLaunchFile(string commandLine)
        {
            // A command line is escaped and appended as cmdline, after "&" if the launch URL
            // already has a query and after "?" otherwise. "a b" added to "launch.aspx?id=7" gives
            // "launch.aspx?id=7&cmdline=a%20b". A null or empty command line leaves the launch URL
            // unchanged.
            string url = string.IsNullOrEmpty(commandLine) ? LaunchURL : LaunchURL + (LaunchURL.Contains("?") ? "&" : "?") + "cmdline=" + Uri.EscapeDataString(commandLine);
            // The file goes to the user's temp folder, and an existing file of the same name is
            // replaced.
            string file = Path.Combine(Path.GetTempPath(), Utils.StoreIdFromStoreName(RID) + ".ica");
            File.WriteAllBytes(file, provider.Download(url));
            return file;
        }

        public override void DbDumpSelf(XmlElement e, string options)
        {
            e.AppendChild("RID").InnerText = RID;
            e.AppendChild("State").InnerText = State.ToString();
            e.AppendChild("FriendlyName").InnerText = FriendlyName;
            base.DbDumpSelf(e, options);
        }
    }
}
