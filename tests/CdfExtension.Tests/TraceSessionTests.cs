/*
 * Drives trace sessions on server objects built the way the extension builds them. Server puts the
 * provider folder in CDF_TRACE_PROVIDERS, initialises the extension in a new framework, creates a
 * ServerCmo and prepares its CDF COM link before any session call. NoneTraced builds settings with
 * every registered provider at zero flags; each test raises the flags of chosen providers, starts
 * a session, reads the status back and stops the session. The tests cover a running session's
 * flags, separate sessions on two servers, and the report the stop task shows when a session isn't
 * running.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CdfExtension;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace CdfExtension.Tests
{
    public class TraceSessionTests
    {
        private static TraceSettings NoneTraced()
        {
            TraceSettings settings = new TraceSettings();
            // Merging from the global list gives this object every registered provider. Clearing
            // then sets all their flags to zero, so a test sets only the providers it wants
            // traced.
            settings.MergeProvidersFromSettings(TraceSettings.GlobalTraceProviders);
            settings.ClearAllProvidersSettings();
            return settings;
        }

        /// <summary>
        /// The trace service of this machine and of two other servers, as the extension creates it, each with the same
        /// three providers registered; one file each for every test, as the extension reads the registered providers once.
        /// </summary>
        private static readonly string c_providers = RegisterProviders();

        private static string RegisterProviders()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Each line is a new GUID followed by a name; the name is what FindProvider looks up.
            string[] providers = { Guid.NewGuid() + " ICA Protocol", Guid.NewGuid() + " Printing", Guid.NewGuid() + " Session Manager" };
            // This machine, trace01 and trace02 each get a file with the same three providers.
            foreach (string machine in new[] { Environment.MachineName, "trace01", "trace02" })
                File.WriteAllLines(Path.Combine(folder, machine + ".txt"), providers);
            return folder;
        }

        private static ServerCmo ThisMachine(out Extension extension)
        {
            return Server(Environment.MachineName, out extension);
        }

        private static ServerCmo Server(string name, out Extension extension)
        {
            // This is set before Initialise, so the extension reads its providers from this test's
            // folder.
            Environment.SetEnvironmentVariable("CDF_TRACE_PROVIDERS", c_providers);
            CmiFramework framework = new CmiFramework();
            new Obrotro.CMI.CdfExtension.CdfExtension().Initialise(framework);
            // Exactly one Extension must come from the framework's list; Single throws otherwise.
            extension = framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).OfType<Extension>().Single();
            ServerCmo server = new ServerCmo(name, "SERVER", Guid.NewGuid().ToString(), extension);
            // This is called before any session method, and every test relies on that order.
            server.InitializeCDFCom();
            return server;
        }

        [Fact]
        public void ASessionStartedWithTwoRegisteredProvidersRunsWithThemUntilStoppedOnce()
        {
            Extension extension;
            ServerCmo server = ThisMachine(out extension);

            TraceSettings settings = NoneTraced();
            settings.FindProvider("ICA Protocol").m_flags = 0x0F;
            // Session Manager stays at zero flags, so the session runs with two providers.
            settings.FindProvider("Printing").m_flags = 0x01;
            // COMErrorString is the assertion message, so a failed start shows its reason.
            Assert.True(server.StartTraceSessionUsingSetting(settings), server.COMErrorString);
            Assert.True(server.UpdateSessionStatus());
            TraceSettings running = NoneTraced();
            // The running session's flags are copied into freshly zeroed settings, so any nonzero
            // flag came from the session.
            Assert.True(server.CopyProviderSettingForCurrentSession(running));

            Assert.Equal("Running", server.TraceSessionStatus);
            // Traced: 0x0F and 0x01 as started, and 0 for the provider that was left out.
            Assert.Equal(new[] { 0x0F, 0x01, 0 }, new[] { "ICA Protocol", "Printing", "Session Manager" }.Select(n => running.FindProvider(n).m_flags));
            Assert.True(server.StopRunningSession());
            // A second stop fails and leaves its reason in COMErrorString.
            Assert.False(server.StopRunningSession());
            Assert.Equal("The trace session is not running.", server.COMErrorString);
        }

        [Fact]
        public void EachServerHasItsOwnSession_StoppingOneLeavesTheOtherRunning()
        {
            Extension extension;
            // extension ends up holding the second server's extension; only the servers are used
            // after this line.
            ServerCmo first = Server("trace01", out extension), second = Server("trace02", out extension);
            TraceSettings settings = NoneTraced();
            settings.FindProvider("Printing").m_flags = 0x01;

            Assert.True(first.StartTraceSessionUsingSetting(settings), first.COMErrorString);
            // Before its own start, trace02 reports no session, lists none and offers the start
            // task.
            Assert.False(second.UpdateSessionStatus());
            Assert.Empty(second.GetListOfTraceSessions());
            Assert.Contains(StartTraceSession.Instance, second.Tasks.Cast<ICmiTask>());
            Assert.True(second.StartTraceSessionUsingSetting(settings), second.COMErrorString);
            // Only the first server's session is stopped.
            Assert.True(first.StopRunningSession());

            Assert.True(first.UpdateSessionStatus());
            Assert.True(second.UpdateSessionStatus());
            // A stopped session whose log was not copied has its own status text.
            Assert.Equal("Stopped, log not copied", first.TraceSessionStatus);
            Assert.Equal("Running", second.TraceSessionStatus);
        }

        [Fact]
        public void StoppingASessionThatIsNotRunningSaysItCouldNotBeStoppedUnderTheStopTasksName()
        {
            // A session on this machine, started and stopped once.
            Extension extension;
            ServerCmo server = ThisMachine(out extension);
            TraceSettings settings = NoneTraced();
            settings.FindProvider("ICA Protocol").m_flags = 0x0F;
            Assert.True(server.StartTraceSessionUsingSetting(settings), server.COMErrorString);
            Assert.True(server.StopRunningSession());
            CollectionOfICmo sessions = new CollectionOfICmo();
            // The collection given to the task holds one session object for the stopped server.
            sessions.Add(new TraceSessionCmo(server, extension));

            // The task's report of the servers it failed on, read and closed once it shows.
            string title = null, message = null, error = null;
            // A Windows Forms timer ticks only while this thread pumps messages. Its reads
            // therefore run inside the message loop of the report the task shows, and closing the
            // form lets Activate return.
            Timer read = new Timer();
            read.Interval = 100;
            read.Tick += delegate
            {
                WarnSomeNotStarted box = Application.OpenForms.OfType<WarnSomeNotStarted>().FirstOrDefault();
                // Ticks before the report opens do nothing.
                if (box == null) return;
                title = box.Text;
                message = box.Controls.OfType<Label>().Single().Text;
                // The second column of the first row holds the error for the failed server.
                error = box.Controls.OfType<ListView>().Single().Items[0].SubItems[1].Text;
                box.Close();
            };
            read.Start();
            try
            {
                StopTraceSession.Instance.Activate(null, extension, sessions);
            }
            finally
            {
                // Dispose stops the timer even if Activate throws.
                read.Dispose();
            }

            // The report's title is the stop task's name.
            Assert.Equal("Stop trace session", title);
            Assert.Equal("The trace session could not be stopped on these servers:", message);
            Assert.Equal("The trace session is not running.", error);
        }
    }
}
