/*
 * Discovers the farm of this machine once and tests My Views, search and session log-off against
 * it. DiscoveredFarm builds the farm lazily on the first read of Farm. It writes two server files
 * into a fresh temp folder, names this computer to the discovery page and runs a global discovery.
 * It then keeps the one node two levels below the root that has a server-folder child. The tests
 * run snap-in tasks by their localised names and answer each dialog with a timer that finds the
 * form by Name and fills its controls. Session log-off, which finishes later, is awaited by
 * listing the server's sessions again.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>
    /// The console as MMC starts it, with the farm of this machine discovered once, as the wizard's Finish does; two
    /// more servers of the farm have their files, each in its zone and with the users logged on to it.
    /// </summary>
    public sealed class DiscoveredFarm : IDisposable
    {
        public readonly StartedConsole Console = new StartedConsole();
        /// <summary>
        /// Null until Farm is first read; Dispose closes the farms only if it was set.
        /// </summary>
        private ViewTreeNode m_farm;

        public ViewTreeNode Farm
        {
            get
            {
                if (m_farm == null)
                {
                    // The files reach discovery through METAFRAME_SERVERS, which is set just
                    // before the discovery and cleared just after it.
                    string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
                    Directory.CreateDirectory(servers);
                    // north38 has a product and two sessions in zone North, and south38 has no
                    // product and one session in zone South; the zone, search and session tests
                    // depend on these values.
                    File.WriteAllText(Path.Combine(servers, "north38.xml"), "<Server Zone='North'><Product ProductName='Obrotro Presentation Server' Version='4.5'/><Session UserName='alice' AppName='Notepad' ClientName='PC01'/>"
                        + "<Session UserName='bob' AppName='Calculator' ClientName='PC02'/></Server>");
                    File.WriteAllText(Path.Combine(servers, "south38.xml"), "<Server Zone='South'><Session UserName='carol' AppName='Notepad' ClientName='PC03'/></Server>");
                    Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
                    // Replaces the discovery page's server list with this computer's name alone.
                    Console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().ConfigurationPages.OfType<Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage>().Single().ServerNames = new ArrayList { SystemInformation.ComputerName };
                    CmiFramework framework = Console.Snapin.Framework;
                    using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
                    {
                        // Discovery starts when the dialog is activated, so activation is raised
                        // by reflection once the dialog is shown.
                        dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                        dialog.ShowDialog();
                    }
                    Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
                    // Single throws unless exactly one grandchild of the tree root has a child
                    // holding a server-folder object.
                    m_farm = framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                        .Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any()));
                }
                return m_farm;
            }
        }

        /// <summary>Gives the server's node an edition (Platinum), as Set edition does: its tasks, but Set edition, need one.</summary>
        public static ViewTreeNode WithEdition(ViewTreeNode server)
        {
            // Assumes the node's first scope object is a server object; the edition is set on that
            // object without saving, and UpdateTasks rebuilds the node's tasks from it.
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo cmo = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo)server.ScopeCmos[0];
            cmo.Edition = "PLT";
            cmo.UpdateTasks();
            return server;
        }

        public void Dispose()
        {
            // Without a discovery no farm connections were opened, so only the console is
            // disposed.
            if (m_farm != null)
            {
                CloseFarms(Console);
            }
            Console.Dispose();
        }

        /// <summary>MMC's process exit ends the event threads of the extensions' farm connections; here the connections are closed.</summary>
        public static void CloseFarms(StartedConsole console)
        {
            foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm in console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms)
            {
                // The farm's property models read its settings on a pool thread (FarmPropertyModel.Initialize): this read waits
                // on the farm's load lock for one in progress, and then finds them read.
                farm.LoadOfflineUsers(false);
                // Closed only after LoadOfflineUsers has returned.
                farm.CpsConnection.Close();
            }
            // The monitoring extension's private active discovery state is read by reflection and
            // disposed; a missing or null field throws here.
            object monitored = typeof(Obrotro.CMI.DWExtension.DWCmiExtension).GetField("m_activeDiscoveryState", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(console.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
            ((IDisposable)monitored).Dispose();
        }
    }

    /// <summary>The console's own dialogs and the farm's sessions, run from the snap-in's tasks after a discovery.</summary>
    public class MyViewsAndSessionsTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public MyViewsAndSessionsTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>
        /// Names compare ignoring case; Single throws unless exactly one child matches.
        /// </summary>
        private static ViewTreeNode Child(ViewTreeNode node, string name)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => string.Equals(c.LocalisedName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The child that stands for an object of the farm extension's type T.</summary>
        private static ViewTreeNode Child<T>(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<T>().Any());
        }

        /// <summary>Runs the snap-in's task of that name on the node; the dialog it opens is filled and confirmed.</summary>
        private void RunTask(ViewTreeNode node, string task, string dialog, Action<Form> fill)
        {
            // The answering timer is armed before the task runs, so it is already polling when the
            // task's dialog opens; a null dialog means the task opens none.
            if (dialog != null)
            {
                Answer(dialog, fill);
            }
            m_console.Snapin.CreateResultControl(node);
            // The task is picked by localised name from those the snap-in offers for the node;
            // Single throws on none or on two.
            m_console.Snapin.RunTask(node, m_console.Snapin.Tasks(node).Cast<ICmiTask>().Single(t => t.LocalisedName == task));
        }

        /// <summary>
        /// Polls every 100 ms for a visible form with that Name and fills it once. If no such form
        /// ever appears, the timer keeps running.
        /// </summary>
        private static void Answer(string dialog, Action<Form> fill)
        {
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == dialog && f.Visible);
                if (shown != null)
                {
                    answer.Dispose();
                    fill(shown);
                }
            };
            answer.Start();
        }

        private static void Enter(Form dialog, string box, string text)
        {
            // Searches all nested controls and takes the first with that name; indexing throws if
            // there is none.
            dialog.Controls.Find(box, true)[0].Text = text;
        }

        private static void Click(Form dialog, string button)
        {
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
        }

        private static string[] Shown(Control view)
        {
            // Names are sorted, so assertions compare arrays in a fixed order whatever order the
            // explorer lists them in.
            return ((CmoExplorer)view).Items.Cast<CmoExplorerItem>().Select(i => i.Cmo.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void MyViews_AViewIsSavedFromADiscoveredNode_AFolderMadeAndRenamed_AndTheFarmsServersSearched()
        {
            CmiFramework framework = m_console.Snapin.Framework;
            // Saving a view of the server folder adds a node of that name under My Views, whose
            // list is expected to hold both file servers.
            RunTask(Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm), "Save As My View", "SaveAsMyView", delegate(Form dialog) { Enter(dialog, "u_viewName", "Farm servers"); Click(dialog, "u_OK"); });
            string[] saved = Shown(m_console.Snapin.CreateResultControl(Child(framework.CustomViewTree, "Farm servers")));
            Assert.Contains("north38", saved);
            Assert.Contains("south38", saved);

            // New folder opens no dialog; the folder it adds is named New Folder and is expected
            // to become the current node.
            RunTask(framework.CustomViewTree, "New folder", null, null);
            ViewTreeNode folder = Child(framework.CustomViewTree, "New Folder");
            Assert.Same(folder, framework.CurrentNode);
            // After Properties the folder is looked up by its new name, Servers, and its raw
            // description is checked.
            RunTask(folder, "Properties", "MyViewsProperties", delegate(Form dialog) { Enter(dialog, "u_viewName", "Servers"); Enter(dialog, "u_viewDescription", "Kept views"); Click(dialog, "u_OK"); });
            Assert.Equal("Kept views", ((Obrotro.CMI.CmiFramework.CmoTypes.MyViewsObject.Cmo)Child(framework.CustomViewTree, "Servers").ScopeCmos[0]).RawDescription);

            // Searching the discovered tree for 38 matches both server names and makes the search
            // node current.
            RunTask(framework.DiscoveredViewTree, "Search", "SearchDialog", delegate(Form dialog) { Enter(dialog, "u_containingTextBox", "38"); Click(dialog, "u_searchButton"); });
            Assert.Same(framework.SearchNode, framework.CurrentNode);
            Assert.Equal(new[] { "north38", "south38" }, Shown(m_console.Snapin.CreateResultControl(framework.SearchNode)));
        }

        [Fact]
        public void Sessions_OfAServerInItsZone_AreListedAndOneIsLoggedOff()
        {
            // One zone node per Zone attribute in the server files.
            Assert.Equal(new[] { "North", "South" }, Child<Obrotro.CMI.PSE.Cmo.ZoneFolder.ZoneFolderCmo>(m_farm).Children.Cast<ViewTreeNode>().Select(z => z.LocalisedName).OrderBy(n => n));
            // The server is given an edition first, since its tasks other than Set edition need
            // one.
            ViewTreeNode server = DiscoveredFarm.WithEdition(Child(Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm), "north38"));
            // The sessions view task is picked by exact type rather than by name.
            ICmiTask listSessions = m_console.Snapin.Tasks(server).Cast<ICmiTask>().Single(t => t.GetType() == typeof(Obrotro.CMI.PSE.Cmo.Server.View.SessionsViewTask));
            m_console.Snapin.CreateResultControl(server);
            m_console.Snapin.RunTask(server, listSessions);
            // The result control is created again after the task so that it shows the sessions.
            CmoExplorer sessions = (CmoExplorer)m_console.Snapin.CreateResultControl(server);
            Assert.Equal(2, sessions.Items.Count);

            // Log off alice's session from its menu, answering Yes to the confirmation.
            ICmo alice = sessions.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).Single(c => ((Obrotro.CMI.PSE.Cmo.Session.SessionCmo)c).CpsSession.UserName == "alice");
            // Clicks the confirmation box's private Yes button and disposes the timer at the first
            // box it finds.
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (CtxMessageBox box in Application.OpenForms.OfType<CtxMessageBox>().ToList())
                {
                    answer.Dispose();
                    ((Button)typeof(CtxMessageBox).GetField("yesButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick();
                }
            };
            answer.Start();
            ICmiTask logoff = alice.Tasks.Cast<ICmiTask>().Single(t => t is Obrotro.CMI.PSE.Cmo.Session.LogoffTask);
            // Activate gets the explorer as its view, the extension info for the session object
            // and a one-item collection holding it.
            logoff.Activate(sessions, m_console.Snapin.Framework.GetExtensionInfoForCmo(alice), new CollectionOfICmo(new[] { alice }));

            // The log-off runs on a worker thread; the server's sessions are listed again until it is done.
            for (int i = 0; i < 50 && sessions.Items.Count != 1; i++)
            {
                System.Threading.Thread.Sleep(100);
                sessions = (CmoExplorer)m_console.Snapin.CreateResultControl(server);
            }
            Assert.Equal("bob", Assert.Single(sessions.Items.Cast<CmoExplorerItem>().Select(i => ((Obrotro.CMI.PSE.Cmo.Session.SessionCmo)i.Cmo).CpsSession.UserName)));
        }
    }
}
