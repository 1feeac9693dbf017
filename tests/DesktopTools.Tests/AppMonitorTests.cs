/*
 * Exercises the controller through its static state. Each test starts by deleting the settings
 * key, reloading configuration, pointing the controller at a fresh temporary folder of file
 * shortcuts, registering the test store factory, and clearing stores, resources and playlist
 * folders. Dispose unsubscribes whatever is still subscribed, then removes the key and the folder.
 * That state is shared, so the class belongs to a named collection, and xUnit never runs it
 * alongside other tests in that collection. A resource ID joins the store's ID, two at signs and
 * the resource's own id. The last test serves a small web store from an HttpListener on a random
 * local port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Dazzle.AppMonitor;
using Dazzle.AppMonitor.Control;
using Dazzle.Install;
using Dazzle.Model;
using Dazzle.PNAgent;
using Dazzle.ResourceProvider;
using DummyProvider;
using Microsoft.Win32;
using Xunit;

namespace DesktopTools.Tests
{
    /// <summary>
    /// The app monitor (035): its controller's subscriptions and playlist folders, its command
    /// line, and the web store (Dazzle.PNAgent). The controller keeps its settings under
    /// HKCU\Software\Obrotro\Dazzle, which each test starts and ends without.
    /// </summary>
    [Collection("Dazzle")]
    public class AppMonitorTests : IDisposable
    {
        private const string SettingsKey = @"Software\Obrotro\Dazzle";

        /// <summary>
        /// Shortcuts as small files under a temp folder, holding their target.
        /// </summary>
        private sealed class FolderShortcuts : IShortcutProvider
        {
            public FolderShortcuts(string root) { Root = root; }
            public string Root { get; private set; }
            /// <summary>
            /// Maps a backslash link path, such as Apps\FriendlyName-ed.lnk, to a file under Root
            /// using the platform's separator.
            /// </summary>
            private string File(string link) { return Path.Combine(Root, link.Replace('\\', Path.DirectorySeparatorChar)); }
            /// <summary>
            /// Only the target is stored; the arguments and description are dropped. The parent
            /// folder is created first, so a link can be written into a new playlist folder.
            /// </summary>
            public void Create(string linkPath, string target, string arguments, string description)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(File(linkPath)));
                System.IO.File.WriteAllText(File(linkPath), target);
            }
            /// <summary>
            /// A missing link gives null instead of throwing.
            /// </summary>
            public string GetTarget(string linkPath) { return System.IO.File.Exists(File(linkPath)) ? System.IO.File.ReadAllText(File(linkPath)) : null; }
            public void Delete(string linkPath) { System.IO.File.Delete(File(linkPath)); }
            /// <summary>
            /// Returns full file paths of every .lnk file under Root, including nested folders.
            /// </summary>
            public IEnumerable<string> FindAll() { return Directory.GetFiles(Root, "*.lnk", SearchOption.AllDirectories); }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own shortcut tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "AppMonitorTests" + Guid.NewGuid().ToString("N"));
        private readonly FolderShortcuts shortcuts;

        public AppMonitorTests()
        {
            // false means no error is raised when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            // Reloads configuration after the key is gone, so no settings from an earlier test
            // remain.
            Dazzle.Config.ReInit();
            Directory.CreateDirectory(root);
            shortcuts = new FolderShortcuts(root);
            Controller.Shortcuts = shortcuts;
            ResourceUtils.RegisterProviderFactory(TestProviderFactory.Static);
            Controller.State.Providers.Clear();
            Controller.State.Resources.Clear();
            Controller.State.PlayListsDirectories.Clear();
        }

        public void Dispose()
        {
            // ToList takes a copy first, because unsubscribing a local resource removes it from
            // the list being walked.
            foreach (IResource r in Controller.State.Resources.Where(r => r.State.IsSubscribed()).ToList())
                Controller.Unsubscribe(r);
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            Dazzle.Config.ReInit();
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Adds a store with the test: scheme. It then drives the test provider by commands: choose
        /// that store, add a resource with the given id, refresh, and look the resource up as the
        /// store ID, "@@" and the id.
        /// </summary>
        private static IResource AddTestResource(string storeName, string id)
        {
            IProvider store = Controller.AddNewProvider(storeName, "test:", null, true, false, "");
            Test.ProcessTestCommand(new[] { "chooseprovider", store.ID });
            Test.ProcessTestCommand(new[] { "addresource", id });
            store.RefreshResources();
            return Controller.State.GetResourceById(store.ID + "@@" + id);
        }

        private static string[] InstalledLinks(IResource r)
        {
            // Finds the installed record whose id equals the resource's RID; when there is none,
            // there are no links.
            InstalledApp app = Installer.InstalledApps.FirstOrDefault(a => a.ObrotroId == r.RID);
            return app == null ? new string[0] : app.Shortcuts.ToArray();
        }

        [Fact]
        public void SubscriptionLivesAsShortcutsThatFollowThePlaylistFolders()
        {
            Controller.State.DefaultPlayListDirectory = "Apps";
            IResource r = AddTestResource("Shop", "ed");

            // Subscribing installs one shortcut, FriendlyName- followed by the id, in the default
            // folder, and adds that folder to the list.
            Controller.Subscribe(r, null, null);
            Assert.Equal(SubscriptionState.Subscribed, r.State);
            Assert.Equal(new[] { @"Apps\FriendlyName-ed.lnk" }, r.Playlists);
            Assert.Equal(new[] { @"Apps\FriendlyName-ed.lnk" }, InstalledLinks(r));
            Assert.Contains("Apps", Controller.State.PlayListsDirectories);

            // The store renames it: the user is offered the update, which makes the shortcut again.
            Test.ProcessTestCommand(new[] { "rename", "ed", "Editor" });
            // The refresh turns the store's changed name into an available update.
            r.Provider.RefreshResources();
            Assert.Same(r, Assert.Single(Controller.State.GetResourcesWithUpdatesAvailable()));
            // Marking queues a download and ResumeDownloads runs it; afterwards the shortcut path
            // is the same and nothing is pending.
            Controller.MarkForUpdate(r);
            Assert.True(Controller.State.HasDownloads);
            Controller.ResumeDownloads();
            Assert.Equal(SubscriptionState.Subscribed, r.State);
            Assert.False(Controller.State.HasDownloads);
            Assert.Equal(new[] { @"Apps\FriendlyName-ed.lnk" }, InstalledLinks(r));

            // A renamed folder takes its shortcuts along, and stays the default.
            Controller.CreatePlayListDirectory("Tools");
            // Moves the shortcut from Apps into Tools before Tools is renamed.
            Controller.MovePlayList(r, @"Apps\FriendlyName-ed.lnk", @"Tools\FriendlyName-ed.lnk");
            File.WriteAllText(Path.Combine(root, "Tools", ".directory"), ""); // hidden, as desktop.ini is on Windows
            // Tools holds the shortcut and a hidden file; the rename carries the shortcut to Games
            // and still removes Tools.
            Assert.Equal(RenameResultCode.Success, Controller.RenamePlaylistDirectory("Tools", "Games").Value);
            Assert.Equal(new[] { @"Games\FriendlyName-ed.lnk" }, r.Playlists);
            Assert.Equal(new[] { @"Games\FriendlyName-ed.lnk" }, InstalledLinks(r));
            Assert.False(File.Exists(Path.Combine(root, "Apps", "FriendlyName-ed.lnk")));
            Assert.True(File.Exists(Path.Combine(root, "Games", "FriendlyName-ed.lnk")));
            Assert.False(Directory.Exists(Path.Combine(root, "Tools")));
            // Apps stays listed even though it is now empty.
            Assert.Equal(new[] { "Apps", "Games" }, Controller.GetPlaylistDirectories().OrderBy(d => d));

            // Unsubscribing keeps the resource, now Deleted, but removes its install record and
            // its shortcut file.
            Controller.Unsubscribe(r);
            Assert.Equal(SubscriptionState.Deleted, r.State);
            Assert.Empty(InstalledLinks(r));
            Assert.False(File.Exists(Path.Combine(root, "Games", "FriendlyName-ed.lnk")));
        }

        [Fact]
        public void InstalledAppsAreReadBackAndOnesOfAGoneStoreAskToBeRemoved()
        {
            IResource r = AddTestResource("Shop", "x");
            // Installs straight through Installer without calling Subscribe, so RefreshLocalState
            // has to rebuild both resources from what is installed.
            Installer.Install(r.GetInstallTemplate(), "x.lnk", shortcuts);
            // closed is a store ID that was never added, so this install belongs to no known
            // store.
            InstallerJob gone = new InstallerJob { LauncherProgram = "p", CtxId = "closed@@y", ProgramName = "Old" };
            Installer.Install(gone, @"Old\y.lnk", shortcuts);

            // Rebuilds state from the installed records: the known store's resource becomes
            // Subscribed, the other one is kept as a LocalResource, and its folder, Old, is
            // listed.
            Controller.RefreshLocalState();

            Assert.Equal(SubscriptionState.Subscribed, r.State);
            Assert.Equal(new[] { "x.lnk" }, r.Playlists);
            IResource local = Controller.State.GetResourceById("closed@@y");
            Assert.IsType<LocalResource>(local);
            Assert.Same(local, Assert.Single(Controller.State.GetResourcesSubscribedButRemovedFromProvider()));
            Assert.Contains("Old", Controller.State.PlayListsDirectories);

            // Removing it takes it off the list too; a store's own resource stays, as Deleted.
            Controller.Unsubscribe(local);
            Assert.Null(Controller.State.GetResourceById("closed@@y"));
            Controller.Unsubscribe(r);
            Assert.Same(r, Controller.State.GetResourceById(r.RID));
        }

        [Fact]
        public void PlaylistFolderNamesFollowWindowsRules()
        {
            Controller.CreatePlayListDirectory("Apps");
            // With no name given, the first free default is New Folder, and the next is New Folder
            // (2).
            string newFolder = Controller.CreatePlayListDirectory();
            Assert.Equal("New Folder", newFolder);
            Assert.Equal("New Folder (2)", Controller.CreatePlayListDirectory());

            // A failed rename keeps the folder. Parameter carries the detail: the offending
            // character, or the length limit of 64.
            Func<string, RenameResult> rename = name => Controller.RenamePlaylistDirectory(newFolder, name);
            Assert.Equal(RenameResultCode.Error_NullOrEmpty, rename("").Value);
            Assert.Equal(RenameResultCode.Error_DotsAndSpaces, rename(". .").Value);
            Assert.Equal(":", rename("a:b").Parameter);
            Assert.Equal(RenameResultCode.Error_InvalidCharacter, rename("a:b").Value);
            // A reserved device name is refused even when it has an extension.
            Assert.Equal(RenameResultCode.Error_Reserved, rename("com1.txt").Value);
            Assert.Equal("64", rename(new string('a', 65)).Parameter);
            // apps clashes with Apps, so folder names are compared without regard to case.
            Assert.Equal(RenameResultCode.Error_Duplicate, rename("apps").Value);
            Assert.Equal(RenameResultCode.Error_MissingSource, Controller.RenamePlaylistDirectory("Nowhere", "B").Value);
            Assert.Contains(newFolder, Controller.State.PlayListsDirectories);
        }

        [Fact]
        public void CommandLineAddsStoresAndStopsAtUnknownOptions()
        {
            bool showAppPicker, exit;
            // Adds a store named Shop with URL test: and sets both out flags; the call returns
            // true.
            Assert.True(Program.ProcessCommandLine(new[] { "-cprovider", "Shop", "test:", "-showAppPicker", "-exit" }, out showAppPicker, true, out exit));
            Assert.True(showAppPicker);
            Assert.True(exit);
            Assert.Equal("Shop", Assert.Single(Controller.State.Providers).FriendlyName);

            // Deleting by name also ignores case.
            Assert.True(Program.ProcessCommandLine(new[] { "-deleteproviderbyname", "SHOP" }, out showAppPicker, true, out exit));
            Assert.Empty(Controller.State.Providers);
            // An unknown option makes the call return false, and it stops before -exit, which
            // stays false.
            Assert.False(Program.ProcessCommandLine(new[] { "-bogus", "-exit" }, out showAppPicker, true, out exit));
            Assert.False(exit);
        }

        [Fact]
        public void InstallTimeStoreTemplateIsAppliedOncePerConfigId()
        {
            // CreateSubKey opens the key when it already exists, so every call reopens the same
            // Sites key.
            Func<RegistryKey> sites = () => Registry.CurrentUser.CreateSubKey(SettingsKey + @"\Sites");
            using (RegistryKey key = sites())
            {
                key.SetValue("ConfigId", "1");
                // One store template. Applying it creates a subkey named by its first field.
                key.SetValue("Store1", "Main;test:;Off;Preset");
            }
            // Applies the template for ConfigId 1 and records it, so the second call below, with
            // the same ConfigId, brings nothing back.
            RegistryProviderConfig.CopyRegistryKeysIfRequired();
            using (RegistryKey key = sites())
            {
                Assert.Contains("Main", key.GetSubKeyNames(), StringComparer.OrdinalIgnoreCase);
                key.DeleteSubKeyTree("Main");
            }

            // The same template is not applied again; a new ConfigId is.
            RegistryProviderConfig.CopyRegistryKeysIfRequired();
            using (RegistryKey key = sites())
            {
                Assert.Empty(key.GetSubKeyNames());
                key.SetValue("ConfigId", "2");
            }
            // ConfigId 2 differs from the recorded one, so the template is applied again and
            // LastAppliedTemplate becomes 2.
            RegistryProviderConfig.CopyRegistryKeysIfRequired();
            using (RegistryKey key = sites())
            {
                Assert.Single(key.GetSubKeyNames());
                Assert.Equal("2", key.GetValue("LastAppliedTemplate"));
            }
        }

        [Fact]
        public void WebStoreListsItsApplicationsAndFetchesTheirLaunchFiles()
        {
            // Next's upper bound is exclusive, so the port is in 20000 to 39999; HttpListener
            // prefixes must end with a slash.
            int port = new Random().Next(20000, 40000);
            string prefix = "http://localhost:" + port + "/store/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                // A background thread answers each request. Paths ending in config.xml get the
                // application list, and anything else gets a launch file that echoes the request's
                // query string. GetContext throws once the listener stops, which ends the loop.
                new Thread(() =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext c;
                        try { c = server.GetContext(); } catch (Exception) { return; }
                        string body = c.Request.Url.AbsolutePath.EndsWith("config.xml")
                            ? "<Applications><Application id='ed' name='Editor' description='Edits' categories='Office;Tools' recommended='true' launch='launch?app=ed'/></Applications>"
                            : "[App]\nquery=" + c.Request.Url.Query;
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                // An ftp URL gives no store.
                Assert.Null(PNAProviderFactory.Static.Create(Controller.State, null, "Web", "ftp://x", false));
                IProvider store;
                using (RegistryKey sites = Registry.CurrentUser.CreateSubKey(SettingsKey + @"\Sites"))
                    store = PNAProviderFactory.Static.Create(Controller.State, sites, "Web", prefix + "config.xml", false);
                Controller.State.Providers.Add(store);

                // An installed application known only locally gives its place to the listed one.
                Installer.Install(new InstallerJob { LauncherProgram = "p", CtxId = store.ID + "@@ed", ProgramName = "Editor" }, "Editor.lnk", shortcuts);
                Controller.RefreshLocalState();
                store.RefreshResources();

                PNAResource ed = Assert.IsType<PNAResource>(Assert.Single(Controller.State.Resources));
                Assert.Equal("Editor", ed.FriendlyName);
                // Categories come from the semicolon-separated attribute, and the store's own
                // categories match them.
                Assert.Equal(new[] { "Office", "Tools" }, ed.PublishedCategories);
                Assert.Equal(RecommendedMode.Yes, ed.Recommended);
                Assert.Equal(SubscriptionState.Subscribed, ed.State);
                Assert.Equal(new[] { "Editor.lnk" }, ed.Playlists);
                Assert.Equal(new[] { "Office", "Tools" }, store.Categories);

                // The launch URL's query gets cmdline with the argument percent-encoded, so the
                // space becomes %20. The server writes that query back, so the file shows exactly
                // what was requested.
                string file = ed.GetLaunchFile("a b");
                Assert.Equal("[App]\nquery=?app=ed&cmdline=a%20b", File.ReadAllText(file));
                File.Delete(file);
                server.Stop();
            }
        }
    }
}
