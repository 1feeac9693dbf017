/*
 * Tests the test store provider from DummyProvider through ResourceUtils: creating it from a URL,
 * loading it back from the registry, turning test commands into resources on refresh, building its
 * install job and deciding whether it is enabled. The constructor registers the factory with
 * ResourceUtils and opens a registry key that only this test instance uses. Dispose deletes that
 * key again. Tests in the "Dazzle" collection are not run in parallel by xUnit, so they cannot
 * disturb each other's registrations or registry keys.
 */
using System;
using Dazzle.AppMonitor;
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
        /// <summary>
        /// A new GUID suffix is made for each test instance, which xUnit creates once per test.
        /// Each test therefore gets an empty Sites key, and no leftover key from an earlier run can
        /// add providers.
        /// </summary>
        private readonly string sitesPath = @"Software\DesktopToolsTests\Sites" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Parent key under which each provider's own subkey is created, named after the provider's
        /// id.
        /// </summary>
        private readonly RegistryKey sites;

        /// <summary>
        /// The factory is registered before any CreateProvider or LoadProviders call, which look up
        /// providers by URL and by stored type.
        /// </summary>
        public DummyProviderTests()
        {
            ResourceUtils.RegisterProviderFactory(TestProviderFactory.Static);
            sites = Registry.CurrentUser.CreateSubKey(sitesPath);
        }

        /// <summary>
        /// Our handle to the key is closed before the tree is deleted.
        /// </summary>
        public void Dispose()
        {
            sites.Dispose();
            // Passing false means no exception is thrown if the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(sitesPath, false);
        }

        [Fact]
        public void StoreIsCreatedForTestUrlOnlyAndLoadedBackFromItsKey()
        {
            // The factory only takes "test:" URLs, so a different URL gives no provider rather
            // than an exception.
            Assert.Null(ResourceUtils.CreateProvider(null, sites, "Other", "http://store", false));
            // "test" without the colon is rejected as a badly formed URL.
            Assert.Equal(ValidateURLStatus.Bad_Invalid_Format, ResourceUtils.ValidateURLForProvider("test"));

            // Creating the provider also writes its subkey under sites, which LoadProviders reads
            // back below.
            IProvider created = ResourceUtils.CreateProvider(null, sites, "My Store", "test:", false);
            // A subkey whose stored type belongs to a different provider. The Single assertion
            // below shows that only the test store is loaded from it.
            using (RegistryKey other = sites.CreateSubKey("pna"))
                other.SetValue("type", "PNA");

            // A fresh MainState starts with no providers, so anything in Providers after loading
            // came from the registry.
            MainState state = new MainState();
            ResourceUtils.LoadProviders(state, sites);

            IProvider loaded = Assert.Single(state.Providers);
            // Mono's registry gives key names in lower case, so the id read back from the key name may differ in case.
            Assert.Equal(created.ID, loaded.ID, ignoreCase: true);
            // The friendly name survives the round trip through the registry unchanged, case
            // included.
            Assert.Equal("My Store", loaded.FriendlyName);
        }

        [Fact]
        public void TestCommandsReachTheUserThroughRefresh()
        {
            MainState state = new MainState();
            // The provider is created directly with the factory and added by hand, without going
            // through the registry load.
            TestProvider provider = (TestProvider)TestProviderFactory.Static.Create(state, sites, "s1", "test:", false);
            state.Providers.Add(provider);

            // A resource id may be given with the provider id and "@@" in front of it. "b" on the
            // next line is given without that prefix, and both end up in this provider's list.
            Test.ProcessTestCommand(new[] { "addresource", provider.ID + "@@a" });
            Test.ProcessTestCommand(new[] { "addresource", "b" });
            // Renames and category changes made before the refresh show up on the first refresh,
            // together with the new resources.
            Test.ProcessTestCommand(new[] { "rename", "a", "Alpha" });
            Test.ProcessTestCommand(new[] { "setcategory", "a", "Office" });
            // Commands only queue changes; state.Resources is filled on refresh.
            provider.RefreshResources();

            Assert.Equal(2, state.Resources.Count);
            // Index 0 is "a", the first resource added.
            IResource a = state.Resources[0];
            Assert.Equal("Alpha", a.FriendlyName);
            Assert.Equal(new[] { "Office" }, a.PublishedCategories);

            // A later server change merges into the resource the user already holds.
            a.State = SubscriptionState.Subscribed;
            // Marking "a" featured turns into a recommendation notice on the resource the user
            // already holds. Because it is subscribed, it can no longer be subscribed to.
            Test.ProcessTestCommand(new[] { "featured", "a", "yes" });
            // "b" was never subscribed, so deleting it from the store removes it from
            // state.Resources on the next refresh.
            Test.ProcessTestCommand(new[] { "delete", "b" });
            provider.RefreshResources();

            // Same, not just equal: the refresh changed the existing object instead of replacing
            // it.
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
            // A template for resource "x" on store "s2" gives the launch arguments, the id "s2@@x"
            // and the name "FriendlyName-x" asserted below.
            TestProvider provider = (TestProvider)TestProviderFactory.Static.Create(new MainState(), sites, "s2", "test:", false);
            InstallerJob job = new TestResource(provider, "x").GetInstallTemplate();

            // The argument list ends with "-cmdline"; the launcher's own command line is added
            // after it.
            Assert.Equal(new[] { "-launch", "-s", "s2", "-ica", "s2@@x", "-cmdline" }, job.LauncherProgramArgs);
            Assert.Equal("s2@@x", job.CtxId);
            Assert.Equal("FriendlyName-x", job.ProgramName);
        }

        [Fact]
        public void UserOverrideDecidesEnabledOverTheAdministrator()
        {
            IProvider provider = TestProviderFactory.Static.Create(new MainState(), sites, "s3", "test:", false);
            // With no user override, the administrator's setting decides.
            provider.EnabledUserOverride = null;
            provider.EnabledByAdmin = false;
            Assert.False(provider.Enabled);
            // A user override of true wins over the administrator's false.
            provider.EnabledUserOverride = true;
            Assert.True(provider.Enabled);
            // The override is written at once to the provider's subkey, named by its id, as the
            // string "True".
            using (RegistryKey key = sites.OpenSubKey("s3"))
                Assert.Equal("True", key.GetValue("enabledUserOverride"));
        }
    }
}
