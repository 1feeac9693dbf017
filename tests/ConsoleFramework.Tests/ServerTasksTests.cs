/*
 * Runs a server's and a session's tasks through the snap-in against the discovered farm and checks
 * what they leave: processes listed and one ended, the load evaluator attached, reboot schedule
 * data and its frequency page, a UI controller's enabling, and the session auto-refresh interval.
 * Dialogs that a task shows are answered by WhenShown, which must be called before the task runs
 * so its UI-thread timer is polling when the form appears. Run builds the server's result control,
 * runs the task chosen by exact type, and returns the control the snap-in gives afterwards.
 * Results that may lag behind a task are polled up to 50 times at 100 ms, pumping messages between
 * tries.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>A server's and a session's tasks (processes, load evaluator, reboot schedule, auto refresh) run from the snap-in.</summary>
    public class ServerTasksTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_servers;

        public ServerTasksTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            // The servers folder is the farm child whose scope holds a ServerFolderCmo; Single
            // throws unless exactly one does.
            m_servers = discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any());
        }

        private ViewTreeNode Server(string name)
        {
            // Names match ignoring case; Single throws on no match or on two servers of the same
            // name.
            return m_servers.Children.Cast<ViewTreeNode>().Single(c => string.Equals(c.LocalisedName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Runs the server's task of type T from the snap-in and hands its view.</summary>
        private CmoExplorer Run<T>(ViewTreeNode server)
        {
            // The result control is created before the task runs and read again after; the as cast
            // yields null when the view is not a CmoExplorer.
            m_console.Snapin.CreateResultControl(server);
            // GetType() == typeof(T) matches the exact type only, not a subclass.
            m_console.Snapin.RunTask(server, m_console.Snapin.Tasks(server).Cast<ICmiTask>().Single(t => t.GetType() == typeof(T)));
            return m_console.Snapin.CreateResultControl(server) as CmoExplorer;
        }

        /// <summary>Once a form of type T is shown, it is handed to answer.</summary>
        internal static void WhenShown<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Only visible forms count, so a form that is created but not yet shown is picked
                // up on a later tick.
                T shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (shown != null)
                {
                    // Disposed before answering, so answer runs once even if the form stays open.
                    timer.Dispose();
                    answer(shown);
                }
            };
            timer.Start();
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        private static void ConfirmYes()
        {
            // The message box's yes button is a non-public instance field, reached by reflection
            // and clicked to confirm.
            WhenShown<CtxMessageBox>(box => ((Button)typeof(CtxMessageBox).GetField("yesButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick());
        }

        [Fact]
        public void Processes_OfAServerAndOfASessionFromItsMenu_AreListed_AndOneEndedIsGone()
        {
            ViewTreeNode server = Server("south38");
            CmoExplorer processes = Run<Obrotro.CMI.PSE.Cmo.Server.View.ProcessesViewTask>(server);
            ProcessCmo notepad = processes.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).OfType<ProcessCmo>().Single();
            // Name, user and session id of the one process listed, compared as one array.
            Assert.Equal(new object[] { "Notepad", "carol", 1 }, new object[] { notepad.Name, notepad.UserName, notepad.SessionId });

            // The session's Processes, chosen from its menu in the list of the server's sessions, shows that session's.
            CmoExplorer sessions = Run<Obrotro.CMI.PSE.Cmo.Server.View.SessionsViewTask>(server);
            // The server's session list holds exactly one session.
            ICmo carol = sessions.Items.Cast<CmoExplorerItem>().Single().Cmo;
            ICmiTask sessionProcesses = carol.Tasks.Cast<ICmiTask>().Single(t => t is Obrotro.CMI.PSE.Cmo.Session.ProcessViewTask);
            // Calls CmoExplorer's non-public RunTask by reflection, as its menu would, with that
            // session as the selection.
            typeof(CmoExplorer).GetMethod("RunTask", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sessions, new object[] { sessionProcesses, new CollectionOfICmo(new[] { carol }) });
            // The server's result control is now the session's processes view.
            processes = (CmoExplorer)m_console.Snapin.CreateResultControl(server);
            notepad = (ProcessCmo)processes.Items.Cast<CmoExplorerItem>().Single().Cmo;

            // Armed before Activate, since ending the process asks for confirmation in a message
            // box.
            ConfirmYes();
            ICmiTask terminate = notepad.Tasks.Cast<ICmiTask>().Single(t => t is TerminateTask);
            terminate.Activate(processes, m_console.Snapin.Framework.GetExtensionInfoForCmo(notepad), new CollectionOfICmo(new ICmo[] { notepad }));
            // Each try reruns the server's Processes view; the loop ends once it lists nothing or
            // after 50 tries.
            for (int i = 0; i < 50 && Run<Obrotro.CMI.PSE.Cmo.Server.View.ProcessesViewTask>(server).Items.Count > 0; i++)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            Assert.Empty(Run<Obrotro.CMI.PSE.Cmo.Server.View.ProcessesViewTask>(server).Items);
        }

        [Fact]
        public void LoadEvaluator_OneTheFarmStartsWithChosenForAServer_IsTheServersOnReopening()
        {
            ViewTreeNode server = DiscoveredFarm.WithEdition(Server("north38"));
            ServerCmo cmo = (ServerCmo)server.ScopeCmos[0];
            WhenShown<Obrotro.CMI.PSE.Cmo.Server.Dialog.LoadEvaluatorSelectorDialog>(dialog =>
            {
                Assert.Equal(new[] { "Advanced", "Default" }, ((ComboBox)Find(dialog, "u_evalList")).Items.Cast<object>().Select(i => i.ToString()));
                dialog.SelectedEvaluatorName = "Default";
                ((Button)Find(dialog, "u_okButton")).PerformClick();
            });
            Run<Obrotro.CMI.PSE.Cmo.Server.Task.SelectLoadEvaluatorTask>(server);

            // Stays null until the farm reports an evaluator attached to the server.
            MetaFrameCOM.IMetaFrameLoadEvaluator attached = null;
            for (int i = 0; i < 50 && attached == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                // A new ComMgr for each try, disposed at the end of the using statement.
                using (Obrotro.MfcomClient.ComMgr comMgr = new Obrotro.MfcomClient.ComMgr())
                    attached = cmo.Farm.ComFactory.GetAttachedLoadEvaluator(comMgr, cmo.Name);
            }
            // Choosing "Default" in the dialog leaves the server attached to the evaluator named
            // MFDefaultLE.
            Assert.Equal("MFDefaultLE", attached.LEName);
        }

        [Fact]
        public void RebootSchedule_OfAServerNeverScheduled_StartsToday_AndItsFrequencyPageBinds()
        {
            // A server with an edition offers it (its folder's permissions hold the task the check asks for).
            Assert.Contains(m_console.Snapin.Tasks(DiscoveredFarm.WithEdition(Server("north38"))).Cast<ICmiTask>(), t => t is Obrotro.CMI.PSE.Cmo.Server.Task.SetRebootTask);
            // Built straight over the server's CMO, as the reboot schedule task builds it.
            Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule.SetRSData data = new Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule.SetRSData(
                m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), new CollectionOfICmo(new[] { Server("north38").ScopeCmos[0] }));
            // A server never scheduled starts from today's date.
            Assert.Equal(DateTime.Today, data.StartDate);
            using (Form form = new Form())
            {
                // The page binds to the data when shown; the test passes if showing and closing
                // throw nothing.
                form.Controls.Add(new Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule.FrequencyPage(data));
                form.Show();
                form.Close();
            }
        }

        /// <summary>
        /// A property page's controller node turned off (as Reboot schedule's "Enable reboots" box ties its start date) turns
        /// its master box off, and the controls that follow the box with it.
        /// </summary>
        [Fact]
        public void ControllerNode_TurnedOff_TurnsItsMasterAndItsChildrenOff()
        {
            CheckBox enableReboots = new CheckBox { Checked = true };
            GroupBox startDate = new GroupBox();
            Obrotro.CMI.PSE.Core.Classes.UIController.UIController controller = new Obrotro.CMI.PSE.Core.Classes.UIController.UIController();
            Obrotro.CMI.PSE.Core.Classes.UIController.UIControllerNode node = controller.Add(enableReboots, Obrotro.CMI.PSE.Core.Classes.UIController.EnableChildrenWhen.Checked).Add(startDate);
            // Called after the nodes are added, so the controller starts from the tree built
            // above.
            controller.InitializeController();

            // Turning the node off is expected to carry to the master checkbox and to the group
            // box added under it.
            node.Enabled = false;

            Assert.False(node.Enabled);
            Assert.False(enableReboots.Enabled);
            Assert.False(startDate.Enabled);
        }

        [Fact]
        public void AutoRefresh_AnIntervalChosenForAServersSessions_IsTheExtensions()
        {
            Obrotro.CMI.PSE.Assembly.Extension extension = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>();
            WhenShown<Obrotro.CMI.PSE.Cmo.Session.Dialogs.AutoRefreshDialog>(dialog =>
            {
                Assert.Equal("Auto Refresh", dialog.Text);
                ((CheckBox)Find(dialog, "u_serverRefreshCB")).Checked = true;
                ((ComboBox)Find(dialog, "u_serverRefreshCombo")).SelectedItem = "60";
                ((Button)Find(dialog, "u_okButton")).PerformClick();
            });
            // The finally restores -1 so the interval set here does not reach later tests of the
            // shared fixture.
            try
            {
                m_console.Snapin.RunTask(Server("north38"), m_console.Snapin.Tasks(DiscoveredFarm.WithEdition(Server("north38"))).Cast<ICmiTask>().Single(t => t is Obrotro.CMI.PSE.Cmo.Session.Task.AutoRefreshTask));
                // The item "60" chosen in the combo is stored on the extension as the number 60.
                Assert.Equal(60, extension.SessionRefreshIntervalServer);
            }
            finally
            {
                extension.SessionRefreshIntervalServer = -1;
            }
        }
    }
}
