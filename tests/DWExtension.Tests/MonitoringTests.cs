using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Forms.Server;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Xunit;

namespace DWExtension.Tests
{
    /// <summary>
    /// The console with this machine's farm discovered, with a server of version 4.5 that its file names; that server is set to
    /// Platinum edition as Set edition does, and the farm discovered again: the monitoring extension then finds a resource-manager
    /// server.
    /// </summary>
    public sealed class MonitoredFarm : IDisposable
    {
        public readonly CmiSnapin Snapin;

        public T Extension<T>()
        {
            return Snapin.Framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<T>().Single();
        }

        public MonitoredFarm()
        {
            // MMC's registration names the farm extension's assembly "PSE"; it is built as Obrotro.CMI.PSE.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
            {
                return new AssemblyName(args.Name).Name == "PSE" ? typeof(Obrotro.CMI.PSE.Assembly.Extension).Assembly : null;
            };
            Snapin = new CmiSnapin(null);
            string servers = Path.Combine(Path.GetTempPath(), "MetaFrameServers-" + Guid.NewGuid());
            Directory.CreateDirectory(servers);
            File.WriteAllText(Path.Combine(servers, MonitoredServer + ".xml"),
                "<Server><Product ProductName='Obrotro Presentation Server' Version='4.5' LanguageID='1033'/></Server>");
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", servers);
            Extension<Obrotro.CMI.PSE.Assembly.Extension>().ConfigurationPages.OfType<Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage>().Single().ServerNames = new ArrayList { SystemInformation.ComputerName };
            Discover();
            SetEdition("PLT");
            Discover();
            Environment.SetEnvironmentVariable("METAFRAME_SERVERS", null);
        }

        /// <summary>The monitoring extension's object of the server, as the last discovery made it.</summary>
        public Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo Server
        {
            get { return Cmos().OfType<Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo>().Last(IsMonitored); }
        }

        /// <summary>
        /// The server that its file names, with the version 4.5 that the monitoring extension's resource manager needs (a server's
        /// data-store record takes the product its file names when the record is first read).
        /// </summary>
        private const string MonitoredServer = "mon45";

        private static bool IsMonitored(ICmo server)
        {
            return string.Equals(server.Name, MonitoredServer, StringComparison.OrdinalIgnoreCase);
        }

