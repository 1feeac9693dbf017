/*
 * Builds one console with two monitored servers and tests that each server keeps its own system,
 * alert state and monitoring profile. The fixture writes one XML file per server into a fresh temp
 * folder and points METAFRAME_SERVERS at it. It then discovers, sets and saves each server's
 * edition, and discovers again before clearing the variable. Tests find server objects and their
 * tree nodes through Cmos and Node, which always read the tree as the latest Discover left it.
 * Tasks are run with a timer already polling the open forms, so each task's dialog is answered
 * while the task is still running. Dispose closes the farm connections and the monitoring
 * extension's discovery state before the console itself.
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
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Forms.Server;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.PSE.Cmo.Server;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>
    /// The console with two servers of version 4.5 that their files name, each with its own system, both set to Platinum edition
    /// as Set edition does and the farm discovered again: the monitoring extension finds both as resource-manager servers.
    /// </summary>
    public sealed class MonitoredServers : IDisposable
    {
        /// <summary>
        /// One console per fixture; IClassFixture shares it across the tests of the class, so alert
        /// and profile changes made by one test stay in place for the others.
        /// </summary>
        public readonly StartedConsole Console = new StartedConsole();

        public MonitoredServers()
        {
            // A GUID-named folder keeps the server files of separate runs apart; the tests only
            // pick objects whose names start with mon.
            string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(servers);
            // Only mon01 carries a CPU type, x64, and the two files differ in WinNTVerMinor; the
            // servers-list test expects the first system name to end in x64 and the second to
            // differ.
            File.WriteAllText(Path.Combine(servers, "mon01.xml"), "<Server WinNTVerMajor='5' WinNTVerMinor='2' CPUType='cpuX64'>"
                + "<Product ProductName='Obrotro Presentation Server' Version='4.5' LanguageID='1033'/></Server>");
            File.WriteAllText(Path.Combine(servers, "mon02.xml"), "<Server WinNTVerMajor='5' WinNTVerMinor='0'>"
                + "<Product ProductName='Obrotro Presentation Server' Version='4.5' LanguageID='1033'/></Server>");
            // The folder reaches discovery through this variable, so it must be set before the
            // first Discover and is cleared only after the second.
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
            // Replaces the discovery page's server list with mon01 alone.
            Console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().ConfigurationPages.OfType<Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage>().Single().ServerNames = new ArrayList { "mon01" };
            // The first discovery creates the server objects whose edition is then set.
            Discover();
            foreach (ServerCmo server in Cmos<ServerCmo>())
            {
                // Setting the edition on the object alone is not enough: each server is saved
                // through a one-item collection so the second discovery reads the saved edition.
                server.Edition = "PLT";
                new Obrotro.CpsSdk.ServerCollection { server.CpsServer }.Save();
            }
            // The second discovery rebuilds the tree from the saved editions, and the monitoring
            // objects that the tests read come from this pass.
            Discover();
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
        }

        /// <summary>
        /// Runs a global discovery in the modal progress dialog, so the call returns only once the
        /// dialog has closed; Cmos and Node then see the new tree.
        /// </summary>
        public void Discover()
        {
            CmiFramework framework = Console.Snapin.Framework;
            using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
            {
                // Discovery in this dialog starts on activation, so OnActivated is raised by
                // reflection once the dialog is shown, whether or not a window manager activates
                // it.
                dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                dialog.ShowDialog();
            }
        }

        /// <summary>The discovered objects of type T of the two servers, by name, as the last discovery made them.</summary>
        public T[] Cmos<T>() where T : ICmo
        {
            // Several nodes can hold an object for the same server, so objects are grouped by
            // lower-cased name and the last one in depth-first order is kept. Groups are sorted by
            // name, so index 0 is mon01 and index 1 is mon02.
            return Nodes().SelectMany(n => n.ScopeCmos.Cast<ICmo>()).OfType<T>().Where(c => c.Name.StartsWith("mon", StringComparison.OrdinalIgnoreCase))
                .GroupBy(c => c.Name.ToLowerInvariant()).OrderBy(g => g.Key).Select(g => g.Last()).ToArray();
        }

        /// <summary>
        /// Returns the last node in depth-first order whose scope objects contain the object; Last
        /// throws if no node holds it.
        /// </summary>
        public ViewTreeNode Node(ICmo cmo)
        {
            return Nodes().Last(n => n.ScopeCmos.Contains(cmo));
        }

        private ViewTreeNode[] Nodes()
        {
            // Nodes with no scope objects are dropped here, so the lambdas in Cmos and Node never
            // read a null collection.
            return Below(Console.Snapin.Framework.DiscoveredViewTree).Where(n => n.ScopeCmos != null).ToArray();
        }

        /// <summary>
        /// Lists every descendant in depth-first preorder, each node before its own children; the
        /// node passed in is not included.
        /// </summary>
        private static ViewTreeNode[] Below(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().SelectMany(c => new[] { c }.Concat(Below(c))).ToArray();
        }

        /// <summary>
        /// Same release steps as DiscoveredFarm.CloseFarms, but without first waiting on each
        /// farm's offline-user load; the monitoring state is read from the extension's private
        /// field.
        /// </summary>
        public void Dispose()
        {
            foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm in Console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms)
            {
                farm.CpsConnection.Close();
            }
            object monitored = typeof(Obrotro.CMI.DWExtension.DWCmiExtension).GetField("m_activeDiscoveryState", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Console.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
            ((IDisposable)monitored).Dispose();
            Console.Dispose();
        }
    }

    /// <summary>Two monitored servers: each its own system, alert state and monitoring profile.</summary>
    public class MonitoredServersTests : IClassFixture<MonitoredServers>
    {
        private readonly MonitoredServers m_servers;

        public MonitoredServersTests(MonitoredServers servers)
        {
            m_servers = servers;
        }

        /// <summary>
        /// Re-read on every access, so values reflect the latest Discover; index 0 is mon01 and
        /// index 1 is mon02.
        /// </summary>
        private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo[] Monitored
        {
            get { return m_servers.Cmos<Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo>(); }
        }

        /// <summary>Runs the monitoring task on the server from the snap-in; the dialog it opens (if any) is answered.</summary>
        private void Run<TDialog>(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server, ICmiTask task, Action<TDialog> answer) where TDialog : Form
        {
            // Polls every 100 ms for a visible form of the requested type and answers it once;
            // disposing the timer inside the tick keeps it from answering again.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                TDialog dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    timer.Dispose();
                    answer(dialog);
                }
            };
            timer.Start();
            ViewTreeNode node = m_servers.Node(server);
            // The node's result control is created before the task runs, the same order used
            // wherever the tests run a task.
            m_servers.Console.Snapin.CreateResultControl(node);
            m_servers.Console.Snapin.RunTask(node, task);
            // Disposed again in case no dialog appeared, so the timer cannot answer a dialog of a
            // later task.
            timer.Dispose();
        }

        /// <summary>
        /// Reads a private instance field by name; a missing field gives a null FieldInfo and
        /// throws, and a field of another type fails the cast.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ServersList_ShowsEachServersSystemFromItsFile()
        {
            // The servers list is the parent of mon01's node; its result control lists
            // server-details rows, which are filtered to mon and sorted by name.
            ViewTreeNode servers = m_servers.Node(m_servers.Cmos<ServerCmo>()[0]).Parent;
            CmoExplorer list = (CmoExplorer)m_servers.Console.Snapin.CreateResultControl(servers);
            ServerDetailsCmo[] rows = list.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).OfType<ServerDetailsCmo>()
                .Where(r => r.Name.StartsWith("mon", StringComparison.OrdinalIgnoreCase)).OrderBy(r => r.Name).ToArray();
            Assert.Equal(new[] { "Windows Server 2003 x64", "Windows 2000 Server" }, rows.Select(r => r.OSTypeName));
        }

        [Fact]
        public void Monitoring_EachServerKeepsItsOwnAlertStateAndProfile()
        {
            // Both servers start from the profile and alert state that the fixture's discovery
            // gives them.
            Assert.Equal(new[] { "Server defaults", "Server defaults" }, Monitored.Select(s => s.AssociatedProfileString));
            Assert.Equal(new[] { "On", "On" }, Monitored.Select(s => s.AlertsStateText));

            // Stop alerts for an hour on the first server, and set the second's monitoring to the Factory profile.
            Run<StopMetricAlertsConfigDialog>(Monitored[0], StopAlertsTask.Instance, delegate(StopMetricAlertsConfigDialog dialog)
            {
                // Picks the time-limited stop, sets its end time and confirms.
                Field<RadioButton>(dialog, "u_disableForPeriodOfTime").PerformClick();
                Field<DateTimePicker>(dialog, "u_timePeriod").Value = DateTime.Today.AddHours(1);
                Field<Button>(dialog, "u_okButton").PerformClick();
            });
            // OK with the profiles folder chosen says so, and the dialog stays open for a profile to be chosen.
            string message = null;
            bool openAfterMessage = false;
            // The first OK is pressed with the profile folder root selected; one timer catches the
            // message box, and another, 300 ms later, picks the Factory profile only if the dialog
            // is still open.
            Run<SetMonitoringConfiguration>(Monitored[1], SetMonitoringConfigTask.Instance, delegate(SetMonitoringConfiguration dialog)
            {
                Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl selector
                    = Field<Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl>(dialog, "u_profileSelector");
                Field<RadioButton>(dialog, "u_useProfileRadio").PerformClick();
                selector.SelectedNode = selector.RootNodes.Cast<CmoTreeNode>().Single();
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += delegate
                {
                    Form box = Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().FirstOrDefault(f => f.Visible);
                    if (box == null) return;
                    answer.Dispose();
                    // Texts of the box's controls and of their direct children are joined with
                    // spaces, so Contains finds the message in whichever control the box puts it.
                    message = string.Join(" ", box.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).Select(c => c.Text));
                    box.Close();
                };
                answer.Start();
                Field<Button>(dialog, "u_ok").PerformClick();
                Timer then = new Timer { Interval = 300 };
                then.Tick += delegate
                {
                    then.Dispose();
                    // If the first OK closed the dialog, no second OK is pressed and the assertion
                    // on openAfterMessage fails.
                    openAfterMessage = dialog.Visible;
                    if (!openAfterMessage) return;
                    // Single throws unless the root has exactly one child named Factory.
                    selector.SelectedNode = selector.RootNodes.Cast<CmoTreeNode>().Single().Children.Cast<CmoTreeNode>().Single(n => n.Cmo.Name == "Factory");
                    Field<Button>(dialog, "u_ok").PerformClick();
                };
                then.Start();
            });
            Assert.Contains("Select a monitoring profile, not a folder.", message);
            Assert.True(openAfterMessage);
            // Discovers again so the monitored objects show the stop and the new profile.
            m_servers.Discover();

            Assert.StartsWith("Snoozed until ", Monitored[0].AlertsStateText);
            Assert.Equal("On", Monitored[1].AlertsStateText);
            Assert.Equal(new[] { "Server defaults", "Factory" }, Monitored.Select(s => s.AssociatedProfileString));
            // Only the stopped server offers Start alerts.
            Assert.Contains(StartAlertsTask.Instance, Monitored[0].Tasks.Cast<ICmiTask>());
            Assert.DoesNotContain(StartAlertsTask.Instance, Monitored[1].Tasks.Cast<ICmiTask>());

            // Start alerts ends the time-limited stop.
            Run<Form>(Monitored[0], StartAlertsTask.Instance, delegate(Form unexpected) { });
            m_servers.Discover();
            Assert.Equal(new[] { "On", "On" }, Monitored.Select(s => s.AlertsStateText));
        }
    }
}
