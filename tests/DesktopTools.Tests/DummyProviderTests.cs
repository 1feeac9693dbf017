using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dazzle.Model;
using Dazzle.ResourceProvider;
using DummyProvider;
using Microsoft.Win32;
using Xunit;

namespace DesktopTools.Tests
{
    /// <summary>
    /// The test store (088) through the provider registry and refresh of Dazzle.ResourceProvider.
    /// </summary>
    [Collection("Dazzle")]
    public class DummyProviderTests : IDisposable
    {
        private sealed class State : IGlobalState
        {
            public ObservableCollection<IProvider> Providers { get; } = new ObservableCollection<IProvider>();
            public ObservableCollection<IResource> Resources { get; } = new ObservableCollection<IResource>();
            public ObservableCollection<string> PlayListsDirectories { get; } = new ObservableCollection<string>();
            public string DefaultPlayListDirectory { get { return ""; } }
            public bool DownloadPaused { get { return false; } }
            public bool HasDownloads { get { return false; } }
            public bool IsRefreshInProgress { get { return false; } }
            public bool SecondaryDialogOpen { get { return false; } }
            public UIState CurrentUiState { get { return UIState.Background; } }
            public System.Windows.Threading.Dispatcher Dispatcher { get { return null; } }
            public IProgressInfo GlobalProgress { get { return NullProgressInfo.Singleton; } }
            public IStatusMessage StatusMessage { get { return null; } }
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public IProvider GetProviderById(string pid) { return null; }
            public IList<IResource> GetResourcesSubscribedButRemovedFromProvider() { return new List<IResource>(); }
            public IList<IResource> GetResourcesWithUpdatesAvailable() { return new List<IResource>(); }
        }

        private readonly string sitesPath = @"Software\DesktopToolsTests\Sites" + Guid.NewGuid().ToString("N");
        private readonly RegistryKey sites;

        public DummyProviderTests()
        {
            ResourceUtils.RegisterProviderFactory(TestProviderFactory.Static);
            sites = Registry.CurrentUser.CreateSubKey(sitesPath);
        }

        public void Dispose()
        {
            sites.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(sitesPath, false);
        }

        [Fact]
        public void StoreIsCreatedForTestUrlOnlyAndLoadedBackFromItsKey()
        {
            Assert.Null(ResourceUtils.CreateProvider(null, sites, "Other", "http://store", false));
            Assert.Equal(ValidateURLStatus.Bad_Invalid_Format, ResourceUtils.ValidateURLForProvider("test"));

            IProvider created = ResourceUtils.CreateProvider(null, sites, "My Store", "test:", false);
            using (RegistryKey other = sites.CreateSubKey("pna"))
                other.SetValue("type", "PNA");

            State state = new State();
            ResourceUtils.LoadProviders(state, sites);

            IProvider loaded = Assert.Single(state.Providers);
            // Mono's registry gives key names in lower case, so the id read back from the key name may differ in case.
            Assert.Equal(created.ID, loaded.ID, ignoreCase: true);
            Assert.Equal("My Store", loaded.FriendlyName);
        }

        [Fact]
        public void TestCommandsReachTheUserThroughRefresh()
        {
            State state = new State();
            TestProvider provider = (TestProvider)TestProviderFactory.Static.Create(state, sites, "s1", "test:", false);
            state.Providers.Add(provider);

            Test.ProcessTestCommand(new[] { "addresource", provider.ID + "@@a" });
            Test.ProcessTestCommand(new[] { "addresource", "b" });
            Test.ProcessTestCommand(new[] { "rename", "a", "Alpha" });
            Test.ProcessTestCommand(new[] { "setcategory", "a", "Office" });
            provider.RefreshResources();

            Assert.Equal(2, state.Resources.Count);
            IResource a = state.Resources[0];
            Assert.Equal("Alpha", a.FriendlyName);
            Assert.Equal(new[] { "Office" }, a.PublishedCategories);

            // A later server change merges into the resource the user already holds.
            a.State = SubscriptionState.Subscribed;
            Test.ProcessTestCommand(new[] { "featured", "a", "yes" });
            Test.ProcessTestCommand(new[] { "delete", "b" });
            provider.RefreshResources();

            Assert.Same(a, Assert.Single(state.Resources));
            Assert.Equal(RecommendedMode.RECOMMENDED_NOTICE, a.Recommended);
            Assert.False(a.CanSubscribe);

            // A subscribed resource the store drops stays, marked as removed from the store.
            Test.ProcessTestCommand(new[] { "delete", "a" });
            provider.RefreshResources();
            Assert.Equal(SubscriptionState.ProviderRemovedResource, Assert.Single(state.Resources).State);
        }

        [Fact]
        public void InstallTemplateLaunchesTheResourceThroughTheAppPicker()
        {
            TestProvider provider = (TestProvider)TestProviderFactory.Static.Create(new State(), sites, "s2", "test:", false);
            InstallerJob job = new TestResource(provider, "x").GetInstallTemplate();

            Assert.Equal(new[] { "-launch", "-s", "s2", "-ica", "s2@@x", "-cmdline" }, job.LauncherProgramArgs);
            Assert.Equal("s2@@x", job.CtxId);
            Assert.Equal("FriendlyName-x", job.ProgramName);
        }

        [Fact]
        public void UserOverrideDecidesEnabledOverTheAdministrator()
        {
            IProvider provider = TestProviderFactory.Static.Create(new State(), sites, "s3", "test:", false);
            provider.EnabledUserOverride = null;
            provider.EnabledByAdmin = false;
            Assert.False(provider.Enabled);
            provider.EnabledUserOverride = true;
            Assert.True(provider.Enabled);
            using (RegistryKey key = sites.OpenSubKey("s3"))
                Assert.Equal("True", key.GetValue("enabledUserOverride"));
        }
    }
}
