/*
 * Simulates a resource provider for tests by keeping an in-memory set of "server" resources for
 * each provider, and lets text commands add, rename, re-describe, feature, categorize or delete
 * them. TestProviderFactory loads a provider from a registry key whose "type" value is "TEST", or
 * creates one for the config URL "test:". Every provider either path builds is registered in
 * Test.Providers under its ID. Test.CurrentProvider is shared state: a command given a bare id
 * acts on whichever provider was chosen last, so "chooseprovider" or a full RID containing "@@"
 * must set it first. GetResources hands out copies, so the returned objects are never the ones
 * held in ServerResources.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;

using Dazzle;
using Dazzle.DB;
using Dazzle.ResourceProvider;
using Dazzle.Model;

namespace DummyProvider
{
    /// <summary>
    /// class TestResource
    /// </summary>
    public class TestResource : Dazzle.ObservableBase, IResource 
    {
        /// <summary>
        /// Derives display text from the id, so id "app" gives "FriendlyName-app" and
        /// "Description-app". Both string collections are owned by this resource, and
        /// HaveSuitableClient starts out true.
        /// </summary>
        public TestResource( IProvider p, string id )
        {
            provider = p;
            this.id = id;
            FriendlyName = "FriendlyName-"+id;
            Description = "Description-"+id;
            publishedCategories =
                new OwnedObservableCollection<IResource,string>(this);
            playlists =
                new OwnedObservableCollection<IResource,string>(this);
            HaveSuitableClient = true;
        }
        /// <summary>
        /// Chains to the main constructor with the same provider and id, so the copy has an
        /// identical RID. MergeChangesFromServer does not touch playlists, so they are copied
        /// separately afterwards.
        /// </summary>
        public TestResource( TestResource copyFrom )
            : this(copyFrom.provider,copyFrom.id)
        {
            MergeChangesFromServer(copyFrom);
            // clone the per-user properties that are normally kept separately.
            //
            Playlists.Clear();
            foreach ( string i in copyFrom.Playlists )
                Playlists.Add(i);
        }
        public string RID { get { return provider.ID + "@@" + id; } }

        public IProvider Provider { get { return provider; } }

        private readonly string id;
        private readonly IProvider provider;

        private readonly OwnedObservableCollection<IResource, string> publishedCategories;
        private readonly OwnedObservableCollection<IResource, string> playlists;

        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { SetProperty(ref _FriendlyName, value, "FriendlyName"); }
        }
        private string _FriendlyName;

        public string Description
        {
            get { return _Description; }
            set { SetProperty(ref _Description, value, "Description"); }
        }
        private string _Description;

        public bool SupportsOfflineUse { get; set; }
        public bool SupportsFallbackFromOffline { get; set; }
        public bool HaveSuitableClient { get; set; }
        public string ImageFile16 { get; set; }
        public string ImageFile32 { get; set; }
        public string ImageFile48 { get; set; }
        public string ImageFile256 { get; set; }
        public OwnedObservableCollection<IResource,string> PublishedCategories { get { return publishedCategories; } }
        /// <summary>
        /// Raises a change notification only when the value really changes. The plain
        /// auto-properties in this class raise none.
        /// </summary>
        public RecommendedMode Recommended { 
            get { return _Recommended; }
            set {
                if (_Recommended != value)
                {
                    _Recommended = value;
                    NotifyPropertyChanged("Recommended");
                }
            }
        }
        private RecommendedMode _Recommended;

        public string SubscriptionWorkflowURL { get; set; }

        public SubscriptionState State { get; set; }

        /// <summary>
        /// For any State, CanSubscribe and CanUnSubscribe are always opposites.
        /// </summary>
        public bool CanSubscribe { get { return !SubscriptionStateUtils.IsSubscribedOrRequested(State); } }
        public bool CanUnSubscribe { get { return SubscriptionStateUtils.IsSubscribedOrRequested(State); } }

        public OwnedObservableCollection<IResource, string> Playlists { get { return playlists; } }

        // no per-item progress, provider provides overall status for now
        //
        public IProgressInfo Progress { get; set; }

        //------------------------------------------------------------
        public IResource MergeChangesFromServer(IResource newVersion)
        {
            // update own properties with any changes that happened on the server.
            //
            FriendlyName = newVersion.FriendlyName;
            Description = newVersion.Description;
            // Categories are replaced wholesale rather than diffed, so a category removed on the
            // server disappears here as well.
            PublishedCategories.Clear();
            foreach( string cat in newVersion.PublishedCategories )
                PublishedCategories.Add(cat);

            // State, Playlists, Progress, the offline flags and HaveSuitableClient are not merged
            // and keep their local values. The method returns this, so callers can chain on the
            // merged object.
            ImageFile16 = newVersion.ImageFile16;
            ImageFile32 = newVersion.ImageFile32;
            ImageFile48 = newVersion.ImageFile48;
            ImageFile256 = newVersion.ImageFile256;
            Recommended = newVersion.Recommended;
            SubscriptionWorkflowURL = newVersion.SubscriptionWorkflowURL;
            return this;
        }
        

        //------------------------------------------------------------
        public InstallerJob GetInstallTemplate()
        {
            // Builds the launcher arguments in a fixed order: "-launch -s <provider ID> -ica <RID>
            // -cmdline". CtxId also carries the RID, and the whole build runs inside an install
            // trace block.
            using (Tracer.Install.Block("GetInstallTemplate for {0}",this))
            {
                InstallerJob job = new InstallerJob();

                job.LauncherProgram = Dazzle.Config.AppPickerProg;
                job.LauncherProgramArgs.Add("-launch");
                job.regLauncherKey = "HKEY_LOCAL_MACHINE\\Software\\Obrotro\\Dazzle";
                job.regLauncherValue = "Launcher";

                job.LauncherProgramArgs.Add("-s");
                job.LauncherProgramArgs.Add(Provider.ID);
                job.LauncherProgramArgs.Add("-ica");
                job.LauncherProgramArgs.Add(RID);
                job.LauncherProgramArgs.Add("-cmdline");

                job.ProgramName = FriendlyName;
                job.ProgramDescription = Description;


                job.CtxId = RID;

                return job;
            }
        }

        /// <summary>
        /// Wraps this resource's fields in its own "TestResource" element, then fills that element
        /// through DbDumpSelf.
        /// </summary>
        public override void DbDumpChild(System.Xml.XmlElement parent, string options)
        {
            XmlElement e = parent.AppendChild("TestResource");
            DbDumpSelf(e, options);
        }
        public override void DbDumpSelf(System.Xml.XmlElement e, string options)
        {
            // Any exception thrown while dumping is recorded as an "Exception" element, so the
            // elements written before the failure stay in the output.
            try
            {
                e.AppendChild("RID").InnerText = RID;
                e.AppendChild("State").InnerText = Enum.GetName(typeof(SubscriptionState), State);
                e.AppendChild("FriendlyName").InnerText = FriendlyName;
                e.AppendChild("Description").InnerText = Description;
                XmlElement i = e.AppendChild("Images");
                i.AppendChild("Img16").InnerText = ImageFile16;
                i.AppendChild("Img32").InnerText = ImageFile32;
                i.AppendChild("Img48").InnerText = ImageFile48;

                foreach (string c in publishedCategories)
                {
                    e.AppendChild("Category").InnerText = c;
                }
                // The PlayLists element is written only when there is at least one playlist.
                // Categories, by contrast, are appended directly with no wrapper element.
                if ((playlists != null) && (playlists.Count > 0))
                {
                    XmlElement pls = e.AppendChild("PlayLists");
                    foreach (string pl in playlists)
                        pls.AppendChild("PlayList").InnerText = pl;
                }
                // Passes the caller's options on to the progress dump with ",!presource" appended.
                if (Progress != null)
                    Progress.DbDumpChild(e, options + ",!presource");
                base.DbDumpSelf(e, options);
            }
            catch (Exception exc)
            {
                e.AppendChild("Exception").InnerText = exc.Message;
            }
        }
    }

    /// <summary>
    /// Class TestProvider
    /// </summary>
    public class TestProvider : Dazzle.ResourceProvider.ProviderBase
    {
        string id;

        public override IProviderFactory Factory
        {
            get { return TestProviderFactory.Static; }
        }

        /// <summary>
        /// Keyed by each resource's RID, as Test.AddResource inserts it.
        /// </summary>
        public IDictionary<string, TestResource> ServerResources =
            new Dictionary<string, TestResource> ();

        /// <summary>
        /// FriendlyName comes from the key's "name" value. A missing value gives null, and a value
        /// that is not a string makes the cast throw InvalidCastException.
        /// </summary>
        public TestProvider(IGlobalState global, string id, RegistryKey key)
            : base(global, key)
        {
            this.id = id;
            FriendlyName = (string)key.GetValue("name");
        }

        /// <summary>
        /// Returns fresh copies made through the copy constructor, so callers never receive the
        /// objects held in ServerResources.
        /// </summary>
        protected override IList<IResource> GetResources()
        {
            List<IResource> l = new List<IResource>();
            foreach (TestResource r in ServerResources.Values)
                l.Add(new TestResource(r));
            return l;
        }

        #region Provider settings

        /// <summary>
        /// ID - the actual key name under Clients\Dazzle2\Providers, which is
        /// the store id as converted from store name
        /// </summary>
        public override string ID { get{ return id; } }

        /// <summary>
        /// FriendlyName - name that would be shown to user in the UI
        /// </summary>
        public override string FriendlyName { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public override string Description { get; set; }

        /// <summary>
        /// ConfigURL - fixed test URL
        /// </summary>
        public override string ConfigURL { get { return "uri:test"; } set { } }

        // value on HKCU
        //
        private bool _enabledByAdmin = true;
        public override bool EnabledByAdmin
        {
            get { return _enabledByAdmin; }
            set
            {
                // Enabled is captured before the change so the code can tell afterwards whether
                // the combined state actually flipped.
                bool was = Enabled;
                if (value != _enabledByAdmin)
                {
                    _enabledByAdmin = value;
                    try
                    {
                        // If the HKCU subkey is missing, the setter returns at once: the field
                        // already holds the new value, but no "Enabled" notification is raised.
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyUnderCU, true))
                        {
                            if (key == null)
                                return;
                            // bool.ToString stores the text "True" or "False".
                            key.SetValue("enabledByAdmin",_enabledByAdmin.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        // A registry failure is only logged. The in-memory value still changes,
                        // and notification still follows.
                        Tracer.Misc.Error(e,"failed to write enabled by admin status to registry");
                    }
                    if (was != Enabled)
                        NotifyPropertyChanged("Enabled");
                }
            }
        }

        // value on HKCU
        //
        bool? _enabledUserOverride = true;

        public override bool? EnabledUserOverride
        {
            get { return _enabledUserOverride; }
            set
            {
                // Follows the same pattern as EnabledByAdmin: capture Enabled, persist under HKCU,
                // and notify only if Enabled changed.
                bool was = Enabled;
                if (value != _enabledUserOverride)
                {
                    _enabledUserOverride = value;
                    try
                    {
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyUnderCU, true))
                        {
                            if (key == null)
                                return;
                            key.SetValue("enabledUserOverride", _enabledUserOverride.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.Misc.Error(e,"failed to write enabled by user status to registry");
                    }
                    if (was != Enabled)
                        NotifyPropertyChanged("Enabled");
                }
            }
        }

        public override bool  ConfiguredByAdministator { get { return false; } }

        public override bool GotCredentials
        {
            get { return true; }
        }

        public override bool Available
        {
            get { return true; }
        }


        #endregion

        //--------------------------------------------------
        public override CredChangeStatus GetCredentials(CredentialsFailure credentialsProblem, System.Windows.Threading.Dispatcher dispatcher)
        {
            // Always reports that credentials are available and does no real credential work.
            return CredChangeStatus.Yes;
        }

        public override void FlushCredentials(bool keepUsername)
        {
        }

    }

    /// <summary>
    /// Class TestProviderFactory
    /// </summary>
    public class TestProviderFactory : IProviderFactory
    {
        /// <summary>
        /// This single shared instance is the only one, because the constructor is private.
        /// </summary>
        public static TestProviderFactory Static = new TestProviderFactory();
        public const string PROVIDER_TYPE = "TEST";

        private TestProviderFactory()
        {
        }

        //---------------------------------------------------------------
        public IProvider Load(IGlobalState mstate, Microsoft.Win32.RegistryKey key)
        {
            // Accepts the key only when "type" is exactly the string "TEST". Any other key gets
            // null.
            object val = key.GetValue("type", null);
            if (val != null && (val is string) && (string) val == PROVIDER_TYPE)
            {
                string name = key.Name;
                // The provider ID is the last segment of the key path, so "...\Providers\store1"
                // gives "store1". A name with no backslash gives -1 here, and Substring(0) keeps
                // the whole name.
                int i = name.LastIndexOf('\\');
                name = name.Substring(i+1);
                Test.global = mstate;
                TestProvider p = new TestProvider(mstate,name,key);
                Test.AddProvider(p);
                return p;
            }
            return null;
        } //Load

        //---------------------------------------------------------------
        public IProvider Create(IGlobalState state, RegistryKey parentKey, string name, string configURL, bool fromMerchandisingServer)
        {
            // Only the exact URL "test:" is accepted. Writing "type" and "name" into the new
            // subkey lets a later Load recognize the key and restore the friendly name. The key is
            // disposed when Create returns.
            if (!ValidateURLFormat(configURL))
                return null;

            Test.global = state;
            string id = Utils.StoreIdFromStoreName(name);
            using (RegistryKey key = parentKey.CreateSubKey(id))
            {
                key.SetValue("type", PROVIDER_TYPE);
                key.SetValue("name", name);

                TestProvider p = new TestProvider(state, id, key);
                Test.AddProvider(p);
                return p;
            }
        } //Create

        //---------------------------------------

        public bool ValidateURLFormat(string configURL)
        {
            // Uses an exact, case-sensitive comparison, so "Test:" or "test: " fails.
            return (configURL == "test:");
        }

        public ValidateURLStatus ValidateURLEnteredByUser(string configURL)
        {
            if (!ValidateURLFormat(configURL))
                return ValidateURLStatus.Bad_Invalid_Format;
            return ValidateURLStatus.OK;
        }

        public string ConvertURL(string configURL)
        {
            // A valid URL is returned unchanged, because there is nothing to convert.
            if (!ValidateURLFormat(configURL))
                return null;
            else
                return configURL;
        }

    }

    /// <summary>
    /// Test
    /// </summary>
    public static class Test
    {
        /// <summary>
        /// Stays null until a provider is chosen. GetResource, AddResource and the delete command
        /// all throw NullReferenceException before that.
        /// </summary>
        public static TestProvider CurrentProvider;

        private static IDictionary<string, TestProvider> _Providers;

        public static IDictionary<string, TestProvider> Providers
        {
            get
            {
                // The dictionary is created lazily on first access.
                if (_Providers == null)
                    _Providers = new Dictionary<string, TestProvider>();
                return _Providers;
            }
        }

        public static IGlobalState global;

        public static void Init(IGlobalState global)
        {
            Test.global = global;
        }

        public static void SetProvider( string id )
        {
            // Throws KeyNotFoundException when no provider is registered under that id.
            CurrentProvider = Providers[id];
        }

        public static TestResource GetResource( string id )
        {
            // A full RID switches CurrentProvider as a side effect. "store1@@app" selects
            // "store1", then the key "store1@@app" is rebuilt from the current provider's ID. A
            // missing resource yields null.
            if (id.IndexOf("@@") != -1 )
            {
                SetProvider(ResourceUtils.ProviderIdFromRID(id));
                id = ResourceUtils.IdWithinProviderFromRID(id);
            }
                
            TestResource r;
            CurrentProvider.ServerResources.TryGetValue( CurrentProvider.ID + "@@" + id, out r );
            return r;
        }

        public static void AddResource( string id )
        {
            // Resolves the provider the same way GetResource does. Dictionary.Add throws
            // ArgumentException if the RID already exists.
            if (id.IndexOf("@@") != -1)
            {
                SetProvider(ResourceUtils.ProviderIdFromRID(id));
                id = ResourceUtils.IdWithinProviderFromRID(id);
            }
            TestResource r = new TestResource(CurrentProvider, id);
            CurrentProvider.ServerResources.Add(r.RID, r);
        }

        public static void ProcessTestCommand( IList<string> args )
        {
            try
            {
                // args[0] is the command and args[1] an id: a provider id for chooseprovider,
                // otherwise a resource id or RID. args[2] holds the new value. A list too short
                // for a command throws ArgumentOutOfRangeException, which the catch below logs.
                string cmd = args[0];
                string id = args[1];
                if (cmd == "chooseprovider" )
                {
                    SetProvider( id );
                    return;
                }

                if (cmd == "addresource" )
                {
                    AddResource(id);
                    return;
                }

                // The resource is looked up before the command is checked, so even an unknown
                // command goes through this lookup first. An unknown id gives null, and the
                // resulting NullReferenceException is caught and logged.
                TestResource r = GetResource(id);

                if (cmd == "rename")
                    r.FriendlyName = args[2];
                else if (cmd == "description")
                    r.Description = args[2];
                else if (cmd == "featured")
                {
                    // Any value other than "yes" or "no" leaves Recommended unchanged.
                    if ( args[2] == "yes" )
                        r.Recommended = RecommendedMode.RECOMMENDED_NOTICE;
                    else if ( args[2] == "no" )
                        r.Recommended = RecommendedMode.NOT_RECOMMENDED;
                }
                else if (cmd == "delete")
                    CurrentProvider.ServerResources.Remove(r.RID);
                else if (cmd == "setcategory")
                {
                    // The resource ends up with exactly one category, the one given in args[2].
                    r.PublishedCategories.Clear();
                    r.PublishedCategories.Add(args[2]);
                }
                else
                    Tracer.Misc.Error("Unknown test command {0}", cmd);
            }
            catch (Exception exc)
            {
                Tracer.Misc.Error(exc, "Error processing test command");
            }
        }

        internal static void AddProvider(TestProvider p)
        {
            // Uses the indexer rather than Add, so registering the same ID again replaces the
            // earlier provider instead of throwing.
            Providers[p.ID] = p;
        }
    }

}
