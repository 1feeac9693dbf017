/*
 * Runs end-to-end tests against a discovered farm shared through a class fixture. Each application
 * is published through the farm's COM objects and waited for until the console's farm object lists
 * it. Its property dialog is then opened as the console opens it, and a timer on the UI thread
 * picks the Users page, reads the users it lists, may change them, and presses OK or Cancel. What
 * the farm stored is read back through a new COM application object, so each check covers the
 * dialog, the export task and the saved accounts together.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.Cmo.Farm;
using Xunit;
using AppTask = Obrotro.CMI.PSE.Cmo.App.Task.Properties;

namespace ConsoleFramework.Tests
{
    /// <summary>An application's users, as the farm holds them, on its pages and in its export after its dialogs are cancelled or confirmed.</summary>
    public class ApplicationUsersTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly FarmCmo m_farm;

        /// <summary>
        /// Runs for every test instance over the shared fixture, and sets each server's Edition to
        /// PLT before any dialog is opened.
        /// </summary>
        public ApplicationUsersTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            Assert.NotNull(discovered.Farm);
            // Single requires the extension to hold exactly one farm.
            m_farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<FarmCmo>().Single();
            foreach (Obrotro.CMI.PSE.Cmo.Server.ServerCmo server in m_farm.RootServerFolder.Servers)
                server.Edition = "PLT";
        }

        /// <summary>Publishes an installed application on north38 for the user, as the wizard's Finish does.</summary>
        private AppCmo Publish(string name, string user)
        {
            var app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = name;
            app.WinAppObject6.DefaultInitProg = @"c:\tools\" + name + ".exe";
            // The account string is passed in the form the farm takes, built from the local
            // machine name and the given user.
            app.AddAccounts(new object[] { "0X5/" + Environment.MachineName + "\\" + user });
            app.SaveData2();
            object servers = new object[] { m_farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().Single(s => s.Name == "north38").UID };
            // Binds the application to north38 by its UID; Single fails if there is no server of
            // that name, or more than one.
            app.AddServersByVariant(ref servers);
            long uid = app.AppID.ID64;
            // The console's farm object learns of the new application asynchronously, so the loop
            // pumps messages and sleeps for up to 100 × 100 ms, about 10 s, and stops as soon as
            // Apps holds the new ID.
            for (int i = 0; i < 100 && !m_farm.Apps.Contains(uid); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            return m_farm.Apps[uid];
        }

        /// <summary>
        /// Opens the task's dialog as the console's window does, chooses its Users page and returns the users that page lists; add
        /// is then added to them (anonymous, where given, chooses anonymous or explicit users), and OK (else Cancel) closes the dialog as its button does.
        /// </summary>
        private IIdentity[] Open(AppCmo app, IPropertyEditTask task, bool ok, IIdentity add, bool? anonymous = null)
        {
            // shown stays null until the dialog has been handled once; later ticks return early,
            // so the dialog is never answered twice.
            IIdentity[] shown = null;
            // A WinForms timer ticks on the UI thread while PropertyDialog.Edit is still running,
            // which is what lets the handler reach the open dialog.
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                PropertyDialog dialog = Application.OpenForms.OfType<PropertyDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null || shown != null)
                    return;
                TreeView tree = dialog.Controls.Find("u_treeView", true).OfType<TreeView>().Single();
                Func<TreeNodeCollection, TreeNode[]> all = null;
                // Recursive flattening that yields each node followed by all its descendants, so
                // the Users page is found at any depth of the tree.
                all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes))).ToArray();
                tree.SelectedNode = all(tree.Nodes).Single(n => n.Tag is Obrotro.CMI.PSE.Cmo.App.PropertyPages.UsersPage);
                UserGroupControl users = dialog.Controls.Find("userGroupControl", true).OfType<UserGroupControl>().Single(c => c.Visible);
                // The users are captured before any change, so the caller sees what the page
                // listed when it opened.
                shown = users.AllObjects.Cast<IIdentity>().ToArray();
                if (anonymous != null)
                    dialog.Controls.Find(anonymous.Value ? "anonymousRB" : "explicitRB", true).OfType<RadioButton>().Single(c => c.Visible).Checked = true;
                if (add != null)
                    users.AllObjects.Add(add);
                (ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
            };
            answer.Start();
            // The timer is disposed once Edit returns, which stops any further ticks.
            using (answer)
            {
                PropertyDialog.Edit(task, new CollectionOfICmo(new ICmo[] { app }), m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>(), m_console.Snapin.Framework, null);
            }
            return shown;
        }

        private static IPropertyEditTask Task<T>(AppCmo app)
        {
            return (IPropertyEditTask)app.Tasks.Cast<ICmiTask>().Single(t => t is T);
        }

        /// <summary>
        /// Reads the accounts the farm saved for app through a new COM object rather than the
        /// console's objects, and sorts their names so the result does not depend on stored order.
        /// </summary>
        private static string[] Held(AppCmo app)
        {
            var saved = new MetaFrameCOM.MetaFrameApplicationClass();
            saved.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = app.UID });
            return saved.get_Accounts(null).Cast<MetaFrameCOM.IMetaFrameMyAccount2>().Select(a => a.AccountName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void UsersTheFarmHolds_AreShownExportedAndKept_AfterCancelOkAndAnotherTasksDialog()
        {
            // Each application is published with one distinct user, so each Users page should list
            // exactly one identity.
            AppCmo otter = Publish("Otter Ledger", "bin"), wren = Publish("Wren Notes", "daemon");
            foreach (AppCmo app in new[] { otter, wren })
            {
                string user = app == otter ? "bin" : "daemon";
                // Both the all-properties dialog and the Users dialog must list the held user even
                // when they are cancelled. Confirming the unrelated Servers dialog must then leave
                // that user in the export.
                Assert.Contains(user, Open(app, AppTask.AllPropertiesTask.Instance, false, null).Single().Name);
                Assert.Contains(user, Open(app, Task<AppTask.UsersPropertiesTask>(app), false, null).Single().Name);
                Open(app, Task<AppTask.ServersPropertiesTask>(app), true, null);
                Assert.Equal(user, ExportAllAppSettingsTask.Instance.ExtractData(new CollectionOfICmo(new ICmo[] { app }))[0].Users.Single().AccountName);
            }

            // Users > Add..., OK keeps the user the farm held beside the new one (Wren Notes' daemon, as its page lists it).
            Open(otter, Task<AppTask.UsersPropertiesTask>(otter), true, Open(wren, Task<AppTask.UsersPropertiesTask>(wren), false, null).Single());
            // The inner Open ran first and was cancelled, so only otter's dialog saved anything;
            // sorting puts bin before daemon.
            Assert.Equal(new[] { "bin", "daemon" }, Held(otter));
        }

        [Fact]
        public void AnonymousUsers_ChosenOnTheUsersPage_AreKeptByTheFarm()
        {
            AppCmo heron = Publish("Heron Atlas", "bin");
            // bin is the identity object exactly as the Users page lists it, and it is reused
            // later to add the user back.
            IIdentity bin = Open(heron, Task<AppTask.UsersPropertiesTask>(heron), false, null).Single();
            foreach (bool anonymous in new[] { true, false })
            {
                // The anonymous pass adds no user. The explicit pass chooses explicit users and
                // adds bin back.
                Open(heron, Task<AppTask.UsersPropertiesTask>(heron), true, anonymous ? null : bin, anonymous);
                var saved = new MetaFrameCOM.MetaFrameApplicationClass();
                saved.InitByAppID(new MetaFrameCOM.MetaFrameIDClass { ID64 = heron.UID });
                // The saved flag is read through a new object: 1 after anonymous users were
                // chosen, 0 after switching back to explicit users.
                Assert.Equal(anonymous ? 1 : 0, saved.AllowAnonymousConnections);
            }
        }
    }
}
