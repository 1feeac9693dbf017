/*
 * Exercises application export and import against the discovered farm. Applications are published
 * and inspected directly through the farm's COM objects, and serialised and deserialised through
 * the console's task singletons. Changes made through COM reach the console's model
 * asynchronously, so Settle pumps the message loop until a condition holds. The round trip
 * publishes two applications, serialises them to an in-memory string and deletes them. It then
 * imports the string into the root application folder with every warning declined, and checks that
 * an imported application keeps its single account.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>Applications > Export all and Import applications on the farm that discovery finds on this machine.</summary>
    public class FarmExportImportTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;

        public FarmExportImportTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            // Construction fails if discovery found no farm.
            Assert.NotNull(discovered.Farm);
        }

        private FarmCmo Farm
        {
            // Single assumes the extension knows exactly one farm.
            get { return m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<FarmCmo>().Single(); }
        }

        private string[] AppNames
        {
            // The names are re-read on every access, so Settle's conditions see the current
            // children.
            get { return Farm.RootAppFolder.Children.Cast<ICmo>().Select(c => c.Name).ToArray(); }
        }

        /// <summary>Waits for the farm's events to reach the console's model, as the console's window does between tasks.</summary>
        private static void Settle(Func<bool> done)
        {
            // 100 rounds of 100 ms give up after about ten seconds without failing; the caller's
            // assertions then report the outcome.
            for (int i = 0; i < 100 && !done(); i++)
            {
                // DoEvents lets queued farm notifications run on this thread before the condition
                // is checked again.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Answers No to each warning the import shows (applications, servers or users not imported), as a user who stops there.</summary>
        private static Timer RefuseWarnings()
        {
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().Where(f => f.Visible).ToArray())
                {
                    // Setting DialogResult on a modal form closes it with that result, which
                    // answers No without a click.
                    box.DialogResult = DialogResult.No;
                }
            };
            answer.Start();
            // The caller owns the timer; disposing it, as the using block around the import does,
            // stops it.
            return answer;
        }

        private MetaFrameCOM.IMetaFrameApplication6 Publish(string name, string user)
        {
            MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = name;
            app.WinAppObject6.DefaultInitProg = "C:\\" + name + ".exe";
            app.AddAccounts(new object[] { "0X5/" + Environment.MachineName + "\\" + user });
            // Nothing is stored in the farm until SaveData2.
            app.SaveData2();
            return app;
        }

        [Fact]
        public void ExportedApplications_ImportedIntoTheFarmWithoutThem_AreListedWithTheirUsers()
        {
            MetaFrameCOM.IMetaFrameApplication6 writer = Publish("Writer", "bin"), painter = Publish("Painter", "daemon");
            // Apps is keyed by each application's 64-bit ID, which is why the selection below can
            // index it directly.
            Settle(() => Farm.Apps.Contains(writer.AppID.ID64) && Farm.Apps.Contains(painter.AppID.ID64));
            CollectionOfICmo selected = new CollectionOfICmo();
            selected.Add(Farm.Apps[writer.AppID.ID64]);
            selected.Add(Farm.Apps[painter.AppID.ID64]);
            // CreateSerializer must run before Serializer is used, here and in the refusal test.
            ExportAllAppSettingsTask.Instance.CreateSerializer();
            StringWriter file = new StringWriter();
            // ExtractData turns the selected objects into export data, which Serializer writes to
            // the in-memory writer.
            ExportAllAppSettingsTask.Instance.Serializer.Serialize(file, ExportAllAppSettingsTask.Instance.ExtractData(selected));
            writer.Delete();
            painter.Delete();
            // Waiting for the deletions keeps the import from landing while the originals still
            // exist.
            Settle(() => !AppNames.Contains("Writer") && !AppNames.Contains("Painter"));

            using (RefuseWarnings())
            {
                XmlImportAppsTask.Instance.Deserialize(Farm.RootAppFolder, XmlReader.Create(new StringReader(file.ToString())));
            }
            Settle(() => AppNames.Contains("Writer") && AppNames.Contains("Painter"));

            Assert.Contains("Painter", AppNames);
            MetaFrameCOM.IMetaFrameApplication6 imported = new MetaFrameCOM.MetaFrameApplicationClass();
            // The UID from the console's model is used to reopen the imported application through
            // COM and read its accounts.
            imported.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = Farm.RootAppFolder.Children.OfType<AppCmo>().Single(a => a.Name == "Writer").UID });
            // Exactly one account must survive, and its name is the account part without the
            // machine prefix.
            Assert.Equal("bin", ((MetaFrameCOM.IMetaFrameMyAccount2)Assert.Single(imported.get_Accounts(null))).AccountName);
        }

        /// <summary>A file that holds no export (empty, plain text, another document) is refused with the task's own message.</summary>
        [Fact]
        public void ImportingAFileThatIsNoExport_FailsWithTheTasksOwnError()
        {
            ExportAllAppSettingsTask.Instance.CreateSerializer();
            // The three inputs are empty text, text that is not XML, and well-formed XML of
            // another shape.
            foreach (string text in new[] { "", "not an export", "<Servers><Server/></Servers>" })
            {
                Exception refused = Assert.ThrowsAny<Exception>(() => XmlImportAppsTask.Instance.Deserialize(Farm.RootAppFolder, XmlReader.Create(new StringReader(text))));
                // Every input must fail with the same message, whatever exception type carries it.
                Assert.Equal("The file could not be read.", refused.Message);
            }
        }
    }
}
