using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>
    /// The feature extensions' nodes (hotfix, trace) of the farm's objects in the discovered tree, after the farm extension
    /// changed its tree: they stand where the farm's own node stands.
    /// </summary>
    public class JoinedExtensionNodesTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public JoinedExtensionNodesTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>The farm's Servers node in the tree as the framework last built it.</summary>
        private ViewTreeNode Servers()
        {
            ViewTreeNode farm = m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                .Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any()));
            return farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any());
        }

        private static ViewTreeNode Child(ViewTreeNode node, string name)
        {
            return node.Children.Cast<ViewTreeNode>().SingleOrDefault(c => string.Equals(c.LocalisedName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Settle(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Servers > Create folder, as the task pane runs it; the folder of the farm once its event reached the console.</summary>
        private Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo CreateFolder(string name)
        {
            ViewTreeNode servers = Servers();
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "CreateFolderDialog" && f.Visible);
                if (shown != null)
                {
                    answer.Dispose();
                    shown.Controls.Find("folderBox", true)[0].Text = name;
                    ((Button)shown.Controls.Find("okButton", true)[0]).PerformClick();
                }
            };
            answer.Start();
            m_console.Snapin.CreateResultControl(servers);
            m_console.Snapin.RunTask(servers, m_console.Snapin.Tasks(servers).Cast<ICmiTask>().Single(t => t.LocalisedName == "Create folder"));
            Settle(() => Child(Servers(), name) != null);
            return ((IFolderCmo)servers.ScopeCmos[0]).SubFolders.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Single(f => f.FolderName == name);
        }

        /// <summary>A folder made after discovery gets the hotfix extension's object of it, as discovery would have given it.</summary>
        [Fact]
        public void AFolderMadeAfterDiscovery_HasTheHotfixExtensionsObject()
        {
            CreateFolder("East");
            ViewTreeNode east = Child(Servers(), "East");

            Assert.NotNull(east);
            Assert.Contains(east.ScopeCmos.Cast<ICmo>(), c => c is Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.HotfixContainerCmo);
        }

        /// <summary>A server moved into a folder stands there only, its hotfix and trace objects with it.</summary>
        [Fact]
        public void AMovedServer_IsInItsNewFolderOnly_WithItsHotfixAndTraceObjects()
        {
            Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo west = CreateFolder("West");
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = west.Farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>()
                .First(s => string.Equals(s.Name, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase));
            server.Edition = "PLT";
            server.UpdateTasks();

            west.MoveCmosWorker(new[] { server });
            Settle(() => Child(Servers(), server.Name) == null && Child(Child(Servers(), "West"), server.Name) != null);

            Assert.Null(Child(Servers(), server.Name));
            ViewTreeNode moved = Child(Child(Servers(), "West"), server.Name);
            Assert.NotNull(moved);
            Assert.Contains(moved.ScopeCmos.Cast<ICmo>(), c => c is Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.HotfixContainerCmo);
            Assert.Contains(moved.ScopeCmos.Cast<ICmo>(), c => c is Obrotro.CMI.CdfExtension.CmoTypes.Server.ServerCmo);
        }
    }
}
