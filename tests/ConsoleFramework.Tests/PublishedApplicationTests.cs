/*
 * Exercises published applications against the shared discovered-farm fixture. The constructor
 * finds the Applications node and the single farm, and sets every server's edition before any test
 * runs. Publish creates and saves an application through the farm's COM API, then waits until the
 * console's own collection picks it up. OpenAndSave drives a property task through a real
 * PropertyDialog, reads its model by reflection and commits. Saved reloads the stored application
 * by ID, so assertions check what the farm holds rather than the console's copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard;
using Xunit;
using AppTask = Obrotro.CMI.PSE.Cmo.App.Task.Properties;

namespace ConsoleFramework.Tests
{
    /// <summary>
    /// Published applications on the discovered farm: the publish wizard from Applications, an application's property tasks
    /// and its client options, and import into another folder.
    /// </summary>
    public class PublishedApplicationTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_apps;
        private readonly FarmCmo m_farm;

        public PublishedApplicationTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            // Single throws unless exactly one child of the farm node has an application folder
            // among its scope objects. That child is the node the publish task runs from.
            m_apps = discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<AppFolderCmo>().Any());
            m_farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<FarmCmo>().Single();
            // Every server of the farm gets the same edition once, in the constructor, so every
            // test in the class starts with it set.
            foreach (Obrotro.CMI.PSE.Cmo.Server.ServerCmo server in m_farm.RootServerFolder.Servers)
                server.Edition = "PLT";
        }

        /// <summary>
        /// Polls the condition up to 100 times, pumping Windows messages and sleeping 100 ms
        /// between tries, so about ten seconds at most. The pump lets timers and form events run on
        /// this thread while it waits. The condition is evaluated once more after the loop, so one
        /// that turns true during the last sleep still counts.
        /// </summary>
        private static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>Publishes an installed application on the farm's server, for the user, as the wizard's Finish does.</summary>
        private AppCmo Publish(string name, string server, string user)
        {
            var app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = name;
            // The command line is built from the name; for example, Ledger gives
            // c:\tools\Ledger.exe.
            app.WinAppObject6.DefaultInitProg = @"c:\tools\" + name + ".exe";
            app.AddAccounts(new object[] { "0X5/" + Environment.MachineName + "\\" + user });
            app.SaveData2();
            // The server is matched by name ignoring case, and Single throws if none or several
            // match. Its UID goes into an object array passed by reference, because
            // AddServersByVariant takes a variant.
            object servers = new object[] { m_farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().Single(s => s.Name.Equals(server, StringComparison.OrdinalIgnoreCase)).UID };
            app.AddServersByVariant(ref servers);
            // The console's Apps collection does not hold the new ID at once. The test waits for
            // the 64-bit ID to appear, then returns the console's object for it.
            long uid = app.AppID.ID64;
            Assert.True(Eventually(() => m_farm.Apps.Contains(uid)));
            return m_farm.Apps[uid];
        }

        private ICmiTask Task(ICmo cmo, Type type)
        {
            // Finds the one task of exactly the given type, ignoring subclasses. When none is
            // found, the exception lists the type names of all the object's tasks to show what was
            // offered. SingleOrDefault still throws when two tasks share the type.
            return cmo.Tasks.Cast<ICmiTask>().SingleOrDefault(t => t.GetType() == type) ?? throw new Exception(type.Name + " not in " + string.Join(",", cmo.Tasks.Cast<ICmiTask>().Select(t => t.GetType().Name)));
        }

        /// <summary>Opens the property task's dialog as the console's window does; change runs on its model before OK.</summary>
        private bool OpenAndSave(AppCmo app, IPropertyEditTask properties, Action<AppDataModel> change)
        {
            using (PropertyDialog dialog = new PropertyDialog())
            {
                CollectionOfICmo cmos = new CollectionOfICmo(new ICmo[] { app });
                properties.AddPropertyPages(dialog, cmos, m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), m_console.Snapin.Framework);
                // Records whether the task's starting page was added to the dialog, with a null
                // starting page counting as opened.
                bool opens = properties.StartingPageID == null || dialog.ContainsPage(properties.StartingPageID);
                // Model is a non-public instance property of PropertyTaskBase. It is read by
                // reflection so the change delegate edits the same data the pages show. The cast
                // fails if the task's model is not an AppDataModel.
                AppDataModel model = (AppDataModel)typeof(Obrotro.CMI.PSE.BaseClasses.PropertyTaskBase).GetProperty("Model", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(properties);
                dialog.Show();
                if (change != null)
                    change(model);
                // Commit must return true, and CommitSucceeded follows it in that order, before
                // the dialog is closed with OK.
                Assert.True(properties.Commit(m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), m_console.Snapin.Framework));
                properties.CommitSucceeded(m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), m_console.Snapin.Framework);
                dialog.DialogResult = DialogResult.OK;
                dialog.Close();
                return opens;
            }
        }

        /// <summary>
        /// Builds a fresh COM application object and loads it by the console object's UID, so
        /// assertions read the stored values.
        /// </summary>
        private static MetaFrameCOM.MetaFrameApplicationClass Saved(AppCmo app)
        {
            var saved = new MetaFrameCOM.MetaFrameApplicationClass();
            saved.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = app.UID });
            return saved;
        }

        [Fact]
        public void PublishWizard_FromApplications_IsTitledAndPassesOverTheCategoryHeader()
        {
            string title = null, page = null;
            // A WinForms timer ticks on this thread's message loop, so it fires while RunTask
            // shows the modal wizard. The first visible wizard that has a page is read, advanced
            // one page and cancelled. The title check keeps later ticks from repeating that.
            Timer look = new Timer();
            look.Interval = 100;
            look.Tick += delegate
            {
                WizardDialogWrapper wizard = Application.OpenForms.OfType<WizardDialogWrapper>().FirstOrDefault(f => f.Visible && f.CurrentPage != null);
                if (wizard != null && title == null)
                {
                    title = wizard.Text;
                    wizard.GoToNextPage();
                    // The page reached after one Next must be the name page, meaning the category
                    // header is passed over.
                    page = ((PageBase)wizard.CurrentPage).PageID;
                    wizard.DialogResult = DialogResult.Cancel;
                }
            };
            look.Start();
            try
            {
                m_console.Snapin.RunTask(m_apps, m_console.Snapin.Tasks(m_apps).Cast<ICmiTask>().Single(t => t is PublishTask));
                // Waits until the title is recorded and no modal form is left open. The result is
                // not asserted; the assertions below fail instead if the wizard never appeared.
                Eventually(() => title != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            }
            finally
            {
                look.Dispose();
            }
            Assert.Equal("New Published Application (1/9)", title);
            Assert.Equal(Obrotro.CMI.PSE.Cmo.App.PropertyPages.NameWizardPage.Id, page);
        }

        /// <summary>Servers, Users and Access control open the application's own dialog on their page, and a change there is kept.</summary>
        [Fact]
        public void SinglePropertyTasks_OpenTheApplicationsPagesOnTheirOwn_AndKeepAChange()
        {
            AppCmo app = Publish("Heron Ledger", "north38", "bin");
            app.FillOutAllData();
            Assert.True(OpenAndSave(app, (IPropertyEditTask)Task(app, typeof(AppTask.ServersPropertiesTask)), null));
            Assert.True(OpenAndSave(app, AppTask.AccessControlPropertiesTask.Instance, null));
            // Only this last call changes the model. The description set through the Users task is
            // then read back from the stored application.
            Assert.True(OpenAndSave(app, (IPropertyEditTask)Task(app, typeof(AppTask.UsersPropertiesTask)), model => model.Description = "Ledger of the heron"));
            Assert.Equal("Ledger of the heron", Saved(app).Description);
        }

        /// <summary>An application given no encryption level holds Basic, and keeps it after All properties > OK with no change.</summary>
        [Fact]
        public void EncryptionLevel_IsTheFarmsAndIsKeptAfterOkWithNoChange()
        {
            AppCmo app = Publish("Kite Notes", "north38", "daemon");
            app.FillOutAllData();
            Assert.Equal(EncryptionLevel.Encryption_Basic, app.EncryptionLevel);
            OpenAndSave(app, AppTask.AllPropertiesTask.Instance, null);
            // After OK, the level is read twice more: from the export task's extracted data and
            // from the stored default encryption.
            Assert.Equal(EncryptionLevel.Encryption_Basic, (EncryptionLevel)ExportAllAppSettingsTask.Instance.ExtractData(new CollectionOfICmo(new ICmo[] { app }))[0].EncryptionLevelVal);
            Assert.Equal(MetaFrameCOM.MFWinEncryptionLevel.MFWinEncryptionLevel_Basic, Saved(app).WinAppObject6.DefaultEncryption);

            // A level the farm holds is the one the pages show.
            MetaFrameCOM.MetaFrameApplicationClass saved = Saved(app);
            // The level is changed on the stored application directly, outside the console. The
            // wait reloads property group 4 and refills the data until the console shows 56-bit.
            saved.WinAppObject6.DefaultEncryption = MetaFrameCOM.MFWinEncryptionLevel.MFWinEncryptionLevel_56Bit;
            saved.SaveData2();
            Assert.True(Eventually(() => { app.CpsApp.LoadPropertyGroups(4, true); app.FillOutAllData(); return app.EncryptionLevel == EncryptionLevel.Encryption_56Bit; }));
        }

        /// <summary>Exported applications imported into another folder are published there, on their servers, for their users.</summary>
        [Fact]
        public void ExportedApplications_ImportedIntoAnotherFolder_ArePublishedThereWithServersAndUsers()
        {
            AppCmo heron = Publish("Ledger", "north38", "bin"), kite = Publish("Notes", "north38", "daemon");
            // CreateSerializer must run before Serializer is used. The export of both applications
            // goes to an in-memory writer.
            ExportAllAppSettingsTask.Instance.CreateSerializer();
            StringWriter file = new StringWriter();
            ExportAllAppSettingsTask.Instance.Serializer.Serialize(file, ExportAllAppSettingsTask.Instance.ExtractData(new CollectionOfICmo(new ICmo[] { heron, kite })));
            // The folder is created through the COM farm, and the console's tree shows it only
            // later, so the code waits before looking it up.
            new MetaFrameCOM.MetaFrameFarmClass().GetRootFolder(MetaFrameCOM.MetaFrameObjectType.METAFRAME_APPLICATION_FOLDER).CreateSubFolder("Wharf");
            Assert.True(Eventually(() => m_farm.RootAppFolder.SubFolders.Cast<Obrotro.CMI.PSE.Interfaces.IFolderCmo>().Any(f => f.FolderName == "Wharf")));
            AppFolderCmo wharf = m_farm.RootAppFolder.SubFolders.OfType<AppFolderCmo>().Single(f => f.FolderName == "Wharf");

            int warnings = 0;
            // Any visible message box during the import is counted and answered No. The count must
            // stay zero, so a warning fails the test instead of leaving Deserialize waiting on a
            // modal box.
            Timer refuse = new Timer();
            refuse.Interval = 100;
            refuse.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().Where(f => f.Visible).ToArray())
                {
                    warnings++;
                    box.DialogResult = DialogResult.No;
                }
            };
            refuse.Start();
            // Disposing the timer after the import stops it.
            using (refuse)
            {
                XmlImportAppsTask.Instance.Deserialize(wharf, XmlReader.Create(new StringReader(file.ToString())));
            }
            Assert.Equal(0, warnings);
            Assert.True(Eventually(() => wharf.Children.OfType<AppCmo>().Count() == 2));
            foreach (AppCmo imported in wharf.Children.OfType<AppCmo>())
            {
                // Each imported application must have exactly one stored server binding and one
                // account. Its browser name must also differ from the first exported
                // application's.
                Assert.Single(Saved(imported).ServerBindings.Cast<object>());
                Assert.Single(Saved(imported).get_Accounts(null).Cast<object>());
                Assert.NotEqual(heron.BrowserName, imported.BrowserName);
            }
        }
    }
}
