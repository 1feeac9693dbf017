/*
 * Drives the farm extension's administrator wizard and the server property pages against the farm
 * that the DiscoveredFarm fixture finds. NewAdmin runs the farm's New administrator task while a
 * 300 ms timer hands the open wizard to a step callback on each tick. Each callback looks at which
 * page is visible and clicks the button that moves it on, so one tick advances one page. Results
 * are read back through the console's own paths: the admins view's canned search, collected by the
 * ViewSearch stub, and the server's All properties pages built into a property dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm extension's jobs on the farm that discovery finds on this machine.</summary>
    public class FarmAdminTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public FarmAdminTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>An account of this machine's authority, as the user picker hands it to the wizard.</summary>
        internal sealed class Account : IIdentity
        {
            /// <summary>
            /// The name is qualified with this machine's name, as machine\account; the list
            /// assertion below expects the machine part back in upper case.
            /// </summary>
            public Account(string name) { Name = SystemInformation.ComputerName + "\\" + name; }
            public string Name { get; private set; }
            public string ID { get { return Name; } }
            public int IconIndex { get { return 0; } }
            public bool IsUser { get { return true; } }
            public bool IsGroup { get { return false; } }
            public string ObjectPickerName { get { return null; } }
            /// <summary>
            /// Returning this serves as a clone because nothing outside the constructor changes the
            /// account.
            /// </summary>
            public object Clone() { return this; }
        }

        /// <summary>The console's search of a view: its roots are the objects the view was asked for; it keeps what is found.</summary>
        private sealed class ViewSearch : ArrayList, ISearchContext2, ISearchRoots, ISearchProgressService
        {
            /// <summary>
            /// Every batch passed to Update is appended here in arrival order; the test sorts the
            /// names before comparing them.
            /// </summary>
            public readonly List<ICmo> Found = new List<ICmo>();
            /// <summary>
            /// The roots are copied into the ArrayList base, so the search object is itself the
            /// list of its roots.
            /// </summary>
            public ViewSearch(CollectionOfICmo roots) : base(roots) { }
            public object TheSearch { get { return null; } }
            public string TheMatchString { get { return null; } }
            public ISearchRoots Roots { get { return this; } }
            /// <summary>
            /// Each call wraps the stored roots in a fresh collection.
            /// </summary>
            public ICollection GetRoots() { return new CollectionOfICmo(this.Cast<ICmo>().ToArray()); }
            public ICollection GetRoots(ICmiExtension extension) { return GetRoots(); }
            public System.Collections.Specialized.StringCollection GetVisibleColumnsFor(string cmoTypeName) { return null; }
            /// <summary>
            /// Every service request gets this same object, so a search asking for the progress
            /// service receives ISearchProgressService through it.
            /// </summary>
            public object GetService(Type serviceType) { return this; }
            public bool Update(CollectionOfICmo cmos) { Found.AddRange(cmos.Cast<ICmo>()); return false; }
        }

        /// <summary>
        /// Depth-first pre-order: each child is yielded before its own descendants, and the control
        /// passed in is not included.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control below in Descendants(child))
                    yield return below;
            }
        }

        private static void Click(Form form, string text)
        {
            // Exactly one visible button may carry the text; hidden ones with the same text are
            // ignored, and two visible ones throw.
            Descendants(form).OfType<Button>().Single(b => b.Text == text && b.Visible).PerformClick();
        }

        /// <summary>Runs New administrator on the farm; step answers its wizard, while open, every 300 ms.</summary>
        private void NewAdmin(Action<Form> step)
        {
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                // Only a visible form named AdminWizardView counts, so a wizard that is closing or
                // not yet shown falls through to the message-box branch.
                Form wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "AdminWizardView" && f.Visible);
                if (wizard != null)
                    step(wizard);
                else
                {
                    // The task's failure message, when the wizard does not open.
                    foreach (Form box in Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().ToList())
                        box.Close();
                }
            };
            answer.Start();
            try
            {
                // The timer is started before RunTask because the wizard is answered only from its
                // ticks.
                m_console.Snapin.RunTask(m_farm, m_console.Snapin.Tasks(m_farm).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Farm.Task.NewAdminTask>().Single());
            }
            finally
            {
                // Disposing stops the timer so it cannot act on forms that later tests open.
                answer.Dispose();
            }
        }

        [Fact]
        public void NewAdmin_TheAccountsChosenInTheWizard_AreListedAsTheFarmsAdmins()
        {
            ViewTreeNode farm = m_farm;
            // The wizard as its user goes through it: two accounts on the first page, then Next to the last page and Finish.
            NewAdmin(wizard =>
            {
                Control users = Descendants(wizard).FirstOrDefault(c => c.GetType().Name == "SelectUserPage" && c.Visible);
                if (users != null)
                {
                    // SelectedUsers is set by reflection on the page's runtime type and stands in
                    // for the user picker's result.
                    users.GetType().GetProperty("SelectedUsers").SetValue(users, new CollectionOfIIdentity { new Account("bin"), new Account("daemon") }, null);
                    Click(wizard, "Next >");
                }
                else if (Descendants(wizard).OfType<Button>().Any(b => b.Text == "Finish" && b.Enabled))
                    Click(wizard, "Finish");
                else
                    Click(wizard, "Next >");
            });

            // List admins, the default view of the farm's admins node, finds both.
            ViewTreeNode admins = farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "List admins");
            ICannedSearch list = m_console.Snapin.Tasks(admins).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Farm.View.AdminsViewTask>().Single();
            // The search is seeded with the objects the console hands to the admins node's view
            // task.
            ViewSearch search = new ViewSearch(m_console.Snapin.CmosOfTask(admins, (ICmiTask)list));
            Assert.Equal(SearchStatus.Completed, list.Search(search, m_console.Snapin.ExtensionOfTask(admins, (ICmiTask)list)));
            // The expected array is already in sorted order because Found is sorted before the
            // comparison; the machine part is upper-cased and the account parts stay as typed.
            Assert.Equal(new[] { SystemInformation.ComputerName.ToUpperInvariant() + "\\bin", SystemInformation.ComputerName.ToUpperInvariant() + "\\daemon" },
                search.Found.Select(c => c.Name).OrderBy(n => n));
        }

        /// <summary>Tab goes from the Alerts page's E-mail address to SMS number, not to the wizard's Cancel.</summary>
        [Fact]
        public void NewAdmin_AlertsPage_TabGoesFromEmailToSmsNumber()
        {
            string afterEmail = null;
            NewAdmin(wizard =>
            {
                // Until the e-mail box shows, each tick presses Next. Once the box shows,
                // afterEmail is recorded a single time and Cancel closes the wizard so NewAdmin
                // returns; later ticks do nothing.
                if (!Descendants(wizard).Any(c => c.Name == "u_email" && c.Visible))
                    Click(wizard, "Next >");
                else if (afterEmail == null)
                {
                    afterEmail = PublishWizardLocationTests.Tab(wizard, "u_email");
                    Click(wizard, "Cancel");
                }
            });
            Assert.Equal("u_smsNumber", afterEmail);
        }

        [Fact]
        public void ServerProperties_OpenWithTheServersOwnPages()
        {
            // The server node is matched to this machine's name ignoring case, since the tree's
            // label may differ in case.
            ViewTreeNode server = m_farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers").Children.Cast<ViewTreeNode>()
                .Single(c => string.Equals(c.LocalisedName, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase));
            ICmiTask task = m_console.Snapin.Tasks(server).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Server.Task.Properties.AllPropertiesTask>().Single();
            IPropertyEditTask properties = (IPropertyEditTask)task;
            ICmiExtension extension = m_console.Snapin.ExtensionOfTask(server, task);
            using (Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog dialog = new Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog())
            {
                // As the console's window opens it; a page whose settings cannot be read stands as "Object unavailable".
                properties.AddPropertyPages(dialog, m_console.Snapin.CmosOfTask(server, task), extension, m_console.Snapin.Framework);
                // Each top-level tree node's Tag holds its page object; nested nodes are not read
                // here.
                object[] pages = Descendants(dialog).OfType<TreeView>().SelectMany(t => t.Nodes.Cast<TreeNode>()).Select(n => n.Tag).ToArray();
                Assert.Contains(pages, p => p is Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.LicenseServerPage);
                Assert.DoesNotContain(pages, p => p is Obrotro.CMI.PSE.CommonUI.Controls.UnloadablePropertyPage);
                // Committing pages that nobody changed must still report success.
                Assert.True(properties.Commit(extension, m_console.Snapin.Framework));
            }
        }
    }
}
