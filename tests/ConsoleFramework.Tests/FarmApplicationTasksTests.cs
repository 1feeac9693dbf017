using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>A published application's tasks (properties, Disable and Enable, Duplicate, Delete) on the discovered farm.</summary>
    public class FarmApplicationTasksTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly FarmCmo m_farm;

        public FarmApplicationTasksTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            Assert.NotNull(discovered.Farm);
            m_farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<FarmCmo>().Single();
        }

        private static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 50 && !condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>Publishes an installed application in the farm, on its first server, for one user, as the wizard's Finish does.</summary>
        private AppCmo Publish(string name)
        {
            var app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = name;
            app.WinAppObject6.DefaultInitProg = @"c:\tools\" + name + ".exe";
            app.AddAccounts(new object[] { "0x5/" + Environment.MachineName + "\\bin" });
            app.SaveData2();
            object servers = new object[] { m_farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First().UID };
            app.AddServersByVariant(ref servers);
            long uid = app.AppID.ID64;
            Assert.True(Eventually(() => m_farm.Apps.Contains(uid)));
            return m_farm.Apps[uid];
        }

        /// <summary>
        /// Publishes a content item in the farm for one user; the console then gives it the farm's first server, as its Servers
        /// page and OK do, and the farm's record holds it.
        /// </summary>
        private AppCmo PublishContent(string name)
        {
            var content = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_CONTENT, null);
            content.AppName = name;
            content.ContentObject4.ContentAddress = "http://" + name + ".example/book";
            content.AddAccounts(new object[] { "0x5/" + Environment.MachineName + "\\bin" });
            content.SaveData2();
            long uid = content.AppID.ID64;
            Assert.True(Eventually(() => m_farm.Apps.Contains(uid)));
            AppCmo app = m_farm.Apps[uid];
            app.FillOutAllData();
            app.ServerBindings = new System.Collections.ObjectModel.ReadOnlyCollection<AppServerBinding>(new[] {
                new AppServerBinding(m_farm, uid, m_farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First().UID, false) });
            app.Save(AppDataModelMode.Properties, false);
            var saved = new MetaFrameCOM.MetaFrameApplicationClass();
            saved.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = uid });
            Assert.Single(saved.ServerBindings.Cast<object>());
            return app;
        }

        /// <summary>Runs the task on the application as the console does, answering each message box with the button named (else OK); returns the boxes' titles.</summary>
        private List<string> Run(ICmiTask task, AppCmo app, string button)
        {
            List<string> boxes = new List<string>();
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (CtxMessageBox box in Application.OpenForms.OfType<CtxMessageBox>().Where(f => f.Visible).ToList())
                {
                    boxes.Add(box.Text);
                    Button named = (Button)typeof(CtxMessageBox).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    (named.Visible ? named : (Button)typeof(CtxMessageBox).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick();
                }
            };
            answer.Start();
            try
            {
                task.Activate(m_console.Snapin.Framework, m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), new CollectionOfICmo(new ICmo[] { app }));
                Eventually(() => !app.IsBusy && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            }
            finally
            {
                answer.Dispose();
            }
            return boxes;
        }

        [Fact]
        public void ChangedProperties_AreKeptAfterSaving()
        {
            AppCmo app = Publish("Notes");
            app.FillOutAllData();
            app.Description = "Edited notes";
            app.CommandLine = @"c:\tools\Notes.exe /r";
            app.Save(AppDataModelMode.Properties, false);

            // Reopened, the properties are read from the farm again.
            var saved = new MetaFrameCOM.MetaFrameApplicationClass();
            saved.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = app.UID });
            Assert.Equal("Edited notes", saved.Description);
            Assert.Equal(@"c:\tools\Notes.exe /r", saved.WinAppObject6.DefaultInitProg);
        }

        /// <summary>After Disable the application's tasks offer Enable, and after Enable, Disable; its one server is read once.</summary>
        [Fact]
        public void DisableAndEnable_EachOfferTheOther()
        {
            AppCmo app = Publish("Painter");

            Run(DisableTask.Instance, app, "yesButton");
            Assert.True(Eventually(() => !app.Enabled && app.Tasks.Contains(EnableTask.Instance)));
            Assert.DoesNotContain(DisableTask.Instance, app.Tasks.Cast<ICmiTask>());
            Assert.Single(app.ServerBindings);

            Run(EnableTask.Instance, app, "yesButton");
            Assert.True(Eventually(() => app.Enabled && app.Tasks.Contains(DisableTask.Instance)));
            Assert.DoesNotContain(EnableTask.Instance, app.Tasks.Cast<ICmiTask>());
        }

        /// <summary>Duplicate publishes a copy beside the application, and again under the next free name.</summary>
        [Fact]
        public void DuplicateTwice_PublishesTwoCopiesInItsFolder()
        {
            AppCmo app = Publish("Viewer");

            Assert.Empty(Run(DuplicateTask.Instance, app, "okButton"));
            Assert.Empty(Run(DuplicateTask.Instance, app, "okButton"));

            Assert.True(Eventually(() => new[] { "Copy of Viewer", "Copy of Viewer0" }.All(n => m_farm.Apps.Cast<AppCmo>().Any(a => a.Name == n && a.ParentFolder == app.ParentFolder))));
        }

        /// <summary>Delete asks first: No keeps the application, Yes removes it from the farm, and nothing else is asked or reported.</summary>
        [Fact]
        public void Delete_NoKeepsTheApplication_YesRemovesIt()
        {
            AppCmo app = Publish("Sketch");
            long uid = app.UID;

            Assert.Single(Run(DeleteTask.Instance, app, "noButton"));
            Assert.True(m_farm.Apps.Contains(uid));

            Assert.Single(Run(DeleteTask.Instance, app, "yesButton"));
            Assert.True(Eventually(() => !m_farm.Apps.Contains(uid)));
            Assert.Throws<System.Runtime.InteropServices.COMException>(() =>
                new MetaFrameCOM.MetaFrameApplicationClass().InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = uid }));
        }

        /// <summary>A content item keeps its server: after Disable, Enable (which needs one) is offered, and Enable enables it.</summary>
        [Fact]
        public void Content_KeepsItsServer_AndAfterDisableOffersEnable()
        {
            AppCmo content = PublishContent("Ledger7");

            Run(DisableTask.Instance, content, "yesButton");
            Assert.True(Eventually(() => !content.Enabled && content.Tasks.Contains(EnableTask.Instance)));
            Run(EnableTask.Instance, content, "yesButton");
            Assert.True(Eventually(() => content.Enabled));
        }

        /// <summary>A content item's copy, made by Duplicate, is deleted with nothing reported but Delete's question.</summary>
        [Fact]
        public void ContentCopy_IsDeletedWithNoErrorBox()
        {
            AppCmo content = PublishContent("Almanac");
            Assert.Empty(Run(DuplicateTask.Instance, content, "okButton"));
            Assert.True(Eventually(() => m_farm.Apps.Cast<AppCmo>().Any(a => a.Name == "Copy of Almanac")));
            AppCmo copy = m_farm.Apps.Cast<AppCmo>().Single(a => a.Name == "Copy of Almanac");

            Assert.Single(Run(DeleteTask.Instance, copy, "yesButton"));
            Assert.True(Eventually(() => !m_farm.Apps.Contains(copy.UID)));
        }

        /// <summary>The application's node under the farm's Applications folder, once the tree shows it.</summary>
        private ViewTreeNode Node(string name)
        {
            Func<ViewTreeNode> find = () => m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                .SelectMany(f => f.Children.Cast<ViewTreeNode>()).Where(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.AppFolder.AppFolderCmo>().Any())
                .SelectMany(a => a.Children.Cast<ViewTreeNode>()).FirstOrDefault(n => n.LocalisedName == name);
            Assert.True(Eventually(() => find() != null));
            return find();
        }

        /// <summary>
        /// A list entry's menu offers each of an application's tasks once: its property tasks (Servers, Users) in the
        /// Properties submenu, beside its views of the same names.
        /// </summary>
        [Fact]
        public void ApplicationMenu_OffersServersAndUsersOnce_ThePropertyTasksUnderProperties()
        {
            Publish("Reader");
            ViewTreeNode node = Node("Reader");
            ListView list = m_console.Snapin.CreateResultControl(node.Parent).Controls.OfType<ListView>().Single();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Reader").Selected = true;
            list.ContextMenuStrip.Show(list, new System.Drawing.Point(5, 5));
            list.ContextMenuStrip.Close();
            ToolStripItem[] menu = list.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray();
            Assert.Single(menu, i => i.Text == "Servers");
            Assert.Single(menu, i => i.Text == "Users");
            ToolStripMenuItem properties = menu.OfType<ToolStripMenuItem>().Single(i => i.Text == "Properties" && i.Tag == null);
            Assert.Equal(new[] { "All properties", "Servers", "Users" }, properties.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).Take(3));
        }

        /// <summary>An enabled application's node offers its own tasks: Disable and not Enable.</summary>
        [Fact]
        public void ApplicationPane_OffersDisableNotEnable()
        {
            Publish("Planner");
            ICmiTask[] tasks = m_console.Snapin.Tasks(Node("Planner")).Cast<ICmiTask>().ToArray();
            Assert.Contains(DisableTask.Instance, tasks);
            Assert.DoesNotContain(EnableTask.Instance, tasks);
        }

        /// <summary>After Disable on the application shown, the console is told to read its tasks again: they offer Enable first.</summary>
        [Fact]
        public void DisableOnTheShownApplication_TheConsoleReadsItsTasksAgain()
        {
            AppCmo app = Publish("Drawer");
            ViewTreeNode node = Node("Drawer");
            m_console.Snapin.CreateResultControl(node);
            bool shown = false;
            EventHandler changed = delegate { shown = true; };
            m_console.Snapin.ViewChanged += changed;
            try
            {
                Run(DisableTask.Instance, app, "yesButton");
                Assert.True(Eventually(() => shown && m_console.Snapin.Tasks(node)[0] == EnableTask.Instance));
            }
            finally
            {
                m_console.Snapin.ViewChanged -= changed;
            }
        }
    }
}