        public void Discover()
        {
            // The progress dialog that the wizard's Finish opens, on a discovery of every product (both internal to the console's framework).
            CmiFramework framework = Snapin.Framework;
            Assembly console = typeof(CmiFramework).Assembly;
            object request = console.GetType("Obrotro.CMI.CmiFramework.Discovery.DiscoveryRequest")
                .GetMethod("CreateGlobalDiscoveryRequest", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(CmiFramework) }, null)
                .Invoke(null, new object[] { framework });
            using (Form dialog = (Form)Activator.CreateInstance(console.GetType("Obrotro.CMI.CmiFramework.Discovery.DiscoveryProgress"),
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { framework, request, true }, null))
            {
                // Xvfb has no window manager to activate the dialog, which is when it starts discovering.
                dialog.Shown += delegate { typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty }); };
                dialog.ShowDialog();
            }
        }

        internal ICmo[] Cmos()
        {
            return Below(Snapin.Framework.DiscoveredViewTree).Where(n => n.ScopeCmos != null).SelectMany(n => n.ScopeCmos.Cast<ICmo>()).ToArray();
        }

        private static ViewTreeNode[] Below(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().SelectMany(c => new[] { c }.Concat(Below(c))).ToArray();
        }

        /// <summary>What Set edition saves for the server.</summary>
        private void SetEdition(string edition)
        {
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = Cmos().OfType<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First(IsMonitored);
            server.Edition = edition;
            new Obrotro.CpsSdk.ServerCollection { server.CpsServer }.Save();
        }

        public void Dispose()
        {
            foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm in Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms)
            {
                farm.CpsConnection.Close();
            }
            object monitored = typeof(Obrotro.CMI.DWExtension.DWCmiExtension).GetField("m_activeDiscoveryState", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
            ((IDisposable)monitored).Dispose();
            Snapin.Dispose();
        }
    }

    /// <summary>The monitoring extension's server tasks, run as the console runs them on the server.</summary>
    public class MonitoringTests : IClassFixture<MonitoredFarm>
    {
        private readonly MonitoredFarm m_farm;

        public MonitoringTests(MonitoredFarm farm)
        {
            m_farm = farm;
        }

        /// <summary>Runs the task on the server as the console does, answering the dialog it opens as a user would.</summary>
        private void Run<TDialog>(ICmiTask task, Action<TDialog> answer) where TDialog : Form
        {
            bool answered = false;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                TDialog dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault();
                if (dialog == null || answered) return;
                answered = true;
                answer(dialog);
            };
            timer.Start();
            try
            {
                ((ICmiTask2)task).Activate(null, m_farm.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>(), new CollectionOfICmo(new ICmo[] { m_farm.Server }),
                    new System.Collections.Specialized.StringCollection(), m_farm.Snapin.Framework);
            }
            finally
            {
                timer.Dispose();
            }
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void StopAndStartAlerts_TurnTheServersAlertsOffAndOn_AndOfferTheOtherTask()
        {
            Assert.Contains(StopAlertsTask.Instance, m_farm.Server.Tasks.Cast<ICmiTask>());

            Run<StopMetricAlertsConfigDialog>(StopAlertsTask.Instance, delegate(StopMetricAlertsConfigDialog dialog)
            {
                Field<RadioButton>(dialog, "u_disableIndefinately").PerformClick();
                Field<Button>(dialog, "u_okButton").PerformClick();
            });
            Assert.Equal("Off", m_farm.Server.AlertsStateText);
            Assert.Contains(StartAlertsTask.Instance, m_farm.Server.Tasks.Cast<ICmiTask>());
            Assert.DoesNotContain(StopAlertsTask.Instance, m_farm.Server.Tasks.Cast<ICmiTask>());

            // Start alerts asks nothing: it runs at once, and shows a progress window only when the servers take over 2 seconds.
            Run<Form>(StartAlertsTask.Instance, delegate(Form unexpected) { });
            Assert.Equal("On", m_farm.Server.AlertsStateText);
            Assert.Contains(StopAlertsTask.Instance, m_farm.Server.Tasks.Cast<ICmiTask>());
        }

        [Fact]
        public void SetMonitoring_OffersServerDefaultsAndTheFarmsProfiles_AndAssignsTheProfileChosen()
        {
            bool[] enabled = null;
            string[] profiles = null;
            Run<SetMonitoringConfiguration>(SetMonitoringConfigTask.Instance, delegate(SetMonitoringConfiguration dialog)
            {
                CmoSingleSelectControl selector = Field<CmoSingleSelectControl>(dialog, "u_profileSelector");
                enabled = new[] { Field<RadioButton>(dialog, "u_useServerDefaultRadio").Enabled, Field<RadioButton>(dialog, "u_useProfileRadio").Enabled };
                CmoTreeNode[] shown = selector.RootNodes.Cast<CmoTreeNode>().Single().Children.Cast<CmoTreeNode>().ToArray();
                profiles = shown.Select(n => n.Cmo.Name).ToArray();
                Field<RadioButton>(dialog, "u_useProfileRadio").PerformClick();
                selector.SelectedNode = shown.Single(n => n.Cmo.Name == "Factory");
                Field<Button>(dialog, "u_ok").PerformClick();
            });

            Assert.Equal(new[] { true, true }, enabled);
            Assert.Equal(new[] { "Default", "Factory" }, profiles.OrderBy(p => p));
            // The stand-ins raise no change event for the monitoring extension: the next discovery reads the profile anew.
            m_farm.Discover();
            Assert.Equal("Factory", m_farm.Server.AssociatedProfileString);
        }

        [Fact]
        public void MonitoringFolders_ReadBackFromTheirSerialisedForm_KeepTheirTypeInTheIdentifier()
        {
            ICmo[] folders = m_farm.Cmos().Where(c => c is ServerMonitoringCmo || c is MonitoringConfigCmo).ToArray();
            Assert.Equal(2, folders.Select(c => c.GetType()).Distinct().Count());
            foreach (ICmo folder in folders)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, folder);
                stream.Position = 0;
                Assert.Equal(folder.CboType.Name + ":", ((ICmo)formatter.Deserialize(stream)).GlobalObjectIdentifier);
            }
        }

        /// <summary>Hands the server log view a reply, as the log manager's worker does.</summary>
        private static void Reply(Obrotro.CMI.DWExtension.Controls.ServerLogControl log, string[] chunks, string state = "MetricsValid")
        {
            Type states = typeof(Obrotro.CMI.DWExtension.Controls.ServerLogControl).Assembly.GetType("Obrotro.CMI.DWExtension.WMI.WMIBase+State");
            typeof(Obrotro.CMI.DWExtension.Controls.ServerLogControl).GetMethod("RMServerLogReciever", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(log, new object[] { chunks, Enum.Parse(states, state), 0u, "" });
        }

        [Fact]
        public void ServerLog_TheNewestLineWithoutItsNewline_IsListed()
        {
            using (Obrotro.CMI.DWExtension.Controls.ServerLogControl log = new Obrotro.CMI.DWExtension.Controls.ServerLogControl(m_farm.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>(), m_farm.Server))
            {
                Reply(log, new[] { "10:00 - Information - Started\n10:01 - Warn", "ing - Disk low\n10:02 - Error - Stopped" });
                Assert.Equal(new[] { "Started", "Disk low", "Stopped" }, Field<ListView>(log, "u_ListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            }
        }

        [Fact]
        public void ServerLog_AnEmptyLog_EndsTheLoadAndOffersRefresh()
        {
            using (Obrotro.CMI.DWExtension.Controls.ServerLogControl log = new Obrotro.CMI.DWExtension.Controls.ServerLogControl(m_farm.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>(), m_farm.Server))
            {
                int notified = 0;
                log.AddMenusAndVerbsChangeCallback(delegate { notified++; });
                // A log of no chunks comes with none.
                Reply(log, null);
                Assert.True(log.CanBeRefreshed);
                Assert.Equal(1, notified);
            }
        }

        [Fact]
        public void ServerLog_AFetchThatFails_OffersRefreshAgain()
        {
            using (Obrotro.CMI.DWExtension.Controls.ServerLogControl log = new Obrotro.CMI.DWExtension.Controls.ServerLogControl(m_farm.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>(), m_farm.Server))
            {
                int notified = 0;
                log.AddMenusAndVerbsChangeCallback(delegate { notified++; });
                string shown = null;
                Timer close = new Timer { Interval = 100 };
                close.Tick += delegate
                {
                    Form box = Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().FirstOrDefault(f => f.Visible);
                    if (box == null) return;
                    close.Dispose();
                    shown = box.Text;
                    box.Close();
                };
                close.Start();
                // The reply of a server without the monitoring, as the WMI stand-in gives it: its error box is closed as a user would.
                Reply(log, null, "InvalidNamespace");
                Assert.Equal("Error", shown);
                Assert.True(log.CanBeRefreshed);
                Assert.Equal(1, notified);
            }
        }

        public class AlertSource
        {
            public event EventHandler<EventArgs> Raised;

            public void Raise()
            {
                Raised(this, EventArgs.Empty);
            }

            public bool Bound
            {
                get { return Raised != null; }
            }
        }

        [Fact]
        public void EventQueue_Terminated_DetachesFromTheSourceAlsoWhenItsHandlersWereRemoved()
        {
            Obrotro.CMI.DWExtension.EventQueue.EventManager queue = new Obrotro.CMI.DWExtension.EventQueue.EventManager();
            AlertSource source = new AlertSource();
            // The proxy's only handler is removed before the queue ends: the queue still lets go of the source.
            Obrotro.CMI.DWExtension.EventQueue.EventProxy<EventArgs> proxy = queue.CreateEventProxy<EventArgs>(source, "Raised");
            EventHandler<EventArgs> handler = delegate { };
            proxy.EventReceived += handler;
            proxy.EventReceived -= handler;
            queue.Terminate();
            Assert.False(source.Bound);
        }

        [Fact]
        public void EventQueue_PausedByAHandler_DeliversTheQueuedEventsOnUnpause()
        {
            // The queue that hands the extension's alerts to the console: a handler pauses it, and Unpause delivers the rest.
            Obrotro.CMI.DWExtension.EventQueue.EventManager queue = new Obrotro.CMI.DWExtension.EventQueue.EventManager();
            AlertSource source = new AlertSource();
            System.Threading.ManualResetEvent first = new System.Threading.ManualResetEvent(false), second = new System.Threading.ManualResetEvent(false);
            queue.CreateEventProxy<EventArgs>(source, "Raised").EventReceived += delegate
            {
                if (first.WaitOne(0)) { second.Set(); return; }
                queue.Pause();
                first.Set();
            };
            queue.Pause();
            source.Raise();
            source.Raise();
            queue.Unpause();
            Assert.True(first.WaitOne(5000));
            queue.Unpause();
            bool delivered = second.WaitOne(5000);
            queue.Terminate();
            Assert.True(delivered);
        }
    }
}
