/*
 * Edits the farm's settings through the console's property dialogs and reads them back on a second
 * opening. EditFarmProperties builds the farm's All properties pages into a PropertyDialog without
 * showing it. It walks every tree node to collect the page objects and checks which pages failed
 * to load. It then passes the keep-alive page's data model to a callback and commits. Because
 * setting and checking go through the same helper, the second call sees only what the first commit
 * saved. The licence-server test instead shows the dialog and drives it from a timer that types
 * values, presses OK and answers the confirmation boxes.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's All properties on the farm that discovery finds on this machine.</summary>
    public class FarmPropertiesTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public FarmPropertiesTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>Opens the farm's All properties as the console's window does, hands its keep-alive page's model to change, then OK.</summary>
        private void EditFarmProperties(System.Action<IUseFarmSettings> change)
        {
            ICmiTask task = m_console.Snapin.Tasks(m_farm).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.AllPropertiesTask>().Single();
            IPropertyEditTask properties = (IPropertyEditTask)task;
            ICmiExtension extension = m_console.Snapin.ExtensionOfTask(m_farm, task);
            using (Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog dialog = new Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog())
            {
                properties.AddPropertyPages(dialog, m_console.Snapin.CmosOfTask(m_farm, task), extension, m_console.Snapin.Framework);
                // Descendants includes each control itself and Nodes flattens nested tree nodes,
                // so pages under any branch of any tree view are found.
                object[] pages = dialog.Controls.Cast<Control>().SelectMany(Descendants).OfType<TreeView>()
                    .SelectMany(t => Nodes(t.Nodes)).Select(n => n.Tag).ToArray();
                // Except the offline licence period, once a server has an edition: it asks the licence server, which refuses.
                Assert.DoesNotContain(pages, p => p is Obrotro.CMI.PSE.CommonUI.Controls.UnloadablePropertyPage
                    && ((Obrotro.CMI.PSE.CommonUI.Controls.UnloadablePropertyPage)p).PageID != "PSE:OfflineAccess:OfflineLicenseSettingsPage");
                Assert.Contains(pages, p => p is LicenseServerPage);
                // The callback reaches every setting it uses, licence server included, through
                // this one page's model.
                change((IUseFarmSettings)pages.OfType<IcaKeepAlivePage>().Single().DataModel);
                // Commit must succeed before CommitSucceeded is called, matching the order the
                // console's window uses.
                Assert.True(properties.Commit(extension, m_console.Snapin.Framework));
                properties.CommitSucceeded(extension, m_console.Snapin.Framework);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // The control itself comes first, then each child's subtree in order.
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Descendants));
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Pre-order: each node comes before its children.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        [Fact]
        public void FarmProperties_ServerDefaultsChangedOnTheirPages_AreKeptForTheNextOpening()
        {
            EditFarmProperties(model =>
            {
                model.IcaKeepAliveTimeoutEnabled = true;
                model.IcaKeepAliveTimeout = 120;
                model.LogonTrap = true;
                model.LicenseServerName = "licences.example";
            });

            // The second opening builds fresh pages and a fresh model, so these checks see only
            // what the first commit stored.
            EditFarmProperties(model =>
            {
                Assert.True(model.IcaKeepAliveTimeoutEnabled);
                Assert.Equal(120, model.IcaKeepAliveTimeout);
                Assert.True(model.LogonTrap);
                Assert.Equal("licences.example", model.LicenseServerName);
            });
        }

        /// <summary>
        /// The farm's Licence server task as the console's window runs it, a name and port typed on its page: OK asks the licence
        /// server, which refuses, so the page asks its question; No stays on the page, Yes keeps the values.
        /// </summary>
        [Fact]
        public void LicenceServerPage_OkWithANameAndPort_AsksItsQuestion_NoStaysOnThePage_YesKeepsThem()
        {
            IPropertyEditTask task = m_console.Snapin.Tasks(m_farm).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.LicenseServerTask>().Single();
            System.Collections.Generic.List<string> questions = new System.Collections.Generic.List<string>();
            // oks counts OK presses; ticks counts idle ticks once both presses are done.
            int oks = 0, ticks = 0;
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                // A visible message box is answered before anything else, so OK is never pressed
                // while a question is open.
                CtxMessageBox box = Application.OpenForms.OfType<CtxMessageBox>().FirstOrDefault(f => f.Visible);
                Form dialog = Application.OpenForms.OfType<Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog>().FirstOrDefault(f => f.Visible);
                // The box's text, joined from all its controls, is recorded; the first question
                // then gets No and every later one gets Yes.
                if (box != null)
                {
                    questions.Add(string.Join(" ", Descendants(box).Select(c => c.Text)));
                    ((Button)typeof(CtxMessageBox).GetField(questions.Count == 1 ? "noButton" : "yesButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick();
                }
                else if (dialog != null && oks == questions.Count && oks < 2)
                {
                    // OK, and once more after No left the dialog open.
                    if (oks++ == 0)
                    {
                        // Values are typed only on the first press; after No the dialog still
                        // holds them, so the second press submits the same name and port.
                        dialog.Controls.Find("u_txtName", true).Single().Text = "lsfen77";
                        ((NumericUpDown)dialog.Controls.Find("u_portNumber", true).Single()).Value = 27123;
                    }
                    // BeginInvoke queues the click instead of running it inside the tick, so the
                    // tick returns before OK's question box opens.
                    dialog.BeginInvoke((MethodInvoker)((Button)dialog.Controls.Find("u_okButton", true).Single()).PerformClick);
                }
                else if (dialog != null && ++ticks > 100)
                {
                    // After both presses, a dialog still open after more than 100 idle ticks
                    // (about 20 seconds) is closed, so Edit returns and the assertions can report.
                    dialog.Close();
                }
            };
            answer.Start();
            try
            {
                // All interaction with the dialog comes from the timer while Edit runs.
                Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog.Edit(task, m_console.Snapin.CmosOfTask(m_farm, task),
                    m_console.Snapin.ExtensionOfTask(m_farm, task), m_console.Snapin.Framework, null);
            }
            finally
            {
                answer.Dispose();
            }

            // One question per OK press: No on the first, Yes on the second.
            Assert.Equal(2, questions.Count);
            // The first question's text includes the server name that was typed.
            Assert.Contains("lsfen77", questions[0]);
            // Reopening shows whether the values confirmed with Yes were kept.
            EditFarmProperties(model =>
            {
                Assert.Equal("lsfen77", model.LicenseServerName);
                Assert.Equal(27123, model.LicenseServerPort);
            });
        }
    }
}
