/*
 * Tests the report centre extension: its information view and the links that run its tasks, the
 * generator factory that keeps one handler per framework, and the storage root and mail settings
 * that read folder locations and a config file. NamedGenerator's only behaviour is its name, which
 * lets the factory tests see which handler built it. ShowingFramework extends RecordingFramework
 * to capture the task the extension asks the console to run. The settings tests change shared
 * singletons and restore them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentre.ReportGenerator;
using Obrotro.CMI.CmiLib.CustomControls.InformationView;
using Obrotro.CMI.ReportCentreExtension;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class ReportCentreTests
    {
        private sealed class NamedGenerator : IReportGenerator
        {
            private readonly string m_name;
            public NamedGenerator(string name) { m_name = name; }
            /// <summary>
            /// Indexer reads always return null, writes are dropped, and Run returns no job; only
            /// Name matters to the tests.
            /// </summary>
            public object this[string argName] { get { return null; } set { } }
            public string Name { get { return m_name; } }
            public IJob Run() { return null; }
        }

        /// <summary>Records the task that the extension asks the console to run or show.</summary>
        private sealed class ShowingFramework : RecordingFramework, ICmiFramework
        {
            public ICmiTask Executed;
            public new void ExecuteICmiTask(ICmiTask task) { Executed = task; }
        }

        [Fact]
        public void InformationView_ListsTheViews_AndAClickOnOneAsksTheConsoleToShowIt()
        {
            ShowingFramework framework = new ShowingFramework();
            // Initialise registers the extension with the framework, which records it. The first
            // object of the extension's collection supplies the main task whose view is built.
            new MMCExtension().Initialise(framework);
            ICeo ceo = framework.Registered.CeoCollection[0];
            Control pane = ceo.MainTask.CreateViewControl(framework.Registered, new CollectionOfICmo());

            GeneralViewsPanel views = pane.Controls.OfType<GeneralViewsPanel>().Single();
            LinkLabel[] links = views.Controls.OfType<LinkLabel>().ToArray();
            Assert.Equal(new[] { "Report Types", "Specifications", "Schedules", "Reports" }, links.Select(l => l.Text));
            ICmiTask[] tasks = links.Select(l => ceo.Tasks.Cast<ICmiTask>().Single(t => t.LocalisedName == l.Text)).ToArray();
            // Each description label, in order, must match the description of the task that has
            // the matching link's name. The exact type check leaves out LinkLabel, which derives
            // from Label.
            Assert.Equal(tasks.Select(t => t.LocalisedDescription), views.Controls.Cast<Control>().Where(c => c.GetType() == typeof(Label)).Select(c => c.Text));

            // A click on the first link, as the link raises it.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(links[0], new object[] { new LinkLabelLinkClickedEventArgs(links[0].Links[0]) });
            Assert.Same(tasks[0], framework.Executed);
        }

        [Fact]
        public void GeneratorFactory_CreatesThroughTheFrameworksHandler_TheLatestRegistrationWins()
        {
            ICmiFramework framework = new RecordingFramework();
            GeneratorFactory.Register(framework, delegate(string name) { return new NamedGenerator("first " + name); });
            // The second registration for the same framework replaces the first, so the name comes
            // from the second delegate: "second Usage".
            GeneratorFactory.Register(framework, delegate(string name) { return new NamedGenerator("second " + name); });

            Assert.True(GeneratorFactory.IsLoaded(framework));
            Assert.Equal("second Usage", GeneratorFactory.CreateInstance(framework, "Usage").Name);
        }

        [Fact]
        public void GeneratorFactory_FrameworkWithoutHandler_ThrowsTheSharedNotLoadedException()
        {
            ICmiFramework framework = new RecordingFramework();

            Assert.False(GeneratorFactory.IsLoaded(framework));
            // A framework with no handler gets the one shared exception object, so Assert.Same
            // checks identity, not just type.
            NotLoadedException thrown = Assert.Throws<NotLoadedException>(() => GeneratorFactory.CreateInstance(framework, "Usage"));
            Assert.Same(NotLoadedException.Instance, thrown);
        }

        [Fact]
        public void StorageRoot_RoamingHint_MovesToTheRoamingFolderWithOneDataSetFolderPerMachine()
        {
            StorageRoot root = Settings.Instance.StorageRoot;
            StorageRoot.HintType before = root.Hint;
            try
            {
                root.Hint = StorageRoot.HintType.RoamingProfile;
                // Roaming puts the location under the roaming application data folder and suffixes
                // the jobs folder with the machine name, for example DataSets.SRV1 on SRV1. The
                // static hint leaves plain DataSets under local application data.
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), root.Location);
                Assert.Equal("DataSets." + Environment.MachineName, Path.GetFileName(root.JobsRoot));
                Assert.Equal(Path.Combine(root.Location, "CustomSettings"), root.SpecificationsRoot);

                root.Hint = StorageRoot.HintType.StaticProfile;
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), root.Location);
                Assert.Equal("DataSets", Path.GetFileName(root.JobsRoot));
            }
            finally
            {
                // The storage root is a shared singleton, so the hint is put back for other tests.
                root.Hint = before;
            }
        }

        [Fact]
        public void Mail_SmtpServer_IsReadFromTheFirstLineOnlyWithItsKey()
        {
            StorageRoot root = Settings.Instance.StorageRoot;
            string home = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string temp = Path.Combine(Path.GetTempPath(), "rc-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The storage root follows the local application data folder: point it at a temporary one.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", temp);
                root.Hint = StorageRoot.HintType.StaticProfile;
                Directory.CreateDirectory(root.SpecificationsRoot);
                string file = Path.Combine(root.SpecificationsRoot, Mail.ConfigFileName);

                // Only the first line is read, and its value is trimmed, so "mail01  " gives
                // mail01 and the second line is ignored. A line with the unversioned key, or an
                // empty file, gives null.
                File.WriteAllText(file, "SMTP_Server_v1=mail01  \nSMTP_Server_v1=other\n");
                Assert.Equal("mail01", Mail.SMTPServer);

                File.WriteAllText(file, "SMTP_Server=mail01\n");
                Assert.Null(Mail.SMTPServer);

                File.WriteAllText(file, "");
                Assert.Null(Mail.SMTPServer);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
                root.Hint = StorageRoot.HintType.StaticProfile;
                if (Directory.Exists(temp)) Directory.Delete(temp, true);
            }
        }
    }
}
