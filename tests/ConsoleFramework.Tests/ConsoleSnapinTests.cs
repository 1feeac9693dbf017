using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The console as MMC starts it: its snap-in, with every extension snap-in registered for its node type.</summary>
    public sealed class StartedConsole : IDisposable
    {
        public readonly CmiSnapin Snapin;

        public StartedConsole()
        {
            // MMC's registration names the farm extension's assembly "PSE"; it is built as Obrotro.CMI.PSE.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
            {
                return new AssemblyName(args.Name).Name == "PSE" ? typeof(Obrotro.CMI.PSE.Assembly.Extension).Assembly : null;
            };
            Snapin = new CmiSnapin(null);
        }

        public T Extension<T>()
        {
            return Snapin.Framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<T>().Single();
        }

        public void Dispose()
        {
            Snapin.Dispose();
        }
    }

    public class ConsoleSnapinTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public ConsoleSnapinTests(StartedConsole console)
        {
            m_console = console;
        }

        private ViewTreeNode EntryPoint(string name)
        {
            return m_console.Snapin.RootNode.Children.Cast<ViewTreeNode>().Single(n => n.LocalisedName == name);
        }

        [Fact]
        public void TheSnapinStartsEveryRegisteredExtensionAndShowsTheirEntryPoints()
        {
            Assert.Equal(9, m_console.Snapin.Framework.ExtensionList.Count);
            Assert.Equal(new[] { "My Views", "Discovered objects", "Licensing", "Report Center", "CDF" },
                m_console.Snapin.RootNode.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName));
            Assert.IsType<Obrotro.CMI.CmiFramework.Controls.MFAccessSuite.MFAccessSuiteResultPane>(m_console.Snapin.CreateResultControl(m_console.Snapin.RootNode));
        }

        [Fact]
        public void ReportCentre_AViewTaskHandedBackIsShownNotRunAgain()
        {
            ViewTreeNode reports = EntryPoint("Report Center");
            m_console.Snapin.CreateResultControl(reports);
            ICmiTask view = m_console.Snapin.Tasks(reports).Cast<ICmiTask>().First(t => t.TaskType == TaskType.View);
            int shown = 0;
            m_console.Snapin.ViewChanged += delegate { shown++; };

            m_console.Snapin.Framework.ExecuteICmiTask(view);

            Assert.Equal(1, shown);
            Assert.NotNull(m_console.Snapin.CreateResultControl(reports));
        }

        [Fact]
        public void Licensing_ShortcutsComeBackWhenTheSavedConsoleIsLoaded()
        {
            Obrotro.CMI.LicensingExtension.Extension licensing = m_console.Extension<Obrotro.CMI.LicensingExtension.Extension>();
            licensing.LicenseServers.Add(new Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer.Cmo("LS01", "http://LS01/lmc/index.jsp"));
            // Left loaded: some extensions keep their framework in static fields, which the fixture's console still uses.
            CmiSnapin loaded = ConsoleStartTests.Loaded(m_console);
            Obrotro.CMI.LicensingExtension.Extension restored = loaded.Framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<Obrotro.CMI.LicensingExtension.Extension>().Single();
            Assert.Equal("LS01", Assert.Single(restored.LicenseServers.Cast<ICmo>()).Name);
        }

        [Fact]
        public void Discovery_OfTheFarmNamedInTheWizard_FillsTheTreeAndTellsEveryExtension()
        {
            Obrotro.CMI.PSE.Assembly.Extension farms = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>();
            farms.ConfigurationPages.OfType<Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage>().Single().ServerNames = new ArrayList { SystemInformation.ComputerName };
            CmiFramework framework = m_console.Snapin.Framework;

            using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
            {
                // Xvfb has no window manager to activate the dialog, which is when it starts discovering.
                dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                dialog.ShowDialog();
            }

            // The monitoring extension starts its WMI reader of the farm on completion; the farm extension is told after it.
            ViewTreeNode[] farmNodes = framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>()).ToArray();
            ViewTreeNode farmNode = farmNodes.Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.LocalisedName == "Servers"));
            farms.PauseEventProcessing();
            farms.ResumeEventProcessing();

            // The feature extensions discover below the farm's product: the server offers the trace extension's tasks, and the
            // hotfix extension's view of the farm is shown as a view.
            ViewTreeNode server = farmNode.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers").Children.Cast<ViewTreeNode>()
                .Single(c => string.Equals(c.LocalisedName, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase));
            Assert.Contains(m_console.Snapin.Tasks(server).Cast<ICmiTask>(), t => t.GetType().Namespace.StartsWith("Obrotro.CMI.CdfExtension"));
            ICmiTask summary = m_console.Snapin.Tasks(farmNode).Cast<ICmiTask>().Single(t => t is Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task.SummaryView);
            int shown = 0;
            m_console.Snapin.ViewChanged += delegate { shown++; };
            m_console.Snapin.RunTask(farmNode, summary);
            Assert.Equal(1, shown);
            Assert.NotNull(m_console.Snapin.CreateResultControl(farmNode));

            // MMC's process exit ends the event threads of the extensions' farm connections; here the connections are closed.
            foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm in farms.Farms)
            {
                farm.CpsConnection.Close();
            }
            object monitored = typeof(Obrotro.CMI.DWExtension.DWCmiExtension).GetField("m_activeDiscoveryState", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(m_console.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
            ((IDisposable)monitored).Dispose();
        }

        [Fact]
        public void LaunchTool_IsOfferedOnServersOnlyWhereTheOlderConsoleIsInstalled()
        {
            // No registry entry names the older console's ctxload.exe here, so the extension offers no tool.
            ViewTreeFolderNode server = new ViewTreeFolderNode("server1");
            server.ScopeCmo = new TestCmo("server1", "S1", new TestCboType("SERVER"));

            Assert.Null(m_console.Extension<Obrotro.CMI.CMCLaunchExtension.Extension>().LegacyTools);
            Assert.Empty(m_console.Snapin.Tasks(server).Cast<ICmiTask>().OfType<Obrotro.CMI.CMCLaunchExtension.CMC>());
        }
    }

    /// <summary>The console started again from the state that the last one saved, as MMC loads it.</summary>
    public class ConsoleStartTests
    {
        /// <summary>A console loaded from the state that the console saves.</summary>
        internal static CmiSnapin Loaded(StartedConsole console)
        {
            System.IO.MemoryStream saved = new System.IO.MemoryStream();
            console.Snapin.Save(saved);
            saved.Position = 0;
            return new CmiSnapin(saved);
        }

        /// <summary>A type that no extension saves: counts the objects of it that a read makes.</summary>
        [Serializable]
        public sealed class NotAStateType : System.Runtime.Serialization.IDeserializationCallback
        {
            public static int Made;

            public void OnDeserialization(object sender)
            {
                Made++;
            }
        }

        [Fact]
        public void SavedExtensionStatesHoldingAnotherType_AreNotReadIntoObjects()
        {
            Hashtable states = new Hashtable();
            // The hotfix extension is one for the process: the console that reads the states starts after this one ends.
            using (StartedConsole console = new StartedConsole())
            {
                foreach (ICmiExtension extension in new ICmiExtension[] { console.Extension<Obrotro.CMI.WIExt.WIExtension>(), console.Extension<Obrotro.CMI.HotfixExtension.Extension>() })
                {
                    System.IO.MemoryStream state = new System.IO.MemoryStream();
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(state, new NotAStateType());
                    states[extension.Guid] = state.ToArray();
                }
            }
            System.IO.MemoryStream saved = new System.IO.MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(saved, states);
            saved.Position = 0;
            new CmiSnapin(saved).Dispose();
            Assert.Equal(0, NotAStateType.Made);
        }

        [Fact]
        public void AConsoleLoadedFromTheSavedStateOfADiscoveredFarm_ShowsTheFarmsServersWithoutTheWizard()
        {
            using (DiscoveredFarm discovered = new DiscoveredFarm())
            {
                // A session in which discovery was never run: no server was named, so the next start discovers nothing.
                CmiSnapin unconfigured = Loaded(discovered.Console);
                Assert.Empty(unconfigured.Framework.DiscoveredViewTree.Children);
                Assert.False(unconfigured.Framework.DiscoveryTimes.AnyDiscoveryHasRun);

                Assert.NotNull(discovered.Farm);
                // The wizard's Finish keeps the servers named on its page in the extension's state.
                discovered.Console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().SaveDiscoveryConfiguration();
                CmiSnapin loaded = Loaded(discovered.Console);

                ViewTreeNode farm = loaded.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                    .Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.LocalisedName == "Servers"));
                string[] servers = farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers").Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName).ToArray();
                Assert.Equal(new[] { "north38", "south38", SystemInformation.ComputerName.ToLowerInvariant() }.OrderBy(n => n), servers.Select(n => n.ToLowerInvariant()).OrderBy(n => n));
                foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo started in loaded.Framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<Obrotro.CMI.PSE.Assembly.Extension>().Single().Farms)
                {
                    started.LoadOfflineUsers(false);
                    started.CpsConnection.Close();
                }
            }
        }
    }
}
